// The start's own part of the Unity player: the application scene, the scene and asset stand-ins found by their
// attributes, the frame loop, and the typed commands that stand in for the touch screen.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

[AttributeUsage(AttributeTargets.Method)]
public class SceneBuilderAttribute : Attribute
{
    public readonly string Name;
    public SceneBuilderAttribute(string name) { Name = name; }
}

[AttributeUsage(AttributeTargets.Method)]
public class AssetStandInAttribute : Attribute
{
    public readonly string Path;
    public AssetStandInAttribute(string path) { Path = path; }
}

public static class Game
{
    public static LRDApplication Application { get; private set; }

    // Starts the game as the Unity player would: stand-ins registered, application scene built, first frame run.
    public static LRDApplication Boot()
    {
        FrameLoop.Reset();
        foreach (var method in typeof(Game).Assembly.GetTypes()
                     .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
        {
            var scene = method.GetCustomAttribute<SceneBuilderAttribute>();
            if (scene != null)
            {
                var m = method;
                SceneManager.RegisterBuilder(scene.Name, () => m.Invoke(null, null));
            }
            var asset = method.GetCustomAttribute<AssetStandInAttribute>();
            if (asset != null)
            {
                var m = method;
                Resources.Register(asset.Path, () => (Object)m.Invoke(null, null));
            }
        }
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("scene loaded: " + scene.name);
        SceneManager.sceneUnloaded += scene => Console.WriteLine("scene unloaded: " + scene.name);
        ContentServer.Use(ContentServer.Folder);
        Device.Setup();
        Application = ApplicationScene.Build();
        Frames(1);
        return Application;
    }

    public static void Frames(int count)
    {
        for (var i = 0; i < count; i++)
        {
            FrameLoop.Step();
        }
    }

    // The active object of that name in the loaded scenes, the last one built first; "NAME#N" is the N-th of
    // that name (the clones of one prefab share their name).
    public static GameObject Find(string name)
    {
        var hash = name.LastIndexOf('#');
        var skip = 0;
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out var n))
        {
            skip = n - 1;
            name = name.Substring(0, hash);
        }
        for (var i = SceneManager.sceneCount - 1; i >= 0; i--)
        {
            foreach (var root in SceneManager.GetSceneAt(i).GetRootGameObjects())
            {
                foreach (var found in root.GetComponentsInChildren<Transform>(false).Where(t => t.name == name))
                {
                    if (skip-- == 0)
                    {
                        return found.gameObject;
                    }
                }
            }
        }
        return null;
    }

    static GameObject Require(string name)
    {
        var go = Find(name);
        if (go == null)
        {
            throw new ArgumentException("no active object named " + name);
        }
        return go;
    }

    public static void Click(string name)
    {
        var go = Require(name);
        foreach (var handler in go.GetComponents<IPointerClickHandler>())
        {
            handler.OnPointerClick(new PointerEventData(EventSystem.current) { position = go.transform.position });
        }
    }

    public static void Type(string name, string text)
    {
        var go = Require(name);
        var tmpField = go.GetComponent<TMPro.TMP_InputField>();
        if (tmpField != null)
        {
            tmpField.text = text;
            tmpField.onEndEdit.Invoke(text);
        }
    }

    // Begin-drag at the object's position, a frame, drag to the screen point, a frame, end-drag there; a Lean
    // Touch finger goes down, moves and goes up along the same path.
    public static void Drag(string name, float x, float y)
    {
        var go = Require(name);
        var start = (Vector2)go.transform.position;
        var finger = Lean.Touch.LeanTouch.Down(start);
        var data = new PointerEventData(EventSystem.current) { position = start, pressPosition = start };
        foreach (var h in go.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
        Frames(1);
        data.delta = new Vector2(x, y) - start;
        data.position = new Vector2(x, y);
        Lean.Touch.LeanTouch.Move(finger, data.position);
        foreach (var h in go.GetComponents<IDragHandler>()) h.OnDrag(data);
        Frames(1);
        foreach (var h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
        Lean.Touch.LeanTouch.Up(finger);
    }

    // Two fingers either side of the object's position, half the screen's width apart, spread (factor
    // above 1) or pinched (below 1) to factor times that over ten frames, then lifted.
    public static void Pinch(string name, float factor)
    {
        var center = (Vector2)Require(name).transform.position;
        var half = new Vector2(Screen.width / 4f, 0f);
        var a = Lean.Touch.LeanTouch.Down(center - half);
        var b = Lean.Touch.LeanTouch.Down(center + half);
        Frames(1);
        for (var i = 1; i <= 10; i++)
        {
            var spread = half * (1f + (factor - 1f) * i / 10f);
            Lean.Touch.LeanTouch.Move(a, center - spread);
            Lean.Touch.LeanTouch.Move(b, center + spread);
            Frames(1);
        }
        Lean.Touch.LeanTouch.Up(b);
        Lean.Touch.LeanTouch.Up(a);
    }

    static float Number(string text)
    {
        return float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
    }

    // One typed command; false when it is quit.
    public static bool Command(string line)
    {
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        try
        {
            switch (words[0])
            {
                case "quit": return false;
                case "wait": Frames(words.Length > 1 ? int.Parse(words[1]) : 1); break;
                case "click": Click(words[1]); break;
                case "type": Type(words[1], words.Length > 2 ? words[2] : ""); break;
                case "drag":
                    var xy = words[2].Split(' ');
                    Drag(words[1], Number(xy[0]), Number(xy[1]));
                    break;
                case "pinch": Pinch(words[1], Number(words[2])); break;
                case "turn": Device.Turn(Number(words[1])); break;
                default: Console.WriteLine("commands: click NAME, type NAME TEXT, drag NAME X Y, pinch NAME FACTOR, turn DEGREES, wait N, quit"); break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
        {
            Console.WriteLine(e.Message);
        }
        return true;
    }
}
