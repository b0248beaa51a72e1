/*
 * Spawns copies of one prefab at three points in a repeating chain, one after another. Each
 * point's countdown runs only once the points before it have spawned in this cycle. Spawning at
 * the third point clears all three flags, so the chain starts over from the first point. Each
 * timer is reset to its configured start value when its point spawns.
 */
using UnityEngine;

public class MultiSpawn : MonoBehaviour
{
    public GameObject SpawnObject;
    public GameObject SpawnPoint1;
    public GameObject SpawnPoint2;
    public GameObject SpawnPoint3;

    public float delayTimeSP1;
    public float delayTimeSP2;
    public float delayTimeSP3;

    /// <summary>
    /// Inspector-set start values that Start and each spawn copy back into the live countdowns
    /// above.
    /// </summary>
    public float delayTimeSP1O;
    public float delayTimeSP2O;
    public float delayTimeSP3O;

    public bool Spawned1;
    public bool Spawned2;
    public bool Spawned3;

    // Start is called before the first frame update
    void Start()
    {
        delayTimeSP1 = delayTimeSP1O;
        delayTimeSP2 = delayTimeSP2O;
        delayTimeSP3 = delayTimeSP3O;

        Spawned1 = false;
        Spawned2 = false;
        Spawned3 = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (delayTimeSP1 <= 0 && Spawned1 == false)
        {
            Spawn1();
        } else if (Spawned1 == false)
        {
            delayTimeSP1 = delayTimeSP1 - 1 * Time.smoothDeltaTime;
        }

        // Only the countdown waits for point 1; a start value of zero or below spawns here on the
        // first frame. With starts 2, 1 and 3 seconds, the points spawn at about 2, 3 and 6
        // seconds.
        if (delayTimeSP2 <= 0 && Spawned2 == false)
        {
            Spawn2();
        }
        else if (Spawned1 && Spawned2 == false)
        {
            delayTimeSP2 = delayTimeSP2 - 1 * Time.smoothDeltaTime;
        }

        if (delayTimeSP3 <= 0 && Spawned3 == false)
        {
            Spawn3();
        }
        else if (Spawned1 && Spawned2 && Spawned3 == false)
        {
            delayTimeSP3 = delayTimeSP3 - 1 * Time.smoothDeltaTime;
        }
    }

    void Spawn1()
    {
        Instantiate(SpawnObject, SpawnPoint1.transform.position, SpawnPoint1.transform.rotation); Spawned1 = true;
        delayTimeSP1 = delayTimeSP1O;
    }

    void Spawn2()
    {
        Instantiate(SpawnObject, SpawnPoint2.transform.position, SpawnPoint2.transform.rotation); Spawned2 = true;
        delayTimeSP2 = delayTimeSP2O;
    }
    void Spawn3()
    {
        Instantiate(SpawnObject, SpawnPoint3.transform.position, SpawnPoint3.transform.rotation);
        delayTimeSP3 = delayTimeSP3O;

        // Clearing the flags restarts the cycle. Points 1 and 2 count down from their reset values
        // again.
        Spawned1 = false;
        Spawned2 = false;
        Spawned3 = false;
    }
}
