using UnityEngine;

/// <summary>
/// Grid cells are 12 units apart; the loops skip the outer row and column, filling 17 by 9 cells.
/// </summary>
public class MapGeneration : MonoBehaviour  //Map generator obj that spawns random 1 of 3 sizes of loot boxes
{
    int[] x = { -108, -96, -84, -72, -60, -48, -36, -24, -12, 0, 12, 24, 36, 48, 60, 72, 84, 96, 108 };  //Posiztions generator array
    int[] y = { -60, -48, -36, -24, -12, 0, 12, 24, 36, 48, 60 }; //Posiztions generator array

    public GameObject Layout1; //Refrences 3 different loot boxe sizes
    public GameObject Layout2;
    public GameObject Layout3;

    void Start()
    {
        for (int i = 1; i < x.Length - 1; i++)
        {
            for (int j =1; j < y.Length - 1; j++)
            {
                // The upper bound is exclusive, so val is 1, 2 or 3 with equal chance.
                int val = Random.Range(1, 4); //random number generator of loot boxes
                if (val == 1) 
                    Instantiate(Layout1, new Vector3(x[i], y[j], 10), transform.rotation);

                else if (val == 2)
                    Instantiate(Layout2, new Vector3(x[i], y[j], 10), transform.rotation);

                else if (val == 3)
                    Instantiate(Layout3, new Vector3(x[i], y[j], 10), transform.rotation);
            }
        }
    }
}
