/*
 * Pools 100 enemies at the start, inactive, at the spawner's position and parented under
 * enemySpawner. It then activates one every half second, so the last appears after 50 seconds.
 * Each enemy is named by its index, and a Tower reading these children scans them in this order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class EnemySpawner : MonoBehaviour
{
    [SerializeField] private GameObject enemyPrefab;
    [SerializeField] private GameObject enemySpawner;
    GameObject[] enemy = new GameObject[100];

    // Start is called before the first frame update
    void Start()
    {
        CreatePrefabs();

        StartCoroutine(Spawner());
    }

    void CreatePrefabs()
    {
        for (int i = 0; i < enemy.Length; i++)
        {
            enemy[i] = Instantiate(enemyPrefab);
            enemy[i].name = i.ToString();
            enemy[i].SetActive(false);
            enemy[i].transform.position = transform.position;
            enemy[i].transform.SetParent(enemySpawner.transform);
        }
    }

    IEnumerator Spawner()
    {
        for (int i = 0; i < enemy.Length; i++)
        {
            yield return new WaitForSeconds(0.5f);
            enemy[i].SetActive(true);
        }
    }



}
