/*
 * Runs the example as a console host. Start points Engine.buildScene at Scene0.Build, requests
 * scene 0 and runs one frame so the load takes effect. Each line read from standard input then
 * goes to Command, which parses a verb and acts on it: it delivers a pointer event to the named
 * object, moves the mouse, advances time or prints the live hierarchy. Every non-empty line then
 * runs one more frame. Find resolves slash-separated names against the parent chain, and Send
 * drops events that the pointer could not reach.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// The start: plays the host's part. It hands scene 0 to the engine, then turns each line typed
/// on standard input into the input that the engine would deliver, and runs one frame after it.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // The scene must exist before the first command, because Find searches Engine.objects.
        Start();
        string line;
        // ReadLine gives null at end of input, which ends the program.
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Start()
    {
        // This must be set before RunFrame, because the requested load calls buildScene at the end
        // of that frame.
        Engine.buildScene = Scene0.Build;
        SceneManager.LoadScene(0);
        // LoadScene only sets a flag, so the scene is built here, at the end of this frame, and
        // the final Awaken in RunFrame wakes its behaviours.
        Engine.RunFrame();
    }

    public static void Command(string line)
    {
        // With RemoveEmptyEntries, a blank line gives zero words and returns before any frame
        // runs.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        PointerEventData data = new PointerEventData();
        switch (words[0])
        {
            case "click":
                Send<IPointerClickHandler>(words[1], h => h.OnPointerClick(data));
                break;
            case "down":
                Send<IPointerDownHandler>(words[1], h => h.OnPointerDown(data));
                break;
            case "up":
                Send<IPointerUpHandler>(words[1], h => h.OnPointerUp(data));
                break;
            case "enter":
                Send<IPointerEnterHandler>(words[1], h => h.OnPointerEnter(data));
                break;
            case "exit":
                Send<IPointerExitHandler>(words[1], h => h.OnPointerExit(data));
                break;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                break;
            case "wait":
                // With deltaTime 0.02, "wait 0.5" runs 25 frames here and "wait 4" runs 200, plus
                // the frame that follows every command.
                for (int frames = (int)Math.Round(float.Parse(words[1]) / Time.deltaTime); frames > 0; frames--)
                {
                    Engine.RunFrame();
                }
                break;
            case "show":
                // Only parentless objects start a tree, so each object prints once under its root.
                foreach (GameObject o in Engine.objects.FindAll(o => o.transform.parent == null))
                {
                    Show(o.transform, "");
                }
                break;
            default:
                Console.WriteLine("commands: click|down|up|enter|exit NAME, mouse X Y, wait SECONDS, show");
                break;
        }
        // The frame after the event lets Update and any due timers react before the next line is
        // read.
        Engine.RunFrame();
    }

    // NAME may be PARENT/NAME, for the toggles, which are named by their letters.
    static GameObject Find(string path)
    {
        // "pre1ans/A" matches an object named A whose parent is named pre1ans. A bare name matches
        // regardless of ancestors, and the first match in creation order wins.
        string[] names = path.Split('/');
        return Engine.objects.Find(o =>
        {
            Transform t = o.transform;
            // The index and the transform step upward together, so a path longer than the chain
            // reaches a null t and fails.
            for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
            {
                if (t == null || t.name != names[i])
                {
                    return false;
                }
            }
            return true;
        });
    }

    // The pointer reaches an active object, and one with a Graphic only where it is a raycast target.
    static void Send<T>(string path, Action<T> handle)
    {
        GameObject target = Find(path);
        Graphic graphic = target?.GetComponent<Graphic>();
        // A missing object, one inactive in the hierarchy, or one whose first Graphic is not a
        // raycast target gets nothing. An object without a Graphic, such as a plain button,
        // passes.
        if (target == null || !target.activeInHierarchy || graphic != null && !graphic.raycastTarget)
        {
            Console.WriteLine(path + " is not reachable");
            return;
        }
        // Every component implementing T gets the event, in the order they were added.
        foreach (T handler in target.GetComponents<T>())
        {
            handle(handler);
        }
    }

    static void Show(Transform t, string indent)
    {
        // Stopping at an inactive object also hides its whole subtree.
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        string line = indent + t.name;
        foreach (Component c in t.gameObject.GetComponents<Component>())
        {
            line += c switch
            {
                Text x => $" text=\"{x.text}\"",
                Image x => $" sprite={x.sprite?.name} color={x.color} raycast={x.raycastTarget}",
                RawImage x => $" texture={x.texture?.name}",
                Toggle x => $" on={x.isOn} interactable={x.interactable}",
                Button x => $" interactable={x.interactable}",
                VideoPlayer x => $" frame={x.frame}/{x.frameCount} playing={x.isPlaying}",
                _ => ""
            };
        }
        // Position prints only when x or y is nonzero, for example " at (40, 60, 0)".
        if (t.localPosition.x != 0 || t.localPosition.y != 0)
        {
            line += " at " + t.localPosition;
        }
        Console.WriteLine(line);
        foreach (Transform child in t)
        {
            Show(child, indent + "  ");
        }
    }
}
