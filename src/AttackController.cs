using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Orb 1 moves from the first frame; orbs 2 and 3 join half a second apart, and the dagger loop
/// runs beside them.
/// </summary>
public class AttackController : MonoBehaviour   //When character spawns starts Orbt damage and dagger attack
{
    public GameObject player;  //player refrence
    public GameObject dagger;  //dagger obj refrence
    private bool StartOrb2, StartOrb3;

    public GameObject BaseAttack1; //Orb or counter attack 1-3 refrences
    public GameObject BaseAttack2;
    public GameObject BaseAttack3;

    float angle1;               //Orb cycle positions
    float angle2;
    float angle3;                   

    /// <summary>
    /// Any non-zero value turns on the dagger loop; Upgrading.upg[3,5] picks the direction pattern.
    /// </summary>
    public static int DaggerLevel = 0;  //Dagger attack level, 0 means daggers are not fired yet
    
    /*
     * 
     * "DaggerAmount" - Amount of pulses of daggers the character uses at once
     * "DaggerDirections" - counts the amount of directions daggers gonna fire at once
     * "DaggerCooldown" - cooldown in seconds between pulses of daggers
     * "DaggerSpeed" - speed of flying daggers
     * 
    */

    public static float DaggerDamage = 3f;     

    public static float DaggerAmount = 3f;        
    public static float DaggerDirections = 2f; 
    public static float DaggerCooldown = 3f;   
    public static float DaggerSpeed = 18f;     


    /*
     *  
     * "OrbitDamage" - damage orb attack deals
     * "OrbitSpeed" - speed of orbiting spheres around the character
     * "OrbitDistance" - distance from the player
    */

    public static float OrbitDamage = 10f;           
    public static float OrbitSpeed = 4f;           
    public static float OrbitDistance = 1.8f;       



    /// <summary>
    /// Orbs 2 and 3 are hidden here, while StartOrb2/StartOrb3 only let them follow the orbit, so
    /// something else has to reactivate them.
    /// </summary>
    IEnumerator Start()
    {
        BaseAttack2.SetActive(false);   //Turns on orb spheres with delay
        BaseAttack3.SetActive(false);
        StartCoroutine(DaggerAttack());

        yield return new WaitForSeconds(0.5f);
        StartOrb2 = true;
        yield return new WaitForSeconds(0.5f);
        StartOrb3 = true;
    }


    /// <summary>
    /// With DaggerLevel at 0 this restarts itself every 0.5s, polling until daggers are unlocked;
    /// once they are, the while loop never exits.
    /// </summary>
    public IEnumerator DaggerAttack()
    {
        yield return new WaitForSeconds(0.5f);
        if(DaggerLevel!=0)
        {
           while (true) //Starts dagger attack that controlles the amount of directions
           {
                // At least one pulse always fires for DaggerAmount 1 or above; a fractional amount
                // like 3.5 still fires 3 pulses.
                for (int i = 1; i<= DaggerAmount; i++)  //Repeats spawn of daggers multiple times
                {
                    // Direction counts are 1, 2, 3, 4 and 8 for levels 0 to 4; any other value
                    // fires nothing but still waits between pulses.
                    if (Upgrading.upg[3,5] == 0) 
                    DaggerGo(dagger, 1f, 0f);

                    else if (Upgrading.upg[3,5] == 1)
                    {
                        DaggerGo(dagger, 1f, 0f);
                        DaggerGo(dagger, -1f, 0f);
                    }

                    else if (Upgrading.upg[3, 5] == 2)
                    {
                        // The 0.75 x component must match the exact checks in RotateDagger, or the
                        // dagger keeps its prefab rotation.
                        DaggerGo(dagger, 0.75f, -1f);
                        DaggerGo(dagger, -0.75f, -1f);
                        DaggerGo(dagger, 0f, 1f);
                        
                    }

                    else if (Upgrading.upg[3, 5] == 3)
                    {
                        DaggerGo(dagger, 1f, 0f);
                        DaggerGo(dagger, -1f, 0f);
                        DaggerGo(dagger, 0f, 1f);
                        DaggerGo(dagger, 0f, -1f);
                    }

                    else if (Upgrading.upg[3, 5] == 4)
                    {
                        DaggerGo(dagger, 1f, 0f);
                        DaggerGo(dagger, -1f, 0f);
                        DaggerGo(dagger, 0f, 1f);
                        DaggerGo(dagger, 0f, -1f);
                        DaggerGo(dagger, 1f, 1f);
                        DaggerGo(dagger, -1f, -1f);
                        DaggerGo(dagger, -1f, 1f);
                        DaggerGo(dagger, 1f, -1f);
                    }
                    // An 80 ms gap keeps pulses apart: 3 pulses span about 0.24s before the
                    // cooldown starts.
                    yield return new WaitForSeconds(0.08f);
                }
                yield return new WaitForSeconds(DaggerCooldown);
            }
        }
        StartCoroutine(DaggerAttack());
    }

