using UnityEngine;

public class Enemy : MonoBehaviour {

    public float speed;

    // Update is called once per frame
    void Update () {
        // Moves down in world units per second, so it speeds up along with Time.timeScale.
        transform.Translate(new Vector3(0, -speed * Time.deltaTime,0));

        // Below y -6 the obstacle is removed.
        if (transform.position.y <= -6)
        {
            Destroy(gameObject);
        }
    }
}
