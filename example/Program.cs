/*
 * Drives the game's scripts from a console. LoadScene builds the root objects the scripts expect
 * and wires labels into their fields. Main then feeds each non-blank input line to Run, which
 * handles a few built-in commands, hands anything else to Call to invoke a method by reflection,
 * and then runs a frame. After each command, Screen prints the visible state of the active root
 * objects. The static controller fields carry objects made in LoadScene over to later store
 * commands.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the Unity player's part: loads a scene's root objects, then runs one command a line from
/// standard input, a frame after each, and prints the screen.
/// </summary>
public static class Program
{
    /// <summary>
    /// Frame length used for the first frame and after every command except wait.
    /// </summary>
    private const float FRAME_SECONDS = 0.1f;

    /// <summary>
    /// Null in MapScene; Run passes it to each store it opens.
    /// </summary>
    private static MainController mainController;
    private static SfxUIController sfxUIController;

    public static void Main(string[] args)
    {
        // With no arguments MainScene is built; any name other than MapScene also builds the main
        // scene's objects.
        LoadScene(args.Length > 0 ? args[0] : "MainScene");
        string _line;
        // Reads until standard input ends; blank lines run no frame and print nothing.
        while ((_line = Console.ReadLine()) != null)
        {
            if (_line.Trim().Length > 0)
            {
                Console.WriteLine("> " + _line);
                Run(_line);
                Console.Write(Screen());
            }
        }
    }

    /// <summary>
    /// Loads MainScene or MapScene: creates its root objects with their placeholders wired, and runs
    /// the first frame.
    /// </summary>
    public static void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        // Its Awake registers the engine components with StationInjector, where AnaliticConstants
        // and StationEngineIAP look them up.
        new GameObject("StationEngine").AddComponent<StationEngine>();

        GameObject _sfx = new GameObject("SfxUIController");
        // Added first because SfxUIController.PlaySound fetches the AudioSource from this same
        // object.
        _sfx.AddComponent<AudioSource>();
        sfxUIController = _sfx.AddComponent<SfxUIController>();
        // One empty clip per SfxUI name, in value order, so PlaySound's index finds the clip named
        // after its sound; for example, ClickBuy is index 2.
        sfxUIController.sfxClips = Array.ConvertAll(Enum.GetNames(typeof(SfxUI)), clipName => new AudioClip { name = clipName });

        new GameObject("AchievementsController").AddComponent<AchievementsController>();
        new GameObject("TutorialController").AddComponent<TutorialController>();

        // Cleared on every load, so a controller from an earlier MainScene load never reaches a
        // store opened in MapScene.
        mainController = null;
        if (sceneName == "MapScene")
        {
            GameObject _map = new GameObject("UIMapController");
            UIMapController _uiMapController = _map.AddComponent<UIMapController>();
            // Active but empty, so Screen lists it only once UpdateUIGems writes a count.
            _uiMapController.textGems = Label(_map, "textGems", "", true).GetComponent<Text>();
            _uiMapController.notificationStore = Label(_map, "notificationStore", "!", false);
        }
        else
        {
            GameObject _main = new GameObject("MainController");
            mainController = _main.AddComponent<MainController>();
            mainController.windowOffer = Label(_main, "windowOffer", "Offer", false);
            UIController _uiController = _main.AddComponent<UIController>();
            _uiController.textGems = Label(_main, "textGems", "", true).GetComponent<Text>();
            _uiController.textMoney = Label(_main, "textMoney", "", true).GetComponent<Text>();
            _uiController.exclamationUnits = Label(_main, "exclamationUnits", "!", false);
            UpgradesController _upgradesController = _main.AddComponent<UpgradesController>();
            _upgradesController.objectHeroUnlocked = new GameObject[4];
            // One hidden label per hero, named by index; for example, objectHeroUnlocked1 reads
            // Praetorian.
            for (int i = 0; i < 4; i++)
            {
                _upgradesController.objectHeroUnlocked[i] = Label(_main, "objectHeroUnlocked" + i, ((HeroType)i).ToString(), false);
            }
        }
        PlayerLoop.Frame(FRAME_SECONDS);
    }

    /// <summary>
    /// Screen leaves out inactive labels, along with their children, and labels with empty text.
    /// </summary>
    private static GameObject Label(GameObject parent, string name, string text, bool active)
    {
        GameObject _label = new GameObject(name);
        _label.transform.SetParent(parent.transform);
        _label.AddComponent<Text>().text = text;
        _label.SetActive(active);
        return _label;
    }

    /// <summary>
    /// Runs one command, then a frame: store tab [tutorial], upgrade, key Escape, wait seconds,
    /// video, or a public method (with an int) of the newest live component that has it.
    /// </summary>
    public static void Run(string command)
    {
        // Main passes only lines with non-space text, so there is always a first word.
        string[] _words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float _seconds = FRAME_SECONDS;
        switch (_words[0])
        {
            case "store":
                // For "store 2 tutorial", the flag is set before the store exists, so it is
                // already set when Initialize runs with tab 2.
                if (_words.Length > 2 && _words[2] == "tutorial")
                {
                    UIStoreHeroes.IsUnlockingTutorial = true;
                }
                GameObject _store = Object.Instantiate(Resources.Load("UI/WindowStore/CanvasStore")) as GameObject;
                _store.GetComponent<UIStoreMenu>().Initialize(int.Parse(_words[1]), mainController, sfxUIController, null);
                break;
            case "upgrade":
                Object.Instantiate(Resources.Load("UI/WindowUnitsUpgrade/CanvasUnitsUpgrade"));
                break;
            case "key":
                // The word must match a KeyCode name exactly, as in "key Escape".
                PlayerLoop.PressKey(Enum.Parse<KeyCode>(_words[1]));
                break;
            case "wait":
                // Invariant culture, so "wait 0.5" means half a second on any locale.
                _seconds = float.Parse(_words[1], CultureInfo.InvariantCulture);
                break;
            case "video":
                Adunion4Unity.Instance.ShowRewardedVideo();
                break;
            default:
                Call(_words);
                break;
        }
        PlayerLoop.Frame(_seconds);
    }

    // As the button wired to the method would call it.
    private static void Call(string[] words)
    {
        // Goes from the last object back to the first, so the newest component declaring the
        // method wins; for example, "ButtonBuyChest 1" calls ButtonBuyChest(1) there.
        for (int i = PlayerLoop.Objects.Count - 1; i >= 0; i--)
        {
            foreach (Component _component in PlayerLoop.Objects[i].GetComponents<MonoBehaviour>())
            {
                // DeclaredOnly skips inherited methods.
                MethodInfo _method = _component.GetType().GetMethod(words[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (_method != null)
                {
                    // Takes at most one int argument; extra words are ignored.
                    object[] _arguments = words.Length > 1 ? new object[] { int.Parse(words[1]) } : null;
                    // The method's own exception reaches the caller unwrapped.
                    _method.Invoke(_component, BindingFlags.DoNotWrapExceptions, null, _arguments, null);
                    return;
                }
            }
        }
        Console.WriteLine("No live component has " + words[0]);
    }

    /// <summary>
    /// The screen: each root object with the texts of its active objects, the buttons that are not
    /// interactable and the images' sprites, then the ad service's video icons.
    /// </summary>
    public static string Screen()
    {
        StringBuilder _screen = new StringBuilder();
        foreach (GameObject _object in PlayerLoop.Objects)
        {
            // A root's own Text is never listed; only its descendants are.
            if (_object.transform.parent == null && _object.activeSelf)
            {
                _screen.AppendLine("[" + _object.name + "]");
                PrintChildren(_object.transform, _screen);
            }
        }
        AdVedioCallBack _ads = AdVedioCallBack.Instance;
        _screen.AppendLine("video icons: canShowVideoIcon " + _ads.canShowVideoIcon + ", canShowVideoIcon2 " + _ads.canShowVideoIcon2 + ", hero videos " + _ads.hero01 + "/5 " + _ads.hero02 + "/10");
        return _screen.ToString();
    }

    private static void PrintChildren(Transform parent, StringBuilder screen)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject _child = parent.GetChild(i).gameObject;
            // Skips the inactive child's whole subtree.
            if (!_child.activeSelf)
            {
                continue;
            }
            Text _text = _child.GetComponent<Text>();
            Button _button = _child.GetComponent<Button>();
            Image _image = _child.GetComponent<Image>();
            // For example, textGems showing 1,200 prints "  textGems: 1,200".
            if (_text != null && !string.IsNullOrEmpty(_text.text))
            {
                screen.AppendLine("  " + _child.name + ": " + _text.text);
            }
            if (_button != null && !_button.interactable)
            {
                screen.AppendLine("  " + _child.name + ": not interactable");
            }
            if (_image != null && _image.enabled && _image.sprite != null)
            {
                screen.AppendLine("  " + _child.name + ": " + _image.sprite.name);
            }
            PrintChildren(_child.transform, screen);
        }
    }
}
