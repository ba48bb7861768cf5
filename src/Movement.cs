using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
public class Movement : MonoBehaviour   //MAIN CHARACTER MOVEMENT
{
    /// <summary>
    /// Static copy of the prefab so the static SpawnXP can instantiate it.
    /// </summary>
    public static GameObject xp2;   //Xp refrence

    public GameObject xp;   //refrence of xp prefab
    public GameObject Camera;   //refrence for Camera
    public GameObject BaseAttack;        //refrence for orb attacks
    public GameObject Menu;     //refrence to Escape menu
    public GameObject XpFill;   //Graphical refrence for fill of xp bar
    public GameObject HpBarfill;    //Graphical refrence for fill of health bar
    public GameObject BackgroundBlack;  //Graphical refrence for pausing the game whn level up
    public GameObject Upgrade1;    //Graphical refrence of level up type 1
    public GameObject Upgrade2;    //Graphical refrence of level up type 2
    public GameObject Upgrade3;    //Graphical refrence of level up type 3
    public TMP_Text FullDisplay;
    public TMP_Text XpDisplay;  
    public TMP_Text LevelDisplay;
    public TMP_Text FPSDisplay;
    public TMP_Text HpDisplay;
    private Vector3 XPPos;  //Ui health and xp bar positions

    private Vector3 HPPos;  
    private Vector3 HPScale;    //Ui health and xp bar scale size

    private Vector3 XPScale;

    /// <summary>
    /// Integer threshold; growth below truncates toward zero.
    /// </summary>
    private int LevelThreshold = 5; //Default Xp needed to reach next Level
    public AudioClip LevelUP;
    /*
     * STATS
     * "Speed" - how fast the character moves
     * "Health" - current health
     * "MaxHealth" - maximum amount of health
    */

    public static float speed = 9.6f;
    public static float health = 100;
    public static float maxhealth = 100;

    /*
     * STATS
     * "CritMultiplyer" - how much base damage multiplys when damage is critical
     * "CritChance" - percentage that attack will be critical
     * "Regen" - healing that character applys each second
     * "Defence" - damage the character takes reduction
     * "Xpcount" - the object counts the amount of Xp character has. Activates "Levelup" when reaches certain "Amount needed to up"
     * "LevelCounter" - Char level that is shown on HUD and Escape panel
    */

    public static float critmultiplier = 2;
    /// <summary>
    /// This is a percent: 1 means a 1 in 100 crit chance.
    /// </summary>
    public static float critchance = 1;
    /// <summary>
    /// HP per second: one HP is added every 1/regen seconds, so 0.2 gives 1 HP every 5s.
    /// </summary>
    public static float regen = 0.2f;
    public static float defence = 0;
    public static float xpcount = 0;
    public static int LevelCounter = 1;

    private float count;

    public static int UpgradeCategory1 = 0;
    public static int UpgradeCategory2 = 0;
    public static int UpgradeCategory3 = 0;

    public static int UpgradeType1 = 0;
    public static int UpgradeType2 = 0;
    public static int UpgradeType3 = 0;

