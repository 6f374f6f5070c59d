/*
 * Builds an endless track from 50-unit tiles. Start places five random tiles in a row along z.
 * Whenever the player moves far enough ahead, Update spawns one tile at the far end and destroys
 * the oldest, so the count stays at five. RandomPrefabIndex picks a prefab different from the
 * previous one and narrows the pool by the Difficulty score. spawnZ, the z of the next tile, and
 * activeTiles, kept oldest first, are shared by spawning and deletion.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TileManager : MonoBehaviour
{
    public GameObject[] tilePrefabs;

    Transform playerTransform;
    /// <summary>
    /// Z of the next tile; it moves forward by tileLength after each spawn.
    /// </summary>
    float spawnZ = 49.0f;
    float tileLength = 50.0f;
    int tilesOnScreen = 5;
    float safeZone = 50.0f;

    List<GameObject> activeTiles;
    int lastPrefabIndex = 0;

    void Start()
    {
        activeTiles = new List<GameObject>();

        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;

        for(int i = 0; i < tilesOnScreen; i ++){
            SpawnTile();
        }
    }

    void Update()
    {
        // After the five starting tiles spawnZ is 299, so the first swap happens once the player
        // passes z 99 (99 - 50 > 299 - 250). Each swap moves that point 50 further.
        if(playerTransform.position.z - safeZone > (spawnZ - tilesOnScreen * tileLength))
        {
            SpawnTile();
            DeleteTile();
        }
    }

    void SpawnTile(int prefabIndex = -1)
    {
        GameObject go = Instantiate(tilePrefabs[RandomPrefabIndex()]);
        go.transform.SetParent(transform);
        go.transform.position = Vector3.forward * spawnZ;
        spawnZ += tileLength;
        activeTiles.Add(go);
    }

    void DeleteTile()
    {
        Destroy(activeTiles[0]);
        activeTiles.RemoveAt(0);
    }

    int RandomPrefabIndex()
    {
        // Returns 0 before the loops, which need at least two choices to ever exit.
        if(tilePrefabs.Length <= 1)
        {
            return 0;
        }

        int randomIndex = lastPrefabIndex;
        while(randomIndex == lastPrefabIndex)
        {
            randomIndex = Random.Range(0, tilePrefabs.Length);
        }

        //distance play range
        while((FindObjectOfType<Difficulty>().score) < 20.0f && (randomIndex >= 6 || randomIndex == lastPrefabIndex))
        {
            randomIndex = Random.Range(0, tilePrefabs.Length);
        }

        while((FindObjectOfType<Difficulty>().score) > 20.0f && (FindObjectOfType<Difficulty>().score) < 40.0f && (randomIndex >= 14 || randomIndex == lastPrefabIndex))
        {
            randomIndex = Random.Range(0, tilePrefabs.Length);
        }

        while((FindObjectOfType<Difficulty>().score) > 40.0f && randomIndex == lastPrefabIndex)
        {
            randomIndex = Random.Range(0, tilePrefabs.Length);
        }
       
        lastPrefabIndex = randomIndex;

        // In the Collection scene index 20 is returned regardless, after lastPrefabIndex has
        // already stored the random pick.
        if(SceneManager.GetActiveScene().name == "Collection")
        {
            randomIndex = 20;
        }

        return randomIndex;
    }
}
