using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

/// <summary>
/// Keeps up to maxSpawn networked enemies alive around this spawner, replacing them as they die.
/// </summary>
public class SpawnerEnemy : MonoBehaviour
{
    [SerializeField] private GameObject m_EnemyPrefab;
    [SerializeField] private float timeSpawn;
    [SerializeField] private int maxSpawn;

    private int currentSpawnCount = 0;

    private void Start()
    {
        // Start spawning enemies
        StartCoroutine(SpawnEnemies());
    }

    IEnumerator SpawnEnemies()
    {
        // Each pass waits 1 s, then a random 3 s to timeSpawn, so timeSpawn should be at least 3.
        while (currentSpawnCount < maxSpawn)
        {
            print("currentSpawnCount" + currentSpawnCount);

            // Wait for the first enemy to spawn before spawning another one
            yield return new WaitForSeconds(1f);
            yield return StartCoroutine(SpawnEnemy());
        }
    }

    IEnumerator SpawnEnemy()
    {
        print("currentSpawnCount: " + currentSpawnCount);
        yield return new WaitForSeconds(Random.Range(3f, timeSpawn));

        // Checks the limit again after the wait, because a death in the meantime may have started
        // a second loop.
        if (currentSpawnCount < maxSpawn)
        {
            

            // Calculate a random position within the spawner's area
            float randomX = Random.Range(transform.position.x - 4, transform.position.x + 3);
            // The area is offset from the spawner's centre: x from -4 to +3, y from -3 to +4.
            float randomY = Random.Range(transform.position.y - 3, transform.position.y + 4);

            // Spawn the enemy at the random position
            GameObject newEnemy = PhotonNetwork.Instantiate(m_EnemyPrefab.name, new Vector3(randomX, randomY, 0), Quaternion.identity);

            // Counted only when something is actually spawned; each death takes one off.
            currentSpawnCount += 1;

            // Attach the OnEnemyDeath method to the enemy's OnDeath event
            Enemy enemy = newEnemy.GetComponent<Enemy>();
            if (enemy != null)
            {
                enemy.OnDeath += OnEnemyDeath;
            }
        }
        else
        {
            print("Max Spawn!!!");
        }

        
    }

    /// <summary>
    /// Each death starts a fresh spawn loop, which runs alongside any loop that is still going.
    /// </summary>
    void OnEnemyDeath(GameObject enemy)
    {
        // Handle the enemy's death event
        currentSpawnCount -= 1;
        print("currentSpawnCount" + currentSpawnCount);

        // Resume spawning
        StartCoroutine(SpawnEnemies());

    }
}
