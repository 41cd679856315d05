/*
 * Places enemies after the dungeon is built. Each of two rounds draws random tiles until one is
 * neither entrance nor exit and holds no enemies, then spawns an enemy there anchored to that
 * tile. A round ends only when such a tile is drawn.
 */
using UnityEngine;

public class EnemeySpawner : MonoBehaviour
{
    public static int alive;
    bool doit;
    public static int ammount = 10;

    public GameObject[] enems;
    public GameObject saved;
    public void SpawnEnemies(){
        for (int x = 1; x <= 2; x++){
            doit = true;
            while (doit) {
                int tile = Random.Range(0, DungeonStuff.tiles.Count);
                if(tile != DungeonStuff.Entrance && DungeonStuff.Exit != tile && DungeonStuff.tiles[tile].GetComponent<DungeonTile>().enemeys == 0){
                    doit = false;
                    // Random.Range(1, 1) returns 1, so this loop spawns exactly one enemy per
                    // chosen tile.
                    for(int n = 1; n <= Random.Range(1, 1); n++){
                        alive++;
                        DungeonStuff.tiles[tile].GetComponent<DungeonTile>().enemeys++;
                        // enemeys is incremented first, so the first enemy uses positions[1]; the
                        // prefab comes from enems[1..4].
                        saved = Instantiate(enems[Random.Range(1, 5)], DungeonStuff.tiles[tile].GetComponent<DungeonTile>().positions[DungeonStuff.tiles[tile].GetComponent<DungeonTile>().enemeys].transform.position, DungeonStuff.tiles[tile].transform.rotation);
                        saved.GetComponent<GenEnemey>().startPos = DungeonStuff.tiles[tile].transform.position;
                    }
                }
            }
        }
    }
}
