/*
 * Drives the upgrade choice panels: each of three panel objects carries this component and, by its
 * tag, reads a category and type every frame from the matching static slot on Movement, then
 * writes the title and description for that choice. Choosing a panel calls Ugrade, which applies
 * the stat change to static fields on Movement or AttackController and counts the pick in upg. It
 * then hides all three panels and the dark background and sets Time.timeScale back to 1. Category
 * 1 is player stats, 2 the orbs and 3 the daggers.
 */
using UnityEngine;

public class Upgrading : MonoBehaviour
{
    /// <summary>
    /// Static pick counts indexed [category, type] and shared by all three panels; the code uses
    /// categories 1..3 and types 1..6.
    /// </summary>
    public static int[,] upg = new int[105,105];

    public GameObject BaseAttack1, BaseAttack2, BaseAttack3;
    public GameObject Upgrade, Upgrade1, Upgrade2, Upgrade3;
    public TMPro.TMP_Text UpTitle, UpDesc;
    public GameObject BackgroundBlack;
    /// <summary>
    /// For panels tagged Upgrade1..3, Update overwrites both every frame from Movement, so
    /// inspector values for them do not last.
    /// </summary>
    public int UpgradeCategory = 0, UpgradeType = 0;

    /// <summary>
    /// Sets every pick count back to zero, so the orb-count checks start again from the first extra
    /// orb.
    /// </summary>
    void MakeArrayZero()
    {
        for (int i = 0; i < 105; i++)
        {
            for (int j = 0; j < 105; j++)
            {
                upg[i, j] = 0;
            }
        }
    }

    public void Update()
    {
        // The tag selects which of Movement's three slots this panel shows; a panel with any other
        // tag keeps its last values.
        if (gameObject.tag == "Upgrade1")
        {
            UpgradeCategory = Movement.UpgradeCategory1;
            UpgradeType = Movement.UpgradeType1;
        }
        else if (gameObject.tag == "Upgrade2")
        {
            UpgradeCategory = Movement.UpgradeCategory2;
            UpgradeType = Movement.UpgradeType2;
        }
        else if (gameObject.tag == "Upgrade3")
        {
            UpgradeCategory = Movement.UpgradeCategory3;
            UpgradeType = Movement.UpgradeType3;
        }

        ShowText();
    }
    /// <summary>
    /// Text pairs are keyed by the same category and type numbers that the apply methods below
    /// switch on; an unknown pair leaves the previous text in place.
    /// </summary>
    public void ShowText()
    {
        Debug.Log(UpgradeCategory.ToString());

        if (UpgradeCategory == 1)//Movement
        {
            if (UpgradeType == 1)//MaxHealth
            {
                UpTitle.SetText("Max Health");
                UpDesc.SetText("Increases your health by 20hp");
            }
            else if (UpgradeType == 2)//Speed
            {
                UpTitle.SetText("Speed");
                UpDesc.SetText("Increases your speed by 0.2");
            }
            else if (UpgradeType == 3)//Regen
            {
                UpTitle.SetText("Health Regen");
                UpDesc.SetText("Increases your health regeneration by 0.1hp/s");
            }
            else if (UpgradeType == 4)//cr
            {
                UpTitle.SetText("Crit Hit Rate");
                UpDesc.SetText("Increases your critical hit chance by 1%");
            }
            else if (UpgradeType == 5)//critMulti
            {
                UpTitle.SetText("Crit Hit Damage");
                UpDesc.SetText("Increases your critical hit damage multiplier by 0.1x");
            }
            else if (UpgradeType == 6)//def
            {
                UpTitle.SetText("Defense");
                UpDesc.SetText("Increases your defense by 1");
            }
        }
        else if (UpgradeCategory == 2)//BaseAttack
        {
            if (UpgradeType == 1)//orbdmg
            {
                UpTitle.SetText("Orb Damage");
                UpDesc.SetText("Your orb's damage is increased by 2");
            }
            else if (UpgradeType == 2)//orbspeed
            {
                UpTitle.SetText("Orb Speed");
                UpDesc.SetText("Your orb's speed is increased by 0.8");
            }
            else if (UpgradeType == 3)//orbscale
            {
                UpTitle.SetText("Orb Scale");
                UpDesc.SetText("Your orb's scale is increased by 0.5 on both axis");
            }
            else if (UpgradeType == 4)//numorbs
            {
                UpTitle.SetText("Number of Orbs");
                UpDesc.SetText("You now have one more orb");
            }
        }
        else if (UpgradeCategory == 3)//Daggers
        {
            if (UpgradeType == 1)//unlock daggers
            {
                UpTitle.SetText("UNLOCK DAGGERS");
                UpDesc.SetText("New attack: Daggers");
            }
            if (UpgradeType == 2)//dagdmg
            {
                UpTitle.SetText("Dagger Damage");
                UpDesc.SetText("Increases each dagger's damage by 1");
            }
            else if (UpgradeType == 3)//dagpulse
            {
                UpTitle.SetText("Dagger Pulses");
                UpDesc.SetText("Increases the number of daggers per pulse by 1");
            }
            else if (UpgradeType == 4)//dagspeed
            {
                UpTitle.SetText("Dagger Cooldown");
                UpDesc.SetText("Daggers fire 0.5 seconds faster");
            }
            else if(UpgradeType == 5)
            {
                UpTitle.SetText("Number of Directions");
                UpDesc.SetText("Adds more Dagger Waves in different directions");
            }
        }
    }

