using System.Collections.Generic;
using UnityEngine;


//This script receives a notification that a particle system instance has collided with some Collider.
public class ParticleCollision : MonoBehaviour
{
    //The Particle System where script will be attached to.
    private ParticleSystem m_ParticleSystem;
    //Maintains the collision events during a physics system frame.
    private List<ParticleCollisionEvent> m_CollisionEvents = new List<ParticleCollisionEvent>();
   
    //We have to define our particle to assing that particle system where we have the script
    void Start()
    {
        // Must sit on the same object as the ParticleSystem. The collision query below reads this
        // reference, and the event list is reused across callbacks.
        m_ParticleSystem = GetComponent<ParticleSystem>();
    }

    //OnParticleCollision If registered, this function will be called when the particle collides with a Collider in the scene.
    void OnParticleCollision(GameObject other)
    {
        // particlPhysicsExtensions.GetCollisionEvents Writes all collision events that occurred between a particle system and 
        //another GameObject since the last time the particle collision callback was executed.

        // Return value the number of written events
        int safeLength = ParticlePhysicsExtensions.GetCollisionEvents(m_ParticleSystem, other, m_CollisionEvents);           

        //With this loop we run and see all the collisions what we have
        for (int i = 0; i < safeLength; i++)
        {
            //We retrive the component what has the particle system and we selected the colliders
            Component collider = m_CollisionEvents[i].colliderComponent;
            //GetComponent : Returns the component of Type type if the game object has one attached, null if it doesn't.
            ExtinguishableFire fire = collider.GetComponent<ExtinguishableFire>();
            
            // Colliders without ExtinguishableFire are skipped. A fire hit by several particles
            // gets Extinguish once per event.
            if (fire != null)
            {
             fire.Extinguish();
            }
        }
    }
}
