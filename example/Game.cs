using HeathenEngineering.UX.Samples;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the scripts of src/: lays out one scene, calls Awake, Start and
/// Update, and hands typed commands to the buttons and methods.
/// </summary>
public class Game
{
    /// <summary>
    /// GameObject fields with these names start hidden. Every other GameObject field starts shown.
    /// </summary>
    static readonly string[] hidden = { "Settings.signupCanvas", "Settings.worldAccess", "Settings.australiaAccess",
        "SignUpScript.openDesired", "SignUpScript.desired", "HumanPlayer.startCanvas" };
    static readonly Type[] objectTypes = { typeof(GameObject), typeof(Button), typeof(TextMeshProUGUI), typeof(Animator) };

    public readonly Dictionary<string, object> Objects = new();
    public readonly List<MonoBehaviour> Scripts = new();
    Dictionary<string, string> shown = new();

    public Game()
    {
        // Redirects the form posts to another origin. The tests point it at a local port. A URL
        // without the docs.google.com prefix is left unchanged.
        string origin = Environment.GetEnvironmentVariable("FORMS_ORIGIN");
        if (origin != null)
        {
            SignUpScript.URL = SignUpScript.URL.Replace("https://docs.google.com", origin);
            HumanPlayer.URL = HumanPlayer.URL.Replace("https://docs.google.com", origin);
        }
        // Each MonoBehaviour subclass gets exactly one instance. Script<T> relies on that, since
        // Single throws on none or on two.
        foreach (Type type in typeof(Settings).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour))))
        {
            var script = (MonoBehaviour)Activator.CreateInstance(type);
            Scripts.Add(script);
            foreach (var field in type.GetFields().Where(f => !f.IsStatic))
            {
                // Keys take the form "Type.field", as in "Settings.signupCanvas". Run and the
                // tests use the same names.
                string name = type.Name + "." + field.Name;
                if (objectTypes.Contains(field.FieldType))
                {
                    object value = Activator.CreateInstance(field.FieldType);
                    if (value is GameObject gameObject)
                    {
                        gameObject.name = name;
                        gameObject.SetActive(!hidden.Contains(name));
                    }
                    // The same instance goes into the field and into Objects, so changes the
                    // scripts make show up in Changes.
                    field.SetValue(script, Objects[name] = value);
                }
                else if (field.FieldType == typeof(string))
                    field.SetValue(script, name == "LinkScript.URL" ? "https://example.com" : name == "ToggleSetAnimatorBoolean.booleanName" ? "Open" : "");
            }
        }
        // Every Awake runs before any Start, and one Update follows, so the first listing already
        // includes a frame.
        Scripts.ForEach(s => s.SendMessage("Awake"));
        Scripts.ForEach(s => s.SendMessage("Start"));
        Frame();
    }

    public T Script<T>() => Scripts.OfType<T>().Single();

    void Frame() => Scripts.ForEach(s => s.SendMessage("Update"));

    /// <summary>Runs one command and a frame, then tells what the command said and what changed.</summary>
    public string Run(string line)
    {
        // The line splits once, so "getUsersName Ann Lee" passes "Ann Lee" as one argument.
        string[] words = line.Trim().Split(' ', 2);
        string said = "";
        if (Objects.GetValueOrDefault(words[0]) is Button button)
        {
            // A button that is not interactable only reports it, but the frame still runs.
            if (button.interactable) button.onClick.Invoke();
            else said = words[0] + " is not interactable\n";
        }
        else
        {
            int dot = words[0].LastIndexOf('.');
            // With no dot, dot is -1 and the slice is never evaluated, so the command counts as
            // unknown.
            var script = Scripts.FirstOrDefault(s => dot > 0 && s.GetType().Name == words[0][..dot]);
            var method = script?.GetType().GetMethod(words[0][(dot + 1)..]);
            if (method == null) return "unknown: " + words[0] + "\n";
            // Every parameter gets the same argument text. A method taking parameters with no
            // argument throws, and Main reports the error.
            method.Invoke(script, method.GetParameters().Select(p => Convert.ChangeType(words[1], p.ParameterType)).ToArray());
        }
        Frame();
        return said + Changes();
    }

    /// <summary>What changed since the last call: all of it at the first.</summary>
    public string Changes()
    {
        string flag = Script<ToggleSetAnimatorBoolean>().booleanName;
        var now = Objects.ToDictionary(pair => pair.Key, pair => pair.Value switch
        {
            GameObject gameObject => gameObject.activeSelf ? "shown" : "hidden",
            Button button => button.interactable ? "interactable" : "not interactable",
            TextMeshProUGUI text => "\"" + text.text + "\"",
            Animator animator => flag + " " + animator.GetBool(flag),
            _ => "",
        });
        // Added so that LoadScene shows up as a change.
        now["scene"] = "build index " + SceneManager.GetActiveScene().buildIndex;
        // shown starts empty, so the first call lists every entry.
        string changes = string.Concat(now.Where(pair => shown.GetValueOrDefault(pair.Key) != pair.Value).Select(pair => $"{pair.Key}: {pair.Value}\n"));
        shown = now;
        return changes;
    }

    static void Main()
    {
        var game = new Game();
        Console.Write(game.Changes());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try { Console.Write(game.Run(line)); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
    }
}
