/*
 * Reads console commands and turns each into host calls: wait runs frames, down and up queue a
 * key, and click, send and show act on an object found by name. Show prints components, with
 * Fields and Format calling each other to print public fields, nesting into plain objects and
 * collections.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does Unity's part: builds the scenes, loads the room and runs frames on typed commands, one a
/// line, until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        bool quit = false;
        // Application.Quit, as from the game's quit button, raises quitting, so the loop and any
        // running wait stop after the current frame.
        Application.quitting += () => quit = true;
        Scenes.Register();
        Host.Load(0);
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            GameObject target = words.Length > 1 ? Host.Find(words[1]) : null;
            KeyCode key;
            float seconds;
            if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                // With fixedDeltaTime 0.02, "wait 1.5" gives 75 frames; each frame advances game
                // time by fixedDeltaTime times timeScale, so at timeScale 0.5 those 75 frames
                // cover 0.75 s.
                int frames = (int)Math.Round(seconds / Time.fixedDeltaTime);
                for (int i = 0; i < frames && !quit; i++)
                {
                    Host.Frame();
                }
            }
            else if ((words[0] == "down" || words[0] == "up") && words.Length == 2 && Enum.TryParse(words[1], true, out key))
            {
                if (words[0] == "down")
                {
                    // The key is seen by Input.GetKeyDown only during the next Host.Frame, which
                    // clears it, so a press does nothing until a wait runs.
                    Host.Press(key);
                }
                else
                {
                    Host.Release(key);
                }
            }
            else if (!new[] { "click", "send", "show" }.Contains(words[0]) || words.Length < (words[0] == "send" ? 3 : 2))
            {
                Console.WriteLine("unknown command: " + line);
            }
            else if (target == null)
            {
                Console.WriteLine("no object named " + words[1]);
            }
            else if (words[0] == "click")
            {
                Host.Click(target);
            }
            else if (words[0] == "send")
            {
                // Only the fourth word is passed as the argument; any words after it are dropped.
                target.SendMessage(words[2], words.Length > 3 ? words[3] : null);
            }
            else
            {
                Show(target);
            }
        }
    }

    static void Show(GameObject target)
    {
        Console.WriteLine(target.name + " active=" + target.activeInHierarchy);
        Console.WriteLine("  Transform: position=" + target.transform.position + ", eulerAngles=" + target.transform.eulerAngles + ", localScale=" + target.transform.localScale);
        foreach (Component component in target.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            var behaviour = component as Behaviour;
            string enabled = behaviour == null ? "" : "enabled=" + behaviour.enabled + " ";
            Console.WriteLine("  " + component.GetType().Name + ": " + enabled + Fields(component));
        }
    }

    static string Fields(object target)
    {
        // Public instance fields only, not properties or private fields: a level tile prints as
        // points=10 scoretext=Points00, without its private hit flag.
        return string.Join(" ", target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Format(f.GetValue(target))));
    }

    static string Format(object value)
    {
        if (value == null)
        {
            return "null";
        }
        if (value is GameObject || value is Component)
        {
            // Engine references print as the name of their object, so scoretext shows Points00 and
            // does not nest into the whole object.
            return ((value as Component)?.gameObject ?? (GameObject)value).name;
        }
        if (value is UnityEngine.Object)
        {
            return value.GetType().Name;
        }
        if (value is string || value.GetType().IsValueType)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
        // Strings are also IEnumerable, which is why the check above catches them first and they
        // are not printed as character lists.
        if (value is IEnumerable)
        {
            return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
        }
        return "{" + Fields(value) + "}";
    }
}
