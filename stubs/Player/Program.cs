// Stand-in for the Unity player on a phone: it builds the scenes, runs 0.05 s frames and turns commands on standard input into taps, keys and answers.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public const float FrameSeconds = 0.05f;
    public const string PrefsFile = "player-prefs.txt";

    public static int Main()
    {
        PlayerPrefs.Load(PrefsFile);
        Start();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null) Run(line);
        Host.SendToAll("OnApplicationQuit");
        PlayerPrefs.Save(PrefsFile);
        return 0;
    }

    /// <summary>Says Android, registers the prefabs and the scenes, and loads scene 0.</summary>
    public static void Start()
    {
        // Application.platform is read-only in Unity; this stub sets it so that the scripts see
        // Android.
        Application.platform = RuntimePlatform.Android;
        Prefabs.Register();
        Host.AddScene("Splash", () =>
        {
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent(typeof(Camera));
            SplashScreensScript splash = (SplashScreensScript)new GameObject("Splash").AddComponent(typeof(SplashScreensScript));
            splash.levelToLoad = "Decoy";
            splash.splashLogo = new Texture2D { name = "splashLogo", width = 256, height = 256 };
        });
        Host.AddScene("Decoy", () => new GameObject("Decoy").AddComponent(typeof(MDDecoyScreenScript)));
        Host.AddScene("MadSurgeonPad", () =>
            ((MDMainScript)new GameObject("MainScript").AddComponent(typeof(MDMainScript))).TimeLimit = 60);
        Host.LoadScene(0);
    }

    /// <summary>Carries out one command line.</summary>
    public static void Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string rest = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "wait":
                Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "tap":
                Tap(rest);
                break;
            case "back":
                Host.PressKey(KeyCode.Escape);
                Host.Frame(FrameSeconds);
                break;
            case "type":
                Host.Frame(FrameSeconds, () =>
                {
                    if (!Host.Type(line.Length > 5 ? line.Substring(5) : "")) Console.WriteLine("No keyboard is open");
                });
                break;
            case "alert":
                Host.Frame(FrameSeconds, () =>
                {
                    if (AdManager.Esc) EtceteraAndroidManager.AlertButtonClicked(rest);
                    else Console.WriteLine("No alert is open");
                });
                break;
            case "look":
                foreach (GameObject root in Host.Live().Where(g => g.transform.parent == null && g.active)) Look(root, "");
                break;
            case "":
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
    }

    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / FrameSeconds); i > 0 && !Host.QuitRequested; i--) Host.Frame(FrameSeconds);
    }

    /// <summary>The newest live, active object of that name with an enabled collider is pressed, then released.</summary>
    public static void Tap(string name)
    {
        // Unity would pick the object under the touch by raycast; here the newest live match by
        // name is taken, whatever lies in front of it.
        GameObject target = Host.Live().LastOrDefault(g => g.name == name && g.active && g.collider && g.collider.enabled);
        if (!target)
        {
            Console.WriteLine("Nothing to tap named " + name);
            return;
        }
        Host.Frame(FrameSeconds, () => Host.Notify(target, "OnMouseDown"));
        if (!target) return;
        Host.Frame(FrameSeconds, () =>
        {
            Host.Notify(target, "OnMouseUpAsButton");
            Host.Notify(target, "OnMouseUp");
        });
    }

    static void Look(GameObject node, string indent)
    {
        exSpriteFont font = node.GetComponent<exSpriteFont>();
        Console.WriteLine(indent + node.name + (node.collider && node.collider.enabled ? " [tap]" : "") + (font ? " \"" + font.text + "\"" : ""));
        foreach (Transform child in node.transform)
            if (child.gameObject.active) Look(child.gameObject, indent + "  ");
    }
}
