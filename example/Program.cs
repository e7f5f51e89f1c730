// The start: does the engine's part for the game's scripts on the stand-in engine. It builds the two
// scenes in code, runs fixed frames, and hands typed commands on to the game.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;

public static class Scenes
{
    // GameObject references that the scene shows at the start; every other one starts hidden.
    static readonly string[] shown = { "uiMenu", "canvas", "uiTab", "uiBtnKale", "uiBtnPaye", "uiBtnDelcave", "uiImageHW0", "objStarF", "car1", "abshar1" };

    /// <summary>
    /// Creates a named object on the ground plane with a collider of the given radius, made a
    /// trigger when asked.
    /// </summary>
    static GameObject Thing(string name, float x, float z, float radius = 0.5f, bool trigger = false)
    {
        GameObject o = Point(name, x, z).gameObject;
        Collider c = o.AddComponent<Collider>();
        c.radius = radius;
        c.isTrigger = trigger;
        return o;
    }

    /// <summary>
    /// Every position has y = 0, so the whole scene lies on one plane and only x and z matter for
    /// distances.
    /// </summary>
    static Transform Point(string name, float x, float z)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, 0, z);
        return o.transform;
    }

    /// <summary>
    /// Every character gets an Animator and a Renderer, and only walkers get a NavMeshAgent.
    /// Returns the script component T, not the object.
    /// </summary>
    static T Character<T>(string name, float x, float z, bool walks = false) where T : Component
    {
        GameObject o = Thing(name, x, z);
        o.AddComponent<Animator>();
        o.AddComponent<Renderer>();
        if (walks) o.AddComponent<NavMeshAgent>();
        return o.AddComponent<T>();
    }

    /// <summary>
    /// Builds scene 0. Everything set by hand here must be set before Wire, which fills only fields
    /// that are still null.
    /// </summary>
    public static void Game()
    {
        GameObject me = Thing("Player", 0, 0);
        player p = me.AddComponent<player>();
        me.AddComponent<CharacterControl>();
        me.AddComponent<Camera>();

        PatrolFacialNpc nagi = Character<PatrolFacialNpc>("Nagi", -25, 0, true);
        nagi.wayPoints = new List<Transform> { Point("wayPoint0", -25, -5), Point("wayPoint1", -30, -10), Point("wayPoint2", -30, -20),
            Point("wayPoint3", -25, -25), Point("wayPoint4", -20, -20), Point("wayPoint5", -20, -10) };
        LookAtNpcController lb = Character<LookAtNpcController>("LutiBozorg", 30, 10, true);
        lb.point1 = Thing("point (15)", 30, 10, 0.5f, true).transform;
        lb.point2 = Thing("point (16)", 30, 25, 0.5f, true).transform;
        lb.lookP = Point("lookP", 30, 5);
        Character<heshmat>("Heshmat", -15, 10);
        IqCharacter iq = Character<IqCharacter>("LutiIQ", 20, 0, true);
        iq.kafePoint = Point("kafePoint", 20, 10);
        iq.lookP = Point("lookP", 20, 5);
        iq.gooshe = Point("gooshe", 20, -10);
        iq.GetComponent<NavMeshAgent>().stoppingDistance = 0.5f;
        Character<nader>("NaderSombade", -10, 10);
        Character<FreCharacter>("Ferydun", -5, 10);
        Character<asgar>("AsgarShilang", 5, 10);
        Character<gassab>("Gassab", 10, 10);

        string[] things = { "StarN", "secDor", "keyAnb", "LockAnbar", "dor_anbar", "objMate", "pk", "metalDor" };
        // Eight objects in a row along z = 20, 5 apart: StarN at x = -15, metalDor at x = 20.
        for (int i = 0; i < things.Length; i++) Thing(things[i], -15 + 5 * i, 20);
        // First throws when no object has the name, so a lookup by name works only for objects
        // made above it.
        Engine.Objects.First(o => o.name == "metalDor").tag = "lkdor";
        // Keypad keys k1 to k8 at x = -14, -10, ..., 14 along z = 30.
        for (int i = 1; i <= 8; i++) Thing("k" + i, -18 + 4 * i, 30);
        p.ObjKey = Engine.Objects.First(o => o.name == "keyAnb");
        p.ObjLock = Engine.Objects.First(o => o.name == "LockAnbar");
        p.objMate = Engine.Objects.First(o => o.name == "objMate");
        p.objEndDemoTrig = Thing("objEndDemoTrig", 0, -15, 2, true);
        p.objEndDemoTrig.AddComponent<endDemoTrig>();
        // The end trigger gets its component first and then starts hidden.
        p.objEndDemoTrig.SetActive(false);

        ScriptedPatrol walker = Character<ScriptedPatrol>("Walker", -25, 40, true);
        walker.wayPoints = new List<Transform>();
        // Seven rows, and the loop bound below has to match.
        float[,] way = { { -20, 40 }, { -10, 40 }, { 0, 40 }, { 10, 40 }, { 20, 40 }, { 20, 50 }, { 0, 50 } };
        // These names repeat Nagi's waypoint names, and lookP is made twice, so a lookup by name
        // finds whichever was made first.
        for (int i = 0; i < 7; i++) walker.wayPoints.Add(Point("wayPoint" + i, way[i, 0], way[i, 1]));
        Thing("dorAbzar", -15, 40, 0.5f, true).AddComponent<dorAbzar>();

        new GameObject("MenuController").AddComponent<MenuController>();
        new GameObject("CaveSaveController").AddComponent<CaveSaveController>();
        new GameObject("difrent").AddComponent<difrent>();
        new GameObject("SecurityKeypad").AddComponent<SecurityKeypad>();
        // Three good presses win the mini game.
        new GameObject("TofMiniGame").AddComponent<TofMiniGame>().winTof = 3;
        new GameObject("scPg").AddComponent<scPg>().products = new[] {
            new Products { id = "kale", Type = Products.productType.NonConsumable },
            new Products { id = "paye", Type = Products.productType.NonConsumable },
            new Products { id = "coins", Type = Products.productType.Consumable } };

        // Runs once all objects exist. A game-class reference gets the first component of that
        // class present now, so objects made after this are never picked.
        Wire();
        // Comes after Wire, so slid is already filled.
        Find<MenuController>().slid.value = 2;
        Engine.unprinted.Add("abshar1");
        Engine.unprinted.Add("abshar2");
    }

    /// <summary>
    /// Scene 1 holds nothing but an sc1 object.
    /// </summary>
    public static void Restart()
    {
        new GameObject("sc1").AddComponent<sc1>();
    }

    // Fills every reference left empty, as the scene would: a game class with the scene's component of
    // that class, an engine component with the owner's own or a new object named after the field, a
    // GameObject with a new object named after the field, and face materials with three blank ones.
    static void Wire()
    {
        // Taken once, before any field is filled, so objects that Wire itself creates are never
        // searched for game classes.
        List<Component> all = Engine.Objects.SelectMany(o => o.GetComponents<Component>()).ToList();
        foreach (MonoBehaviour b in all.OfType<MonoBehaviour>())
        {
            // Only public fields that are null now. References set in Game are kept, and
            // value-type fields are never touched.
            foreach (FieldInfo f in b.GetType().GetFields().Where(f => f.GetValue(b) == null))
            {
                Type t = f.FieldType;
                if (t == typeof(GameObject))
                {
                    GameObject o = new GameObject(f.Name);
                    // Each empty field gets its own object, even when two scripts use the same
                    // field name. It is visible only if its name is in shown.
                    o.SetActive(shown.Contains(f.Name));
                    f.SetValue(b, o);
                }
                else if (t == typeof(Material[])) f.SetValue(b, new[] { new Material(), new Material(), new Material() });
                else if (typeof(MonoBehaviour).IsAssignableFrom(t)) f.SetValue(b, all.First(c => c.GetType() == t));
                else if (typeof(Component).IsAssignableFrom(t))
                {
                    // The owner's own component of that type wins. Otherwise a new object named
                    // after the field is made to hold one.
                    f.SetValue(b, b.gameObject.GetComponents<Component>().FirstOrDefault(t.IsInstanceOfType) ?? new GameObject(f.Name).AddComponent(t));
                }
            }
        }
    }

    /// <summary>
    /// First match across all objects in scene order, or null when none has a T.
    /// </summary>
    public static T Find<T>() where T : class => Engine.Objects.SelectMany(o => o.GetComponents<T>()).FirstOrDefault();
}

