/*
 * Checks two effect scripts by building objects by hand in an opened scene and stepping the
 * engine. The first test checks a water spray that stops only the fire whose collider its
 * particles hit. The second checks a decal that removes itself once its lifetime has passed. Each
 * test calls Fresh before Open so that no saved prefs or sign-in carry over from an earlier test.
 */
using UnityEngine;
using Xunit;
using static Play;

public class EffectsTests
{
    [Fact]
    public void ASprayPutsOutOnlyTheFireItHits()
    {
        Fresh();
        Open("MenuScene");
        var spray = new GameObject("Spray");
        ParticleSystem water = spray.AddComponent<ParticleSystem>();
        spray.AddComponent<ParticleCollision>();
        var fire = new GameObject("Fire");
        ParticleSystem flames = fire.AddComponent<ParticleSystem>();
        fire.AddComponent<ExtinguishableFire>();
        Collider fireCollider = fire.AddComponent<Collider>();
        var smoke = new GameObject("Smoke");
        ParticleSystem smokeParticles = smoke.AddComponent<ParticleSystem>();
        Collider smokeCollider = smoke.AddComponent<Collider>();
        // One step lets the added components start before any collision message is sent.
        Engine.Step();

        // The smoke has particles and a collider but no ExtinguishableFire, so this first hit must
        // leave both systems playing.
        ParticlePhysicsExtensions.Record(water, smoke, smokeCollider);
        spray.SendMessage("OnParticleCollision", smoke);
        Assert.True(flames.isPlaying && smokeParticles.isPlaying);
        ParticlePhysicsExtensions.Record(water, fire, fireCollider);
        spray.SendMessage("OnParticleCollision", fire);
        Assert.False(flames.isPlaying);
    }

    [Fact]
    public void ADecalIsRemovedAfterItsLifeTime()
    {
        Fresh();
        Open("MenuScene");
        new GameObject("Decal").AddComponent<DecalDestroyer>().lifeTime = 2;
        // 1.9 s into a 2 s lifetime the decal still exists; the extra 0.2 s takes it past 2.0 s,
        // so it must be gone.
        Engine.Wait(1.9f);
        Assert.NotNull(GameObject.Find("Decal"));
        Engine.Wait(0.2f);
        Assert.Null(GameObject.Find("Decal"));
    }
}
