// The host: composes the Hub and Dungeon scenes in code, with blank placeholder art, and runs
// them through the engine stand-in's loop on typed commands.
using System;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the two scenes, reads one command a line and prints the view after each.
/// </summary>
public static class Play {
    /// <summary>
    /// Sent back for an empty, unknown or malformed line, such as "hold f" with no count; no frame
    /// runs then.
    /// </summary>
    const string Help = "commands: hold KEYS N (keys of w a s d f) | wait N | click X Y | left | right | map\n";
    /// <summary>
    /// The last clicked point; it is passed to every later frame, so Input.mousePosition keeps it
    /// until the next click.
    /// </summary>
    static Vector3 pointer;

    /// <summary>
    /// Runs until the input ends, which is when ReadLine gives null, and prints the view after each
    /// line.
    /// </summary>
    public static void Main() {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) {
            Console.Write(Do(line));
        }
    }

    /// <summary>
    /// Registers the scenes and loads the hub.
    /// </summary>
    public static void Start() {
        // Both builders must be registered before LoadScene, because Loop.Load calls
        // builders[name] at once when no frame is running.
        SceneManager.builders["Hub"] = Hub;
        SceneManager.builders["Dungeon"] = Dungeon;
        SceneManager.LoadScene("Hub");
    }

    /// <summary>
    /// Runs one command and returns the view after it.
    /// </summary>
    public static string Do(string line) {
        // RemoveEmptyEntries lets repeated spaces through, and an empty line gives c == "" and so
        // the help text.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string c = w.Length > 0 ? w[0] : "";
        int n;
        float x, y;
        if (c == "hold" && w.Length == 3 && int.TryParse(w[2], out n)) {
            // Keys stay held on every frame, but they count as just pressed only on the first, so
            // "hold f 3" gives GetKeyDown("f") once and GetKey("f") three times. Input.GetKey
            // tests whether the string contains the key, so "ad" holds both a and d.
            for (int i = 0; i < n; i++) { Loop.Frame(w[1], i == 0 ? w[1] : "", pointer, false); }
        }
        else if (c == "wait" && w.Length == 2 && int.TryParse(w[1], out n)) {
            for (int i = 0; i < n; i++) { Loop.Frame("", "", pointer, false); }
        }
        else if (c == "click" && w.Length == 3 && float.TryParse(w[1], out x) && float.TryParse(w[2], out y)) {
            // The click is one frame with click set; the stub loop sends OnMouseDown to scripts
            // whose collider circle contains the point.
            pointer = new Vector3(x, y, 0);
            Loop.Frame("", "", pointer, true);
        }
        else if (c == "left" || c == "right") {
            // Takes the first active Sided; Hud adds one to the hud in both scenes, and with none,
            // [0] would throw.
            Sided s = Object.FindObjectsOfType<Sided>()[0];
            if (c == "left") { s.Left(); } else { s.Right(); }
            Loop.Frame("", "", pointer, false);
        }
        else if (c == "map") {
            // Map runs no frame; it prints the tile grid and marks above the current view.
            return Map() + View();
        }
        else {
            return Help;
        }
        return View();
    }

    static string Map() {
        var sb = new StringBuilder();
        int[,] grid = DungeonStuff.TileData;
        // Rows are printed from the highest y down, so north is at the top; a zero cell prints as
        // "." and any other value as its digits.
        for (int y = grid.GetLength(1) - 1; y >= 0; y--) {
            for (int x = 0; x < grid.GetLength(0); x++) { sb.Append(grid[x, y] == 0 ? "." : grid[x, y].ToString()); }
            sb.Append('\n');
        }
        foreach (GameObject o in Loop.objects.Where(o => o.name == "seal")) {
            // Tiles stand 5 units apart at (5x, 5y), so a seal on a tile's spot gives its grid
            // cell here, e.g. 30, 35 gives 6 7.
            sb.Append($"seal {o.transform.position.x / 5} {o.transform.position.y / 5}\n");
        }
        // Lists only the rooms whose bottom mark a script has switched on.
        foreach (TileSpawned t in Object.FindObjectsOfType<TileSpawned>().Where(t => t.bottomDis.activeSelf)) {
            sb.Append($"bottom {t.X} {t.Y}\n");
        }
        return sb.ToString();
    }

    static string View() {
        var sb = new StringBuilder();
        UI ui = Object.FindObjectsOfType<UI>()[0];
        // Health is the bar's x scale, shown with at most two decimals, e.g. 0.4.
        sb.Append($"{Loop.scene}  coins {ui.coins.text}  enemies {ui.enemies.text}  health {ui.bar.transform.localScale.x:0.##}\n");
        foreach (Movement m in Object.FindObjectsOfType<Movement>()) {
            sb.Append($"player {m.transform.position.x:0.0} {m.transform.position.y:0.0} facing {(m.transform.localScale.x < 0 ? "left" : "right")}\n");
        }
        foreach (TextMeshPro t in Object.FindObjectsOfType<TextMeshPro>().Where(t => t.text != "")) {
            sb.Append($"{t.gameObject.name}: {t.text}\n");
        }
        // Coin, Ex and panel are marks that start off (see Mark), so they show here only after a
        // script turns them on.
        string[] shown = Loop.objects.Where(o => o.activeInHierarchy && (o.name == "coin" || o.name == "Ex" || o.name == "panel")).Select(o => o.name).ToArray();
        if (shown.Length > 0) { sb.Append($"shown: {string.Join(", ", shown)}\n"); }
        // Doors and enemies are listed only in the dungeon.
        if (Loop.scene == "Dungeon") {
            foreach (EntranceToDungeon d in Object.FindObjectsOfType<EntranceToDungeon>()) {
                sb.Append($"door {d.transform.position.x:0.0} {d.transform.position.y:0.0}\n");
            }
            foreach (GenEnemey e in Object.FindObjectsOfType<GenEnemey>()) {
                sb.Append($"enemy {e.transform.position.x:0.0} {e.transform.position.y:0.0} health {e.health}/{e.maxhealth}\n");
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Runs inside Loop.Load after the old scene is cleared, and every object made here joins the
    /// scene as its GameObject is constructed.
    /// </summary>
    static void Hub() {
        Hud();
        Player();
        Make("spawn", 0, 0).AddComponent<HubSpawn>();
        GameObject w = Make("weapon stand", -4, 0);
        PickUp pick = w.AddComponent<PickUp>();
        pick.cost = Text("weapon price", w);
        pick.equation = Text("weapon expression", w);
        pick.coin = Mark("coin", w);
        pick.Ex = Mark("Ex", w);
        // A Collider2D of default radius 0.5 lets a click within 0.5 of (-4, 0) reach the stand's
        // scripts.
        w.AddComponent<Collider2D>();
        pick.Cost = 6;
        pick.dis = 1.5f;
        GameObject p = Make("potion stand", 4, 0);
        PotionPickUp potion = p.AddComponent<PotionPickUp>();
        potion.cost = Text("potion price", p);
        potion.equation = Text("potion name", p);
        potion.Cost = 5;
        potion.dis = 1.5f;
        GameObject c = Make("cat", 0, 4);
        Cat cat = c.AddComponent<Cat>();
        // The first entry is empty.
        cat.say = new[] { "", "Meow. The stands sell weapons and potions.", "Go down the door when you are ready." };
        cat.disObj = Mark("panel", c);
        cat.texty = Text("cat says", cat.disObj);
        cat.dis = 1.5f;
        // The only usable hub door; it leads to Dungeon and stands at (0, -4), where tests walk to
        // take it.
        Door(0, -4, true, "Dungeon", "[F] To Enter");
    }

    /// <summary>
    /// Objects passed to Loop.Prefab are taken out of the scene, so they never run and serve only
    /// as originals for Instantiate.
    /// </summary>
    static void Dungeon() {
        Hud();
        GameObject g = Make("generator", 0, 0);
        DungeonStuff stuff = g.AddComponent<DungeonStuff>();
        EnemeySpawner spawner = g.AddComponent<EnemeySpawner>();
        // The door prefab is unusable and has no scene or text of its own, and the player is built
        // whole and then taken out of the scene as a prefab.
        stuff.door = Loop.Prefab(Door(0, 0, false, "", ""));
        stuff.player = Loop.Prefab(Player());
        stuff.dis = 1;
        // These arrays are one longer than what they hold, with index 0 left null, and are filled
        // from index 1 up.
        spawner.enems = new GameObject[5];
        // Enemies 1 to 4 get health 4, 6, 8 and 10.
        for (int i = 1; i <= 4; i++) { spawner.enems[i] = Loop.Prefab(Enemy(2 + 2 * i)); }
        var options = new GameObject[8];
        for (int i = 1; i <= 7; i++) {
            options[i] = Loop.Prefab(Make("room" + i, 0, 0));
            options[i].AddComponent<TileSpawned>().bottomDis = Mark("bottom", options[i]);
        }
        var closing = new GameObject[5];
        for (int i = 1; i <= 4; i++) { closing[i] = Loop.Prefab(Make("seal", 0, 0)); }
        // A 10 by 10 field of tiles at 5 to 50 on each axis; the tile at cell (6, 6) is the
        // generator, and the tiles on the border are edges.
        for (int x = 1; x <= 10; x++) {
            for (int y = 1; y <= 10; y++) {
                GameObject o = Make("tile", 5 * x, 5 * y);
                DungeonTile t = o.AddComponent<DungeonTile>();
                t.gen = x == 6 && y == 6;
                t.edge = x == 1 || x == 10 || y == 1 || y == 10;
                t.options = options;
                t.closing = closing;
                // Three spots under each tile, at local offsets (0, 0), (-1, 1) and (1, -1).
                t.positions = new[] { Make("spot", 0, 0, o), Make("spot", -1, 1, o), Make("spot", 1, -1, o) };
            }
        }
    }

    /// <summary>
    /// The position is local, so it is an offset from the parent when there is one.
    /// </summary>
    static GameObject Make(string name, float x, float y, GameObject parent = null) {
        var o = new GameObject(name, parent);
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    static TextMeshPro Text(string name, GameObject parent) {
        return Make(name, 0, 0, parent).AddComponent<TextMeshPro>();
    }

    /// <summary>
    /// A mark that scripts switch on and off; it starts off.
    /// </summary>
    static GameObject Mark(string name, GameObject parent) {
        // Marks start off, and View and Map report them only once a script switches them on.
        GameObject o = Make(name, 0, 0, parent);
        o.SetActive(false);
        return o;
    }

    /// <summary>
    /// Both scenes need a camera, because a click frame reads Camera.main, which takes the first
    /// active camera and would throw with none.
    /// </summary>
    static void Hud() {
        Make("camera", 0, 0).AddComponent<Camera>();
        GameObject h = Make("hud", 0, 0);
        UI ui = h.AddComponent<UI>();
        ui.coins = Make("coins", 0, 0, h).AddComponent<TextMeshProUGUI>();
        ui.enemies = Make("enemies", 0, 0, h).AddComponent<TextMeshProUGUI>();
        ui.bar = Make("bar", 0, 0, h);
        h.AddComponent<Sided>();
    }

    /// <summary>
    /// Returns the root, so Dungeon can turn it into a prefab.
    /// </summary>
    static GameObject Player() {
        GameObject o = Make("player", 0, 0);
        Movement m = o.AddComponent<Movement>();
        m.rb = o.AddComponent<Rigidbody2D>();
        o.AddComponent<Animator>();
        o.AddComponent<Collider2D>().radius = 0.3f;
        m.rotPoint = Make("rotPoint", 0, 0, o);
        m.dis = Make("weapon", 0, 0.8f, m.rotPoint);
        // The weapon child is tagged "Atk" and carries its own collider.
        m.dis.tag = "Atk";
        m.dis.AddComponent<SpriteRenderer>();
        m.dis.AddComponent<Collider2D>();
        // Index 0 is the fist sprite and index 1 the sword; a test sets PlayerVariables.Weapon to
        // 1 and expects the sword.
        m.weapons = new[] { new Sprite("fist"), new Sprite("sword") };
        m.speed = 5;
        m.atkSpeed = 0.5f;
        return o;
    }

    /// <summary>
    /// The outer object holds the place, and the script sits on a child at (0, 0), so its world
    /// position is the door's; the root is returned for Loop.Prefab.
    /// </summary>
    static GameObject Door(float x, float y, bool useable, string scene, string display) {
        GameObject o = Make("door", x, y);
        EntranceToDungeon d = Make("door", 0, 0, o).AddComponent<EntranceToDungeon>();
        d.text = d.gameObject.AddComponent<TextMeshPro>();
        d.useable = useable;
        d.scene = scene;
        d.display = display;
        d.dis = 1.5f;
        return o;
    }

    /// <summary>
    /// Health and maxhealth start equal, which View prints as health/maxhealth.
    /// </summary>
    static GameObject Enemy(float health) {
        GameObject o = Make("enemy", 0, 0);
        GenEnemey e = o.AddComponent<GenEnemey>();
        e.health = health;
        e.maxhealth = health;
        e.speed = 1;
        e.walkDis = 3;
        e.atkspeed = 1;
        e.atkdis = 0.6f;
        e.bar = Make("bar", 0, 0, o);
        o.AddComponent<Collider2D>().radius = 0.3f;
        return o;
    }
}
