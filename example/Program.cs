// The host's part: starts the game as an Android phone, runs its frames and reads typed lines that
// stand for the player's taps and the phone's tilt, printing what is on screen.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public const float FrameTime = 1f / 60f;

    /// <summary>dotnet run --project example -- [--market NAME] [--prefs FILE]</summary>
    public static void Main(string[] args)
    {
        string market = null, prefs = "playerprefs.json";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--market") market = args[i + 1];
            else if (args[i] == "--prefs") prefs = args[i + 1];
        }
        Start(prefs, market);
        string line;
        while ((line = Console.ReadLine()) != null) Execute(line, Console.Out);
        PlayerPrefs.Save();
    }

    /// <summary>The phone starts the game: saved values, the shop channel, then the scene's Awake and Start.</summary>
    public static void Start(string prefs, string market)
    {
        Application.platform = RuntimePlatform.Android;
        PlayerPrefs.Load(prefs);
        Phone.Start(market);
        SceneManager.LoadScene(Scene.Build);
    }

    public static void Execute(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : string.Empty;
        switch (words[0])
        {
            case "": break;
            case "tap": Tap(rest, output); break;
            case "click": Click(rest, output); break;
            case "tilt": Input.acceleration = new Vector3(float.Parse(rest, CultureInfo.InvariantCulture), 0, 0); break;
            case "wait":
                for (int i = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / FrameTime); i > 0; i--) Frame.Step(FrameTime);
                break;
            case "show": Show(rest, output); break;
            default: output.WriteLine("error: unknown command " + words[0]); break;
        }
        PlayerPrefs.Save();
    }

    /// <summary>What a button's tap does: METHOD on the object's components, with one optional argument.</summary>
    static void Tap(string rest, TextWriter output)
    {
        string[] words = rest.Split(' ', 3);
        GameObject go = Find(words[0], output);
        if (go == null) return;
        bool found = false;
        foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = words.Length > 1 ? b.GetType().GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance) : null;
            if (m == null || m.GetParameters().Length > 1) continue;
            found = true;
            object[] args = Array.ConvertAll(m.GetParameters(), p => words.Length > 2
                ? Convert.ChangeType(words[2], p.ParameterType, CultureInfo.InvariantCulture)
                : p.HasDefaultValue ? p.DefaultValue : null);
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { output.WriteLine("error: " + e.InnerException.Message); }
        }
        if (!found) output.WriteLine("error: no method " + (words.Length > 1 ? words[1] : "") + " on " + words[0]);
    }

    /// <summary>A pointer click, as the event system gives it: not through a CanvasGroup that
    /// blocks no raycasts, and to the nearest click handler upward.</summary>
    static void Click(string path, TextWriter output)
    {
        GameObject go = Find(path, output);
        if (go == null) return;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && !group.blocksRaycasts)
            {
                output.WriteLine("blocked: " + path);
                return;
            }
        }
        IPointerClickHandler handler = go.GetComponentInParent<IPointerClickHandler>();
        if (handler == null) output.WriteLine("error: nothing to click on " + path);
        else handler.OnPointerClick(new PointerEventData());
    }

    static void Show(string path, TextWriter output)
    {
        GameObject go = Find(path, output);
        if (go != null) Print(go.transform, path, output);
    }

    /// <summary>A line for the object: path, active, scale, world position (when not at the
    /// origin) and the values of its UI components; then its children.</summary>
    static void Print(Transform t, string path, TextWriter output)
    {
        string line = path + " active=" + t.gameObject.activeSelf + " scale=" + t.localScale;
        if (t.position.magnitude > 0) line += " position=" + t.position;
        Text text = t.GetComponent<Text>();
        if (text != null) line += " text=\"" + text.text.Replace("\n", "\\n") + "\"";
        Slider slider = t.GetComponent<Slider>();
        if (slider != null) line += " value=" + slider.value.ToString("F3", CultureInfo.InvariantCulture);
        CanvasGroup group = t.GetComponent<CanvasGroup>();
        if (group != null) line += " alpha=" + group.alpha.ToString("F2", CultureInfo.InvariantCulture) + " blocksRaycasts=" + group.blocksRaycasts;
        Image image = t.GetComponent<Image>();
        if (image != null) line += " color=" + image.color + " enabled=" + image.enabled;
        output.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), path + "/" + t.GetChild(i).name, output);
    }

    static GameObject Find(string path, TextWriter output)
    {
        GameObject go = GameObject.Find(path);
        if (go == null) output.WriteLine("error: no object " + path);
        return go;
    }
}
