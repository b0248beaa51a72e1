// The start: does the engine's part for the game's scripts in src/. Registers the scenes (Scenes.cs), loads
// MenuScene, then turns each line of standard input into a tap, a slider drag, a trigger or frames (Host.Command).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the game from standard input, one command per line. Only wait runs frames, so the effects
/// of other commands on Update-driven scripts show at the next wait.
/// </summary>
public static class Host
{
    public static void Main()
    {
        // Register must come first, because LoadScene looks the name up in the table that Register
        // fills.
        Scenes.Register();
        SceneManager.LoadScene("MenuScene");
        // Runs one frame so the menu's behaviours get Start and their first Update before the
        // first command is read.
        Engine.Step();
        string line;
        // Stops once a script has called Application.Quit, which is checked before each read, or
        // when input ends and ReadLine returns null.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            // A failing command prints its type and message, and the loop reads on. Examples are a
            // missing word (IndexOutOfRangeException) or a name Find cannot see
            // (NullReferenceException).
            try { Command(line); }
            catch (Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }
        }
    }

    /// <summary>One typed line: wait SECONDS, show, slide OBJECT VALUE, touch TAG, fall, or NAME [argument] (a tap).</summary>
    public static void Command(string line)
    {
        // Runs of spaces give no empty words, so a blank line returns with nothing done.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            // Invariant culture makes "0.5" parse the same in any locale. Half a second rounds to
            // 30 frames of 1/60 s.
            case "wait": Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "show": Show(); break;
            // Only the slider's stored number changes and no handler runs, so scripts see the new
            // value when they next read it.
            case "slide": GameObject.Find(words[1]).GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture); break;
            case "touch":
                // With no active Player, as in the menu, this is null and the next line throws
                // NullReferenceException.
                GameObject car = Player();
                // A throwaway object whose name and tag are the typed word, so a trigger script
                // comparing tags sees that word. Every behaviour on the car gets OnTriggerEnter
                // with its new collider.
                var trigger = new GameObject(words[1]) { tag = words[1] };
                car.SendMessage("OnTriggerEnter", trigger.AddComponent<Collider>());
                // Destroy only queues the object, so it leaves the scene at the end of the next
                // frame.
                UnityEngine.Object.Destroy(trigger);
                break;
            case "fall":
                Transform fallen = Player().transform;
                // Keeps x and z and drops the car to y = -5. Scripts notice it on the next frame.
                fallen.position = new Vector3(fallen.position.x, -5, fallen.position.z);
                break;
            // Any other first word is a handler name, with the second word, if there is one, as
            // its argument.
            default: Tap(words[0], words.Length > 1 ? words[1] : null); break;
        }
    }

    /// <summary>
    /// The cars built in Scenes.Race are prefabs kept out of the scene, so this finds a copy placed
    /// in the scene, or null.
    /// </summary>
    static GameObject Player() => GameObject.FindGameObjectWithTag("Player");

    /// <summary>Calls the first public handler of that name on the behaviours of the scene's active objects.</summary>
    static void Tap(string handler, string argument)
    {
        // Searches in scene object order, then in component order on each object. The first
        // behaviour with a public instance method of that name wins.
        var target = Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>())
            .Select(b => (behaviour: b, method: b.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public)))
            .FirstOrDefault(t => t.method != null);
        if (target.method == null)
        {
            Console.WriteLine("Nothing to tap: " + handler);
            return;
        }
        ParameterInfo[] parameters = target.method.GetParameters();
        // With a parameter, the typed word is converted to that parameter's type, so "3" becomes
        // int 3. A missing word for a value-type parameter throws InvalidCastException.
        object[] arguments = parameters.Length == 0 ? null : new[] { Convert.ChangeType(argument, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
        // DoNotWrapExceptions lets the handler's own exception reach Main's catch under its own
        // type, not as TargetInvocationException.
        target.method.Invoke(target.behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
    }

    static void Show()
    {
        Console.WriteLine("time scale " + Time.timeScale);
        foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            string shown = g.name + " " + g.transform.position;
            // For a unit rotation, w is the cosine of half the turn, so 0.9999 shows turns beyond
            // about 1.6 degrees.
            if (g.transform.rotation.w < 0.9999f) shown += " turned " + g.transform.rotation;
            // Each component appends its part in component order, and kinds not listed add
            // nothing.
            foreach (Component c in g.GetComponents<Component>())
                shown += c switch
                {
                    TextMeshProUGUI text => " text \"" + text.text + "\"",
                    Slider slider => " slider " + slider.value,
                    AudioSource audio => " audio " + (audio.isPlaying ? "playing " : "stopped ") + audio.clip?.name + " volume " + audio.volume,
                    Camera camera => " camera " + (camera.enabled ? "on" : "off"),
                    Animator animator => " animator " + (animator.enabled ? "on" : "off"),
                    TMP_Dropdown dropDown => " options " + string.Join(", ", dropDown.options),
                    Image image => " alpha " + image.color.a,
                    MaterialColourShift shift => " colour " + shift.GreenMaterial1.color,
                    _ => ""
                };
            Console.WriteLine(shown);
        }
    }
}
