// The start: plays the engine's part and no more. It builds the four scenes, wiring each public field
// the way the Inspector would (sprites are blank placeholders), and carries out typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scenes
{
    /// <summary>
    /// Game time that passes during a click or a tap, as a finger takes a moment.
    /// </summary>
    const double TouchSeconds = 0.5;

    /// <summary>
    /// Three separate sprite instances let Print tell slots, tiles and the focus marker apart by
    /// reference, because Shown compares r.sprite == sprite. Each is 100 by 100, so
    /// Physics2D.Raycast gives it a half-width of 100 / 200 = 0.5 unit at scale 1, a box one unit
    /// wide.
    /// </summary>
    static readonly Sprite slotSprite = Blank(), tileSprite = Blank(), focusSprite = Blank();

    /// <summary>
    /// A new start of the game: fresh objects, the screen at the design size, StartScene loaded.
    /// </summary>
    public static void Start()
    {
        // Reset also destroys objects kept by DontDestroyOnLoad and clears pending routines and
        // next-frame actions, so a second Start carries over no objects from the first;
        // PlayerPrefs are left as they are.
        Engine.Reset();
        // The screen size sets the camera scale: with orthographicSize 5 and height 1334, one unit
        // is 1334 / 10 = 133.4 pixels.
        Screen.width = 750;
        Screen.height = 1334;
        // The builders are registered before LoadScene because Engine.Load looks the name up in
        // this dictionary, and an unknown name throws KeyNotFoundException.
        Engine.scenes["StartScene"] = StartScene;
        Engine.scenes["HowToPlay"] = HowToPlay;
        Engine.scenes["GameScene"] = GameScene;
        Engine.scenes["WatchAds"] = WatchAds;
        SceneManager.LoadScene("StartScene");
        // One frame runs so the new scene's behaviours get Start and Update before the first
        // Print; Awake already ran inside AddComponent.
        Engine.Step();
    }

    static void StartScene()
    {
        NewCamera();
        GameObject sound = new GameObject("AudioPlay");
        // The AudioSource is added first, so it already exists when AddComponent runs AudioPlay's
        // Awake.
        sound.AddComponent<AudioSource>();
        // clickClip is assigned after AddComponent returns, so it is set from AudioPlay's Start
        // onward but not during its Awake.
        sound.AddComponent<AudioPlay>().clickClip = new AudioClip { name = "click" };
        new GameObject("Ads").AddComponent<Ads>();
        new GameObject("RewardAds").AddComponent<RewardAds>();
        NewButton("Play", null, new GameObject("StartController").AddComponent<StartController>().PlayBtnOnClick);
        NewButton("HowToPlay", null, new GameObject("ButtonController").AddComponent<ButtonController>().PlayBtnClick);
    }

    static void HowToPlay()
    {
        NewCamera();
        NewButton("Start", null, new GameObject("ButtonController").AddComponent<ButtonController>().StartBtnClick);
    }

    /// <summary>
    /// Every field is wired after RMissing's Awake, which runs inside AddComponent, and before its
    /// Start, which runs on the next Engine.Step.
    /// </summary>
    static void GameScene()
    {
        NewCamera();
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<RectTransform>().rect = new Rect(0, 0, Screen.width, Screen.height);
        RMissing game = new GameObject("RMissing").AddComponent<RMissing>();
        game.canvas = canvas;
        // The level list is read from the program's folder each time this scene loads; a missing
        // file makes File.ReadAllText throw.
        game.texAsset = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "levels.txt")));
        game.txtModel = NewText("Clue", canvas);
        game.txtLevel = NewText("Level", canvas);
        game.txtTime = NewText("Time", canvas);
        game.txtHelpAns = NewText("Hints", canvas);
        // Panels start inactive, so their children (the Success and GameOver texts and the GotIt,
        // Next and Retry buttons) stay out of FindObjectsOfType, and so out of Print and click,
        // until the panel is set active.
        game.panelGuide = NewPanel("GuidePanel", canvas);
        game.panelFalseAlert = NewPanel("FalseAlertPanel", canvas);
        game.panelGS = NewPanel("SuccessPanel", canvas);
        game.txtGSResult = NewText("Success", game.panelGS);
        game.panelGO = NewPanel("GameOverPanel", canvas);
        game.txtGOResult = NewText("GameOver", game.panelGO);
        // Prefab takes each prototype out of Engine.objects, so it is never printed and gets no
        // frames; only copies made by Instantiate appear. The focus marker gets no collider, so it
        // cannot be tapped.
        game.searchLetterPrefab = Prefab("Slot", slotSprite, true);
        game.letterBgOpt = Prefab("Tile", tileSprite, true);
        game.letterBgFocus = Prefab("Focus", focusSprite, false);
        // Answer is the only button passed to RMissing as a field; the other buttons are reached
        // only through their listeners.
        game.answerBtn = NewButton("Answer", canvas, game.AnswerBtnClick);
        NewButton("Clear", canvas, game.ClearBtnClick);
        NewButton("MoreAns", canvas, game.MoreAnsBtnClick);
        NewButton("Home", canvas, game.HomeBtnClick);
        NewButton("Rate", canvas, game.RateBtnClick);
        NewButton("GotIt", game.panelGuide, game.GotItBtnClick);
        NewButton("Next", game.panelGS, game.NextBtnClick);
        NewButton("Retry", game.panelGO, game.RetryBtnClick);
    }

    static void WatchAds()
    {
        NewCamera();
        WController watch = new GameObject("WController").AddComponent<WController>();
        watch.txtMess = NewText("Message", null);
        watch.watchBtn = NewButton("Watch", null, watch.WatchBtnClick);
        NewButton("Back", null, watch.BackBtnClick);
    }

    static Sprite Blank() => new Sprite(new Rect(0, 0, 100, 100));

    static void NewCamera() => new GameObject("Main Camera").AddComponent<Camera>();

    /// <summary>
    /// With a null parent the object is a root, which Engine.Load destroys at the next scene
    /// change; with a parent it goes when GameObject.Kill reaches it from that parent.
    /// </summary>
    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        if (parent != null) child.transform.SetParent(parent.transform);
        return child;
    }

    static Text NewText(string name, GameObject parent) => Child(name, parent).AddComponent<Text>();

    static GameObject NewPanel(string name, GameObject parent)
    {
        GameObject panel = Child(name, parent);
        panel.SetActive(false);
        return panel;
    }

    static Button NewButton(string name, GameObject parent, UnityAction onClick)
    {
        Button button = Child(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static GameObject Prefab(string name, Sprite sprite, bool letter)
    {
        GameObject prefab = new GameObject(name);
        prefab.AddComponent<SpriteRenderer>().sprite = sprite;
        if (letter)
        {
            prefab.AddComponent<BoxCollider2D>();
            // The letter sits on a child object; Print reads it with GetComponentInChildren, and
            // Copy duplicates the child into each instance.
            Child("Letter", prefab).AddComponent<TextMeshPro>();
        }
        return Engine.Asset(prefab);
    }

    /// <summary>
    /// Only renderers on active objects whose ancestors are also active count, so prefab prototypes
    /// and anything under a hidden panel are left out.
    /// </summary>
    static IEnumerable<SpriteRenderer> Shown(Sprite sprite) =>
        Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.sprite == sprite);

    /// <summary>
    /// Carries out one typed command and returns the screen after it, or a note on what was not done.
    /// </summary>
    public static string Do(string command)
    {
        // A limit of 2 keeps the rest of the line as one argument: "tap  A" gives ["tap", " A"],
        // trimmed to "A", and a bare "click" gives an empty name that matches no button.
        string[] words = command.Trim().Split(' ', 2);
        string name = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
                // The match is by GameObject name among active buttons; when two share a name, the
                // first one made wins.
                Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == name);
                if (button == null) return "No button " + name + " on the screen.";
                // Click skips buttons whose interactable is false, so clicking a disabled button
                // still prints the screen rather than the not-found note.
                button.Click();
                // Half a second is Math.Round(0.5 * 60) = 30 frames, enough for next-frame
                // callbacks, such as a rewarded video's result, and due coroutines to run before
                // printing.
                Engine.Run(TouchSeconds);
                break;
            case "tap":
                BoxCollider2D box = Object.FindObjectsOfType<BoxCollider2D>().FirstOrDefault(b => b.gameObject.name == name);
                if (box == null) return "No slot or tile " + name + " on the screen.";
                // Tap only stores the pixel; Input reports the press during the next Step, which
                // Run then supplies. A box at world x = 1 maps to 375 + 133.4 = 508.4.
                Engine.Tap(Camera.main.WorldToScreenPoint(box.transform.position));
                Engine.Run(TouchSeconds);
                break;
            case "wait":
                // With the invariant culture, "1.5" parses the same in any locale. Zero or a
                // negative number runs no frames, because Run's end frame is not past the current
                // one.
                if (!double.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds)) return "wait takes seconds.";
                Engine.Run(seconds);
                break;
            default:
                return "Commands: click NAME, tap NAME, wait SECONDS, quit.";
        }
        return Print();
    }

    /// <summary>
    /// The screen: the scene, each active text, the word row ([ ] marks the focus), the tiles, the
    /// open panels and the disabled buttons.
    /// </summary>
    public static string Print()
    {
        List<string> lines = new List<string> { "== " + Engine.sceneName };
        lines.AddRange(Object.FindObjectsOfType<Text>().Select(t => t.gameObject.name + ": " + t.text));
        SpriteRenderer focus = Shown(focusSprite).FirstOrDefault();
        // Slots print left to right by x, and an empty letter prints as _, so a seven-letter row
        // with the focus on the second slot reads like "A [_] _ _ L E D".
        string word = string.Join(" ", Shown(slotSprite).OrderBy(r => r.transform.position.x).Select(r =>
        {
            string letter = r.gameObject.GetComponentInChildren<TextMeshPro>().text;
            letter = letter == "" ? "_" : letter;
            // Only x is compared with the focus marker, within 0.01, so y plays no part in which
            // slot is bracketed.
            return focus != null && Math.Abs(r.transform.position.x - focus.transform.position.x) < 0.01f ? "[" + letter + "]" : letter;
        }));
        if (word != "") lines.Add("Word: " + word);
        // Rounding y to two places puts tiles whose heights differ only by float noise in one row;
        // rows print top first, each from left to right.
        string tiles = string.Join(" ", Shown(tileSprite).OrderByDescending(r => Math.Round(r.transform.position.y, 2))
            .ThenBy(r => r.transform.position.x).Select(r => r.gameObject.name));
        if (tiles != "") lines.Add("Tiles: " + tiles);
        // Every active object whose name ends in Panel is listed, so a panel appears here only
        // once it has been set active.
        string panels = string.Join(", ", Object.FindObjectsOfType<GameObject>().Where(g => g.name.EndsWith("Panel")).Select(g => g.name));
        if (panels != "") lines.Add("Open: " + panels);
        string disabled = string.Join(", ", Object.FindObjectsOfType<Button>().Where(b => !b.interactable).Select(b => b.gameObject.name));
        if (disabled != "") lines.Add("Disabled: " + disabled);
        return string.Join(Environment.NewLine, lines);
    }
}
