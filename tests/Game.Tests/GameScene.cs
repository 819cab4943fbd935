using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the scenes and prefabs that are not written: builds the objects a
/// screen or layout looks up, as the scene or prefab would hold them, and taps objects.
/// </summary>
public static class GameScene
{
    static List<KeyValuePair<FieldInfo, object>> startValues;

    /// <summary>The game's statics back to their starting values, as a new app run has them.</summary>
    public static void ResetStatics()
    {
        if (startValues == null)
            startValues = typeof(GameManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly)
                .Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();
        foreach (var p in startValues)
        {
            object v = p.Value;
            if (v is Array a) v = a.Clone();
            else if ((v is IList || v is IDictionary) && ((ICollection)v).Count == 0) v = Activator.CreateInstance(v.GetType());
            p.Key.SetValue(null, v);
        }
        // the event bus is a plain singleton: a new app run starts with no subscribers
        typeof(com.norriria.gameworks.Singleton<com.norriria.gameworks.GameEventMgr>)
            .GetField("s_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }

    /// <summary>The lasting blackout object Initializer makes from its prefab.</summary>
    public static void BlackOut()
    {
        GameObject go = new GameObject("BlackOut");
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BlackOutController>();
        UnityEngine.Object.DontDestroyOnLoad(go);
    }

    /// <summary>A child named name under parent, with the components a sprite, image, text or animation needs.</summary>
    public static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Image>();
        go.AddComponent<TextMeshProUGUI>();
        go.AddComponent<Button>();
        go.AddComponent<Animator>();
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>The names a script looks up in its object table (GO["x"], roomGO["x"], ...).</summary>
    public static string[] NamesUsedBy(Type script)
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "src", "Game.csproj"))) dir = Path.GetDirectoryName(dir);
        string code = File.ReadAllText(Path.Combine(dir, "src", script.Name + ".cs"));
        return Regex.Matches(code, @"GO\[""([^""]+)""\]").Select(m => m.Groups[1].Value).Distinct().ToArray();
    }

    /// <summary>
    /// Fills root as a prefab or scene would: a child for each name the script looks up, the ones
    /// in hidden inactive, then the script itself (whose OnActiveLayout runs on the next frame).
    /// </summary>
    public static T Layout<T>(GameObject root, params string[] hidden) where T : Component
    {
        foreach (string n in NamesUsedBy(typeof(T)))
            Child(root, n, !hidden.Contains(n));
        return root.AddComponent<T>();
    }

    /// <summary>
    /// The game scene: CanvasUI with the game screen's objects, the GameManager object and the
    /// blackout, on stage; frames run until GameManager has set up.
    /// </summary>
    public static GameManager Game(int stage, bool tutorialDone = true)
    {
        UserData.nowStageNumber = stage;
        if (tutorialDone) UserData.SetFlag("TutorialFinish", true);
        BlackOut();
        GameObject canvas = new GameObject("CanvasUI");
        foreach (string n in NamesUsedBy(typeof(GameManager)))
            Child(canvas, n, n != "TextArea");
        for (int i = 1; i <= 6; i++) { Child(canvas, "Item_" + i, false); Child(canvas, "ItemSelect_" + i, false); }
        GameObject go = new GameObject("GameManager");
        GameManager gm = go.AddComponent<GameManager>();
        gm.room = new GameObject("Room");
        gm.detail = new GameObject("Detail");
        gm.detail2 = new GameObject("Detail2");
        gm.popup = new GameObject("Popup");
        gm.itemButton = Enumerable.Range(0, 7).Select(i => Child(canvas, "ItemButton" + i).GetComponent<Button>()).ToArray();
        gm.itemSetting = go.AddComponent<ItemSetting>();
        gm.tapTextSetting = go.AddComponent<TapTextSetting>();
        EngineHost.Frame();
        return gm;
    }

    /// <summary>
    /// Puts layout script T on the prefab placeholder that the game last instantiated under parent
    /// (running frames until it is there and any blackout is over: taps are not taken during one),
    /// then runs its OnActiveLayout.
    /// </summary>
    public static T Place<T>(GameObject parent, params string[] hidden) where T : Component
    {
        return Place<T>(parent, hidden, new string[0]);
    }

    /// <summary>As Place, the prefab also holding built, the children the code names by number ("Panel" + i).</summary>
    public static T Place<T>(GameObject parent, string[] hidden, string[] built) where T : Component
    {
        for (int i = 0; i < 120 && (Placeholder(parent) == null || BlackOutController.isBlackOuting); i++) EngineHost.Frame();
        GameObject root = Placeholder(parent);
        foreach (string n in built.Except(NamesUsedBy(typeof(T)))) Child(root, n, !hidden.Contains(n));
        T layout = Layout<T>(root, hidden);
        EngineHost.RunFrames(2);
        return layout;
    }

    /// <summary>Whether item is in one of the bag's six slots.</summary>
    public static bool InBag(int item)
    {
        return Enumerable.Range(1, 6).Any(i => UserData.GetItemNumber(i) == item);
    }

    /// <summary>What the game logged while a ran.</summary>
    public static string Logged(Action a)
    {
        TextWriter old = Console.Out;
        var w = new StringWriter();
        Console.SetOut(w);
        try { a(); } finally { Console.SetOut(old); }
        return w.ToString();
    }

    static GameObject Placeholder(GameObject parent)
    {
        for (int i = parent.transform.childCount - 1; i >= 0; i--)
        {
            GameObject c = parent.transform.GetChild(i).gameObject;
            if (c != null && c.GetComponent<LayoutController>() == null) return c;
        }
        return null;
    }

    /// <summary>A tap on go as the event system delivers it, then the frames a blackout takes.</summary>
    public static void Tap(GameObject go, int frames = 40)
    {
        ExecuteEvents.Execute(go, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        EngineHost.RunFrames(frames);
    }
}
