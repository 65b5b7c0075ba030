/*
 * Places 25 enemies from the "Enemy" Resources prefab once at start, at random ground positions
 * away from the origin.
 */
using UnityEngine;

public class EnemySpawning : MonoBehaviour
{
    readonly int min = -40;
    readonly int max = 100;
    readonly int amount = 25;
    readonly int spawnMin = -10;
    readonly int spawnMax = 10;

    // Start is called before the first frame update
    void Start()
    {
        Spawn();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void Spawn()
    {
        for (int i = 0; i < amount; i++)
        {
            Vector3 spawnPosition = new Vector3(Random.Range(min, max), 0, Random.Range(min, max));
            // A point is redrawn only when both x and z lie strictly between -10 and 10. For
            // example (5, 0, -3) is redrawn, but (5, 0, 12) is kept.
            while (spawnPosition.x > spawnMin && spawnPosition.x < spawnMax && spawnPosition.z > spawnMin && spawnPosition.z < spawnMax)
                spawnPosition = new Vector3(Random.Range(min, max), 0, Random.Range(min, max));

            Instantiate(Resources.Load("Enemy"), spawnPosition, Quaternion.identity);
        }
    }

}
