// The start: loads a scene (Level1 unless named) and runs frames on typed commands, one a line,
// doing the player's part and no more. README lists the commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Host
{
    /// <summary>
    /// Every command reply goes to this writer; the constructor also points the engine's Out and
    /// the "scene:" line at it.
    /// </summary>
    readonly TextWriter output;

    /// <summary>A new run on the engine stand-in; every scene load prints "scene: NAME".</summary>
    public Host(TextWriter output)
    {
        this.output = output;
        // Reset comes first. It clears objects, prefs and input and restores the 800x480 Android
        // defaults, but it leaves Out and BuildScene alone, so those are set after it.
        Engine.Reset();
        Engine.Out = output;
        // Engine.Load calls this after clearing the old scene, so "scene: NAME" is printed once
        // the new objects exist. A load queued during a frame comes through here too, at the end
        // of Engine.Frame.
        Engine.BuildScene = name =>
        {
            Scenes.Build(name);
            output.WriteLine("scene: " + name);
        };
    }

    public static void Main(string[] args)
    {
        var host = new Host(Console.Out);
        // Arguments are joined with single spaces, so "Main Menu" given as two arguments still
        // names the scene. With no arguments, Level1 is loaded before the first command is read.
        Engine.Load(args.Length > 0 ? string.Join(" ", args) : "Level1");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                // Each line's exception is caught here and printed as "error: Type: message", so a
                // bad command or a failing script ends only that line, and reading goes on until
                // input ends.
                host.Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine($"error: {e.GetType().Name}: {e.Message}");
            }
        }
    }

    /// <summary>Runs one command; a malformed one, or a script's exception, goes on to the caller.</summary>
    public void Execute(string line)
    {
        // Empty entries are dropped, so runs of spaces count as one. The rest text given to Run is
        // the words after the first, rejoined with single spaces. A blank line or one starting
        // with # does nothing.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length > 0 && !words[0].StartsWith("#")) Run(words, string.Join(" ", words.Skip(1)));
    }

    void Run(string[] words, string rest)
    {
        switch (words[0])
        {
            case "frames":
                // A count of zero or less runs no frame; a missing or non-integer count throws,
                // and Main reports it.
                for (int n = int.Parse(words[1]); n > 0; n--) Engine.Frame();
                break;
            case "mouse":
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                break;
            case "down":
                // A press marks both this frame's down flag and the held state; "up" clears held
                // and marks the release.
                Input.mouseDownThisFrame = Input.mouseHeld = true;
                break;
            case "up":
                Input.mouseUpThisFrame = true;
                Input.mouseHeld = false;
                break;
            case "touch":
                // The phase name is matched ignoring case, so "began" and "Began" both parse.
                Input.touches.Add(new Touch { phase = Enum.Parse<TouchPhase>(words[1], true), position = new Vector2(Number(words[2]), Number(words[3])) });
                break;
            case "tilt":
                Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), 0);
                break;
            case "axis":
                Input.axes[words[1]] = Number(words[2]);
                break;
            case "pref":
                string value = string.Join(" ", words.Skip(2));
                // The value is tried as an int, then a float, then kept as text: "3" is stored as
                // int 3, "2.5" as float 2.5, and "two words" as a string. All parsing uses the
                // invariant culture.
                if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) PlayerPrefs.SetInt(words[1], i);
                else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) PlayerPrefs.SetFloat(words[1], f);
                else PlayerPrefs.SetString(words[1], value);
                break;
            case "prefs":
                foreach (var pref in PlayerPrefs.All) output.WriteLine(FormattableString.Invariant($"{pref.Key}={pref.Value}"));
                break;
            case "call":
                // Only the fourth word is passed on, so a call argument cannot contain spaces.
                Call(words[1], words[2], words.Length > 3 ? words[3] : null);
                break;
            case "show":
                Show(Named(rest));
                break;
            case "gui":
                // Engine.Frame clears GUI.drawn just before OnGUI runs, so this lists what the
                // last frame drew; a null texture prints as an empty name.
                foreach (var (texture, rect, angle) in GUI.drawn)
                    output.WriteLine(FormattableString.Invariant($"{texture?.name} {rect} turned {angle:F1}"));
                break;
            case "move":
                // The name is every word between the command and the last three, which are x, y
                // and z. For example, "move distance marker 1 2 3" has six words, takes two as the
                // name, and moves "distance marker" to (1, 2, 3).
                Named(string.Join(" ", words.Skip(1).Take(words.Length - 4))).transform.position =
                    new Vector3(Number(words[^3]), Number(words[^2]), Number(words[^1]));
                break;
            case "load":
                Engine.Load(rest);
                break;
            case "platform":
                Application.platform = Enum.Parse<RuntimePlatform>(rest);
                break;
            default:
                output.WriteLine("error: unknown command " + words[0]);
                break;
        }
    }

    /// <summary>
    /// The invariant culture keeps "2.5" meaning two and a half whatever the machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);

    /// <summary>The first object of that name, active or not.</summary>
    static GameObject Named(string name) =>
        Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);

    /// <summary>What a UI button's OnClick does: a public method of a component on the active object.</summary>
    void Call(string objectName, string methodName, string argument)
    {
        // This goes through GameObject.Find rather than Named, and a miss is reported as "no
        // active object".
        var target = GameObject.Find(objectName) ?? throw new ArgumentException("no active object " + objectName);
        // Components are tried in order, and the first with a public method of that name is
        // invoked once. Overloads of that name make GetMethod throw AmbiguousMatchException.
        foreach (var component in target.GetComponents<Component>())
        {
            var method = component.GetType().GetMethod(methodName);
            if (method == null) continue;
            var parameters = method.GetParameters();
            // A method with parameters gets one argument: an int parsed from the word when the
            // first parameter is int, otherwise the raw word, which is null when no fourth word
            // was typed.
            object[] args = parameters.Length == 0 ? null
                : new[] { parameters[0].ParameterType == typeof(int) ? int.Parse(argument) : (object)argument };
            // DoNotWrapExceptions lets the script's own exception reach Main unwrapped, so the
            // error line names its real type rather than TargetInvocationException.
            method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
            return;
        }
        throw new ArgumentException($"no method {methodName} on {objectName}");
    }

    void Show(GameObject o)
    {
        // Position and euler print through Vector3.ToString with two decimals. Only text, image,
        // audio, camera and animation components are listed after this line, each by its ToString.
        output.WriteLine($"{o.name} active={o.activeInHierarchy} position={o.transform.position} euler={o.transform.eulerAngles}");
        foreach (var c in o.GetComponents<Component>().Where(c => c is TextMesh || c is UnityEngine.UI.Image || c is AudioSource || c is Camera || c is Animation))
            output.WriteLine("  " + c);
    }
}
