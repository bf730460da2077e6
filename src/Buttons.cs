/*
 * Handlers for the UI buttons. Start and Try Again reload the Game scene. Continue plays a
 * rewarded video ad. If the ad finishes or is skipped, it reloads the scene and sets the
 * ContinueScore flag, which Player.Start reads to restore the previous score.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Buttons : MonoBehaviour {

    public Text adText;
    public GameObject player;

    public void StartButton()
    {
        SceneManager.LoadScene("Game");
    }

    public void TryAgain()
    {
        SceneManager.LoadScene("Game");
    }

    public void Continue()
    {
        if (Advertisement.IsReady())
        {
            // HandleShowResult runs when the ad ends, and the result decides whether the run
            // continues.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            adText.enabled = true;
        }
    }
    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            SceneManager.LoadScene("Game");
            // The flag is written after LoadScene but still arrives before the reloaded
            // Player.Start, because the scene switch completes on the next frame.
            PlayerPrefs.SetInt("ContinueScore", 1);
        }
        if (result == ShowResult.Skipped)
        {
            SceneManager.LoadScene("Game");
            PlayerPrefs.SetInt("ContinueScore", 1);
        }
        if (result == ShowResult.Failed)
        {
            adText.enabled = true;
        }
    }
}
