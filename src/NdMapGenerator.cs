/*
 * Scatters the level's props at random integer positions inside a walled rectangle and keeps
 * adding barrels over time. Start mirrors the player, builds the border walls, then runs the
 * placement methods in a fixed order (egg, barrels, stones, apples, mushrooms, grass), so earlier
 * kinds claim cells first and grass fills what is left. Each placement draws X in -200..199 and Y
 * in -80..79 and rerolls until the shared Decorations cell is free. It then instantiates a prefab
 * chosen by a 1..100 roll, usually mirrors it at random, and marks the cell taken. Walls are not
 * recorded in the grid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class NdMapGenerator : MonoBehaviour
{

    public GameObject mushroom1, mushroom2, mushroom3, stone1, stone2, stone3, stone4, grass1, grass2, grass3, grass4, smallgrass1, smallgrass2, smallgrass3, leaf1, leaf2, wall, verticalwall, player, barrel, barrel2, apple, egg1;
    public int LastX, LastY;
    /// <summary>
    /// Occupancy grid shared by all placement methods: a cell set to 1 is taken and later items
    /// reroll onto a free cell. It is static, so the player's Start clears it for each battle.
    /// </summary>
    public static int[,] Decorations = new int[2005, 2005];
    /// <summary>
    /// Offset added to world coordinates to index Decorations: X in -200..199 maps to columns
    /// 800..1199 and Y in -80..79 to rows 920..1079, so one-cell neighbours such as X-1 or Y+1
    /// still fall inside the array.
    /// </summary>
    public static int Dec_Eq = 1000;
    /// <summary>
    /// Most recently instantiated prefab, reused by each placement method so RotateObj can mirror
    /// it.
    /// </summary>
    private GameObject Ist;

    // Start is called before the first frame update
    void Start()
    {
        // The player is mirrored like the props; walls come first because they never touch the
        // grid, and the order of the calls below decides which kinds get first pick of free cells.
        RotateObj(player);
        WallGenerate();
        EasterEggs();
        BarrelGenerate();
        StoneGenerate();
        AppleGenerate();
        MushroomGenerate();
        GrassGenerate();
        StartCoroutine(Regenerate());
    }
    private void Update()
    {
        

    }


    void EasterEggs()
    {
        Debug.Log("EggsPlaced");
        // Range(-200, 200) excludes 200, so X is -200..199; Y likewise is -80..79.
        int X = UnityEngine.Random.Range(-200, 200);
        int Y = UnityEngine.Random.Range(-80, 80);
        // The loop rerolls until the cell is free and X is -200..-150 or 150..199, keeping the egg
        // near the left or right wall.
        while (Decorations[X + Dec_Eq, Y + Dec_Eq] == 1 || (X < 150 && X > -150))
        {
            X = UnityEngine.Random.Range(-200, 200);
            Y = UnityEngine.Random.Range(-80, 80);
        }
        // Placed at z 10, like grass and most mushrooms, while apples, barrels and most stones use
        // z -0.5.
        Instantiate(egg1, new Vector3(X, Y, 10), transform.rotation);
        Decorations[X + Dec_Eq, Y + Dec_Eq] = 1;
    }

    void AppleGenerate()
    {
        Debug.Log("ApplesPlaced");
        // x runs 0..20, so 21 apples are placed.
        for (int x = 0; x <= 20; x++)
        {
            int X = UnityEngine.Random.Range(-200, 200);
            int Y = UnityEngine.Random.Range(-80, 80);
            while (Decorations[X + Dec_Eq, Y + Dec_Eq] == 1)
            {
                X = UnityEngine.Random.Range(-200, 200);
                Y = UnityEngine.Random.Range(-80, 80);
            }
            Ist = Instantiate(apple, new Vector3(X, Y, -.5f), transform.rotation);
            RotateObj(Ist);
            Decorations[X + Dec_Eq, Y + Dec_Eq] = 1;
        }
    }

    void WallGenerate()
    {
        Debug.Log("WallsPlaced");
        // x goes -201, -196.7, ... up to 198.9, giving 94 segments each along the top (y 80.5) and
        // bottom (y -82.5).
        for (float x = -201f; x < 201; x += 4.3f)
        {
            Instantiate(wall, new Vector3(x, 80.5f, -.5f), transform.rotation);
            Instantiate(wall, new Vector3(x, -82.5f, -.5f), transform.rotation);
        }

        // Side walls step 0.5 from -81 to 80.5, so 324 pieces go on each of x 201 and x -202.
        for (float x = -81; x < 81; x += .5f)
        {
            Instantiate(verticalwall, new Vector3(201, x, -.5f), transform.rotation);
            Instantiate(verticalwall, new Vector3(-202, x, -.5f), transform.rotation);

        }
    }

    void RotateObj(GameObject obj)
    {
        // Range(1, 3) returns 1 or 2, so about half the objects get their x scale negated, which
        // mirrors them horizontally without changing size.
        int RandFlip = UnityEngine.Random.Range(1, 3);
        Vector3 scaler = obj.transform.localScale;
        if (RandFlip == 1) scaler.x = -scaler.x;
        obj.transform.localScale = scaler;
    }
    void BarrelGenerate()
    {
        Debug.Log("BarrelsPlaced");
        // 71 barrels; Temp 1..10 picks barrel2 (about 10%) and 11..100 the regular barrel.
        for (int x = 0; x <= 70; x++)
        {
            int X = UnityEngine.Random.Range(-200, 200);
            int Y = UnityEngine.Random.Range(-80, 80);
            int Temp = UnityEngine.Random.Range(1, 101);
            while (Decorations[X + Dec_Eq, Y + Dec_Eq] == 1)
            {
                X = UnityEngine.Random.Range(-200, 200);
                Y = UnityEngine.Random.Range(-80, 80);
            }
            if (Temp <= 10) Ist = Instantiate(barrel2, new Vector3(X, Y, -.5f), transform.rotation);
            else if (Temp <= 100) Ist = Instantiate(barrel, new Vector3(X, Y, -.5f), transform.rotation);
            RotateObj(Ist);
            // A barrel reserves its cell and the four orthogonal neighbours, so no later prop
            // lands directly beside it; a neighbour that is already marked stays marked.
            Decorations[X + Dec_Eq, Y + Dec_Eq] = 1;
            Decorations[X + 1 + Dec_Eq, Y + Dec_Eq] = 1;
            Decorations[X - 1 + Dec_Eq, Y + Dec_Eq] = 1;
            Decorations[X + Dec_Eq, Y - 1 + Dec_Eq] = 1;
            Decorations[X + Dec_Eq, Y + 1 + Dec_Eq] = 1;
        }
    }

    /// <summary>
    /// Adds one barrel, waits 20 seconds, then starts a fresh copy of itself, so a new barrel
    /// appears every 20 seconds while this component runs. WaitForSeconds uses scaled time, so the
    /// wait stalls while Time.timeScale is 0.
    /// </summary>
    IEnumerator Regenerate()
    {
        int X = UnityEngine.Random.Range(-200, 200);
        int Y = UnityEngine.Random.Range(-80, 80);
        int Temp = UnityEngine.Random.Range(1, 101);
        while (Decorations[X + Dec_Eq, Y + Dec_Eq] == 1)
        {
            X = UnityEngine.Random.Range(-200, 200);
            Y = UnityEngine.Random.Range(-80, 80);
        }
        if (Temp <= 10) Ist = Instantiate(barrel2, new Vector3(X, Y, -.5f), transform.rotation);
        else if (Temp <= 100) Ist = Instantiate(barrel, new Vector3(X, Y, -.5f), transform.rotation);
        RotateObj(Ist);
        // Only the centre cell is reserved here, unlike the five cells marked in BarrelGenerate.
        Decorations[X + Dec_Eq, Y + Dec_Eq] = 1;
        yield return new WaitForSeconds(20);
        StartCoroutine(Regenerate());
    }

    void MushroomGenerate()
    {
        Debug.Log("ShroomsPlaced");
        // 211 mushrooms; each iteration first finds a free random cell X, Y, even when the patch
        // branch ends up using a different cell.
        for (int x = 0; x <= 210; x++)
        {
            int Temp = UnityEngine.Random.Range(1, 101);
            int X = UnityEngine.Random.Range(-200, 200);
            int Y = UnityEngine.Random.Range(-80, 80);
            while (Decorations[X + Dec_Eq, Y + Dec_Eq] == 1)
            {
                X = UnityEngine.Random.Range(-200, 200);
                Y = UnityEngine.Random.Range(-80, 80);
            }
            // Range(1, 40) yields 1..39, so 10 in 39 iterations (about 26%) try to grow a patch
            // beside the previous iteration's cell instead of using X, Y.
            if (UnityEngine.Random.Range(1, 40) <= 10)//patch
            {
                // Range(1, 2) returns only 1, so the candidate is always LastX+1, LastY+1; if that
                // cell is taken, the loop rerolls the same offset until tries falls from 10 to 0
                // and no mushroom is placed.
                int ExtraX = UnityEngine.Random.Range(1, 2);
                int ExtraY = UnityEngine.Random.Range(1, 2);
                int tries = 10;
                while (Decorations[LastX + ExtraX + Dec_Eq, LastY + ExtraY + Dec_Eq] == 1)
                {
                    ExtraX = UnityEngine.Random.Range(1, 2);
                    ExtraY = UnityEngine.Random.Range(1, 2);
                    tries--;
                    if (tries == 0)
                    {
                        break;
                    }
                }
                if (tries != 0)
                {
                    // Temp 1..60 gives mushroom1, 61..90 mushroom2 and 91..100 mushroom3 (60/30/10
                    // percent).
                    if (Temp <= 60) Ist = Instantiate(mushroom1, new Vector3(LastX + ExtraX, LastY + ExtraY, 10), transform.rotation);
                    else if (Temp <= 90) Ist = Instantiate(mushroom2, new Vector3(LastX + ExtraX, LastY + ExtraY, 10), transform.rotation);
                    else if (Temp <= 100) Ist = Instantiate(mushroom3, new Vector3(LastX + ExtraX, LastY + ExtraY, 10), transform.rotation);
                    RotateObj(Ist);
                    Decorations[LastX + ExtraX + Dec_Eq, LastY + ExtraY + Dec_Eq] = 1;
                }
            }
            else
            {
                if (Temp <= 60) Ist = Instantiate(mushroom1, new Vector3(X, Y, 10), transform.rotation);
                else if (Temp <= 90) Ist = Instantiate(mushroom2, new Vector3(X, Y, 10), transform.rotation);
                else if (Temp <= 100) Ist = Instantiate(mushroom3, new Vector3(X, Y, 10), transform.rotation);
                RotateObj(Ist);
                Decorations[X + Dec_Eq, Y + Dec_Eq] = 1;
            }
            // The drawn free cell, not the patch cell, becomes the anchor for the next patch; on
            // the first iteration LastX and LastY hold whatever values the fields already had.
            LastX = X;
            LastY = Y;
        }
    }

    void StoneGenerate()
    {
        Debug.Log("StonesPlaced");
        for (int x = 0; x <= 180; x++)
        {
            int Temp = UnityEngine.Random.Range(1, 101);
            int X = UnityEngine.Random.Range(-200, 200);
            int Y = UnityEngine.Random.Range(-80, 80);
            while (Decorations[X + Dec_Eq, Y + Dec_Eq] == 1)
            {
                X = UnityEngine.Random.Range(-200, 200);
                Y = UnityEngine.Random.Range(-80, 80);
            }
            // Temp splits 30/30/30/10 percent across the four stones; stone2 alone sits at z 10
            // and, below, also reserves its four neighbours.
            if (Temp <= 30) Ist = Instantiate(stone1, new Vector3(X, Y, -.5f), transform.rotation);
            else if (Temp <= 60) Ist = Instantiate(stone2, new Vector3(X, Y, 10), transform.rotation);
            else if (Temp <= 90) Ist = Instantiate(stone3, new Vector3(X, Y, -.5f), transform.rotation);
            else if (Temp <= 100) Ist = Instantiate(stone4, new Vector3(X, Y, -.5f), transform.rotation);
            Decorations[X + Dec_Eq, Y + Dec_Eq] = 1;
            if (30 < Temp && Temp <= 60)
            {
                Decorations[X + 1 + Dec_Eq, Y + Dec_Eq] = 1;
                Decorations[X - 1 + Dec_Eq, Y + Dec_Eq] = 1;
                Decorations[X + Dec_Eq, Y - 1 + Dec_Eq] = 1;
                Decorations[X + Dec_Eq, Y + 1 + Dec_Eq] = 1;
            }

        }
    }

    void GrassGenerate()
    {
        Debug.Log("GrassAndLeavesPlaced");
        // 2201 grass and leaf props are placed last, so they fill cells left free by everything
        // else.
        for (int x = 0; x <= 2200; x++)
        {
            int Temp = UnityEngine.Random.Range(1, 101);
            int X = UnityEngine.Random.Range(-200, 200);
            int Y = UnityEngine.Random.Range(-80, 80);
            while (Decorations[X + Dec_Eq, Y + Dec_Eq] == 1)
            {
                X = UnityEngine.Random.Range(-200, 200);
                Y = UnityEngine.Random.Range(-80, 80);
            }
            // The seven grass kinds take 14 values each of 1..98, and leaf1 and leaf2 take 99 and
            // 100, about 1% each.
            if (Temp <= 14) Ist = Instantiate(grass1, new Vector3(X, Y, 10), transform.rotation);
            else if (Temp <= 28) Ist = Instantiate(grass2, new Vector3(X, Y, 10), transform.rotation);
            else if (Temp <= 42) Ist = Instantiate(grass3, new Vector3(X, Y, 10), transform.rotation);
            else if (Temp <= 56) Ist = Instantiate(grass4, new Vector3(X, Y, 10), transform.rotation);
            else if (Temp <= 70) Ist = Instantiate(smallgrass1, new Vector3(X, Y, 10), transform.rotation);
            else if (Temp <= 84) Ist = Instantiate(smallgrass2, new Vector3(X, Y, 10), transform.rotation);
            else if (Temp <= 98) Ist = Instantiate(smallgrass3, new Vector3(X, Y, 10), transform.rotation);
            else if (Temp <= 99) Ist = Instantiate(leaf1, new Vector3(X, Y, 10), transform.rotation);
            else if (Temp <= 100) Ist = Instantiate(leaf2, new Vector3(X, Y, 10), transform.rotation);
            RotateObj(Ist);
            Decorations[X + Dec_Eq, Y + Dec_Eq] = 1;
        }
    }
}
