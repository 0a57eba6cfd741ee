// The host: it plays Unity's part around the scripts. It builds each scene that they load (Scenes)
// and turns typed commands into what a player does, running one frame after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Reads commands, one per line, and acts each one out against the objects that Loop holds. Every
/// result and log line goes to the console.
/// </summary>
public static class Host
{
    /// <summary>
    /// Reads from the file named by the first argument, or from standard input when there is none.
    /// Text after a '#' is dropped, and blank lines are skipped.
    /// </summary>
    public static void Main(string[] args)
    {
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        bool opened = false;
        for (string line; (line = input.ReadLine()) != null;)
        {
            line = line.Split('#')[0].Trim();
            if (line == "") continue;
            // MainMenu is loaded ahead of the first command unless that command is itself a scene
            // command. The check after the loop still loads MainMenu once for an input with no
            // commands at all.
            if (!opened && !line.StartsWith("scene ")) Run("scene MainMenu");
            opened = true;
            Run(line);
        }
        if (!opened) Run("scene MainMenu");
    }

    /// <summary>Carries out one command, then runs a frame.</summary>
    public static void Run(string line)
    {
        // This is set on every command, so the builder is in place before any frame can build a
        // scene.
        Loop.BuildScene = Scenes.Build;
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A fifth word, as in "touch Began 100 200 2", is the finger or pointer id. Without one,
        // the id is 0.
        int id = w.Length > 4 ? int.Parse(w[4]) : 0;
        switch (w[0])
        {
            case "scene": SceneManager.LoadScene(w[1]); break;
            case "click": Click(w[1], w.Length > 2 ? w[2] : null); break;
            case "touch":
                // The touch stays in Input for this command's frame only, because Loop.Frame
                // empties the touches at its end. The mouse position is passed back unchanged.
                Loop.SetInput(Input.mousePosition, new Touch { phase = Enum.Parse<TouchPhase>(w[1]), position = new Vector2(F(w[2]), F(w[3])), fingerId = id });
                break;
            case "pointer": Pointer(w[1], new PointerEventData { position = new Vector2(F(w[2]), F(w[3])), pointerId = id }); break;
            case "drag": Drag(w[1], w[2]); break;
            case "hit": Hit(w[1]); break;
            // Together with the frame after the switch, this runs round(seconds × 60) frames. For
            // example, "wait 0.5" gives 29 frames here plus 1, so 30. "wait 0" still runs that one
            // frame.
            case "wait": for (int i = (int)Math.Round(F(w[1]) * 60); i > 1; i--) Loop.Frame(); break;
            case "show": Show(w[1]); break;
            // An unknown command returns before the frame, so no time passes.
            default: Console.WriteLine("unknown command: " + line); return;
        }
        Loop.Frame();
    }

    /// <summary>
    /// The invariant culture makes "0.5" read the same whatever the machine's locale.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Among objects with that name, an active one comes first, since false sorts before true. The
    /// result is null when no object has the name.
    /// </summary>
    static GameObject Find(string name) => Loop.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();

    /// <summary>
    /// Only active objects count, but a disabled behaviour on them is still included.
    /// </summary>
    static T[] All<T>() => Loop.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray();

    /// <summary>Runs a script's handler; an exception is logged, as Unity does.</summary>
    static void Safe(Action action)
    {
        try { action(); }
        catch (Exception e)
        {
            // Reflection wraps a script's exception, so the inner one is the one logged.
            e = e is TargetInvocationException t ? t.InnerException : e;
            Console.WriteLine("log " + e.GetType().Name + ": " + e.Message);
        }
    }

    /// <summary>A button whose OnClick calls the method on the scene's script of that type.</summary>
    static void Click(string target, string arg)
    {
        // The target is written "Type.Method". The script is the first component with that type
        // name on any object, active or not, and GetMethod finds only public methods.
        string[] tm = target.Split('.');
        MonoBehaviour script = Loop.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(c => c.GetType().Name == tm[0]);
        MethodInfo m = script?.GetType().GetMethod(tm[1]);
        if (m == null) { Console.WriteLine("no button calls " + target); return; }
        // Each parameter gets the third word converted to its type. For example, an int parameter
        // given "click A.B 3" receives 3, and a method without parameters gets an empty array.
        object[] args = m.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        Safe(() => m.Invoke(script, args));
    }

