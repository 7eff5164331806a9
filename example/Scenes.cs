// The host's part (what Unity's scene files hold): builds the scenes "Menu", "Level1" and "Level2"
// in code, with field values set as an inspector would, and registers them with the engine stand-in.
using System;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        // The lambda captures the loop variable, and a foreach variable is new in each iteration,
        // so each builder prints and builds its own level.
        foreach (var level in new[] { "Menu", "Level1", "Level2" })
            Host.RegisterLevel(level, () =>
            {
                Console.WriteLine("Loaded level " + level);
                // Level1's exit leads to Level2 and Level2's back to Menu.
                if (level == "Menu") BuildMenu(); else BuildLevel(level == "Level1" ? "Level2" : "Menu");
            });
    }

    /// <summary>
    /// x, y and z are world coordinates even under a parent, as both the parent and position
    /// setters work in world space.
    /// </summary>
    static GameObject Make(string name, float x, float y, float z, string tag = "Untagged", GameObject parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// A box of size w by h by d centred on the position, tagged and optionally a trigger, plus a
    /// Renderer.
    /// </summary>
    static GameObject Solid(string name, float x, float y, float z, float w, float h, float d, string tag = "Untagged", bool trigger = false)
    {
        var go = Make(name, x, y, z, tag);
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(w, h, d);
        box.isTrigger = trigger;
        go.AddComponent<Renderer>();
        return go;
    }

    static Texture2D Tex(string name) => new Texture2D(name);

    static void BuildMenu()
    {
        var camera = Make("Main Camera", 0, 1, -10, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<FeedbackGui>().skin = new GUISkin { name = "Feedback Skin" };
        var menu = Make("Menu", 0, 0, 0).AddComponent<MenuControl>();
        menu.menuItems = Items(new[] { "Play", "Credits", "Feedback", "Quit" }, 0, m => m.main = true);
        menu.menuLevelItems = Items(new[] { "Level 1", "Level 2", "Back" }, -12, m => m.level = true);
        menu.levelNames = new[] { "Level1", "Level2" };
        menu.aboutUsBoard = Make("About", 0, -15, 0);
    }

    static MenuItems[] Items(string[] names, float x, Action<MenuItems> kind)
    {
        var items = new MenuItems[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // y = 3 - 1.5 i puts four items at 3, 1.5, 0 and -1.5.
            items[i] = Make(names[i], x, 3 - 1.5f * i, 0).AddComponent<MenuItems>();
            // Sets the flag the caller passes, such as main or level.
            kind(items[i]);
        }
        return items;
    }

    static Transform Projectile(string name, float size, Func<GameObject, MonoBehaviour> script)
    {
        // A cube of the given size at the origin; its position doesn't matter, since Instantiate
        // places each copy.
        var go = Solid(name, 0, 0, 0, size, size, size, "Attack", true);
        go.AddComponent<Rigidbody>().useGravity = false;
        script(go);
        // Must follow script(go) so that copies made by Instantiate carry the script; once out of
        // the scene, the template gets no Start or Update and can't be found by name.
        Host.Prefab(go);
        return go.transform;
    }

    static GameObject Hero(string name, float x, float z)
    {
        // The tag is the hero's name; a 1 by 2 by 1 box at y 1 stands on the floor top at y 0.
        var go = Solid(name, x, 1, z, 1, 2, 1, name);
        go.AddComponent<Rigidbody>();
        var model = Make(name + " Model", x, 1, z, "Untagged", go);
        model.AddComponent<Animation>();
        model.AddComponent<Animations>();
        return go;
    }

    static GameObject Switch(string name, float x, bool lever)
    {
        // A lever is a 1 by 2 by 4 post at y 1 and a floor button a 2 by 0.4 by 4 slab at y 0.2;
        // both have their bottom at y 0.
        var go = lever ? Solid(name, x, 1, 2, 1, 2, 4, "Untagged", true) : Solid(name, x, 0.2f, 2, 2, 0.4f, 4, "Untagged", true);
        go.AddComponent<AudioSource>();
        return go;
    }

    static GameObject Animated(string name, float x, bool lever)
    {
        var go = Switch(name, x, lever);
        go.AddComponent<Animation>();
        // Two pipes, at x + 0.5 and x + 1, each a child with both a Renderer and a Pipe.
        for (int i = 1; i <= 2; i++) Make(name + " Pipe " + i, x + i * 0.5f, 2.5f, 3.5f, "Untagged", go).AddComponent<Renderer>().gameObject.AddComponent<Pipe>();
        return go;
    }

    static Platform MovingPlatform(string name, float x, float y, string direction, float distance, float time)
    {
        var platform = Solid(name, x, y, 2, 3, 0.5f, 4, "Platform").AddComponent<Platform>();
        platform.direction = direction;
        platform.distance = distance;
        platform.time = time;
        return platform;
    }

    static SpawnPoint Spawn(int number, float x)
    {
        // The spawn trigger covers z 0 to 4, like the floor, so both heroes' lanes pass through
        // it.
        var spawn = Solid("Spawn " + number, x, 1, 2, 1, 2, 4, "Untagged", true).AddComponent<SpawnPoint>();
        spawn.checkPoint = number;
        var sign = Make("Checkpoint " + number, x, 3, 3.5f, "Untagged", spawn.gameObject).AddComponent<checkpoint>();
        sign.gameObject.AddComponent<Renderer>();
        sign.Inactive = Tex("Checkpoint Inactive");
        sign.Active = Tex("Checkpoint Active");
        return spawn;
    }

    static T Talk<T>(string name, float x, params string[] texts) where T : MonoBehaviour, new()
    {
        // T is only known to be a MonoBehaviour, so texts and customGuiStyle are set by
        // reflection; T must have public fields of those names, or GetField returns null and
        // SetValue throws.
        var zone = Solid(name, x, 2, 2, 2, 4, 4, "Trigger", true).AddComponent<T>();
        zone.GetType().GetField("texts").SetValue(zone, texts);
        zone.GetType().GetField("customGuiStyle").SetValue(zone, new GUIStyle());
        return zone;
    }

    /// <summary>Everything along x from a wall at -8 to a wall at 108, the floor's top at y 0, the
    /// controlled hero's lane at z 1.5 and the follower's at 2.8.</summary>
    static void BuildLevel(string nextLevel)
    {
        // Centre x 50 and width 120 span x -10 to 110; centre y -0.5 and height 1 put the top at
        // 0.
        Solid("Ground", 50, -0.5f, 2, 120, 1, 4, "Ground");
        // Each wall is 12 high at y 6, so it rises from 0 to 12.
        Solid("Wall", -8, 6, 2, 1, 12, 4, "Ground");
        Solid("Wall 2", 108, 6, 2, 1, 12, 4, "Ground");

        var ninja = Hero("Ninja", 2, 1.5f).AddComponent<Ninja>();
        ninja.prefabShuriken = Projectile("Shuriken", 0.5f, g => g.AddComponent<Shuriken>());
        var samurai = Hero("Samurai", -2, 2.8f).AddComponent<Samurai>();
        samurai.prefabSwordSlash = Projectile("SwordSlash", 1, g => g.AddComponent<SwordSlash>());

        var camera = Make("Main Camera", 0, 3, -10, "MainCamera");
        // Cam holds the camera object itself, not its Camera component.
        ninja.Cam = camera;
        camera.AddComponent<Camera>();
        var flash = Make("Flash", 0, 3, -9, "Untagged", camera);
        // White with alpha 0, so the flash starts invisible.
        flash.AddComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
        flash.AddComponent<ScreenFlash>();
        var gui = camera.AddComponent<ScreenGUI>();
        gui.customStyle = new GUIStyle();
        gui.red = Tex("red"); gui.purple = Tex("purple"); gui.white = Tex("white"); gui.pause = Tex("pause");
        gui.waiting_menu = Tex("waiting"); gui.following = Tex("following"); gui.levelend = Tex("levelend");
        gui.flash = flash;

        // The pause board stands away from the level at (15, 15, 0); its items go down from y 16.5
        // in steps of 1.5.
        var board = Make("Pause Menu", 15, 15, 0);
        var options = board.AddComponent<OptionsControl>();
        options.menuItems = new MenuItems[4];
        string[] entries = { "Resume", "Restart", "Controls", "Quit Level" };
        for (int i = 0; i < 4; i++)
        {
            options.menuItems[i] = Make(entries[i], 15, 16.5f - 1.5f * i, 0, "Untagged", board).AddComponent<MenuItems>();
            options.menuItems[i].options = true;
        }
        options.controlsPane = Make("Controls Pane", 15, 3, 0.5f, "Untagged", board).transform;

        var control = camera.AddComponent<PlayerControl>();
        control.players = new[] { ninja.transform, samurai.transform };
        control.player1Control = false;
        control.screenGUI = gui;
        control.optionsBoard = board;
        // The spawn points' checkPoint numbers, 0 and 1, match their indices in this array.
        control.spawnPoints = new[] { Spawn(0, 0), Spawn(1, 56) };

        Talk<Tut_dialogue>("Tutorial", 6, "Left and right run, up jumps.", "Switch changes hero, Wait makes the other stay.");
        Talk<Dialogue>("Dialogue", 10, "The ninja clings to walls; the samurai carries boxes.");
        // Dialogue 2 is the only one whose ninjaTrigger is set, to false.
        Talk<Dialogue>("Dialogue 2", 53, "Past the spikes waits a guard.").ninjaTrigger = false;

        var button = Switch("Button", 16, false).AddComponent<Button>();
        button.button = true;
        // The button at x 16 drives a platform at x 20 that moves 5 along x over a time of 5.
        button.platforms = new[] { MovingPlatform("Platform", 20, 3, "x", 5, 5).gameObject };

        var lever = Animated("Lever", 28, true).AddComponent<ButtonAnimated>();
        lever.lever = true;
        var loop = MovingPlatform("Loop Platform", 32, 3, "y", 4, 2);
        loop.moveLoop = true;
        loop.moveStay = false;
        lever.platforms = new[] { loop.gameObject };

        var pressure = Animated("Pressure Button", 36, false).AddComponent<ButtonAnimated1>();
        pressure.button = true;
        var stopper = MovingPlatform("Stopper Platform", 40, 3, "y", 3, 3);
        stopper.stopper = true;
        pressure.platforms = new[] { stopper.gameObject };

        var fanBase = Make("Fan Base", 45, 0.25f, 2);
        // The fan's trigger is 12 high at y 6, filling x 44 to 46 from the floor to y 12;
        // parenting it to the base afterwards keeps that world position.
        var fan = Solid("Fan", 45, 6, 2, 2, 12, 4, "Untagged", true).AddComponent<Fan>();
        fan.transform.parent = fanBase.transform;
        fan.fanForce = 15;
        Make("Fan Particles", 45, 0.5f, 2, "Untagged", fan.gameObject).AddComponent<ParticleEmitter>().gameObject.AddComponent<FanParticles>();
        var fanLever = Switch("Fan Lever", 42, true).AddComponent<Button>();
        fanLever.lever = true;
        fanLever.blue = true;
        // The fan lever reuses the platforms array to point at the fan.
        fanLever.platforms = new[] { fan.gameObject };

        var box = Solid("Box", 50, 0.5f, 1.5f, 1, 1, 1, "Box").AddComponent<Box>();
        box.gameObject.AddComponent<Rigidbody>();
        box.normalMass = 1;
        box.liftedMass = 3;

        Solid("Spike", 60, 0.25f, 2, 2, 0.5f, 4, "Untagged", true).AddComponent<Spike>();
        Solid("Low Wall", 66, 0.75f, 2, 1, 1.5f, 4, "Ground");
        Solid("Low Wall 2", 80, 0.75f, 2, 1, 1.5f, 4, "Ground");
        // The enemy stands in the z 1.5 lane, between the low walls at 66 and 80.
        Solid("Enemy", 73, 1, 1.5f, 1, 2, 1, "Enemy").AddComponent<Enemy>();
        Solid("Crate", 86, 1, 2, 1.5f, 2, 4, "Breakable").AddComponent<Breakable>();
        var walker = Make("Walker", 92, 1, 4);
        walker.AddComponent<Animation>();
        walker.AddComponent<WalkAnimation>();

        // The exit spans x 97 to 103, covering both exit signs at 98 and 102.
        var exit = Solid("Exit", 100, 2, 2, 6, 4, 4, "Untagged", true).AddComponent<WinZone>();
        exit.nextLevelName = nextLevel;
        exit.EndIcon = new[] { new Material("Ninja Reached"), new Material("Ninja Waiting"), new Material("Samurai Reached"), new Material("Samurai Waiting") };
        exit.NinjaExitSign = Sign("Ninja Exit Sign", 98, true);
        exit.SamuraiExitSign = Sign("Samurai Exit Sign", 102, false);
    }

    static GameObject Sign(string name, float x, bool ninja)
    {
        // Both signs get the same four textures; only ninjapic differs, true for the ninja's sign.
        var sign = Make(name, x, 5, 3);
        sign.AddComponent<Renderer>();
        var end = sign.AddComponent<EndScript>();
        end.ninjapic = ninja;
        end.ninjared = Tex("Ninja Red");
        end.ninjagreen = Tex("Ninja Green");
        end.samred = Tex("Samurai Red");
        end.samgreen = Tex("Samurai Green");
        return sign;
    }
}
