// The start: builds the game's scenes on the engine stand-in and turns typed commands into touches, collisions and frames.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using admob;

/// <summary>
/// Host keeps no state of its own. Its static constructor fills Engine's scene list before Main or
/// Begin can load scene 0. Every other member either builds a scene or turns one command into
/// engine calls.
/// </summary>
public static class Host
{
    // The scenes in build order; the indices are the ones the scripts load.
    static Host()
    {
        // Registration order sets the build index: MainMenu is 0, ControlSelection 1 and
        // LevelSelection 2.
        Engine.Register("MainMenu", () =>
        {
            // Values set after Attach, such as speed here, are in place before the scripts' Awake,
            // because Engine.Flush builds the whole scene first and wakes its objects afterwards.
            Menu();
            Attach<carrotation>("showcar").speed = 1;
        });
        // ControlSelection is built by the same Menu, so the mainmenu script's methods can still
        // be clicked once OnPlay has loaded it.
        Engine.Register("ControlSelection", Menu);
        Engine.Register("LevelSelection", () =>
        {
            Attach<LevelManager>("LevelManager", "loadingscreen");
            // Attach fills only GameObject fields, so the coins script's money Text is wired by
            // hand to a Text on its own money object.
            Attach<coinsvalue>("coins").money = NewObject("money").AddComponent<Text>();
        });
        // Level n lands at build index n + 2: Level1 is 3 and Level10 is 12, all built by the same
        // Level method.
        for (int level = 1; level <= 10; level++)
        {
            Engine.Register("Level" + level, Level);
        }
    }

    public static void Main()
    {
        Begin();
        string line;
        // The loop stops at end of input or once Application.Quit has set Engine.quit, so lines
        // after a quitting command are never read.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    public static void Begin()
    {
        // LoadLevel only marks scene 0 as pending; Flush builds it, wakes it and runs its first
        // frame.
        Application.LoadLevel(0);
        Engine.Flush();
    }

    static void Menu()
    {
        Attach<mainmenu>("mainmenu", "loadingpanel", "steeringpanel", "quitpanel", "declinepanel");
        NewObject("BackSound");
    }

    static void Level()
    {
        var car = Attach<breaklights>("jeep", "breaklight");
        // The tag is set before Engine.Asset takes the car out of the scene, and Engine.Copy
        // carries it to each copy, which is how Do and FindWithTag find a player car.
        car.gameObject.tag = "Player";
        // Parenting makes Asset and Copy take the brake light along with the car, and ties its
        // activeInHierarchy to the car's.
        car.breaklight.transform.parent = car.transform;
        car.gameObject.AddComponent<Collider>();
        car.gameObject.AddComponent<RCCCarControllerV2>();
        Engine.Asset(car.gameObject);

        var gui = Attach<GUIManager>("GUIManager", "pausepanel");
        gui.cars = new[] { car.gameObject };
        gui.CarPos.transform.position = new Vector3(12, 0, -40);
        Attach<complete>("finish", "completelevel");
        Attach<waterscrip>("water", "Failpanel");
        var cube = Attach<cubescript>("cube", "tone1");
        // Attach skips fields named cube, so the cube script's own object is set here by hand.
        cube.cube = cube.gameObject;
    }

    static GameObject NewObject(string name, bool active = true)
    {
        var o = new GameObject(name);
        o.SetActive(active);
        return o;
    }

    // Puts a script on a new object and fills each of its GameObject fields with an object named after
    // the field; the hidden ones start inactive. Fields the script finds for itself are left alone.
    static T Attach<T>(string name, params string[] hidden) where T : MonoBehaviour, new()
    {
        var script = NewObject(name).AddComponent<T>();
        // DeclaredOnly keeps inherited fields out. For example, Attach<mainmenu>("mainmenu",
        // "quitpanel", ...) gives the quitpanel field an inactive object named quitpanel, which
        // GameObject.Find can reach only after something activates it.
        foreach (var field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).Where(f => f.FieldType == typeof(GameObject) && f.Name != "backSound" && f.Name != "playerCar" && f.Name != "cube"))
        {
            field.SetValue(script, NewObject(field.Name, !hidden.Contains(field.Name)));
        }
        return script;
    }

    /// <summary>
    /// Follows one typed command. A pending scene load takes effect when it is done, as at the end of
    /// a frame.
    /// </summary>
    public static void Do(string line)
    {
        // Splits the line into at most two parts, the command and its argument. A blank line
        // leaves no words, so FirstOrDefault is null and the default case answers it.
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        var name = words.Length > 1 ? words[1].Trim() : "";
        // The car is looked up once, before the command runs; the prefab car, having been taken
        // out of the scene, is never found here.
        var car = GameObject.FindWithTag("Player");
        float seconds;
        switch (words.FirstOrDefault())
        {
            case "click":
                // Picks the first active script, in object order and then component order, that
                // declares a public parameterless method of that name. Methods on scripts of
                // inactive objects can't be clicked.
                var button = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
                    .FirstOrDefault(s => s.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly, Type.EmptyTypes) != null);
                if (button == null) Console.WriteLine("no button " + name + " here");
                else Engine.Call(button, name);
                break;
            case "touch":
                var trigger = GameObject.Find(name);
                if (trigger == null || car == null) Console.WriteLine("no " + (car == null ? "car" : name) + " here");
                else foreach (var script in trigger.components.OfType<MonoBehaviour>()) Engine.Call(script, "OnTriggerEnter", car.GetComponent<Collider>());
                break;
            // Invariant culture means "0.1" always parses with a dot; an argument that isn't a
            // number falls through to the default case.
            case "wait" when float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
                // Counts whole frames: 0.1 s is 6.4 steps, rounded to 6, and 1 s is 64.
                // Time.timeScale scales only each frame's deltaTime, so waiting while paused still
                // runs frames.
                for (int frame = 0; frame < Math.Round(seconds / Engine.step); frame++)
                {
                    Engine.Frame();
                }
                break;
            case "reverse" when name == "on" || name == "off":
                if (car == null) Console.WriteLine("no car here");
                else car.GetComponent<RCCCarControllerV2>().reversing = name == "on";
                break;
            case "look":
                Look();
                break;
            default:
                Console.WriteLine("can't follow: " + line);
                break;
        }
        // Applies any LoadLevel that a click or touch asked for; frames run by wait have already
        // flushed their own.
        Engine.Flush();
    }

    static void Look()
    {
        Console.WriteLine(FormattableString.Invariant($"scene {Application.loadedLevel} {Application.loadedLevelName}, time scale {Time.timeScale}, audio {(AudioListener.pause ? "paused" : "on")}"));
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            var shown = "  " + o.name;
            // A zero position or a zero rotation is not printed.
            if (!o.transform.position.Equals(new Vector3())) shown += " at " + o.transform.position;
            if (!o.transform.rotation.Equals(new Quaternion())) shown += " turned " + o.transform.rotation.eulerAngles;
            var text = o.GetComponent<Text>();
            if (text != null) shown += ": " + text.text;
            var controller = o.GetComponent<RCCCarControllerV2>();
            if (controller != null) shown += " (accelerometer " + (controller.useAccelerometerForSteer ? "on" : "off") + ", wheel " + (controller.steeringWheelControl ? "on" : "off") + ")";
            Console.WriteLine(shown);
        }
        // Banners are listed in the order they were shown, the latest last.
        Console.WriteLine("banners: " + string.Join(", ", Admob.Instance().banners));
    }
}
