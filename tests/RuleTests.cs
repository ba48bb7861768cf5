/*
 * Checks game rules held in static state on Movement, AttackController and Upgrading: which
 * upgrades Shuffle offers, crit multipliers, XP thresholds, defence and dagger spread. Some tests
 * set that state and call methods directly; others play the Battle1 scene and read displayed text
 * or object positions. Steps inside each test build on the state left by earlier steps, so their
 * order matters.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : GameTest
{
    [Fact]
    public void ShuffleOffersTheDaggerUnlockUntilTakenAndNoCappedItem()
    {
        for (int i = 0; i < 300; i++)
        {
            Movement.Shuffle(2);
            // Until the dagger is taken, any category 3 offer must be type 1.
            if (Movement.UpgradeCategory2 == 3)
                Assert.Equal(1, Movement.UpgradeType2);
        }

        // Once the dagger is held and upg[3, 1] is set, category 3 offers types 2 to 5, and 300
        // draws should show all four.
        AttackController.DaggerLevel = 1;
        Upgrading.upg[3, 1] = 1;
        HashSet<int> daggerTypes = new HashSet<int>();
        for (int i = 0; i < 300; i++)
        {
            Movement.Shuffle(2);
            if (Movement.UpgradeCategory2 == 3)
                daggerTypes.Add(Movement.UpgradeType2);
        }
        Assert.Equal(new HashSet<int> { 2, 3, 4, 5 }, daggerTypes);

        ReachCaps(3);
        for (int i = 0; i < 300; i++)
        {
            Movement.Shuffle(3);
            // With category 3 capped, slot 3 only offers category 1, types 1 or 3.
            Assert.Equal(1, Movement.UpgradeCategory3);
            Assert.Contains(Movement.UpgradeType3, new[] { 1, 3 });
        }
    }

    [Fact]
    public void CritNeverLandsAtChanceZeroAndAlwaysAtHundred()
    {
        Movement.critmultiplier = 2.5f;
        for (int i = 0; i < 500; i++)
        {
            // Chance 0 must give 1 and chance 100 the full 2.5, on every one of 500 rolls.
            Movement.critchance = 0;
            Assert.Equal(1f, Movement.crit());
            Movement.critchance = 100;
            Assert.Equal(2.5f, Movement.crit());
        }
    }

    [Fact]
    public void XpThresholdGrowsAndExtraXpCarriesOver()
    {
        Play("Battle1");
        int[] thresholds = { 5, 6, 7, 8, 10, 12, 14 };
        for (int i = 0; i + 1 < thresholds.Length; i++)
        {
            // One past the threshold leaves 1 XP over, so 5 gives "Xp: 1/6".
            Movement.xpcount = thresholds[i] + 1;
            Host.Frames(3);
            Assert.Equal("Xp: 1/" + thresholds[i + 1], Text("XpDisplay"));
            Host.Click("Upgrade1");
        }
    }

    [Fact]
    public void DefenceIsTakenOffEachHit()
    {
        Movement.defence = 3;
        Movement.TakeDamage(10);
        // Defence 3 turns 10 damage into 7, taken off to reach 93.
        Assert.Equal(93, Movement.health);
        Movement.defence = 5;
        Movement.TakeDamage(2);
        Assert.Equal(96, Movement.health);
    }

    [Fact]
    public void EachDirectionLevelFiresItsDaggersRotated()
    {
        Play("Battle1");
        Pick(3, 1);
        string[] pulses =
        {
            "1,0,-45",
            "-1,0,135 1,0,-45",
            "-0.75,-1,200 0,1,45 0.75,-1,250",
            "-1,0,135 0,-1,-135 0,1,45 1,0,-45",
            "-1,-1,180 -1,0,135 -1,1,90 0,-1,-135 0,1,45 1,-1,270 1,0,-45 1,1,0"
        };
        for (int level = 0; level < pulses.Length; level++)
        {
            Upgrading.upg[3, 5] = level;
            List<GameObject> before = All("Dagger");
            // Waits until at least one dagger appears that was not in the earlier list.
            Until(() => All("Dagger").Exists(g => !before.Contains(g)));
            Vector3 p = Pos("Player");
            List<string> fired = new List<string>();
            foreach (GameObject dagger in All("Dagger").FindAll(g => !before.Contains(g)))
            {
                // Each starts 1.3 along its direction and has taken one step of 0.3.
                Vector3 d = dagger.transform.position;
                // Dividing by the 1.6 travelled gives the direction, so level 0 reads "1,0,-45".
                fired.Add(((d.x - p.x) / 1.6f).ToString("0.##") + "," + ((d.y - p.y) / 1.6f).ToString("0.##") + "," + dagger.transform.rotation.eulerAngles.z);
            }
            // Ordinal sorting makes the result independent of spawn order.
            fired.Sort(string.CompareOrdinal);
            Assert.Equal(pulses[level], string.Join(" ", fired));
        }
    }
}