    void Start()  //Constructed code. Values get set or some values are modified.
    {
        XPPos = XpFill.transform.position;
        HPPos = HpBarfill.transform.position;
        HPScale = HpBarfill.transform.localScale;
        XPScale = XpFill.transform.localScale;
        StartCoroutine(FPS());

        // Must run before any barrel dies, or SpawnXP has no prefab.
        xp2 = xp;   //Sets static refrence to work caounter "xp2" not prefab in scene

        StartCoroutine(RegenHealth()); //Starts pasive healing
        StartCoroutine(StartShuffle());

        // The upper bounds are exclusive: x falls in -30..29 and y in -12..11.
        int x = Random.Range(-30, 30); //Sets starter point for player to spawnon background map 
        int y = Random.Range(-12, 12);
        
        Vector3 pos = new Vector3(x, y, 0);
        gameObject.transform.position = pos;

        // The grid is static, so each new battle starts it empty before the map generator runs.
        NdMapGenerator.Decorations = new int[2005, 2005];
        // Dec_Eq shifts map coordinates to array indices; it clears the spawn cell and its four
        // neighbours.
        NdMapGenerator.Decorations[x+ NdMapGenerator.Dec_Eq, y+ NdMapGenerator.Dec_Eq] = 1; //Sets empty space for the starter map to remove lootboxes
        NdMapGenerator.Decorations[x + 1+NdMapGenerator.Dec_Eq, y+ NdMapGenerator.Dec_Eq] = 1;
        NdMapGenerator.Decorations[x - 1+NdMapGenerator.Dec_Eq, y+ NdMapGenerator.Dec_Eq] = 1;
        NdMapGenerator.Decorations[x+ NdMapGenerator.Dec_Eq, y-1+ NdMapGenerator.Dec_Eq] = 1;
        NdMapGenerator.Decorations[x+ NdMapGenerator.Dec_Eq, y+1+ NdMapGenerator.Dec_Eq] = 1;


        // Uses the 3D Rigidbody and Collider; a 2D setup returns null here and these steps are
        // skipped.
        Rigidbody rb = GetComponent<Rigidbody>();
        if (rb != null)   //Sets rigidbody component of main character not to bounce, and to have more iterations of positioning,
                          //  this is done cus character shakes arround the walls.
        {
            rb.solverIterations = 10;
            rb.solverVelocityIterations = 10;
            rb.collisionDetectionMode = CollisionDetectionMode.Continuous;

            rb.interpolation = RigidbodyInterpolation.Interpolate;
        }

        Collider col = GetComponent<Collider>();    //Sets walls to be soft and not bounce you away from them, and not lose the speed once collided with them
        if (col != null)  
        {
            PhysicMaterial physicMaterial = new PhysicMaterial();
            physicMaterial.dynamicFriction = 0.6f;
            physicMaterial.staticFriction = 0.6f;
            physicMaterial.bounciness = 0.2f;
            col.material = physicMaterial;
        }

    }

    void Update()
    {
        CharacterMove();
        StatsDisplay();
        // Starts a coroutine every frame; while timeScale is 0 a pending one cannot reach its
        // wait's end.
        StartCoroutine(UpdateXp());

        // Death reloads "SampleScene"; health is static and outlives the load, so it is refilled
        // first.
        if (health <= 0)
        {
            health = maxhealth;
            SceneManager.LoadScene("SampleScene");  //If you die restart the game
        }
    }

    /// <summary>
    /// Picks a random category 1 to 3 and an item within it, storing the pick in slot 1, 2 or 3
    /// before checking caps.
    /// </summary>
    public static void Shuffle(int type) //Shuffles Upgrades
    {
        int StatUpgrade;
        int val = 0;

        int numOfDif = 4;
        // The upper bound is exclusive, so categories are 1 to 3.
        StatUpgrade = Random.Range(1, numOfDif);

        if (StatUpgrade == 1)
        {
            val = Random.Range(1, 7);
        }
        
        else if (StatUpgrade == 2)
        {
            val = Random.Range(1, 5);
        }
        else if (StatUpgrade == 3)
        {
            // Until daggers are unlocked, category 3 can only offer the unlock (val 1).
            if (AttackController.DaggerLevel == 0)
            {
                val = 1;
            }
            else val = Random.Range(2, 6);
        }
        if (type == 1) //Inserts randomly generated upgrade into a correct slot which then will be displayed on HUD
        {
            UpgradeCategory1 = StatUpgrade;
            UpgradeType1 = val;
        }
        else if (type == 2)
        {
            UpgradeCategory2 = StatUpgrade;
            UpgradeType2 = val;
        }
        else if (type == 3)
        {
            UpgradeCategory3 = StatUpgrade;
            UpgradeType3 = val;
        }

        // A capped pick rerolls recursively; the first store above is then overwritten, and if
        // every option were capped this would recurse without end.
        if (StatUpgrade == 1)
        {
            if (val == 2 && Upgrading.upg[1, 2] >= 22)
            {
                Shuffle(type);
            }
            else if (val == 4 && Upgrading.upg[1, 4] >= 9)
            {
                Shuffle(type);
            }
            else if (val == 5 && Upgrading.upg[1, 5] >= 10)
            {
                Shuffle(type);
            }
            else if (val == 6 && Upgrading.upg[1, 6] >= 10)
            {
                Shuffle(type);
            }
        }

        else if (StatUpgrade == 2)
        {
            if (val == 1 && Upgrading.upg[2, 1] >= 5)
            {
                Shuffle(type);
            }
            else if (val == 2 && Upgrading.upg[2, 2] >= 4)
            {
                Shuffle(type);
            }
            else if (val == 3 && Upgrading.upg[2, 3] >= 4)
            {
                Shuffle(type);
            }
            else if (val == 4 && Upgrading.upg[2, 4] >= 2)
            {
                Shuffle(type);
            }
        }

        else if (StatUpgrade == 3)
        {
            // The dagger unlock, item 1, is offered at most once.
            if (val == 1 && Upgrading.upg[3, 1] >= 1)
            {
                Shuffle(type);
            }
            else if (val == 2 && Upgrading.upg[3, 2] >= 4)
            {
                Shuffle(type);
            }
            else if (val == 3 && Upgrading.upg[3, 3] >= 2)
            {
                Shuffle(type);
            }
            else if (val == 4 && Upgrading.upg[3, 4] >= 4)
            {
                Shuffle(type);
            }
            else if (val == 5 && Upgrading.upg[3, 5] >= 4)
            {
                Shuffle(type);
            }
        }
    }

