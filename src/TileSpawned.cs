/*
 * Re-reads its grid cell each frame and, for room types 2 or 7, shows bottomDis only while the
 * cell below is nonzero.
 */
using UnityEngine;
using TMPro;

public class TileSpawned : MonoBehaviour
{
    public int X;
    public int Y;
    public int Mine;
    public GameObject bottomDis;
    void Update() {
        Mine = DungeonStuff.TileData[X, Y];
        if(Mine == 2 || Mine == 7){
            if(DungeonStuff.TileData[X, Y - 1] == 0){
                bottomDis.SetActive(false);
            }
            else{
                bottomDis.SetActive(true);
            }
        }
    }
}
