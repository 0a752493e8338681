// The start: does the engine's part for the game's scripts. It registers the scenes, loads scene
// 0, then turns each typed line into the click, contact or wait that the engine would hand to the
// scripts, running one frame after each.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Printed once at start, and again for any first word that the switch below doesn't know.
    /// </summary>
    const string Usage = "commands: click OBJECT METHOD [ARG], open OBJECT, close OBJECT, hit OBJECT FROM, enter OBJECT FROM, wait SECONDS, show [OBJECT], quit";

    public static void Main()
    {
        // Register adds Menu first and Gameplay second, so scene 0 is expected to be Menu.
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame();
        Console.WriteLine(Usage);
        string line;
        // Reading stops at the end of input or at "quit", even with spaces around it. PlayerPrefs
        // are saved only once the loop ends.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Command(line);
            Engine.Frame();
        }
        PlayerPrefs.Save();
    }

    /// <summary>One typed line, without the frame that follows it.</summary>
    public static void Command(string line)
    {
        // Runs of spaces give no empty words, so "click  X  M" still yields three words.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // An exception thrown inside a script method called through reflection arrives wrapped and
        // is logged as an error with the inner exception. Anything else, such as a missing word or
        // an unknown object, only prints its message.
        try
        {
            // A blank line does nothing. Rest is everything after the first word, so open, close
            // and show accept names with spaces: "open Door (1)" gives rest "Door (1)".
            if (w.Length > 0)
                Do(w, line.Trim().Substring(w[0].Length).Trim());
        }
        catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        catch (Exception e) { Console.WriteLine(e.Message); }
    }

    static void Do(string[] w, string rest)
    {
        switch (w[0])
        {
            case "click":
                // Click takes an active object, a method name and one optional argument. Fewer
                // words throw IndexOutOfRangeException, which Command prints.
                Click(Active(w[1]), w[2], w.Length > 3 ? w[3] : null);
                break;
            case "open":
            case "close":
                // Any also finds inactive objects, so open can show a hidden panel.
                Any(rest).SetActive(w[0] == "open");
                break;
            case "hit":
            case "enter":
                // Hit delivers a collision and enter delivers a trigger. Both objects must be
                // active and are named by single words.
                Contact(Active(w[1]), Active(w[2]), w[0] == "hit");
                break;
            case "wait":
                // The invariant culture makes "0.5" parse the same under any locale.
                Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                Show(rest);
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }

    static GameObject Active(string name)
    {
        // GameObject.Find returns only active objects, so an inactive one gives this error.
        return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
    }

    public static GameObject Any(string name)
    {
        // FindObjectsOfTypeAll includes inactive objects. When names repeat, the first one in its
        // array wins.
        return Array.Find(Resources.FindObjectsOfTypeAll<GameObject>(), g => g.name == name) ?? throw new ArgumentException("no object " + name);
    }

    /// <summary>A button's OnClick: the public method on the object's script that has it.</summary>
    static void Click(GameObject target, string method, string arg)
    {
        // The first script on the object itself with a public instance method of that name gets
        // the call; the check below skips scripts on children. For example, "click GameController
        // MissionClicked 2" reaches MissionSelectionUI.
        foreach (MonoBehaviour script in target.GetComponentsInChildren<MonoBehaviour>())
        {
            MethodInfo m = script.gameObject == target ? script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance) : null;
            if (m == null)
                continue;
            ParameterInfo[] p = m.GetParameters();
            // Only the first parameter is filled, from arg converted to its type: "2" becomes the
            // int 2 for MissionClicked.
            m.Invoke(script, p.Length == 0 ? null : new[] { Convert.ChangeType(arg, p[0].ParameterType, CultureInfo.InvariantCulture) });
            return;
        }
        throw new ArgumentException(target.name + " has no public method " + method);
    }

    /// <summary>The physics engine: a contact needs both colliders on.</summary>
    static void Contact(GameObject target, GameObject from, bool collision)
    {
        Collider own = target.GetComponent<Collider>(), other = from.GetComponent<Collider>();
        // Both colliders must exist and be enabled. The dog's Jaw starts disabled, so "hit Player
        // Jaw" prints "no contact" until something turns it on.
        if (own == null || !own.enabled || other == null || !other.enabled)
            Console.WriteLine("no contact: a collider is missing or off");
        else
            target.SendMessage(collision ? "OnCollisionEnter" : "OnTriggerEnter", collision ? new Collision(other) : (object)other, SendMessageOptions.DontRequireReceiver);
    }

    static void Show(string name)
    {
        foreach (GameObject g in Resources.FindObjectsOfTypeAll<GameObject>())
        {
            Text t = g.GetComponent<Text>();
            // With no name given, every active object that has a Text is listed with its text.
            if (name.Length == 0 && t != null && g.activeInHierarchy)
                Console.WriteLine(g.name + ": " + t.text);
            else if (g.name == name)
            {
                // With a name, only the first match is reported, active or not, with its text if
                // it has one.
                Console.WriteLine(g.name + ": " + (g.activeInHierarchy ? "active" : "inactive") + (t != null ? ", " + t.text : ""));
                return;
            }
        }
        if (name.Length > 0)
            Console.WriteLine("no object " + name);
    }
}