    /// <summary>
    /// Rerolls all three slots each round until no two match in both category and type; it waits
    /// between tries.
    /// </summary>
    static IEnumerator StartShuffle() //Reshuffles until all 3 offered upgrades are different
    {
        while ((UpgradeCategory1 == UpgradeCategory2 && UpgradeType1 == UpgradeType2)
            || (UpgradeCategory1 == UpgradeCategory3 && UpgradeType1 == UpgradeType3)
            || (UpgradeCategory2 == UpgradeCategory3 && UpgradeType2 == UpgradeType3))
        {
            Shuffle(1);
            Shuffle(2);
            Shuffle(3);
            yield return null;
        }
    }

    public IEnumerator UpdateXp() //Updates Xp display and triggers levelup
    {
        if (xpcount >= LevelThreshold)
        {
            // Extra XP carries over: with 7 XP at threshold 5, 2 remain.
            xpcount -= LevelThreshold; //Carries over remaining xp
            // Integer math: at 5 the threshold becomes 5 + 5*25/100 = 6, and growth shrinks as the
            // threshold rises, until it stops near 300.
            LevelThreshold += LevelThreshold * (25 - LevelThreshold / 12) / 100; //Increases Xp needed to level up
            LevelCounter += 1; //Levelup counter increase 
            
            SoundFXManager.instance.PlaySoundFXClip(LevelUP, transform, 0.7f);

            Shuffle(1);  //Shuffles 3 upgrades
            Shuffle(2); 
            Shuffle(3);

            StartCoroutine(StartShuffle());

            // The short wait lets the level-up sound start before timeScale 0 freezes play.
            yield return new WaitForSeconds(0.01f);
            BackgroundBlack.SetActive(true);    //Displays the level up screen
            Time.timeScale = 0;  //Stops the game
            Upgrade1.SetActive(true);
            Upgrade2.SetActive(true);
            Upgrade3.SetActive(true);
        }
    }

    void StatsDisplay()   //Displays stats in HUD and menu
    {
        FullDisplay.SetText("Dagger Pulses: " + AttackController.DaggerAmount.ToString()
           + "\nDagger Cooldown: " + decimal.Round((decimal)AttackController.DaggerCooldown, 2).ToString() + "s"
           + "\nDagger Damage: " + decimal.Round((decimal)AttackController.DaggerDamage, 2).ToString()

           + "\n\nOrbit Count: " + (Upgrading.upg[2, 4] + 1).ToString()
           + "\nOrbit Speed: " + decimal.Round((decimal)AttackController.OrbitSpeed, 2).ToString()
           + "\nOrbit Size: " + decimal.Round((decimal)BaseAttack.transform.localScale.x, 2).ToString()
           + "\nOrbit Damage: " + AttackController.OrbitDamage.ToString()

           + "\n\nSpeed: " + decimal.Round((decimal)speed, 2).ToString() + "m/s"
           + "\nRegen: " + decimal.Round((decimal)regen, 2).ToString() + "hp/s"
           + "\nMax Health: " + maxhealth.ToString() + "hp"
           + "\nCrit Chance : " + decimal.Round((decimal)critchance, 2).ToString() + "%"
           + "\nCrit Multiplier : " + decimal.Round((decimal)critmultiplier, 2).ToString() + "x"
           + "\nDefence: " + defence.ToString()
           );

        XpDisplay.SetText("Xp: " + xpcount.ToString() + "/" + LevelThreshold.ToString());
        HpDisplay.SetText(health.ToString());
        LevelDisplay.SetText(LevelCounter.ToString());
    }

