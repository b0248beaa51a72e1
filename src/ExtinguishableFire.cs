using UnityEngine;

/// <summary>
/// A fire that ParticleCollision can put out: Extinguish stops the fire's particle system.
/// </summary>
public class ExtinguishableFire : MonoBehaviour
{
    public void Extinguish()
    {
        GetComponent<ParticleSystem>().Stop();
    }
}