    static void Pointer(string kind, PointerEventData e)
    {
        // Every active handler in the scene gets the event, wherever its position lies. Any kind
        // other than "down" or "drag" is treated as up.
        if (kind == "down") foreach (IPointerDownHandler h in All<IPointerDownHandler>()) Safe(() => h.OnPointerDown(e));
        else if (kind == "drag") foreach (IDragHandler h in All<IDragHandler>()) Safe(() => h.OnDrag(e));
        else foreach (IPointerUpHandler h in All<IPointerUpHandler>()) Safe(() => h.OnPointerUp(e));
    }

    static void Drag(string itemName, string targetName)
    {
        // Each end must be active and carry the matching handler, so an object of the same name
        // without one is passed over.
        GameObject item = Loop.Objects.FirstOrDefault(o => o.name == itemName && o.activeInHierarchy && o.GetComponent<IBeginDragHandler>() != null);
        GameObject target = Loop.Objects.FirstOrDefault(o => o.name == targetName && o.activeInHierarchy && o.GetComponent<IDropHandler>() != null);
        if (item == null || target == null) { Console.WriteLine("nothing to drag from " + itemName + " to " + targetName); return; }
        // Input gets the target's position and no touches. Every event below carries that same
        // position, so the item is seen as dropped straight onto the target.
        Loop.SetInput(target.transform.position);
        PointerEventData e = new PointerEventData { position = target.transform.position };
        // The events go in the order begin, drag, drop, end, each to every matching component, as
        // one whole drag inside this command.
        foreach (IBeginDragHandler h in item.GetComponents<IBeginDragHandler>()) Safe(() => h.OnBeginDrag(e));
        foreach (IDragHandler h in item.GetComponents<IDragHandler>()) Safe(() => h.OnDrag(e));
        foreach (IDropHandler h in target.GetComponents<IDropHandler>()) Safe(() => h.OnDrop(e));
        foreach (IEndDragHandler h in item.GetComponents<IEndDragHandler>()) Safe(() => h.OnEndDrag(e));
    }

    /// <summary>The ball touches the object: its scripts get OnCollisionEnter and OnTriggerEnter.</summary>
    static void Hit(string name)
    {
        // The ball is the first object tagged Ball, active or not. The target is chosen as Find
        // chooses.
        GameObject ball = Loop.Objects.First(o => o.tag == "Ball"), target = Find(name);
        foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
        {
            // Both messages go to every script on the target. Loop.Call does nothing for a script
            // without that method.
            Loop.Call(b, "OnCollisionEnter", new Collision(ball));
            Loop.Call(b, "OnTriggerEnter", ball.GetComponent<Collider>());
        }
    }

    static void Show(string name)
    {
        GameObject go = Find(name);
        if (go == null) { Console.WriteLine("show " + name + ": not in the scene"); return; }
        // Every GameObject here is given a RectTransform, so this cast holds.
        RectTransform t = (RectTransform)go.transform;
        List<string> seen = new List<string> { "active " + go.activeSelf, "position " + t.position, "scale " + t.localScale, "rotation " + t.eulerAngles };
        // Size is listed only when it has been set, so plain objects show none.
        if (t.sizeDelta.x != 0 || t.sizeDelta.y != 0) seen.Add("size " + t.sizeDelta);
        if (go.GetComponent<BoxCollider2D>() is BoxCollider2D box) seen.Add("collider " + box.size);
        if (go.GetComponent<Text>() is Text text) seen.Add("text " + text.text);
        if (go.GetComponent<TextMesh>() is TextMesh mesh) seen.Add("text " + mesh.text + ", colour " + mesh.color);
        if (go.GetComponent<Graphic>() is Graphic g) seen.Add("colour " + g.color);
        if (go.GetComponent<RawImage>() is RawImage raw) seen.Add("picture " + raw.texture?.name);
        if (go.GetComponent<Image>() is Image image) seen.Add("picture " + image.sprite?.name);
        if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) seen.Add("picture " + sprite.sprite?.name + ", colour " + sprite.color);
        if (go.GetComponent<MeshRenderer>() is MeshRenderer renderer) seen.Add("colour " + renderer.material.color);
        if (go.GetComponent<ParticleSystem>() is ParticleSystem particles) seen.Add("particles " + (particles.isPlaying ? "playing " : "still ") + particles.startColor);
        if (go.GetComponent<Animator>() is Animator animator) seen.Add("anim " + animator.state + (animator.enabled ? "" : " (off)"));
        if (go.GetComponent<Rigidbody>() is Rigidbody body) seen.Add("velocity " + body.velocity);
        if (go.GetComponent<HingeJoint>() is HingeJoint hinge) seen.Add("motor force " + hinge.motor.force);
        Console.WriteLine("show " + name + ": " + string.Join(", ", seen));
    }
}