    #region MOVE
    void CharacterMove() //Controlls movement of the main character and sets limit of the map
    {

        float moveX = Input.GetAxis("Horizontal");
        float moveY = Input.GetAxis("Vertical");   //Sets inputs from keyboard in x and y direction

        Vector3 dir = new Vector3(moveX, moveY, 0) * speed * Time.deltaTime; //Determines direction of the character

        // A step longer than one frame's travel is diagonal and is cut back to that length.
        if (dir.magnitude > speed * Time.deltaTime) //Prevents speed boost of 1.41 when moving diagonaly
            dir = dir * (speed * Time.deltaTime / dir.magnitude);

        transform.Translate(dir); //Moves the character

        Vector3 valX = transform.position;
        // Clamps the player into the map; the extra 0.75 offsets part of the sprite.
        if (valX.y > 75)
            valX.y = 75;
        if (valX.y < -75.75)
            valX.y = -75.75f;
        if (valX.x > 189.75)
            valX.x = 189.75f;
        if (valX.x < -190.75)
            valX.x = -190.75f;
        transform.position = valX;
     
        /*
         * 
         * Hard sets up the map limit for black outline. Vector3.y sets limit up and down from the center. Vector3.x sets limit the same dor left and right directions
         * -75.75 = - 75 - 1/4 of the charactes sprite object. Monobehaviour script i played with gave stret translatioying bug so this has o be mannually adjusted right now
         *  
         */
    

        valX.z = -5;

        Camera.transform.position = valX; //Updates camera
        

        // Keeps the left edge fixed while scaling: an empty bar shifts 520 units left, a full bar
        // shifts 0.
        XpFill.transform.position = new Vector3(XPPos.x + 520f * ((xpcount / LevelThreshold) - 1), XpFill.transform.position.y, -0.8f);
        // Same left-anchor trick with a 250 width; health of 0 shifts the bar by -250.
        HpBarfill.transform.position = new Vector3(HPPos.x + 250f * ((health / maxhealth) - 1), HpBarfill.transform.position.y, -0.95f); 

        Vector3 xs = XpFill.transform.localScale;
        xs.x = ((xpcount / LevelThreshold)) * XPScale.x;
        XpFill.transform.localScale = xs;

        Vector3 hs = HpBarfill.transform.localScale;
        hs.x = ((health / maxhealth)) * HPScale.x;
        HpBarfill.transform.localScale = hs;

    }
    #endregion

    #region TAKE DAMAGE
    /// <summary>
    /// Flashes the victim to 70% alpha four times, taking 0.8s in total.
    /// </summary>
    public static IEnumerator DamageTaken(GameObject victim)
    {
        Renderer renderer = victim.GetComponent<Renderer>();
        if (renderer != null)
        {
            Color VictimColor = renderer.material.color;

            for (int i = 1; i <= 4; i++)
            {
                VictimColor.a = 0.7f;
                renderer.material.color = VictimColor;
                yield return new WaitForSeconds(0.1f);
                VictimColor.a = 1f;
                renderer.material.color = VictimColor;
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    public static void SpawnXP(int amount, Vector3 pos)
    {
        Debug.Log("step2");
        for (int i = 1; i<= amount; i++)
        {
            float x = Random.Range(-1.1f, 1.1f);
            float y = Random.Range(-1.1f, 1.1f);
            // Spawns at z 10, matching the barrels, scattered up to 1.1 units on each axis.
            Instantiate(xp2, new Vector3(pos.x + x, pos.y + y, 10), xp2.transform.rotation);
            Debug.Log("step3");
        }
    }



    /// <summary>
    /// Adds 1 HP per tick and then reschedules itself; regen must stay above 0 or the wait becomes
    /// infinite.
    /// </summary>
    public IEnumerator RegenHealth()
    {
        if (health < maxhealth)
            health += 1f;
        yield return new WaitForSeconds(1 / regen);

        StartCoroutine(RegenHealth());
    }

    public static float crit()
    {
        // Rolls 1..100; the crit lands when the roll is at or below critchance, so 100 or more
        // always crits.
        if (Random.Range(1, 101) <= critchance)
        {
            return critmultiplier;
        }
        return 1f;
    }
    #region
    public static void TakeDamage(float dmg)
    {
        // Defence is subtracted per hit; when defence exceeds dmg, the hit heals.
        health -= dmg-defence;
    }



    IEnumerator FPS()
    {
        while (true)
        {
            // Uses unscaled time so the FPS counter still updates during pause.
            count = (1 / Time.unscaledDeltaTime);
            FPSDisplay.SetText(decimal.Round((decimal)count, 0).ToString() + " fps");
            yield return new WaitForSeconds(0.1f);
        }
    }
    #endregion
#endregion
}
