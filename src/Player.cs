/*
 * Runs the player for one game. The game stays frozen until the first touch. After that, the score
 * grows with scaled time, play speeds up past 10 points, and touching either half of the screen
 * moves the player between two lanes. The first collision ends the run, stops the Spawner and
 * shows the retry and continue buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {

	Vector2 place;
	/// <summary>
	/// apasat becomes true on the first touch and gates scoring, lane movement and speed-up. dead
	/// is set once, by the first collision.
	/// </summary>
	bool dead,apasat;
	Transform playerModel;

    public float score,bestScore;
	public Text scoreText,bestScoreText,startText,adText;
	public Button tryAgainButton, continueButton;
	public ParticleSystem explosion;
	public Transform spawner,canvas;
	public GameObject musicObject;

	AudioSource audioS;

    void Start () {

        // Freezes Update-driven motion, including the Enemy and Spawner timers, until the first
        // touch sets timeScale to 1.
        Time.timeScale = 0;

        musicObject.GetComponent<AudioSource>().enabled = false;

        // ContinueScore is 1 only after a rewarded ad. The flag is cleared here so that a later
        // plain restart begins at zero.
        if (PlayerPrefs.GetInt("ContinueScore") == 0)
        {
            score = 0;
            scoreText.enabled = false;
        }
        else
        {
            scoreText.enabled = true;
            score = PlayerPrefs.GetFloat("OldScore");
            PlayerPrefs.SetInt("ContinueScore", 0);
        }

        bestScore = PlayerPrefs.GetFloat("BestScore");

        audioS = GetComponent<AudioSource>();
        place = transform.position;
        playerModel = transform.Find("PlayerModel");
        bestScoreText.enabled = false;
        adText.enabled = false;
        startText.enabled = true;
        tryAgainButton.gameObject.SetActive(false);
        continueButton.gameObject.SetActive(false);
    }

	// Update is called once per frame
	void Update () {

		scoreText.text = ((int)score).ToString();

		if (apasat && !dead)
        {
            // Time.deltaTime is scaled, so once timeScale rises, the score grows faster than real
            // time.
            score += Time.deltaTime;
        }

        if (score > 10 && !dead && Time.timeScale < 2)
        {
            // Adds 0.05 per scaled second. At timeScale 1, it takes roughly 20 seconds to approach
            // 2.
            Time.timeScale+=Time.deltaTime * 0.05f;
        }

        if (Input.touchCount >=1 && !dead)
        {
            if (!apasat)
            {
                scoreText.enabled = true;
                startText.enabled = false;
                apasat = true;
                Time.timeScale = 1;

                musicObject.GetComponent<AudioSource>().enabled = true;
            }

            // Only the first touch is read. A touch exactly at the centre keeps the current target
            // lane.
            if (Input.touches[0].position.x < Screen.width / 2)
            {
                place = new Vector2(-1.5f, -3.25f);
            }
            if (Input.touches[0].position.x > Screen.width / 2)
            {
                place = new Vector2(1.5f, -3.25f);
            }
        }

        if (transform.position.x != place.x && apasat)
        {
            transform.position = Vector2.Lerp(transform.position, place, 0.4f);
        }

        if (score > bestScore)
        {
            PlayerPrefs.SetFloat("BestScore", score);
            bestScore = PlayerPrefs.GetFloat("BestScore");
        }
        // OldScore is rewritten every frame, so the value at death is what a continue restores.
        PlayerPrefs.SetFloat("OldScore", score);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (dead)
        {
            return;
        }
        dead = true;

        explosion.Play();
        Destroy(playerModel.gameObject);
        audioS.Play();
        musicObject.GetComponent<AudioSource>().enabled = false;
        // Resets the accelerated timeScale so the death effects and the button animation play at
        // normal speed.
        Time.timeScale = 1;

        bestScoreText.enabled = true;
        bestScoreText.text = "BEST SCORE: " + ((int)bestScore).ToString();
        tryAgainButton.gameObject.SetActive(true);
        continueButton.gameObject.SetActive(true);
        spawner.gameObject.GetComponent<Spawner>().canSpawn = false;
        canvas.gameObject.GetComponent<Animator>().Play("GameButtonsAnim");
    }
}
