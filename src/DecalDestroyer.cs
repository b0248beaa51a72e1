using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Start runs as a coroutine: it waits lifeTime seconds, then destroys the whole object.
/// </summary>
public class DecalDestroyer : MonoBehaviour
{
    //Assign in Insector the time before spent the decal will be destroyed;
    public float lifeTime = 5f;

    IEnumerator Start()
    {
        //Destroying the decal
        yield return new WaitForSeconds(lifeTime);
        Destroy(gameObject);
    }
}
