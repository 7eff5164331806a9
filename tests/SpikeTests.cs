/*
 * Builds a minimal scene in code and registers it as a level. The scene has a camera with a screen
 * GUI and flash, ground, a Ninja and a trigger spike. After five frames the test checks that the
 * Ninja is on the ground and that health has dropped to 96.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SpikeTests
{
    [Fact]
    public void HeroOnTheGroundInsideASpikeLosesHealth()
    {
        Host.RegisterLevel("Spike test", () =>
        {
            var camera = new GameObject("Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            var gui = camera.AddComponent<ScreenGUI>();
            gui.flash = new GameObject("Flash");
            gui.flash.AddComponent<Renderer>();
            gui.flash.AddComponent<ScreenFlash>();
            gui.customStyle = new GUIStyle();
            var ground = new GameObject("Ground") { tag = "Ground" };
            // The ground's top is at y 0 (centre -0.5, height 1), and the Ninja's box spans y 0 to
            // 2, so it starts resting on the ground.
            ground.transform.position = new Vector3(0, -0.5f, 0);
            ground.AddComponent<BoxCollider>().size = new Vector3(20, 1, 4);
            var ninja = new GameObject("Ninja") { tag = "Ninja" };
            ninja.transform.position = new Vector3(0, 1, 0);
            ninja.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
            ninja.AddComponent<Rigidbody>();
            ninja.AddComponent<Ninja>().controllable = true;
            var spike = new GameObject("Spike");
            // The spike trigger spans y 0 to 0.5, inside the Ninja's collider.
            spike.transform.position = new Vector3(0, 0.25f, 0);
            var box = spike.AddComponent<BoxCollider>();
            box.size = new Vector3(2, 0.5f, 2);
            box.isTrigger = true;
            spike.AddComponent<Spike>();
        });
        Play.Load("Spike test");
        Play.Run(5);

        var hero = GameObject.Find("Ninja");
        Assert.True(hero.GetComponent<Ninja>().onGround);
        Assert.Equal(96, GameObject.Find("Camera").GetComponent<ScreenGUI>().health);
    }
}