    /// <summary>
    /// Order matters: rotation is taken from the direction before the dagger is placed and started.
    /// </summary>
    public void DaggerGo(GameObject obj, float x, float y)
    {
        GameObject DaggerAtackOne = Instantiate(obj); //Imports new daggers
        DaggerAtackOne = RotateDagger(DaggerAtackOne, x, y); //Rotates them depending from the direction it moves
        // The move coroutine stops once the dagger is destroyed.
        StartCoroutine(DestoryObj(DaggerAtackOne, 3.1f)); //Destroys them after 3 sec of existing
        StartDagger(DaggerAtackOne, x, y); //Gives them imput to move in one direction
    }


    /// <summary>
    /// Compares floats exactly, so only the direction pairs DaggerAttack passes get a rotation;
    /// others keep the prefab angle.
    /// </summary>
    public GameObject RotateDagger(GameObject obj, float x, float y) //Rotates them depending from the direction it moves
    {
        Vector3 rotation = obj.transform.rotation.eulerAngles;
        if (x == 1 && y == 0) rotation.z = -45;
        else if (x == -1 && y == 0) rotation.z = 135;
        else if (x == 0 && y == 1) rotation.z = 45;
        else if (x == 0 && y == -1) rotation.z = -135;

        else if (x == 1 && y == -1) rotation.z = 270;
        else if (x == -1 && y == -1) rotation.z = 180;
        else if (x == 1 && y == 1) rotation.z = 0;
        else if (x == -1 && y == 1) rotation.z = 90;

        else if (x == 0.75f && y == -1) rotation.z = 250;
        else if (x == -0.75f && y == -1) rotation.z = 200;

        obj.transform.rotation = Quaternion.Euler(rotation);
        return obj;
    }

    public void StartDagger(GameObject obj, float x, float y) //Gives them imput to move in one direction
    {
        Vector3 pos = player.transform.position;
        // Offsetting by 1.3 along the direction spawns the dagger outside the player; a diagonal
        // (1,1) starts about 1.84 away.
        pos.x += x*1.3f; 
        pos.y += y*1.3f; //Sets the daggers start position on the player no matter what direction it goes
        // Depth -0.6 matches the orbs so daggers and orbs share a layer.
        pos.z = -0.6f;
        obj.transform.position = pos;
        obj.SetActive(true);

        StartCoroutine(DaggerMove(obj, x, y));
    }

    /// <summary>
    /// Each step moves DaggerSpeed times direction times the current deltaTime, so diagonal daggers
    /// travel about 1.41 times faster.
    /// </summary>
    public IEnumerator DaggerMove(GameObject obj, float x, float y)
    {
        Vector3 pos = obj.transform.position;
        pos.x += DaggerSpeed * Time.deltaTime * x;
        pos.y += DaggerSpeed * Time.deltaTime * y;
        obj.transform.position = pos;

        // The 0.001s wait resumes about once a frame, so the dagger moves roughly every frame.
        yield return new WaitForSeconds(0.001f);
        if (obj != null)
            StartCoroutine(DaggerMove(obj, x, y));
    }

    /// <summary>
    /// Orb 1 always orbits; the others start only after the delays set in Start.
    /// </summary>
    public void Update()
    {
        BaseAttackCircle1();
        if (StartOrb2) BaseAttackCircle2();
        if (StartOrb3) BaseAttackCircle3();
    }

    private void BaseAttackCircle1()
    {
        // Angle is in radians: at OrbitSpeed 4 an orb makes a full turn in about 1.57s.
        angle1 += OrbitSpeed * Time.deltaTime;

        float offsetX = Mathf.Cos(angle1) * OrbitDistance;
        float offsetY = Mathf.Sin(angle1) * OrbitDistance;

        BaseAttack1.transform.position = new Vector3(
            player.transform.position.x + offsetX,
            player.transform.position.y + offsetY,
            -0.6f
        );
    }

    private void BaseAttackCircle2()
    {
        // All orbs advance at the same rate, so their spacing is fixed by the 0.5s start delays,
        // about 2 radians apart at speed 4.
        angle2 += OrbitSpeed * Time.deltaTime;

        float offsetX = Mathf.Cos(angle2) * OrbitDistance;
        float offsetY = Mathf.Sin(angle2) * OrbitDistance;

        BaseAttack2.transform.position = new Vector3(
            player.transform.position.x + offsetX,
            player.transform.position.y + offsetY,
            -0.6f
        );
    }

    private void BaseAttackCircle3()
    {
        angle3 += OrbitSpeed * Time.deltaTime;

        float offsetX = Mathf.Cos(angle3) * OrbitDistance;
        float offsetY = Mathf.Sin(angle3) * OrbitDistance;

        BaseAttack3.transform.position = new Vector3(
            player.transform.position.x + offsetX,
            player.transform.position.y + offsetY,
            -0.6f
        );
    }

    public IEnumerator DestoryObj(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);
        obj.SetActive(false);
        Destroy(obj);
    }
}