    public void Ugrade()
    {
        if (UpgradeCategory == 1)
        {
            UpgradeMain();
        }
        else if (UpgradeCategory == 2)
        {
            UpgradeBaseAttack();
        }
        else if (UpgradeCategory == 3)
        {
            UpgradeDaggers();
        }

        // The pick is counted after its effect is applied, so UpgradeBaseAttack sees only the
        // number of earlier picks of the same upgrade.
        upg[UpgradeCategory, UpgradeType]++;

        Upgrade1.SetActive(false);
        Upgrade2.SetActive(false);
        Upgrade3.SetActive(false);
        BackgroundBlack.SetActive(false);
        // Restores normal time so that gameplay and scaled-time waits resume after the choice.
        Time.timeScale = 1f;
    }

    public void UpgradeMain()
    {
        if (UpgradeType == 1)//health
        {
            // Each stat upgrade adds a fixed step to a static field on Movement, so picks stack;
            // for example, two Max Health picks add 40.
            Movement.maxhealth += 20f;
        }
        else if (UpgradeType == 2)//speed
        {
            Movement.speed += 0.2f;
        }
        else if (UpgradeType == 3)//regen
        {
            Movement.regen += 0.1f;
        }
        else if (UpgradeType == 4)//crit
        {
            Movement.critchance += 1;
        }
        else if (UpgradeType == 5)//critmultiplier
        {
            Movement.critmultiplier += 0.1f;
        }
        else if (UpgradeType == 6)//defence
        {
            Movement.defence += 1;
        }
    }

    public void UpgradeBaseAttack()
    {
        if (UpgradeType == 1)//orbdmg
        {
            AttackController.OrbitDamage += 2;
        }
        else if (UpgradeType == 2)//orbspeed
        {
            AttackController.OrbitSpeed += 0.85f;
        }
        else if (UpgradeType == 3)//orb scale
        {
            // All three orbs get the first orb's scale plus 0.65 on x and y, so a scale of 1
            // becomes 1.65, and the orbit distance grows by 0.06.
            Vector3 scale = BaseAttack1.transform.localScale;

            scale.x += 0.65f;
            scale.y += 0.65f;

            AttackController.OrbitDistance += 0.06f;
            BaseAttack1.transform.localScale = scale;
            BaseAttack2.transform.localScale = scale;
            BaseAttack3.transform.localScale = scale;
        }
        else if (UpgradeType == 4)//Number Of Orbs
        {
            // upg[2, 4] still holds only earlier picks: the first pick (count 0) shows the second
            // orb, the second pick (count 1) shows the third, and later picks activate nothing.
            if (upg[2, 4] == 0)
            {
                BaseAttack2.SetActive(true);
            }
            if (upg[2, 4] == 1)
            {
                BaseAttack3.SetActive(true);
            }
        }
    }

    public void UpgradeDaggers()
    {
        if (UpgradeType == 1)//Unlock Daggers
        {
            AttackController.DaggerLevel += 1;
        }
        else if (UpgradeType == 2)//Daggers dmg
        {
            AttackController.DaggerDamage += 0.5f;
        }
        else if (UpgradeType == 3)//Daggers amt
        {
            // Each extra dagger per pulse also adds 2 to dagger speed.
            AttackController.DaggerAmount += 1;
            AttackController.DaggerSpeed += 2;
        }
        else if (UpgradeType == 4)//Daggers Speed
        {
            // Each pick lowers the cooldown by 0.5 seconds, so 3 becomes 2.5.
            AttackController.DaggerCooldown -= 0.5f;
        }

    }
    
}
