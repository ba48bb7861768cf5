// The engine host's part: it registers the game's three scenes, wired the way the engine's build
// settings and scene files would hold them, and plays them with typed commands for the keys,
// clicks, frames and screen. Art is blank and every sound is a silent placeholder clip.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// These are the only method names Click will invoke by reflection on a MainButtons or Button
    /// script; the help line prints the same list.
    /// </summary>
    static readonly string[] Clicks = { "StartGame", "ExitGame", "ShowUpdateInfo", "ToggleInfo", "PauseGame", "CloseGame" };
    /// <summary>
    /// Show prints these boards, in this order, whenever they are active.
    /// </summary>
    static readonly string[] Boards = { "UpdateInfo1", "Info", "PauseAura", "BackgroundBlack", "Upgrade1", "Upgrade2", "Upgrade3" };

    public static void Main()
    {
        // The main screen's objects are built at once, but their Start methods wait for the first
        // frame.
        Begin("Main Screen");
        // The first frame starts the menu before anything is shown.
        Frames(1);
        string line;
        // Engine.quit is tested before the next line is read, so once ExitGame has called
        // Application.Quit the loop ends without waiting for input; a closed input stream, where
        // ReadLine gives null, ends it too.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A command with the wrong word count or a number that does not parse falls through to
            // the help line, so nothing is half applied.
            if (words.Length == 2 && words[0] == "frames" && int.TryParse(words[1], out int n))
                Frames(n);
            else if (words.Length == 3 && words[0] == "axis" && float.TryParse(words[1], CultureInfo.InvariantCulture, out float h) && float.TryParse(words[2], CultureInfo.InvariantCulture, out float v))
                Axis(h, v);
            else if (words.Length == 2 && words[0] == "click")
            {
                if (!Click(words[1]))
                    Console.WriteLine("No shown button calls " + words[1]);
            }
            else if (words.Length == 1 && words[0] == "show")
                Console.Write(Show());
            else
                Console.WriteLine("Commands: frames N | axis H V | click NAME (" + string.Join(", ", Clicks) + ", Upgrade1-3) | show");
        }
    }

    // Registers the scenes under the names the scripts load, and loads the first.
    public static void Begin(string scene)
    {
        // Each scene name maps to a builder that runs on every load, so a reload makes new objects
        // rather than reusing the old ones.
        Engine.scenes["Main Screen"] = MainScreen;
        // "Battle1" and "SampleScene" share one builder and differ only in the grid flag.
        Engine.scenes["Battle1"] = () => Battle(false);
        Engine.scenes["SampleScene"] = () => Battle(true);
        Engine.Load(scene);
    }

    public static void Frames(int n)
    {
        // Each frame adds Time.deltaTime, 1/60 s at time scale 1, so n = 60 is one second of play;
        // an n of zero or less runs nothing.
        for (int i = 0; i < n; i++)
            Engine.RunFrame();
    }

    // Holds the arrow keys until the next call.
    public static void Axis(float horizontal, float vertical)
    {
        // The values stay in Input.axes until replaced, so "axis 1 0" keeps the player moving
        // right on every later frame, and "axis 0 0" releases both.
        Input.axes["Horizontal"] = horizontal;
        Input.axes["Vertical"] = vertical;
    }

    // Presses the shown button that calls that method; Upgrade1-3 press Ugrade on that button.
    public static bool Click(string name)
    {
        // Upgrade buttons are matched by object name before the method list is checked. A hidden
        // one falls through, and since "Upgrade1" is not in Clicks the call then returns false.
        Upgrading upgrade = Find(name)?.GetComponent<Upgrading>();
        if (upgrade != null && upgrade.gameObject.activeSelf)
        {
            upgrade.Ugrade();
            return true;
        }
        // Only names in Clicks go on to reflection, so a click can never reach any other public
        // method of the scripts.
        if (Array.IndexOf(Clicks, name) < 0)
            return false;
        // Objects are tried in creation order, and the first active one whose MainButtons (or else
        // Button) has a public method of that name is used; on one object, MainButtons wins.
        foreach (GameObject g in Engine.objects)
        {
            MonoBehaviour b = g.GetComponent<MainButtons>() ?? (MonoBehaviour)g.GetComponent<Button>();
            MethodInfo m = b?.GetType().GetMethod(name);
            if (g.activeSelf && m != null)
            {
                // DoNotWrapExceptions lets an exception from the button surface as itself, not
                // inside a TargetInvocationException.
                m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// This returns the first object of that name in Engine.objects, active or not. Prefabs are
    /// kept out of that list, so only their clones can be found.
    /// </summary>
    public static GameObject Find(string name)
    {
        foreach (GameObject g in Engine.objects)
            if (g.name == name)
                return g;
        return null;
    }

    // The screen: scene, HUD, shown boards and the objects in view.
    public static string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine(Engine.scene + ", timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
        GameObject player = Find("Player");
        if (player != null)
        {
            s.AppendLine("Player at " + At(player));
            s.AppendLine("Level " + Text("LevelDisplay") + " | " + Text("XpDisplay") + " | HP " + Text("HpDisplay") + " | " + Text("FPSDisplay"));
            s.AppendLine(Text("FullDisplay"));
        }
        s.Append("Shown:");
        foreach (string board in Boards)
            if (Find(board)?.activeSelf == true)
                s.Append(" " + board);
        s.AppendLine();
        for (int i = 1; i <= 3; i++)
        {
            Upgrading upgrade = Find("Upgrade" + i)?.GetComponent<Upgrading>();
            if (upgrade != null && upgrade.gameObject.activeSelf)
                s.AppendLine("Upgrade" + i + ": " + upgrade.UpTitle.text + " - " + upgrade.UpDesc.text);
        }
        GameObject camera = Find("Camera");
        if (camera != null)
        {
            s.Append("In view:");
            // An object counts as in view when it is active, has a collider and lies within 16
            // units across and 9 up or down of the camera. With the camera at (0, 0), an object at
            // (15, -9) is listed and one at (16.5, 0) is not.
            foreach (GameObject g in Engine.objects)
                if (g.activeSelf && g.GetComponent<CircleCollider2D>() != null
                    && Math.Abs(g.transform.position.x - camera.transform.position.x) <= 16
                    && Math.Abs(g.transform.position.y - camera.transform.position.y) <= 9)
                    s.Append(" " + g.name + " " + At(g));
            s.AppendLine();
        }
        return s.ToString();
    }

    static string At(GameObject g)
    {
        // The "0.##" format keeps at most two decimals and drops trailing zeros: 9.6 prints "9.6",
        // 3.14159 prints "3.14" and 2.0 prints "2".
        return "(" + g.transform.position.x.ToString("0.##", CultureInfo.InvariantCulture) + ", " + g.transform.position.y.ToString("0.##", CultureInfo.InvariantCulture) + ")";
    }

    static string Text(string name)
    {
        return Find(name).GetComponent<TMP_Text>().text;
    }

    static void MainScreen()
    {
        new GameObject("Menu").AddComponent<MainButtons>().UpdateInfo1 = Hidden("UpdateInfo1");
        // The menu also gets the command buttons, so PauseGame, ToggleInfo and CloseGame can be
        // clicked there too.
        Buttons(Hidden("BackgroundBlack"));
    }

    // The commands and pause buttons and the sound manager, in every scene.
    static void Buttons(GameObject black)
    {
        Button button = new GameObject("Buttons").AddComponent<Button>();
        button.Info = new GameObject("Info");
        button.PauseAura = new GameObject("PauseAura");
        button.BackroundBlack = black;
        button.Select = Clip("Select");
        button.Unpause = Clip("Unpause");
        // Sounds play from clones of this AudioSource's prefab, which stays outside the scene.
        // GetField gives null for a name it cannot find, so renaming that field makes the scene
        // load throw.
        SoundFXManager manager = new GameObject("SoundFXManager").AddComponent<SoundFXManager>();
        // The engine's loader sets private [SerializeField] fields.
        typeof(SoundFXManager).GetField("soundFXObject", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(manager, Engine.Prefab("SoundFX").AddComponent<AudioSource>());
    }

    // The battle; "SampleScene" lays it out with the loot-box grid instead of the arena.
    static void Battle(bool grid)
    {
        // One BackgroundBlack is shared by the buttons, the player script and all three upgrade
        // buttons, so whichever of them shows or hides it changes the same board.
        GameObject black = Hidden("BackgroundBlack");
        Buttons(black);

        // Two objects touch when their centres are closer than the sum of their radii, for example
        // 0.5 + 0.3 = 0.8 for the player and an Xp drop.
        GameObject player = Solid(new GameObject("Player"), 0.5f);
        player.tag = "Player";
        Movement movement = player.AddComponent<Movement>();
        movement.Camera = new GameObject("Camera");
        movement.XpFill = new GameObject("XpFill");
        movement.HpBarfill = new GameObject("HpBarfill");
        movement.BackgroundBlack = black;
        movement.FullDisplay = Display("FullDisplay");
        movement.XpDisplay = Display("XpDisplay");
        movement.LevelDisplay = Display("LevelDisplay");
        movement.FPSDisplay = Display("FPSDisplay");
        movement.HpDisplay = Display("HpDisplay");
        movement.LevelUP = Clip("LevelUP");
        // The Xp prefab stays outside the scene with its XpAI attached, so each clone carries its
        // own copy of the script with the same pickup clip.
        movement.xp = Solid(Engine.Prefab("Xp"), 0.3f);
        movement.xp.AddComponent<XpAI>().XpPickup = Clip("XpPickup");

        AttackController attack = new GameObject("AttackController").AddComponent<AttackController>();
        attack.player = player;
        GameObject[] orbs = new GameObject[3];
        // All three orbs are scene objects with radius 0.4 and the same two damage clips; Orb1 is
        // shared by the player script and the attack controller.
        for (int i = 0; i < 3; i++)
        {
            orbs[i] = Solid(new GameObject("Orb" + (i + 1)), 0.4f);
            BaseAttackAI orb = orbs[i].AddComponent<BaseAttackAI>();
            orb.LootBoxDamage = Clip("LootBoxDamage");
            orb.BigLootBoxDamage = Clip("BigLootBoxDamage");
        }
        movement.BaseAttack = attack.BaseAttack1 = orbs[0];
        attack.BaseAttack2 = orbs[1];
        attack.BaseAttack3 = orbs[2];
        // The dagger is a prefab, so it is never run or hit itself; only its clones fly.
        attack.dagger = Solid(Engine.Prefab("Dagger"), 0.3f);
        DaggerAttackAI dagger = attack.dagger.AddComponent<DaggerAttackAI>();
        dagger.LootBoxDamage = Clip("LootBoxDamage");
        dagger.BigLootBoxDamage = Clip("BigLootBoxDamage");

        // The upgrade buttons start hidden, so Upgrading's Awake waits until a level-up shows
        // them, and each button's tag is set to its own name.
        GameObject[] upgrades = { Hidden("Upgrade1"), Hidden("Upgrade2"), Hidden("Upgrade3") };
        for (int i = 0; i < 3; i++)
        {
            upgrades[i].tag = upgrades[i].name;
            // Each Upgrading holds its own button, all three buttons and the orbs, and it writes
            // to its own numbered title and description.
            Upgrading upgrading = upgrades[i].AddComponent<Upgrading>();
            upgrading.BaseAttack1 = orbs[0];
            upgrading.BaseAttack2 = orbs[1];
            upgrading.BaseAttack3 = orbs[2];
            upgrading.Upgrade = upgrades[i];
            upgrading.Upgrade1 = upgrades[0];
            upgrading.Upgrade2 = upgrades[1];
            upgrading.Upgrade3 = upgrades[2];
            upgrading.UpTitle = Display("UpTitle" + (i + 1));
            upgrading.UpDesc = Display("UpDesc" + (i + 1));
            upgrading.BackgroundBlack = black;
        }
        movement.Upgrade1 = upgrades[0];
        movement.Upgrade2 = upgrades[1];
        movement.Upgrade3 = upgrades[2];

        // The barrel prefabs are tagged LootBox or BigLootBox with radii 0.5 and 0.8, and each
        // gets one breaking script with the same destroy clip.
        GameObject barrel = Barrel("Barrel", "LootBox", 0.5f);
        barrel.AddComponent<BarrelAI>().BarrelDestroy = Clip("BarrelDestroy");
        GameObject bigBarrel = Barrel("BigBarrel", "BigLootBox", 0.8f);
        bigBarrel.AddComponent<RareBarrelAI>().BarrelDestroy = Clip("BarrelDestroy");
        // The grid needs a third, larger prefab: a barrel scaled 2 × 2 with radius 1. Returning
        // here leaves SampleScene without an arena generator or an apple.
        if (grid)
        {
            GameObject largeBarrel = Barrel("LargeBarrel", "LootBox", 1f);
            largeBarrel.transform.localScale = new Vector3(2, 2, 1);
            largeBarrel.AddComponent<BarrelAI>().BarrelDestroy = Clip("BarrelDestroy");
            MapGeneration map = new GameObject("MapGeneration").AddComponent<MapGeneration>();
            map.Layout1 = barrel;
            map.Layout2 = largeBarrel;
            map.Layout3 = bigBarrel;
            return;
        }
        // Built after the player, so that its spawn cells are marked first.
        NdMapGenerator arena = new GameObject("NdMapGenerator").AddComponent<NdMapGenerator>();
        // Every public GameObject field declared on NdMapGenerator first gets an empty prefab
        // named after it. The assignments below then replace the player, barrel, barrel2 and apple
        // entries, so this loop must run first.
        foreach (FieldInfo f in typeof(NdMapGenerator).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            if (f.FieldType == typeof(GameObject))
                f.SetValue(arena, Engine.Prefab(f.Name));
        arena.player = player;
        arena.barrel = barrel;
        arena.barrel2 = bigBarrel;
        // Apples are prefabs with radius 0.4 and an AppleAI that holds the pickup clip.
        arena.apple = Solid(Engine.Prefab("Apple"), 0.4f);
        arena.apple.AddComponent<AppleAI>().ApplePickup = Clip("ApplePickup");
    }

    static GameObject Hidden(string name)
    {
        GameObject g = new GameObject(name);
        // The object is hidden before any script is added because Engine.Awake skips inactive
        // objects; scripts added later then get their Awake only when the object is first shown.
        g.SetActive(false);
        return g;
    }

    static GameObject Solid(GameObject g, float radius)
    {
        g.AddComponent<CircleCollider2D>().radius = radius;
        return g;
    }

    static GameObject Barrel(string name, string tag, float radius)
    {
        // The caller adds the breaking script; the Renderer is there so the tests can read its
        // material alpha when they count flashes.
        GameObject g = Solid(Engine.Prefab(name), radius);
        g.tag = tag;
        g.AddComponent<Renderer>();
        return g;
    }

    static TMP_Text Display(string name)
    {
        return new GameObject(name).AddComponent<TMP_Text>();
    }

    // A silent placeholder clip.
    static AudioClip Clip(string name)
    {
        // Half a second is 30 frames at 1/60 s, which is about when the tests see a sound's object
        // removed.
        return new AudioClip { name = name, length = 0.5f };
    }
}
