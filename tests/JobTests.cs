/*
 * Each test builds a scene through Host, drives it with frames, held axes and clicks, and then
 * checks object positions, HUD text, the scripts' static fields and the console log, where every
 * played sound prints its clip name and volume. The GameTest base restores the static fields
 * before each test, so an assignment such as Movement.health = 50 lasts only for that test. Game
 * time moves 1/60 s a frame at time scale 1, so dividing a frame count by 60 gives seconds. A
 * scene load asked for during a frame happens at that frame's end, so a click that loads a scene
 * is always followed by at least one frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// One test a job, played through example/'s scenes.
public class JobTests : GameTest
{
    [Fact]
    public void StartGameRunsBattleWithOrbOneCirclingThePlayer()
    {
        Play("Main Screen");
        Assert.True(Host.Click("StartGame"));
        // The scene swap lands at the end of the first of these frames, and the rest let the
        // battle's scripts run.
        Host.Frames(60);
        Assert.Equal("Battle1", Engine.scene);
        Assert.Equal(1.8f, Distance(Pos("Orb1"), Pos("Player")), 3);
    }

    [Fact]
    public void MainMenuTogglesPatchNotesAndExits()
    {
        Play("Main Screen");
        Host.Click("ShowUpdateInfo");
        Assert.True(Find("UpdateInfo1").activeSelf);
        Host.Click("ShowUpdateInfo");
        Assert.False(Find("UpdateInfo1").activeSelf);
        // Application.Quit only sets Engine.quit, and the host loop reads that flag before it
        // reads the next command.
        Host.Click("ExitGame");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ButtonsToggleInfoPauseEverythingAndClose()
    {
        Play("Main Screen");
        Host.Click("PauseGame");
        Assert.True(Find("PauseAura").activeSelf);
        Host.Click("StartGame");
        // Two frames are needed: the load happens at the end of the first, and the new scene's
        // Start calls run in the second.
        Host.Frames(2);
        Assert.Equal(1, Time.timeScale);

        Host.Click("ToggleInfo");
        Assert.True(Find("Info").activeSelf);
        Host.Click("ToggleInfo");
        Assert.False(Find("Info").activeSelf);

        Host.Click("PauseGame");
        // With timeScale 0, Time.deltaTime is 1/60 × 0 = 0, so neither game time nor any per-frame
        // step moves on: 600 frames with the right arrow held leave the orb in place and
        // regenerate no health.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("PauseAura").activeSelf && Find("BackgroundBlack").activeSelf);
        Assert.Contains("Sound: Select at 0.5", Log.ToString());
        Movement.health = 50;
        Vector3 orb = Pos("Orb1");
        Host.Axis(1, 0);
        Host.Frames(600);
        Assert.Equal(orb, Pos("Orb1"));
        Assert.Equal(50, Movement.health);

        Host.Click("PauseGame");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("PauseAura").activeSelf || Find("BackgroundBlack").activeSelf);
        Assert.Contains("Sound: Unpause at 0.5", Log.ToString());
        Host.Click("CloseGame");
        Host.Frames(1);
        Assert.Equal("Main Screen", Engine.scene);
    }

    [Fact]
    public void ArenaPlacesEveryPropOnItsOwnCellAndAddsBarrels()
    {
        Play("Battle1");
        string log = Log.ToString();
        int at = 0;
        // Each marker is searched for from where the one before it was found, so the log must hold
        // them in this order, not just somewhere.
        foreach (string step in new[] { "WallsPlaced", "EggsPlaced", "BarrelsPlaced", "StonesPlaced", "ApplesPlaced", "ShroomsPlaced", "GrassAndLeavesPlaced" })
        {
            at = log.IndexOf(step, at);
            Assert.True(at >= 0, step);
        }
        Assert.Equal(188, All("wall").Count);
        Assert.Equal(648, All("verticalwall").Count);
        // There is exactly one egg, and it lies at least 150 units from the centre on the x axis.
        Assert.True(Math.Abs(Assert.Single(All("egg1")).transform.position.x) >= 150);
        Assert.InRange(All("BigBarrel").Count, 1, 20);

        Dictionary<string, int> counts = new Dictionary<string, int>();
        // The set starts with the player's cell and marked counts it, so equal sizes at the end
        // mean no prop shares a position with another prop or with the player; two stones on one
        // cell would leave cells.Count one below marked.
        HashSet<(float, float)> cells = new HashSet<(float, float)> { (Pos("Player").x, Pos("Player").y) };
        int marked = 1;
        foreach (GameObject g in Engine.objects)
        {
            // Stones and mushrooms are grouped by prefix, grass or leaf objects count as grass,
            // and names containing Barrel cover both barrel kinds; other objects are counted under
            // their own name but not marked. Prefabs are not in Engine.objects, so only placed
            // clones count.
            string kind = g.name.StartsWith("stone") ? "stone" : g.name.StartsWith("mushroom") ? "mushroom"
                : g.name.Contains("grass") || g.name.StartsWith("leaf") ? "grass" : g.name.Contains("Barrel") ? "barrel" : g.name;
            counts[kind] = counts.GetValueOrDefault(kind) + 1;
            if (kind == "stone" || kind == "mushroom" || kind == "grass" || kind == "barrel" || kind == "Apple")
            {
                cells.Add((g.transform.position.x, g.transform.position.y));
                marked++;
            }
        }
        Assert.Equal(72, counts["barrel"]);
        Assert.Equal(181, counts["stone"]);
        Assert.Equal(21, counts["Apple"]);
        Assert.InRange(counts["mushroom"], 150, 211);
        Assert.Equal(2201, counts["grass"]);
        Assert.Equal(marked, cells.Count);

        // About 20 s of play (1210 frames) adds exactly one barrel to the 72 placed at load.
        Host.Frames(1210);
        Assert.Equal(73, All("Barrel").Count + All("BigBarrel").Count);

        // A new battle starts with an empty grid.
        int marks = 0;
        // The grid's marks before and after a reload may differ by at most 300; had the reload
        // kept the first battle's marks, the second sum would be about double.
        foreach (int cell in NdMapGenerator.Decorations)
            marks += cell;
        Play("Battle1");
        foreach (int cell in NdMapGenerator.Decorations)
            marks -= cell;
        Assert.InRange(marks, -300, 300);
    }

    [Fact]
    public void LootBoxGridFillsEveryInnerPoint()
    {
        Play("SampleScene");
        HashSet<(float, float)> boxes = new HashSet<(float, float)>();
        foreach (GameObject g in Engine.objects)
            if (g.tag == "LootBox" || g.tag == "BigLootBox")
                Assert.True(boxes.Add((g.transform.position.x, g.transform.position.y)));
        // The points x = -96..96 and y = -48..48 in steps of 12 number 17 × 9 = 153. Exactly 153
        // distinct boxes, with every one of those points among them, means the boxes fill that
        // grid and nothing else.
        Assert.Equal(153, boxes.Count);
        for (int x = -96; x <= 96; x += 12)
            for (int y = -48; y <= 48; y += 12)
                Assert.Contains((x, y), boxes);
    }

    [Fact]
    public void PlayerSpawnsMovesAndStopsAtTheEdges()
    {
        Play("Battle1");
        Vector3 p = Pos("Player");
        Assert.InRange(p.x, -30, 29);
        Assert.InRange(p.y, -12, 11);
        // Dec_Eq shifts world coordinates into non-negative array indices. The player's cell and
        // its four neighbours must sum to 5, as when each of the five holds one mark.
        int x = (int)p.x + NdMapGenerator.Dec_Eq, y = (int)p.y + NdMapGenerator.Dec_Eq;
        Assert.Equal(5, NdMapGenerator.Decorations[x, y] + NdMapGenerator.Decorations[x + 1, y] + NdMapGenerator.Decorations[x - 1, y]
            + NdMapGenerator.Decorations[x, y + 1] + NdMapGenerator.Decorations[x, y - 1]);

        Host.Axis(1, 0);
        Host.Frames(60);
        // One second at speed 9.6 moves the player 9.6 units.
        Assert.Equal(p.x + 9.6f, Pos("Player").x, 2);
        Host.Axis(1, 1);
        Host.Frames(60);
        // Diagonal input is normalized, so each axis gains 9.6 / √2 ≈ 6.79 in the second second.
        Assert.Equal(p.x + 9.6f + 6.79f, Pos("Player").x, 2);
        Assert.Equal(p.y + 6.79f, Pos("Player").y, 2);

        // Holding right and up for a second from (189, 74) would carry the player past x 195, but
        // it stops at (189.75, 75) and the camera follows at z −5.
        Find("Player").transform.position = new Vector3(189, 74, 0);
        Host.Frames(60);
        Assert.Equal((189.75f, 75f, 0f), (Pos("Player").x, Pos("Player").y, Pos("Player").z));
        Assert.Equal(new Vector3(189.75f, 75, -5), Pos("Camera"));
        Host.Axis(-1, -1);
        // The lower-left limits of −190.75 and −75.75 are not a mirror image of the upper ones.
        Find("Player").transform.position = new Vector3(-190, -75, 0);
        Host.Frames(60);
        Assert.Equal(new Vector3(-190.75f, -75.75f, 0), Pos("Player"));
    }

    [Fact]
    public void HudShowsStatsAndScalesTheBars()
    {
        Play("Battle1");
        Assert.Equal("1", Text("LevelDisplay"));
        Assert.Equal("Xp: 0/5", Text("XpDisplay"));
        Assert.Equal("100", Text("HpDisplay"));
        // The frame rate comes from the fixed 1/60 s step, so it reads exactly 60.
        Assert.Equal("60 fps", Text("FPSDisplay"));
        Assert.Contains("Dagger Pulses: 3", Text("FullDisplay"));
        Assert.Contains("Orbit Speed: 4", Text("FullDisplay"));
        Assert.Contains("Speed: 9.6m/s", Text("FullDisplay"));

        AttackController.OrbitSpeed = 5;
        Movement.xpcount = 2;
        Movement.health = 50;
        Host.Frames(1);
        Assert.Contains("Orbit Speed: 5", Text("FullDisplay"));
        // The bars scale by fraction: 2 of 5 xp gives 0.4, and 50 of 100 health gives 0.5.
        Assert.Equal(0.4f, Find("XpFill").transform.localScale.x, 3);
        Assert.Equal(0.5f, Find("HpBarfill").transform.localScale.x, 3);
    }

    [Fact]
    public void HealthRegeneratesUpToMaxAndDeathLoadsSampleScene()
    {
        Play("Battle1");
        Movement.health = 50;
        // 310 frames is just over 5 s, enough for one point of regeneration, from 50 to 51; at
        // full health the same time adds nothing.
        Host.Frames(310);
        Assert.Equal(51, Movement.health);
        Movement.health = 100;
        Host.Frames(310);
        Assert.Equal(100, Movement.health);

        // 200 damage takes health below zero, and the death load of SampleScene lands at the end
        // of that frame.
        Movement.TakeDamage(200);
        Host.Frames(1);
        Assert.Equal("SampleScene", Engine.scene);
        GameObject player = Find("Player");
        Host.Frames(5);
        // The same player object over the next five frames shows that the scene does not keep
        // reloading, and health starts full again.
        Assert.Same(player, Find("Player"));
        Assert.Equal(100, Movement.health);
    }

    [Fact]
    public void OrbsCircleThePlayerAndJoinWithTheirUpgrade()
    {
        Play("Battle1");
        Vector3 p = Pos("Player");
        double before = Math.Atan2(Pos("Orb1").y - p.y, Pos("Orb1").x - p.x);
        // 15 frames is 0.25 s, so a one-radian turn in that time is 4 radians a second, the Orbit
        // Speed of 4 the HUD shows at the start.
        Host.Frames(15);
        double after = Math.Atan2(Pos("Orb1").y - p.y, Pos("Orb1").x - p.x);
        Assert.Equal(1, after - before, 3);
        Assert.Equal(1.8f, Distance(Pos("Orb1"), p), 3);
        Assert.False(Find("Orb2").activeSelf || Find("Orb3").activeSelf);

        // Each pick of the orb-count upgrade (2, 4) switches on one more orb: Orb2 first, then
        // Orb3.
        Pick(2, 4);
        Assert.True(Find("Orb2").activeSelf);
        Assert.False(Find("Orb3").activeSelf);
        Pick(2, 4);
        Assert.True(Find("Orb3").activeSelf);
        Host.Frames(60);
        Vector3 orb3 = Pos("Orb3");
        Host.Frames(1);
        Assert.NotEqual(orb3, Pos("Orb3"));
        Assert.Equal(1.8f, Distance(Pos("Orb2"), p), 3);
        Assert.Equal(1.8f, Distance(Pos("Orb3"), p), 3);
    }

    [Fact]
    public void DaggersFireInPulsesAfterTheUnlock()
    {
        Play("Battle1");
        // No dagger appears in two seconds until the (3, 1) unlock is picked.
        Host.Frames(120);
        Assert.Empty(All("Dagger"));
        Pick(3, 1);
        Until(() => All("Dagger").Count > 0, 31);
        GameObject first = All("Dagger")[0];
        float x = first.transform.position.x;
        // 1.3 from the player, and the first step of 18/60 already taken.
        Assert.Equal(Pos("Player").x + 1.6f, x, 3);
        Host.Frames(11);
        // One pulse brings three daggers within 11 frames. Each dagger moves 0.3 a frame, so after
        // 11 frames the first is 3.3 further on.
        Assert.Equal(3, All("Dagger").Count);
        Assert.Equal(x + 11 * 0.3f, first.transform.position.x, 3);
        // The first dagger is still active 181 frames after it was found and gone by 189, about
        // three seconds of life. Its removal takes it out of Engine.objects, so it is no longer
        // run and its position stays fixed.
        Host.Frames(170);
        Assert.Equal(3, All("Dagger").FindAll(g => g.activeSelf).Count);
        Host.Frames(8);
        Assert.False(first.activeSelf);
        Assert.DoesNotContain(first, Engine.objects);
        x = first.transform.position.x;
        Host.Frames(10);
        Assert.Equal(x, first.transform.position.x);
        Assert.Single(All("Dagger"));
        Host.Frames(600);
        Assert.InRange(All("Dagger").Count, 1, 6);
    }

    [Fact]
    public void OrbsAndDaggersDamageAndFlashBarrels()
    {
        Play("Battle1");
        // A crit chance of 0 keeps every hit at base damage, so the health drops below are exact.
        Movement.critchance = 0;
        Vector3 p = Pos("Player");
        // Both barrels sit on the orbit circle, 1.8 units above and below the player, so the orb
        // passes through them. One hit takes 10 from either (100 to 90, 50 to 40), and each kind
        // plays its own clip at its own volume.
        RareBarrelAI big = Spawn(arena => arena.barrel2, p.x, p.y + 1.8f).GetComponent<RareBarrelAI>();
        BarrelAI barrel = Spawn(arena => arena.barrel, p.x, p.y - 1.8f).GetComponent<BarrelAI>();
        Until(() => big.health < 100);
        Assert.Equal(90, big.health);
        Assert.Contains("Sound: BigLootBoxDamage at 0.5", Log.ToString());
        Until(() => barrel.health < 50);
        Assert.Equal(40, barrel.health);
        Assert.Contains("Sound: LootBoxDamage at 1", Log.ToString());
        int flashes = 0;
        float last = 1;
        // A flash counts when alpha turns 0.7 after a frame with another value; 50 frames with the
        // orb still passing give four.
        for (int i = 0; i < 50; i++)
        {
            float alpha = barrel.GetComponent<Renderer>().material.color.a;
            if (alpha == 0.7f && last != 0.7f)
                flashes++;
            last = alpha;
            Host.Frames(1);
        }
        Assert.Equal(4, flashes);

        Pick(3, 1);
        // Once daggers are unlocked, a barrel 5 units to the right is out of orbit reach and is
        // hit by a dagger for 3, from 50 to 47.
        BarrelAI target = Spawn(arena => arena.barrel, p.x + 5, p.y).GetComponent<BarrelAI>();
        Until(() => target.health < 50);
        Assert.Equal(47, target.health);
    }

    [Fact]
    public void BrokenBarrelsDropXpAndDisappear()
    {
        Play("Battle1");
        Vector3 p = Pos("Player");
        GameObject barrel = Spawn(arena => arena.barrel, p.x + 8, p.y);
        // Health of 0 already counts as broken: the next frame hides the barrel and drops 5 to 8
        // Xp, each within 1.1 of it on both axes.
        barrel.GetComponent<BarrelAI>().health = 0;
        Host.Frames(1);
        Assert.False(barrel.activeSelf);
        Assert.Contains("Sound: BarrelDestroy at 2", Log.ToString());
        Assert.InRange(All("Xp").Count, 5, 8);
        foreach (GameObject xp in All("Xp"))
            Assert.True(Math.Abs(xp.transform.position.x - p.x - 8) <= 1.1001f && Math.Abs(xp.transform.position.y - p.y) <= 1.1001f);

        // At level 10 a big barrel drops far more, 42 to 51 Xp; health below zero breaks it too.
        Movement.LevelCounter = 10;
        GameObject big = Spawn(arena => arena.barrel2, p.x - 8, p.y);
        big.GetComponent<RareBarrelAI>().health = -5;
        int before = All("Xp").Count;
        Host.Frames(1);
        Assert.False(big.activeSelf);
        Assert.InRange(All("Xp").Count - before, 42, 51);
    }

    [Fact]
    public void XpIsPickedUpOrExpires()
    {
        Play("Battle1");
        Vector3 p = Pos("Player");
        // The far drop, 30 units from the player, is never touched, so its own timer is what
        // removes it.
        Movement.SpawnXP(1, new Vector3(p.x + 6, p.y, 0));
        Movement.SpawnXP(1, new Vector3(p.x - 30, p.y, 0));
        Host.Frames(1);
        GameObject near = All("Xp")[0], far = All("Xp")[1];
        // Putting the player on the near drop overlaps their circles, which collects it on the
        // next frame: one xp, a hidden drop and the pickup sound at 0.2.
        Find("Player").transform.position = near.transform.position;
        Host.Frames(1);
        Assert.Equal(1, Movement.xpcount);
        Assert.False(near.activeSelf);
        Assert.Contains("Sound: XpPickup at 0.2", Log.ToString());
        // The far drop is still active about 3502 frames after it appeared and gone by 3612, near
        // the one-minute mark of 3600 frames.
        Host.Frames(3500);
        Assert.True(far.activeSelf);
        Host.Frames(110);
        Assert.False(far.activeSelf);
    }

    [Fact]
    public void LevelUpCarriesXpOverAndOffersThreeDifferentUpgrades()
    {
        Play("Battle1");
        // Caps leave three upgrades to offer: max health, regen and the dagger unlock.
        ReachCaps(2);
        // 7 xp against a need of 5 reaches level 2 and carries the extra 2 over, and the next need
        // is 6, shown as "Xp: 2/6".
        Movement.xpcount = 7;
        Host.Frames(1);
        Assert.Equal(2, Movement.xpcount);
        Assert.Equal(2, Movement.LevelCounter);
        Assert.Contains("Sound: LevelUP at 0.7", Log.ToString());
        Host.Frames(100);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Xp: 2/6", Text("XpDisplay"));
        foreach (string shown in new[] { "BackgroundBlack", "Upgrade1", "Upgrade2", "Upgrade3" })
            Assert.True(Find(shown).activeSelf, shown);
        HashSet<(int, int)> offers = new HashSet<(int, int)>
        {
            (Movement.UpgradeCategory1, Movement.UpgradeType1),
            (Movement.UpgradeCategory2, Movement.UpgradeType2),
            (Movement.UpgradeCategory3, Movement.UpgradeType3)
        };
        Assert.Equal(new HashSet<(int, int)> { (1, 1), (1, 3), (3, 1) }, offers);
    }

    [Fact]
    public void ChosenUpgradeAppliesCountsAndResumes()
    {
        Play("Battle1");
        // Exactly 5 xp is enough for one level-up; the 20 frames let the board and its texts
        // appear.
        Movement.xpcount = 5;
        Host.Frames(20);
        HashSet<string> titles = new HashSet<string>();
        for (int i = 1; i <= 3; i++)
        {
            Upgrading button = Find("Upgrade" + i).GetComponent<Upgrading>();
            Assert.Equal(i == 1 ? Movement.UpgradeType1 : i == 2 ? Movement.UpgradeType2 : Movement.UpgradeType3, button.UpgradeType);
            Assert.NotEqual("", button.UpDesc.text);
            titles.Add(button.UpTitle.text);
        }
        Assert.Equal(3, titles.Count);
        // Taking the first offer counts it in Upgrading.upg, starts time again and hides the
        // board.
        Host.Click("Upgrade1");
        Assert.Equal(1, Upgrading.upg[Movement.UpgradeCategory1, Movement.UpgradeType1]);
        Assert.Equal(1, Time.timeScale);
        foreach (string hidden in new[] { "BackgroundBlack", "Upgrade1", "Upgrade2", "Upgrade3" })
            Assert.False(Find(hidden).activeSelf, hidden);

        (int, int, Func<float>, float)[] picks =
        {
            (1, 1, () => Movement.maxhealth, 20), (1, 2, () => Movement.speed, 0.2f), (1, 3, () => Movement.regen, 0.1f),
            (1, 4, () => Movement.critchance, 1), (1, 5, () => Movement.critmultiplier, 0.1f), (1, 6, () => Movement.defence, 1),
            (2, 1, () => AttackController.OrbitDamage, 2), (2, 2, () => AttackController.OrbitSpeed, 0.85f),
            (2, 3, () => Find("Orb3").transform.localScale.y + AttackController.OrbitDistance, 0.71f),
            (2, 4, () => (Find("Orb2").activeSelf ? 1 : 0) + (Find("Orb3").activeSelf ? 1 : 0), 1),
            (3, 1, () => AttackController.DaggerLevel, 1), (3, 2, () => AttackController.DaggerDamage, 0.5f),
            (3, 3, () => AttackController.DaggerAmount + AttackController.DaggerSpeed, 3), (3, 4, () => AttackController.DaggerCooldown, -0.5f),
            (3, 5, () => Upgrading.upg[3, 5], 1)
        };
        // Each row gives a category, a type, a reading of the stat it changes and the change one
        // pick makes. For example, (1, 2) adds 0.2 to speed, (2, 3) raises the orb's scale plus
        // the orbit distance by 0.71, and (3, 5) is checked only through its own counter.
        foreach ((int category, int type, Func<float> stat, float by) in picks)
        {
            float before = stat();
            // Pick shows the first button with that offer for one frame before pressing it, so
            // each upgrade goes through the same click path as in play.
            Pick(category, type);
            Assert.Equal(before + by, stat(), 3);
        }
    }

    [Fact]
    public void ApplesHealUpToMaxHealth()
    {
        Play("Battle1");
        List<GameObject> apples = All("Apple").FindAll(a => Math.Abs(a.transform.position.x) < 180 && Math.Abs(a.transform.position.y) < 70);
        Movement.health = 50;
        Find("Player").transform.position = apples[0].transform.position;
        Host.Frames(1);
        // An apple heals 30, so 50 becomes 80. A second apple would bring 80 to 110, but health
        // stops at the maximum of 100.
        Assert.Equal(80, Movement.health);
        Assert.False(apples[0].activeSelf);
        Assert.Contains("Sound: ApplePickup at 0.5", Log.ToString());
        Find("Player").transform.position = apples[1].transform.position;
        Host.Frames(1);
        Assert.Equal(100, Movement.health);
    }

    [Fact]
    public void EachSoundPlaysOnceFromANewObjectThatIsRemovedAfterTheClip()
    {
        Play("Battle1");
        GameObject apple = All("Apple").Find(a => Math.Abs(a.transform.position.x) < 180 && Math.Abs(a.transform.position.y) < 70);
        Find("Player").transform.position = apple.transform.position;
        Host.Frames(1);
        // Exactly one SoundFX clone holds the apple clip; it sits where the apple was and plays at
        // 0.5.
        GameObject sound = Assert.Single(All("SoundFX"), s => s.GetComponent<AudioSource>().clip.name == "ApplePickup");
        Assert.Equal(apple.transform.position, sound.transform.position);
        Assert.Equal(0.5f, sound.GetComponent<AudioSource>().volume);
        // Splitting the log on that text gives two parts only when the line appears once.
        Assert.Equal(2, Log.ToString().Split("Sound: ApplePickup").Length);
        // The clone is still there 28 frames after the pickup and gone by 31, in line with a 0.5 s
        // clip lasting 30 frames.
        Host.Frames(27);
        Assert.Contains(sound, Engine.objects);
        Host.Frames(3);
        Assert.DoesNotContain(sound, Engine.objects);
    }
}
