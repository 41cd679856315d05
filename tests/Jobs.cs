/*
 * Tests that each play one job of the game through Play.Do, the same commands a console player
 * types, and then check both the returned text view and the scene state behind it. Every test
 * starts from the Game constructor, which resets the shared statics and loads a fresh hub, so
 * tests depend on running one at a time. Grid and Next read the dungeon's tile array directly to
 * check what generation placed, while Map, View and FindObjectsOfType check what the scene shows.
 * Dungeon generation is random, so one test reloads the dungeon until it has seen both outcomes it
 * needs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// One test a job of the game, played through play/'s scenes and commands.
/// </summary>
public class Jobs : Game {
    /// <summary>
    /// The generator's grid of cell values, read straight from DungeonStuff.
    /// </summary>
    static int[,] Grid => DungeonStuff.TileData;

    /// <summary>
    /// Gives the values right of, left of, above and below the cell, in that order; x and y must
    /// leave a cell on each side within the array.
    /// </summary>
    static int[] Next(int x, int y) {
        return new[] { Grid[x + 1, y], Grid[x - 1, y], Grid[x, y + 1], Grid[x, y - 1] };
    }

    [Fact]
    public void DungeonGrowsFourRoomsFromTheCentre() {
        Down();
        string[] rows = Do("map").Split('\n');
        // Map prints the highest y first, so with top index 11 this picks the row for y = 6, and
        // character 6 is x = 6: the centre holds 3.
        Assert.Equal("3", rows[11 - 6].Substring(6, 1));
        // Five non-empty cells across the printed grid rows: the centre and the four grown rooms.
        Assert.Equal(5, rows.Take(12).Sum(r => r.Count(c => c != '.')));
        Assert.Equal(4, DungeonStuff.tiles.Count);
        foreach (DungeonTile t in DungeonStuff.tiles.Select(o => o.GetComponent<DungeonTile>())) {
            Assert.NotEqual(0, Grid[t.X, t.Y]);
            Assert.True(Next(t.X, t.Y).Sum() > 0);
        }
    }

    [Fact]
    public void SealsOnlyFacesThatMeetRooms() {
        var bottoms = new HashSet<bool>();
        // Generation is random, so the dungeon is reloaded up to 300 times until both a shown and
        // a hidden bottom mark have been seen.
        for (int i = 0; i < 300 && bottoms.Count < 2; i++) {
            // Called outside a frame, so the scene is replaced at once; three frames then let the
            // generator run.
            SceneManager.LoadScene("Dungeon");
            Do("wait 3");
            var seals = Loop.objects.Where(o => o.name == "seal").Select(o => ((int)o.transform.position.x / 5, (int)o.transform.position.y / 5)).ToList();
            for (int x = 1; x <= 10; x++) {
                for (int y = 1; y <= 10; y++) {
                    // Room cells and empty cells with no room beside them never get a seal, and
                    // every empty cell beside a room of value 3 gets one.
                    if (Grid[x, y] != 0 || Next(x, y).Sum() == 0) { Assert.DoesNotContain((x, y), seals); }
                    else if (Next(x, y).Contains(3)) { Assert.Contains((x, y), seals); }
                }
            }
            foreach (TileSpawned t in All<TileSpawned>().Where(t => t.Mine == 2 || t.Mine == 7)) {
                // Rooms of kind 2 or 7 show their bottom mark exactly when the cell below them
                // holds a room.
                Assert.Equal(Grid[t.X, t.Y - 1] != 0, t.bottomDis.activeSelf);
                bottoms.Add(t.bottomDis.activeSelf);
            }
        }
        Assert.Equal(2, bottoms.Count);
    }

    [Fact]
    public void PlacesDoorsPlayerAndTwoEnemies() {
        Down();
        Vector3 entrance = DungeonStuff.tiles[DungeonStuff.Entrance].transform.position;
        // Single throws unless exactly one usable door exists; that one leads back to the hub.
        EntranceToDungeon exit = All<EntranceToDungeon>().Single(d => d.useable);
        Assert.Equal(("Hub", "[F] To Exit"), (exit.scene, exit.display));
        Assert.Equal(entrance, All<EntranceToDungeon>().Single(d => !d.useable).transform.position);
        Assert.Equal(entrance, At);
        float far = DungeonStuff.tiles.Max(t => Vector2.Distance(entrance, t.transform.position));
        // The exit stands on the tile farthest from the entrance, compared to 3 decimal places.
        Assert.Equal(far, Vector2.Distance(entrance, exit.transform.position), 3);
        Vector3[] homes = All<GenEnemey>().Select(e => e.startPos).ToArray();
        Assert.Equal(2, homes.Distinct().Count());
        Assert.DoesNotContain(entrance, homes);
        Assert.DoesNotContain(exit.transform.position, homes);
        // One more frame refreshes the HUD text, which then counts two enemies.
        Assert.Contains("enemies 2", Do("wait 1"));
    }

    [Fact]
    public void KeysMoveAndButtonsMirrorThePlayer() {
        // The player moves 0.1 a frame, so 10 frames of d reach x = 1.
        Do("hold d 10");
        Assert.Equal(1, At.x, 3);
        // Holding a and d together still moves right, from 1 to 2.
        Do("hold ad 10");
        Assert.Equal(2, At.x, 3);
        Do("hold ws 10");
        Do("wait 5");
        Assert.Equal(new Vector3(2, -1, 0), At);
        Assert.Contains("facing left", Do("left"));
        Assert.Contains("facing right", Do("right"));
    }

    [Fact]
    public void WeaponAimsAtThePointerAndSwingsForAtkSpeed() {
        Movement m = All<Movement>()[0];
        // With the player at the origin, a click at (3, 0) puts the weapon 0.8 along that
        // direction, at (0.8, 0).
        Do("click 3 0");
        Assert.Equal(new Vector3(0.8f, 0, 0), m.dis.transform.position);
        Assert.Equal("fist", m.dis.GetComponent<SpriteRenderer>().sprite.name);
        // atkSpeed 0.5 s at 0.02 s a frame is 25 frames: combat still holds after 24 and has ended
        // one frame later.
        Do("wait 24");
        Assert.True(PlayerVariables.combat);
        Do("wait 1");
        Assert.False(PlayerVariables.combat);
        PlayerVariables.Weapon = 1;
        Do("wait 1");
        Assert.Equal("sword", m.dis.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void EnemyHuntsHitsAndDiesToSwings() {
        Down();
        GenEnemey e = All<GenEnemey>()[0];
        // Walks to the enemy's home, steps 1.5 units toward it, then waits for the enemy to close
        // in.
        Walk(e.startPos.x, e.startPos.y);
        Do($"hold {(e.transform.position.y > At.y ? "s" : "w")} 15");
        Do("wait 150");
        Assert.InRange(Vector2.Distance(e.transform.position, At), 0.38f, 0.4f);
        int health = PlayerVariables.health;
        // Waits at most 60 frames for the first hit; the second must land after 45 more frames and
        // by 55, around the 50 frames that a 1 s atkspeed takes at 0.02 s.
        for (int i = 0; i < 60 && PlayerVariables.health == health; i++) { Do("wait 1"); }
        Do("wait 45");
        Assert.Equal(health - 1, PlayerVariables.health);
        Do("wait 10");
        Assert.Equal(health - 2, PlayerVariables.health);
        float before = e.health;
        // Each swing must take exactly currentDmg (2 from the reset) off the enemy's health; five
        // swings cover the largest starting health of 10.
        for (int swing = 1; swing <= 5 && e.health > 0; swing++) {
            Do("wait 2");
            Do($"click {e.transform.position.x} {e.transform.position.y}");
            Do("wait 24");
            Assert.Equal(before - swing * PlayerVariables.currentDmg, e.health);
        }
        Assert.Single(All<GenEnemey>());
        Assert.Contains("enemies 1", Do("wait 1"));
    }

    [Fact]
    public void HudShowsCoinsEnemiesAndHealthBar() {
        PlayerVariables.money = 7;
        PlayerVariables.health = 2;
        EnemeySpawner.alive = 3;
        // Stats set directly show on the next frame's HUD line, with health 2 giving a bar scale
        // of 0.4.
        Assert.StartsWith("Hub  coins 7  enemies 3  health 0.4\n", Do("wait 1"));
    }

    [Fact]
    public void DoorsGoDownAndBackAndDownAgain() {
        // Loading the hub clears locked, and leaving the dungeon clears it again and raises Stage
        // from 1 to 2.
        PlayerVariables.locked = true;
        Play.Start();
        Do("wait 1");
        Assert.False(PlayerVariables.locked);
        Assert.Contains("door: [F] To Enter", Walk(0, -4));
        Do("hold f 1");
        Assert.Equal("Dungeon", Loop.scene);
        Do("wait 3");
        Vector3 exit = All<EntranceToDungeon>().Single(d => d.useable).transform.position;
        Assert.Contains("door: [F] To Exit", Walk(exit.x, exit.y));
        PlayerVariables.locked = true;
        Do("hold f 1");
        Assert.Equal(("Hub", 2, false), (Loop.scene, PlayerVariables.Stage, PlayerVariables.locked));
        Do("wait 1");
        Down();
        // The second dungeon grows the same four tiles, five rooms and two enemies.
        Assert.Equal((4, 5, 2), (DungeonStuff.tiles.Count, Rooms(), All<GenEnemey>().Length));
        Assert.Contains("enemies 2", Do("wait 1"));
    }

    [Fact]
    public void WeaponShopSellsTheExpressionAsDamage() {
        string view = Walk(-4, 0);
        Assert.Contains("weapon price: 6", view);
        Assert.Contains("shown: coin", view);
        // The expression is two single digits joined by " + ", and buying sets the damage to their
        // sum; money goes from 10 to 4.
        Match m = Regex.Match(view, @"weapon expression: (\d) \+ (\d)");
        Do("click -4 0");
        Assert.Equal((4, true, 1), (PlayerVariables.money, PlayerVariables.locked, PlayerVariables.Weapon));
        Assert.Equal(int.Parse(m.Groups[1].Value) + int.Parse(m.Groups[2].Value), PlayerVariables.currentDmg);
        Assert.Empty(All<PickUp>());
    }

    [Fact]
    public void PotionShopSellsANamedPotion() {
        string view = Walk(4, 0);
        int potion = All<PotionPickUp>()[0].potion;
        Assert.Contains("potion price: 5", view);
        Assert.Matches(@"potion name: \w", view);
        Do("hold f 1");
        // Pressing f at the stand buys the potion: money goes from 10 to 5, and Potion takes the
        // stand's value.
        Assert.Equal((5, potion), (PlayerVariables.money, PlayerVariables.Potion));
        Assert.Empty(All<PotionPickUp>());
    }

    [Fact]
    public void CatTypesItsNextLineNearby() {
        Cat cat = All<Cat>()[0];
        Walk(0, 4);
        Do("hold f 1");
        string view = Do("wait 3");
        // The line appears a letter at a time, so after three frames only "Me" shows.
        Assert.Contains("cat says: Me\n", view);
        Assert.Contains("shown: panel", view);
        Do("hold f 1");
        Do("hold f 1");
        // Two more presses move the cat to its third line, index 2.
        Assert.Equal(2, cat.line);
        // Walking back to the origin, out of the cat's reach, hides the panel.
        Assert.DoesNotContain("panel", Walk(0, 0));
    }
}
