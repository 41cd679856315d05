/*
 * For Mine 2 or 7, shows bottomDis only while the grid cell below is nonzero; Mine is never
 * re-read here.
 */
using UnityEngine;
using TMPro;

public class Spawnedtile : MonoBehaviour
{
    public int X;
    public int Y;
    public int Mine;
    public GameObject bottomDis;
    void Update() {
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
