/*
 * Grows the dungeon one room per tile slot. Each tile that is neither gen nor edge polls every
 * physics step, and when a neighbouring grid cell holds a matching type, it spawns a random room
 * from its become list. It then writes that type into DungeonStuff.TileData, spends one unit of
 * size and joins DungeonStuff.tiles. A gen tile places options[3] instead. Once size reaches zero,
 * slots that never became rooms cap each matching neighbouring side with a closing piece, and
 * minus marks a slot as filled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class DungeonTile : MonoBehaviour
{
    public int X;
    public int Y;
    public int be;
    public int enemeys;
    public bool gen;
    public bool close;
    public bool edge;
    public bool L, R, U, D;
    public GameObject[] options;
    public GameObject[] closing;
    public GameObject[] positions;
    public GameObject saved;
    public int Left;
    public int Right;
    public int Up;
    public int Down;
    public int Mine;
    public int minus;
    public int[] connect;
    public int[] become;
    void Start() {
        // Tiles sit 5 units apart, so a tile at (30, 15) maps to grid cell (6, 3); neighbour reads
        // need both indices within 1..10 of the 12x12 grid.
        X = System.Convert.ToInt32(transform.position.x / 5);
        Y = System.Convert.ToInt32(transform.position.y / 5);
        if(gen){
            Instantiate(options[3], transform.position, transform.rotation);
        }
        else if(!edge){
            StartCoroutine(check());
        }
    }
    /// <summary>
    /// Checks right, left, up, then down, and the first matching neighbour fills the slot. The
    /// coroutine reschedules itself each physics step while size remains and gen is false.
    /// </summary>
    IEnumerator check(){
        yield return new WaitForFixedUpdate();
        if (!gen && DungeonStuff.size > 0) {
            connect = new int[] {0, 2, 3, 5, 6, 7};
            become = new int[] {0, 2, 3, 4, 5, 7};
            Check(DungeonStuff.TileData[X + 1, Y], connect, become);
        }
        if (!gen && DungeonStuff.size > 0) {
            connect = new int[] {0, 2, 3, 4, 5, 7};
            become = new int[] {0, 2, 3, 5, 6, 7};
            Check(DungeonStuff.TileData[X - 1, Y], connect, become);
        }
        if(!gen && DungeonStuff.size > 0){
            connect = new int[] {0, 1, 3, 4, 5, 6};
            become = new int[] {0, 1, 3, 4, 6, 7};
            Check(DungeonStuff.TileData[X, Y + 1], connect, become);
        }
        if(!gen && DungeonStuff.size > 0){
            connect = new int[] {0, 1, 3, 4, 6, 7};
            become = new int[] {0, 1, 3, 4, 5, 6};
            Check(DungeonStuff.TileData[X, Y - 1], connect, become);
        }
        if(!gen && DungeonStuff.size > 0){
            StartCoroutine(check());
        }
    }
    void Update(){
        Right = DungeonStuff.TileData[X + 1, Y];
        Left = DungeonStuff.TileData[X - 1, Y];
        Up = DungeonStuff.TileData[X, Y + 1];
        Down = DungeonStuff.TileData[X, Y - 1];
        Mine = DungeonStuff.TileData[X, Y];
        // After the budget is spent, only empty slots (minus 0, not gen) cap their sides. Each
        // side flag latches once its closing piece is placed.
        if(DungeonStuff.size <= 0 && minus == 0 && !gen){
            if(!L){
                connect = new int[] {0, 2, 3, 5, 6, 7};
                be = 1;
                L = Close(DungeonStuff.TileData[X + 1, Y], connect, be);
            }
            if(!R){
                connect = new int[] {0, 2, 3, 4, 5, 7};
                be = 2;
                R = Close(DungeonStuff.TileData[X - 1, Y], connect, be);
            }
            if(!U){
                connect = new int[] {0, 1, 3, 4, 5, 6};
                be = 3;
                U = Close(DungeonStuff.TileData[X, Y + 1], connect, be);
            }
            if(!D){
                connect = new int[] {0, 1, 3, 4, 6, 7};
                be = 4;
                D = Close(DungeonStuff.TileData[X, Y - 1], connect, be);
            }
        }
    }
    public bool Close(int num, int[] connectTo, int become){
        // Entry 0 of connectTo is skipped, so an empty neighbour cell (0) never triggers a cap.
        if (num == connectTo[1] || num == connectTo[2] || num == connectTo[3] || num == connectTo[4] || num == connectTo[5]) {
            Instantiate(closing[become], transform.position, transform.rotation);
            return true;
        }
        else{
            return false;
        }
    }
    void Check(int num, int[] connectTo, int[] beCome){
        // The integer Range excludes 6, so pick is 1..5 and beCome[0] is never picked.
        int pick = Random.Range(1, 6);
        if (num == connectTo[1] || num == connectTo[2] || num == connectTo[3] || num == connectTo[4] || num == connectTo[5]) {
            if (!gen && DungeonStuff.size > 0 && minus == 0) {
                    saved = Instantiate(options[beCome[pick]], transform.position, transform.rotation);
                    saved.GetComponent<TileSpawned>().X = X;
                    saved.GetComponent<TileSpawned>().Y = Y;
                    // Mine gets the cell's value before the next line overwrites it with the
                    // chosen room type.
                    saved.GetComponent<TileSpawned>().Mine = DungeonStuff.TileData[X, Y];
                    DungeonStuff.TileData[X, Y] = beCome[pick];
                    DungeonStuff.size--;
                    DungeonStuff.tiles.Add(gameObject);
                    // minus becomes nonzero here, which makes later Check calls and the Update
                    // capping pass do nothing for this slot.
                    minus -= 1;
                    gen = false;
            }
        }
    }
}
