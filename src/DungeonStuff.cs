/*
 * Owns the static dungeon grid that DungeonTile reads and writes. Start resets the grid and seeds
 * its centre cell, and tiles grow until the size budget reaches zero. Update then places an
 * entrance door, an exit door leading back to the Hub and the player, and has the EnemeySpawner on
 * this object fill rooms.
 */
using System.Collections.Generic;
using UnityEngine;

public class DungeonStuff : MonoBehaviour
{
    public int show;
    public static int[,] TileData = new int[12, 12];
    public static int size = 4;
    public static int MaxSize = 21;
    public static List<GameObject> tiles = new List<GameObject>();
    public static int Entrance;
    public static int Exit;
    bool genEE;
    public float dis;

    public GameObject door;
    public GameObject player;
    public GameObject saved;
    public void Start() {
        // Each dungeon begins afresh: the static grid, budget, tiles and enemy count outlive scenes.
        TileData = new int[12, 12];
        size = 4;
        tiles.Clear();
        EnemeySpawner.alive = 0;
        // Value 3 appears in every connect list DungeonTile checks, so tiles on any side of the
        // seeded centre can grow first.
        TileData[6, 6] = 3;
    }
    public void Update() {
        show = size;
        // genEE latches, so doors, player and enemies are placed a single time per dungeon.
        if(!genEE && size <= 0){
            genEE = true;
            GenExitEnter();
            gameObject.GetComponent<EnemeySpawner>().SpawnEnemies();
        }
    }
    public void GenExitEnter() {
        // Index 0 is never picked as entrance. The exit becomes the tile farthest from it,
        // counting only tiles beyond the starting dis, which is raised as farther ones appear;
        // Exit keeps its earlier value if none qualifies.
        Entrance = Random.Range(1, tiles.Count);
        for (int x = 0; x < tiles.Count; x++){
            if(x != Entrance){
                if (Vector2.Distance(tiles[Entrance].transform.position, tiles[x].transform.position) > dis) {
                    Exit = x;
                    dis = Vector2.Distance(tiles[Entrance].transform.position, tiles[x].transform.position);
                }
            }
        }
        Instantiate(door, tiles[Entrance].transform.position, tiles[Entrance].transform.rotation);
        saved = Instantiate(door, tiles[Exit].transform.position, tiles[Exit].transform.rotation);
        saved.GetComponentInChildren<EntranceToDungeon>().scene = "Hub";
        saved.GetComponentInChildren<EntranceToDungeon>().useable = true;
        saved.GetComponentInChildren<EntranceToDungeon>().display = "[F] To Exit";
        Instantiate(player, tiles[Entrance].transform.position, tiles[Entrance].transform.rotation);
    }
}
