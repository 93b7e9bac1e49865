// A plain stand-in for the Unity engine, its UI and TextMeshPro, which can't run here: not the
// engine, only the members that the scripts of src/ and the start call.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            // Runs the whole routine at once, unlike Unity, which resumes it after each yield on
            // later frames.
            while (routine.MoveNext()) { }
        }

        public void SendMessage(string methodName) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class GameObject
    {
        public string name;
        public bool activeSelf = true;
        public void SetActive(bool value) => activeSelf = value;
    }

    public class Material { }

    public class Animator
    {
        readonly Dictionary<string, bool> bools = new();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    /// <summary>Kept in a file in the working directory, as the engine keeps them on the device.</summary>
    public static class PlayerPrefs
    {
        const string Path = "PlayerPrefs.txt";
        static readonly Dictionary<string, string> prefs = File.Exists(Path)
            ? File.ReadAllLines(Path).Select(line => line.Split('\t', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new();

        public static string GetString(string key) => prefs.GetValueOrDefault(key, "");
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void Save() => File.WriteAllLines(Path, prefs.Select(pair => pair.Key + "\t" + pair.Value));
        public static void DeleteAll() => prefs.Clear();
    }

    public class WWWForm
    {
        public readonly List<KeyValuePair<string, string>> fields = new();
        public void AddField(string fieldName, string value) => fields.Add(new(fieldName, value));
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action listeners;
        public void AddListener(Action call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Button
    {
        public bool interactable = true;
        public readonly Events.UnityEvent onClick = new();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static Scene active;
        public static void LoadScene(int sceneBuildIndex) => active.buildIndex = sceneBuildIndex;
        public static Scene GetActiveScene() => active;
    }
}

namespace UnityEngine.Networking
{
    /// <summary>Sends a real form-urlencoded POST; a failed send throws nothing.</summary>
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new();
        string url;
        WWWForm form;

        public static UnityWebRequest Post(string uri, WWWForm form) => new() { url = uri, form = form };

        public void Dispose() { }

        public UnityWebRequest SendWebRequest()
        {
            // Blocks until the post ends, unlike Unity, which sends without waiting.
            try { client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Wait(); }
            catch (Exception) { }
            return this;
        }
    }
}
