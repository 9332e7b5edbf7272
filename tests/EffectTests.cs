/*
 * Tests the particle and demo helper components. Each test builds objects with Scenes.Make, sets
 * the public fields those components use, and then steps the host. It then checks transforms,
 * particle state and whether the object still exists. A destroyed Unity object compares equal to
 * null, and that is how removal is detected. SceneTest gives every test a fresh scene and cleared
 * PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectTests : SceneTest
{
    [Fact]
    public void LoopedEffectStopsThenDestroysItself()
    {
        // The prefab carries both the auto-destruct and the translate components. The stop
        // component is added afterwards with a 1 s duration, so the looped effect should stop
        // between the 0.5 s and 1.1 s checks.
        GameObject prefab = Scenes.Make("Effect", "Untagged", true, typeof(CFX_AutoDestructShuriken), typeof(CFX_Demo_Translate));
        prefab.AddComponent<CFX_AutoStopLoopedEffect>().effectDuration = 1f;
        GameObject effect = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        CFX_Demo_Translate translate = effect.GetComponent<CFX_Demo_Translate>();
        Host.Run(0.5f);
        // At 0.5 s the particles are still alive, and the translate component has already carried
        // the object more than 10 units from the origin.
        Assert.True(effect.GetComponent<ParticleSystem>().IsAlive(true));
        Assert.True(translate.enabled);
        Assert.True(effect.transform.position.magnitude > 10f);
        // A total of 1.1 s is past the 1 s effectDuration, so the particles must be dead and
        // translation switched off.
        Host.Run(0.6f);
        Assert.False(effect.GetComponent<ParticleSystem>().IsAlive(true));
        Assert.False(translate.enabled);
        // A further 0.5 s gives the auto-destruct time to see the dead system and destroy the
        // object.
        Host.Run(0.5f);
        Assert.True(effect == null);
    }

    [Fact]
    public void DeadEffectOnlyDeactivatesWhenAsked()
    {
        GameObject prefab = Scenes.Make("Effect", "Untagged", true, typeof(ParticleSystem));
        // A non-looping system lasting 0.2 s dies well before the 0.6 s run ends.
        prefab.GetComponent<ParticleSystem>().loop = false;
        prefab.GetComponent<ParticleSystem>().duration = 0.2f;
        // With OnlyDeactivate set, the dead effect must survive as an inactive object instead of
        // being destroyed.
        prefab.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
        GameObject effect = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        Host.Run(0.6f);
        Assert.True(effect != null);
        Assert.False(effect.activeSelf);
    }

    [Fact]
    public void AutoRotateTurnsByRotationTimesTime()
    {
        CFX_AutoRotate rotate = Scenes.Make("Spinner", "Untagged", false).AddComponent<CFX_AutoRotate>();
        rotate.rotation = new Vector3(0f, 90f, 0f);
        Host.Run(0.5f);
        // A rate of 90 degrees per second for 0.5 s gives 45 degrees about y, compared to one
        // decimal place.
        Assert.Equal(45f, rotate.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void RotationTurnsEachTickUntilClickedOff()
    {
        // rotation is the component's own lower-case class name.
        rotation spinner = Scenes.Make("Spinner", "Untagged", false).AddComponent<rotation>();
        spinner.zRotation = 1f;
        Host.Run(0.2f);
        float turned = spinner.transform.localEulerAngles.z;
        // A zRotation of 1 must add up to at least 10 degrees in 0.2 s, which fits a turn applied
        // on each tick rather than one scaled by time.
        Assert.True(turned >= 10f);
        // After clickOff the angle must hold still to two decimals, and clickOn resumes the
        // turning.
        spinner.clickOff();
        Host.Run(0.2f);
        Assert.Equal(turned, spinner.transform.localEulerAngles.z, 2);
        spinner.clickOn();
        Host.Run(0.2f);
        Assert.True(spinner.transform.localEulerAngles.z > turned);
        // Turning the object off and on again must not stop the rotation.
        spinner.gameObject.SetActive(false);
        spinner.gameObject.SetActive(true);
        turned = spinner.transform.localEulerAngles.z;
        Host.Run(0.2f);
        Assert.True(spinner.transform.localEulerAngles.z > turned);
    }

    [Fact]
    public void ReverseNormalsFlipsNormalsAndWinding()
    {
        // The mesh has two normals but six triangle indices; the test checks only the normal and
        // index arrays.
        Mesh mesh = new Mesh();
        mesh.normals = new[] { Vector3.up, Vector3.right };
        mesh.SetTriangles(new[] { 0, 1, 2, 3, 4, 5 }, 0);
        GameObject inside = Scenes.Make("Sky", "Untagged", false, typeof(MeshCollider));
        inside.AddComponent<MeshFilter>().mesh = mesh;
        inside.AddComponent<ReverseNormals>();
        Host.Frame();
        Assert.Equal(-1f, mesh.normals[0].y);
        Assert.Equal(-1f, mesh.normals[1].x);
        // Within each triangle the first two indices swap, so 0,1,2 becomes 1,0,2 and 3,4,5
        // becomes 4,3,5, which reverses the winding.
        Assert.Equal(new[] { 1, 0, 2, 4, 3, 5 }, mesh.GetTriangles(0));
        // The collider must receive the same mesh instance that was flipped.
        Assert.Same(mesh, inside.GetComponent<MeshCollider>().sharedMesh);
    }

    [Fact]
    public void DemoMoversFollowTheirAxes()
    {
        GameObject center = new GameObject("Center");
        CFX_Demo_RotateCamera orbit = Scenes.Make("Camera", "Untagged", false).AddComponent<CFX_Demo_RotateCamera>();
        orbit.rotationCenter = center.transform;
        orbit.transform.position = new Vector3(0f, 0f, -10f);
        orbit.speed = 90f;
        CFX_Demo_RandomDirectionTranslate drift = Scenes.Make("Drift", "Untagged", false).AddComponent<CFX_Demo_RandomDirectionTranslate>();
        drift.gravity = true;
        CameraFollow follow = Scenes.Make("Follower", "Untagged", false).AddComponent<CameraFollow>();
        follow.player = new GameObject("Player");
        follow.player.transform.position = new Vector3(10f, 5f, 0f);
        GameObject dir = Scenes.Make("Dir", "Untagged", false, typeof(CFX_Demo_RandomDir), typeof(randomParticleRotation));
        Host.Run(1f);
        // Turning at 90 degrees per second for 1 s from z -10 around an empty center at the origin
        // is a quarter turn, which ends at x -10, z 0.
        Assert.Equal(-10f, orbit.transform.position.x, 1);
        Assert.Equal(0f, orbit.transform.position.z, 1);
        Assert.True(drift.transform.position.z > 0f);
        // With gravity on, the drift is expected to reach y -9.81 after one second, to one
        // decimal, while it moves toward positive z.
        Assert.Equal(-9.81f, drift.transform.position.y, 1);
        // The follower covers only part of the way toward the player at x 10 and keeps y at 0.
        Assert.True(follow.transform.position.x > 3f && follow.transform.position.x < 10f);
        Assert.Equal(0f, follow.transform.position.y);
        Assert.Equal(0f, dir.transform.eulerAngles.x, 2);
    }
}