public static class Commands
{
    /// <summary>
    /// Seconds per fixed frame. Every wait is a whole number of these.
    /// </summary>
    public const float frame = 0.05f;

    /// <summary>
    /// Resets the global engine state so each start begins at time 0 with no axes held.
    /// </summary>
    public static void Start(string prefsPath)
    {
        PlayerPrefs.path = prefsPath;
        Engine.quit = false;
        Engine.time = 0;
        Input.axes.Clear();
        Engine.scenes[0] = Scenes.Game;
        Engine.scenes[1] = Scenes.Restart;
        // One frame runs straight after loading, so the first timed events land at 0.05.
        Engine.LoadScene(0);
        Engine.Frame(frame);
    }

    public static void Do(string line)
    {
        string[] w = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string rest = w.Length > 1 ? w[1] : "";
        switch (w.Length > 0 ? w[0] : "")
        {
            case "":
                break;
            case "wait":
                // Seconds become whole frames, rounded: wait 1.2 runs 24 frames. Text that is not
                // a number waits 0 frames, and the loop stops as soon as the game quits.
                for (int i = (int)Math.Round(Number(rest) / frame); i > 0 && !Engine.quit; i--) Engine.Frame(frame);
                break;
            case "press":
                Press(rest.Split(' '));
                break;
            case "goto":
                GameObject target = Engine.Objects.FirstOrDefault(o => o.name == rest);
                if (target == null)
                {
                    Console.WriteLine("no object named " + rest);
                    break;
                }
                Transform me = Scenes.Find<player>().transform;
                // Puts the player 2 units in front of the target and turns the player to face it.
                me.position = target.transform.position + target.transform.forward * 2;
                me.LookAt(target.transform.position);
                break;
            case "axis":
                // Axis names can hold spaces, as in Mouse X, so the value is the text after the
                // last space. With no space the name is empty and the whole text is the value.
                int space = rest.LastIndexOf(' ');
                Input.axes[rest.Substring(0, Math.Max(space, 0))] = Number(rest.Substring(space + 1));
                break;
            case "type":
                Scenes.Find<MenuController>().superText.text = rest;
                break;
            case "slide":
                Scenes.Find<MenuController>().slid.value = Number(rest);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// Invariant culture so 1.2 reads the same on every machine. Text that is not a number gives 0.
    /// </summary>
    static float Number(string text) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : 0;

    // Calls the public method of the game's scripts that has that name, with an int when one is given;
    // a method that gives a coroutine runs as one on its component.
    static void Press(string[] words)
    {
        // Each argument goes through Number and is cut to int, so a non-number becomes 0.
        object[] args = words.Skip(1).Select(x => (object)(int)Number(x)).ToArray();
        // Objects are searched in scene order, and only the first script with a matching method
        // runs.
        foreach (MonoBehaviour b in Engine.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()))
        {
            // Only methods declared in the game's assembly count, so engine methods with the same
            // name are never called. All parameters must be int, and their count must match.
            MethodInfo m = b.GetType().GetMethods().FirstOrDefault(m => m.Name == words[0] && m.DeclaringType.Assembly == typeof(player).Assembly
                && m.GetParameters().Length == args.Length && m.GetParameters().All(p => p.ParameterType == typeof(int)));
            if (m == null) continue;
            // The coroutine is started on the component that owns the method.
            if (m.Invoke(b, args) is IEnumerator routine) b.StartCoroutine(routine);
            return;
        }
        Console.WriteLine("no method named " + string.Join(" ", words));
    }
}

public static class Program
{
    public static void Main()
    {
        // A relative path, so prefs go to the working folder.
        Commands.Start("PlayerPrefs.txt");
        // Reads until input ends or the game quits, and trims each line before running it.
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Commands.Do(line.Trim());
    }
}
