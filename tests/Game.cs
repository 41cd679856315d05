using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts play/'s game afresh in the hub and moves the player as held keys would.
/// </summary>
public class Game {
    public Game() {
        PlayerVariables.money = 10;
        PlayerVariables.Stage = 1;
        PlayerVariables.health = 5;
        PlayerVariables.currentDmg = 2;
        PlayerVariables.Weapon = 0;
        PlayerVariables.Potion = 0;
        PlayerVariables.combat = false;
        Movement.side = false;
        EnemeySpawner.alive = 0;
        Play.Start();
        Do("wait 1");
    }

    public static string Do(string command) {
        return Play.Do(command);
    }

    public static Vector3 At => PlayerVariables.Player.transform.position;

    /// <summary>
    /// Holds a or d, then s or w, for as many frames as take the player to x, y at 0.1 a frame.
    /// </summary>
    public static string Walk(float x, float y) {
        Do($"hold {(x < At.x ? "a" : "d")} {Math.Round(Math.Abs(x - At.x) * 10)}");
        return Do($"hold {(y < At.y ? "s" : "w")} {Math.Round(Math.Abs(y - At.y) * 10)}");
    }

    /// <summary>
    /// Takes the hub's door down and lets the dungeon grow.
    /// </summary>
    public static void Down() {
        Walk(0, -4);
        Do("hold f 1");
        Do("wait 3");
    }

    public static int Rooms() {
        return DungeonStuff.TileData.Cast<int>().Count(v => v != 0);
    }

    public static T[] All<T>() {
        return Object.FindObjectsOfType<T>();
    }
}
