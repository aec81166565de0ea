/*
 * Builds a scripted console version of the mission 9 room and plays it from typed commands.
 * BuildScene creates each object inactive, sets its fields, then activates it, and records every
 * object by name in s_Objects. Main then reads one command per line and dispatches it through Run.
 * Run turns the command into pointer events, a public method call found by reflection, a held key,
 * a 2D contact, a wait or a printout. After each command Main runs 0.1 s of frames, and Frames
 * prints any tip, chat or window text that has changed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the objects the scene holds, wires them, then passes the
/// player's typed input to them and runs frames between commands.
/// </summary>
public static class Program
{
    /// <summary>
    /// Name-to-object table used by Find; a later Add with the same name replaces the earlier
    /// entry, so command names must be unique (hence Slot0..Slot3, Ring0..Ring2). Components added
    /// to an existing object, as Take does, are reached through that object's name.
    /// </summary>
    static readonly Dictionary<string, GameObject> s_Objects = new Dictionary<string, GameObject>();
    /// <summary>
    /// Last text printed for each Text, or null while it was hidden; Frames compares against it so
    /// each text prints only when it appears or changes.
    /// </summary>
    static readonly Dictionary<Text, string> s_Shown = new Dictionary<Text, string>();
    static Text s_Tip, s_Chat, s_CW;

    /// <summary>Adds an object of the scene, wired before it wakes.</summary>
    static T Add<T>(string name, Transform parent = null, Action<T> wire = null, bool active = true) where T : Component, new()
    {
        // The object stays inactive while it is parented, registered, given its component and
        // wired, so the component wakes only after its fields are set.
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(parent);
        s_Objects[name] = go;
        T component = go.AddComponent<T>();
        // A wire that itself calls Add, as Window_Chat's does, makes and fully activates the child
        // before the parent is activated.
        wire?.Invoke(component);
        // Objects added with active false, such as the popups and windows, stay dormant until game
        // code shows them.
        go.SetActive(active);
        return component;
    }

    /// <summary>
    /// An alpha of 0 gives an invisible hotspot; tappable false clears raycastTarget, which Run
    /// also checks before it delivers taps.
    /// </summary>
    static Image Img(string name, Transform parent = null, float alpha = 1, bool tappable = true, bool active = true)
    {
        return Add<Image>(name, parent, i => { i.color = new Color(1, 1, 1, alpha); i.raycastTarget = tappable; }, active);
    }

    /// <summary>
    /// Puts the GetOrSetItem on the image's own object, so "tap &lt;image name&gt;" reaches it, and
    /// that object is the one hidden once the item is taken.
    /// </summary>
    static GetOrSetItem Take(Image image, string operation, string item)
    {
        GetOrSetItem take = image.gameObject.AddComponent<GetOrSetItem>();
        take.m_OperationName = operation;
        take.m_GetItemName = new[] { item };
        take.m_hideObject = new[] { image.gameObject };
        return take;
    }

    /// <summary>
    /// Each Add activates its object before the next is made, so objects wake in the order of these
    /// lines; anything a later wire points to is made first.
    /// </summary>
    static void BuildScene()
    {
        Add<GameManager>("GameManager");
        Canvas canvas = Add<Canvas>("Canvas");
        Add<NorvarioSDK>("NorvarioSDK", null, sdk => sdk.m_RootCanvas = canvas);
        Image loadingIcon = Img("LoadingIcon");
        Add<IAPLoading>("IAPLoading", null, l => { l.gameObject.AddComponent<Image>(); l.loadingIcon = loadingIcon; });
        Image banner = Img("Banner", null, 0, false);
        // Three banner sprites are loaded by name from Resources.
        Add<BottomBanner>("BottomBanner", null, b => { b.m_BannerImage = banner; b.m_BannerSprite = new[] { Resources.Load<Sprite>("Banner0"), Resources.Load<Sprite>("Banner1"), Resources.Load<Sprite>("Banner2") }; });

        Window_Bag bag = Add<Window_Bag>("Window_Bag", null, b => b.m_Slots = Enumerable.Range(0, 4).Select(i => Img("Slot" + i)).ToArray());
        // The chained assignment sets both the window's m_Text and s_Chat. The Text is a child of
        // the inactive window, which is why Frames checks activeInHierarchy rather than the Text
        // alone.
        Window_Chat chat = Add<Window_Chat>("Window_Chat", null, c => c.m_Text = s_Chat = Add<Text>("ChatText", c.transform), false);
        Window_CW cw = Add<Window_CW>("Window_CW", null, c => c.m_Text = s_CW = Add<Text>("CWText", c.transform), false);
        Add<WindowManager>("WindowManager", null, w => w.m_Windows = new MonoBehaviour[] { bag, chat, cw });
        // The tip starts hidden, so nothing is printed for it until game code shows it.
        s_Tip = Add<Text>("Tip", null, null, false);
        Add<UIRoot>("UIRoot", null, u => u.m_TopText = s_Tip);

        // The room of mission 9.
        FixLighting darkRoom = Add<FixLighting>("DarkRoom", null, d => d.gameObject.AddComponent<Image>(), false);
        // Mission9 gets the dark room as its panel; RoomTests shows that it activates this panel
        // on start unless PCM9LightingPanel is saved.
        Add<Mission9>("Mission9", null, m => { m.m_MyPanel = darkRoom.gameObject; m.m_MissionName = MissionName.Mission9; });
        Take(Img("Boltdriver"), "GetBoltdriver", "M9Boltdriver");
        Image vase = Img("Vase");
        GetSetItem vaseSlot = vase.gameObject.AddComponent<GetSetItem>();
        vaseSlot.m_OperationName = "TakeVase";
        vaseSlot.m_FirsetGet = true;
        // The vase spot takes and places the same item, M9Vase, and hides the vase image.
        vaseSlot.m_ItemName = vaseSlot.m_NeedItemName = "M9Vase";
        vaseSlot.m_HideImages = new[] { vase };

        SpeakersPop speaker = Add<SpeakersPop>("SpeakersPop", null, null, false);
        speaker.SpeakersBack = Img("SpeakersBack", speaker.transform);
        // SpeakersBackOpen and SpeakerNull start inactive, and GetMagnetBut starts untappable;
        // opening the speaker changes these.
        speaker.SpeakersBackOpen = Img("SpeakersBackOpen", speaker.transform, 1, false, false);
        speaker.OpenBut = Img("SpeakerOpenBut", speaker.transform);
        speaker.GetMagnetBut = Img("GetMagnetBut", speaker.transform, 1, false);
        speaker.SpeakerNull = Img("SpeakerNull", speaker.transform, 1, false, false);
        // Taking the magnet also closes the speaker popup through m_closePop.
        Take(speaker.GetMagnetBut, "GetMagnet", "M9Magnet").m_closePop = speaker;

        MazeChestPop maze = Add<MazeChestPop>("MazeChestPop", null, null, false);
        Transform mazeTrans = maze.transform;
        maze.OpenBut = Img("MazeOpenBut", mazeTrans);
        maze.m_Key = Img("ChestKey", mazeTrans, 1, false);
        // The real key starts invisible (alpha 0) and untappable until the maze frees it.
        maze.m_ReallyKey = Img("Key", mazeTrans, 0, false);
        Take(maze.m_ReallyKey, "GetM9Key", "M9Key");
        maze.NextBut = Img("NextBut", mazeTrans, 1, true, false).gameObject;
        maze.ResetBut = Img("ResetBut", mazeTrans, 1, true, false).gameObject;
        // MazeCtrl carries no component, so it is made here directly rather than through Add and
        // registered by hand so that commands can name it.
        maze.m_ShowCtrol = new GameObject("MazeCtrl");
        maze.m_ShowCtrol.SetActive(false);
        maze.m_ShowCtrol.transform.SetParent(mazeTrans);
        s_Objects["MazeCtrl"] = maze.m_ShowCtrol;
        Transform ctrl = maze.m_ShowCtrol.transform;
        // Magnet's own object is active, but its parent MazeCtrl is not, so the magnet is live
        // only once the maze controls are shown.
        Magnet magnet = Add<Magnet>("Magnet", ctrl, m => { m.m_MyMove = maze.m_ShowCtrol; m.ResetBtn = maze.ResetBut; m.NextBtn = maze.NextBut; m.m_Key = maze.m_ReallyKey; });
        // StarKey and the popup's m_MyMagnet are one and the same Image.
        magnet.StarKey = maze.m_MyMagnet = magnet.gameObject.AddComponent<Image>();
        // Called only after m_MyMagnet exists, since ResetGame places that image (RoomTests
        // expects anchored position (-253.8558, -154) afterwards).
        maze.ResetGame();
        Add<RightButton>("MazeRight", ctrl, b => { b.m_Magnet = magnet.gameObject; b.m_MyButton = b.gameObject.AddComponent<Image>(); });
        Add<UpButton>("MazeUp", ctrl, b => { b.m_Magnet = magnet.gameObject; b.m_MyButton = b.gameObject.AddComponent<Image>(); });
        // Exit takes no taps; it is the object the magnet reaches, as in "touch Magnet Exit".
        Img("Exit", ctrl, 1, false);

        LightingPanel light = Add<LightingPanel>("LightingPanel", null, null, false);
        light.m_OperationName = "PCM9LightingPanel";
        light.m_LeftLine = Img("LeftLine", light.transform, 1, false).gameObject;
        light.m_RightLine = Img("RightLine", light.transform, 1, false).gameObject;
        // The right line starts at x -4.059982; RoomTests expects it back at exactly this position
        // after a wrong fix attempt.
        light.m_RightLine.transform.localPosition = new Vector3(-4.059982f, 0, 0);
        light.m_MyLeftBut = Img("LeftBut", light.transform);
        light.m_MyRightBut = Img("RightBut", light.transform);
        light.m_SwitchOn = Img("SwitchOn", light.transform, 1, true, false);
        light.m_SwitchOff = Img("SwitchOff", light.transform);
        light.m_MyDarkRoom = darkRoom.gameObject;

        Locked ringLock = Add<Locked>("Locked", null, null, false);
        ringLock.m_OperationName = "M9LockOpen";
        ringLock.m_Trans = Enumerable.Range(0, 3).Select(i => Img("Ring" + i, ringLock.transform).transform).ToArray();
        ringLock.m_MaxKey = 4;
        // Key {1,2,1} is reached from {0,0,0} by tapping ring 0, which gives {0,1,1}, and then
        // ring 2, which gives {1,2,1}. Each step turns a ring by m_Power, -90 degrees.
        ringLock.m_Key = new[] { 1, 2, 1 };
        ringLock.m_MyKey = new int[3];
        ringLock.m_Power = -90;
    }

    public static void Main()
    {
        // Floats are printed by Show and parsed by "wait" and Call, so a fixed culture keeps them
        // the same on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Console.WriteLine("Saves: " + Application.persistentDataPath);
        BuildScene();
        // One round of frames before any input lets the objects start and prints any text already
        // shown.
        Frames();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces collapse; blank lines and lines starting with # are skipped without
            // running frames.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                // Methods reached by reflection in Call throw TargetInvocationException, so its
                // inner exception is unwrapped to show the game's own message; a failed command
                // does not end the loop.
                Console.WriteLine("[error] " + ((e as TargetInvocationException)?.InnerException ?? e).Message);
            }
            // Frames run after every command, including one that failed.
            Frames();
        }
    }

    /// <summary>Runs the frames between two commands and prints the texts that came up.</summary>
    static void Frames(float seconds = 0.1f)
    {
        // Run advances game time, frames and coroutines by the given seconds.
        Engine.Run(seconds);
        foreach (Text text in new[] { s_Tip, s_Chat, s_CW })
        {
            // A text counts as hidden when it or any parent is inactive, and is then recorded as
            // null.
            string shown = text.gameObject.activeInHierarchy ? text.text : null;
            string before;
            s_Shown.TryGetValue(text, out before);
            // Prints only when the text is shown and differs from last time. Because hiding
            // records null, the same chat line shown again after closing prints again.
            if (shown != null && shown != before) Console.WriteLine((text == s_Tip ? "[tip] " : text == s_Chat ? "[chat] " : "[window] ") + shown);
            s_Shown[text] = shown;
        }
    }

    static GameObject Find(string name)
    {
        GameObject go;
        // Thrown to Main, which prints it as an error.
        if (!s_Objects.TryGetValue(name, out go)) throw new ArgumentException("no object named " + name);
        return go;
    }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            // tap sends down, up and click; hold sends down only; release sends up only. "hold
            // RightBut", "wait 1", "release RightBut" therefore keeps a button pressed for one
            // second.
            case "tap":
            case "hold":
            case "release":
                GameObject target = Find(w[1]);
                Image image = target.GetComponent<Image>();
                // Inactive objects, and images with raycastTarget off, take no taps; an object
                // without an Image is checked only for being active.
                if (!target.activeInHierarchy || (image != null && !image.raycastTarget))
                {
                    Console.WriteLine(w[1] + " does not take taps now");
                    return;
                }
                PointerEventData data = new PointerEventData();
                // Every handler on the object gets the event, in component order, all with the
                // same event data.
                if (w[0] != "release") foreach (IPointerDownHandler h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
                if (w[0] == "hold") return;
                foreach (IPointerUpHandler h in target.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
                if (w[0] == "tap") foreach (IPointerClickHandler h in target.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
                return;
            case "call":
                // The optional fourth word is the single argument, converted in Call.
                Call(Find(w[1]), w[2], w.Length > 3 ? w[3] : null);
                return;
            // The key stays down only while the next input line is read, echoed and run in this
            // same frame; finally releases it even if that command throws.
            case "key":
                // Parsed without case, so "key escape" matches KeyCode.Escape.
                KeyCode key = Enum.Parse<KeyCode>(w[1], true);
                Input.SetKeyDown(key, true);
                string next = Console.ReadLine();
                Console.WriteLine("> " + next);
                try { Run(next.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
                finally { Input.SetKeyDown(key, false); }
                return;
            case "touch":
                // touch starts and part ends a 2D contact between the two named objects.
                Physics2D.Touch(Find(w[1]), Find(w[2]));
                return;
            case "part":
                Physics2D.Part(Find(w[1]), Find(w[2]));
                return;
            case "wait":
                // Main adds its usual 0.1 s afterwards, so "wait 1" runs 0.9 s here plus 0.1 s, 1
                // s in all.
                Frames(float.Parse(w[1], CultureInfo.InvariantCulture) - 0.1f);
                return;
            case "show":
                Show(Find(w[1]));
                return;
            case "data":
                Console.WriteLine("GameData: " + FileUtils.ReadFile("GameData"));
                Console.WriteLine("AdSetting: " + FileUtils.ReadFile("AdSetting"));
                return;
            default:
                Console.WriteLine("unknown command: " + w[0] + " (tap, hold, release, call, key, touch, part, wait, show, data)");
                return;
        }
    }

    /// <summary>What a Button's onClick does: a public method of a script on the object.</summary>
    static void Call(GameObject go, string method, string number)
    {
        foreach (Component c in go.GetComponents<Component>())
        {
            // Takes the first public method with this name that has no parameter when no number is
            // given, or one parameter when a number is given. With no number, a single
            // Action<bool> parameter also matches. Components are searched in order and the first
            // one with a match wins.
            MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && (x.GetParameters().Length == (number == null ? 0 : 1)
                || (number == null && x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType == typeof(Action<bool>))));
            if (m == null) continue;
            // The number is converted to the parameter's type, so "call Locked Btn_TriggerClick 2"
            // passes int 2; an Action<bool> gets a callback that prints "[callback] True" or
            // "False".
            object[] args = number != null ? new[] { Convert.ChangeType(number, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) }
                : m.GetParameters().Length == 1 ? new object[] { (Action<bool>)(answer => Console.WriteLine("[callback] " + answer)) } : null;
            object result = m.Invoke(c, args);
            // Non-void results are printed; void methods print nothing.
            if (m.ReturnType != typeof(void)) Console.WriteLine(result);
            return;
        }
        Console.WriteLine(go.name + " has no method " + method);
    }

    static void Show(GameObject go)
    {
        Console.WriteLine(go.name + ": active " + go.activeInHierarchy + ", position " + go.transform.localPosition + ", rotation " + go.transform.eulerAngles);
        Image image = go.GetComponent<Image>();
        // Alpha is shown with up to two decimals; the sprite is shown by name.
        if (image != null) Console.WriteLine("  alpha " + image.color.a.ToString("0.##") + ", raycast " + image.raycastTarget + ", sprite " + (image.sprite == null ? "none" : image.sprite.name));
        Text text = go.GetComponent<Text>();
        if (text != null) Console.WriteLine("  text " + text.text);
    }
}
