/*
 * Spawns one enemy each time the timer exceeds spawnRate and keeps going until Player clears
 * canSpawn.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {

    public GameObject enemy1,enemy2;
    public Transform spawn1,spawn2;
    public float spawnRate;
    public bool canSpawn = true;
    float timer;
    int ran;

	void Start ()
    {
        timer = 0;
    }

	void Update ()
    {
        if (canSpawn)
        {
            // The integer Random.Range excludes the upper bound, so ran is 1 to 4. A value of 2 or
            // 3 spawns enemy1 at spawn1, and 1 or 4 spawns enemy2 at spawn2, each with even odds.
            ran = Random.Range(1, 5);

            timer += Time.deltaTime;

            if (timer > spawnRate)
            {
                timer = 0;
                if (ran == 2 || ran == 3)
                {
                    Instantiate(enemy1, spawn1.position, enemy1.transform.rotation);
                }
                if (ran == 1 || ran == 4)
                {
                    Instantiate(enemy2, spawn2.position, enemy2.transform.rotation);
                }
            }
        }
    }
}
