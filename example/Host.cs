/*
 * Boot resets the World, registers assets, clients and scene builders, then loads Menu. Play drops
 * blank and '#' lines and hands each line to Command, which turns parse errors into a report. Run
 * splits the line and sends it to a handler. Pointer handlers keep the last world position in
 * pointer, and drag leaves its object in dragged for a later drop. Each input moves time with
 * World.Step at FrameTime. Game handlers are called through World.Guard, so one failing call is
 * logged and play goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Does the Unity player's part: boots the game on the engine stand-in, runs frames at a fixed step
// and plays an input script, one command a line.
public static class Host
{
    /// <summary>
    /// Seconds per frame: 50 frames to a second.
    /// </summary>
    public const float FrameTime = 0.02f;

    /// <summary>
    /// Last pointer position in world space, shared by up, move, drag, drop and every
    /// PointerEventData made here.
    /// </summary>
    static Vector3 pointer;
    /// <summary>
    /// Set by drag and read then cleared by drop; a drop needs a drag before it.
    /// </summary>
    static GameObject dragged;

    // Boots like the player: the boot scene Menu holds what lives the whole game.
    public static void Boot(string dataPath = null, Action<string> print = null)
    {
        World.Reset();
        if (dataPath != null)
            Application.persistentDataPath = dataPath;
        if (print != null)
            World.OnPrint += print;
        Assets.Register();
        Characters.Register();
        SceneBuilders.Register();
        // Loaded last, once every scene builder is registered.
        World.LoadSceneNow("Menu");
    }

    // What the player does when the game is closed.
    public static void Quit() { PlayerPrefs.Save(); }

    public static void Play(string script)
    {
        // Lines are trimmed before the test, so an indented "# note" is skipped too; "wait 1", a
        // blank line and "click OK" run two commands.
        foreach (string line in script.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            Command(line);
    }

    public static void Wait(float seconds)
    {
        // Seconds become whole frames: 1 gives 50 steps, 0.5 gives 25; zero or negative gives
        // none.
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
            World.Step(FrameTime);
    }

    public static void Command(string line)
    {
        // Only reading errors are caught: a missing word, as in a bare "wait", or a number that
        // won't parse. Other exceptions leave Play.
        try
        {
            Run(line);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
        {
            Report("cannot read: " + line);
        }
    }

    static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Everything after the command word, inner spaces kept, so "click Sound On" looks for
        // "Sound On".
        string args = line.Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "wait":
                Wait(Number(words[1]));
                break;
            case "click":
                Click(args);
                break;
            case "down":
                Press(Point(words, 1), true, false);
                break;
            case "move":
                Glide(Point(words, 1), null);
                break;
            case "up":
                // Releases where the pointer last was.
                Press(pointer, false, false);
                break;
            case "pointerdown":
                PointerDown(args);
                break;
            case "drag":
                // The last two words are the target point and the words between are the name:
                // "drag Busi 0 2 3" drags "Busi 0" to (2, 3).
                Drag(string.Join(" ", words.Skip(1).Take(words.Length - 3)), Point(words, words.Length - 2));
                break;
            case "drop":
                Drop(args);
                break;
            case "scene":
                SceneManager.LoadScene(args);
                // Steps one frame after asking for the scene.
                World.Step(FrameTime);
                break;
            case "screen":
                Screen.width = (int)Number(words[1]);
                Screen.height = (int)Number(words[2]);
                break;
            case "event":
                Event(words);
                break;
            // Must stay above the plain "dump" case: with no name it lists the scene roots,
            // otherwise it dumps that object's tree.
            case "dump" when args.Length == 0:
                World.Print("roots: " + string.Join(", ", World.SceneObjects().Where(go => go.transform.parent == null).Select(go => go.name)));
                break;
            case "dump":
                GameObject target = Find(args);
                if (target != null)
                    World.Print(Dump(target).TrimEnd());
                break;
            case "ads":
                // An ads request it cannot match is reported like any other unknown command.
                if (!Ads(words.Skip(1).ToArray()))
                    Report("unknown command: " + line);
                break;
            default:
                Report("unknown command: " + line);
                break;
        }
    }

    static void Report(string message) { World.Print("[host] " + message); }

    /// <summary>
    /// Invariant culture makes "0.5" read the same everywhere; "0,5" throws and ends as "cannot
    /// read".
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static Vector3 Point(string[] words, int at) { return new Vector3(Number(words[at]), Number(words[at + 1]), 0f); }

    static void Step() { World.Step(FrameTime); }

    // The object named so in the loaded scenes, active ones first; "Parent/Child" picks a child by its parent.
    public static GameObject Find(string name)
    {
        // Only the last two path parts are checked, so "A/B/C" matches any C whose parent is B.
        // Active matches sort first; OrderBy is stable, so ties keep scene order.
        string[] path = name.Split('/');
        GameObject found = World.SceneObjects()
            .Where(go => go.name == path.Last() && (path.Length == 1 || (go.transform.parent != null && go.transform.parent.name == path[path.Length - 2])))
            .OrderBy(go => go.activeInHierarchy ? 0 : 1).FirstOrDefault();
        if (found == null)
            Report("no object named " + name);
        return found;
    }

    /// <summary>
    /// Moves the pointer, sets whether it is over UI, hands the input its screen point and runs one
    /// frame.
    /// </summary>
    static void Press(Vector3 world, bool pressed, bool onUI)
    {
        pointer = world;
        EventSystem.pointerOnUI = onUI;
        Input.SetPointer(Camera.main.WorldToScreenPoint(world), pressed);
        Step();
    }

    // The held pointer slides to the point over a fifth of a second, one frame at a time.
    static void Glide(Vector3 to, Action eachFrame)
    {
        // Starting at i = 1, the first frame already moves a tenth of the way and the tenth lands
        // on the target: from (0,0) to (10,0) the pointer visits 1, 2, ... 10.
        Vector3 from = pointer;
        EventSystem.pointerOnUI = false;
        for (int i = 1; i <= 10; i++)
        {
            pointer = Vector3.Lerp(from, to, i / 10f);
            Input.SetPointer(Camera.main.WorldToScreenPoint(pointer), true);
            // The per-frame action sees the new position before the frame runs.
            if (eachFrame != null) { eachFrame(); }
            Step();
        }
    }

    /// <summary>
    /// A new event each call, placed at the pointer's current screen point.
    /// </summary>
    static PointerEventData Pointer() { return new PointerEventData(EventSystem.current) { position = Camera.main.WorldToScreenPoint(pointer) }; }

    static void Click(string name)
    {
        GameObject go = Find(name);
        if (go == null)
            return;
        Button button = go.GetComponent<Button>();
        Toggle toggle = go.GetComponent<Toggle>();
        IPointerClickHandler[] handlers = go.GetComponents<IPointerClickHandler>();
        // Checks run in order: an inactive object or one with nothing to click is refused, then a
        // button that can't be used. A button wins over a toggle, and a toggle over plain click
        // handlers. No frame is stepped afterwards.
        if (!go.activeInHierarchy || (button == null && toggle == null && handlers.Length == 0))
            Report(name + " is not an active button, toggle or click handler");
        else if (button != null && !button.IsInteractable())
            Report(name + " is not interactable");
        else if (button != null)
            World.Guard("click " + name, () => { button.onClick.Invoke(); return null; });
        else if (toggle != null)
            World.Guard("click " + name, () => { toggle.isOn = !toggle.isOn; return null; });
        else
            Send<IPointerClickHandler>(go, handler => handler.OnPointerClick(Pointer()));
    }

    // Calls an object's handlers as Unity's event system does: an exception is logged and play goes on.
    static void Send<T>(GameObject go, Action<T> call)
    {
        // Each handler is guarded alone, so one that throws doesn't stop the rest.
        foreach (T handler in go.GetComponents<T>())
            World.Guard(typeof(T).Name, () => { call(handler); return null; });
    }

    static void PointerDown(string name)
    {
        GameObject go = Find(name);
        if (go == null)
            return;
        // The pointer jumps to the object; OnPointerDown goes out before the press and its frame,
        // and the press counts as over UI when the object has a RectTransform.
        pointer = go.transform.position;
        Send<IPointerDownHandler>(go, handler => handler.OnPointerDown(Pointer()));
        Press(pointer, true, go.transform is RectTransform);
    }

    static void Drag(string name, Vector3 to)
    {
        // Press at the object, begin drag, 10 gliding frames with OnDrag each, then 40 more at the
        // target: 50 frames, one second. The pointer stays down until drop.
        dragged = Find(name);
        if (dragged == null)
            return;
        pointer = dragged.transform.position;
        Press(pointer, true, dragged.transform is RectTransform);
        Send<IBeginDragHandler>(dragged, handler => handler.OnBeginDrag(Pointer()));
        Glide(to, () => Send<IDragHandler>(dragged, handler => handler.OnDrag(Pointer())));
        for (int i = 0; i < 40; i++)
        {
            Send<IDragHandler>(dragged, handler => handler.OnDrag(Pointer()));
            Step();
        }
    }

    static void Drop(string name)
    {
        GameObject target = Find(name);
        // A missing target also gets Find's own report, so two messages appear.
        if (dragged == null || target == null)
        {
            Report("drop without a drag");
            return;
        }
        // The target gets OnDrop before the dragged object gets OnEndDrag, then the pointer is
        // released.
        Send<IDropHandler>(target, handler => handler.OnDrop(Pointer()));
        Send<IEndDragHandler>(dragged, handler => handler.OnEndDrag(Pointer()));
        dragged = null;
        Press(pointer, false, false);
    }

    // Makes a request of the game's ads bridge as the game would.
    static bool Ads(string[] w)
    {
        // "home" may end a two- or three-word request: "banner show home" or "interstitial home";
        // && binds before ||.
        bool home = w.Length == 3 && w[2] == "home" || w.Length == 2 && w[1] == "home";
        AdsInterop.AdPosition pos = 0;
        AdsInterop.AdSize size = 0;
        // Only "KIND refresh POS SIZE" with both values parsing from AdsInterop's enums counts as
        // a placement; then only the first two words pick the case.
        bool place = w.Length == 4 && w[1] == "refresh" && Enum.TryParse(w[2], out pos) && Enum.TryParse(w[3], out size);
        switch (string.Join(" ", w.Take(place ? 2 : w.Length)))
        {
            // With no subscriber the null-conditional call does nothing, yet the request still
            // counts as known.
            case "banner show": case "banner show home": AdsInterop.OnShowBannerAd?.Invoke(home); break;
            case "banner hide": AdsInterop.OnHideBannerAd?.Invoke(); break;
            case "banner refresh" when place: AdsInterop.OnRefreshBannerAd?.Invoke(pos, size); break;
            case "native show": case "native show home": AdsInterop.OnShowNativeAd?.Invoke(home); break;
            case "native hide": AdsInterop.OnHideNativeAd?.Invoke(); break;
            case "native refresh" when place: AdsInterop.OnRefreshNativeAd?.Invoke(pos, size); break;
            case "interstitial": case "interstitial home": AdsInterop.OnShowInterstitialAd?.Invoke(home); break;
            case "rewarded": case "rewarded home": AdsInterop.OnShowRewarded?.Invoke(home); break;
            case "disable": AdsInterop.OnDisableAds?.Invoke(); break;
            case "enable": AdsInterop.OnEnableAds?.Invoke(); break;
            // Also reached by "banner refresh" or "native refresh" without a placement.
            default: return false;
        }
        return true;
    }

    // Calls a method on an object the way an animation event does (SendMessage).
    static void Event(string[] words)
    {
        // Exactly three words, so a name with spaces can't be used here.
        GameObject go = words.Length == 3 ? Find(words[1]) : null;
        if (words.Length != 3)
            Report("usage: event NAME METHOD");
        else if (go != null)
            go.SendMessage(words[2]);
    }

    /// <summary>
    /// One line per object, two spaces of indent per depth, then its children in order. Only values
    /// that differ from the defaults checked are written: an inactive object, a scale other than
    /// one, a RectTransform size or anchor other than 100 by 100 centred, a z rotation.
    /// </summary>
    public static string Dump(GameObject go, int depth = 0)
    {
        StringBuilder line = new StringBuilder(new string(' ', depth * 2) + go.name);
        Transform t = go.transform;
        if (!go.activeSelf)
            line.Append(" inactive");
        line.Append(" pos=" + t.position);
        if (t.localScale != Vector3.one)
            line.Append(" scale=" + t.localScale);
        if (t is RectTransform rt && (rt.sizeDelta != new Vector2(100f, 100f) || rt.anchorMin != new Vector2(0.5f, 0.5f)))
            line.Append(" size=" + rt.sizeDelta + " anchor=" + rt.anchorMin);
        // "0.#" prints 160 as "160" and 22.5 as "22.5".
        if (Mathf.Abs(t.eulerAngles.z) > 0.01f)
            line.Append(" rot=" + t.eulerAngles.z.ToString("0.#", CultureInfo.InvariantCulture));
        foreach (Component c in go.GetComponents<Component>())
            line.Append(Describe(c));
        line.Append('\n');
        foreach (Transform child in t)
            line.Append(Dump(child.gameObject, depth + 1));
        return line.ToString();
    }

    static string Describe(Component c)
    {
        StringBuilder s = new StringBuilder();
        // A disabled Behaviour shows as its type name with "=off"; the later checks still run for
        // it.
        if (c is Behaviour b && !b.enabled)
            s.Append(" " + c.GetType().Name + "=off");
        if (c is SpriteRenderer sr)
            s.Append(Look(sr.sprite, sr.color) + (sr.flipX ? " flipX" : "") + (sr.sortingLayerName != "Default" ? " layer=" + sr.sortingLayerName : "") + (sr.sortingOrder != 0 ? " order=" + sr.sortingOrder : ""));
        if (c is Image image)
            s.Append(Look(image.sprite, image.color));
        if (c is Text text)
            s.Append(" text=\"" + text.text + "\"");
        if (c is TextMesh mesh)
            s.Append(" text=\"" + mesh.text + "\"");
        if (c is Camera camera)
            s.Append(" size=" + camera.orthographicSize.ToString(CultureInfo.InvariantCulture));
        if (c is Animator animator && animator.triggers.Count > 0)
            s.Append(" triggers=[" + string.Join(",", animator.triggers) + "]");
        if (c is Selectable selectable && !selectable.interactable)
            s.Append(" not-interactable");
        if (c is Toggle toggle)
            s.Append(" isOn=" + toggle.isOn);
        if (c is ParticleSystem particles && particles.isPlaying)
            s.Append(" playing");
        return s.ToString();
    }

    static string Look(Sprite sprite, Color color)
    {
        // The colour is shown only when it isn't white, and the sprite only when there is one.
        return (sprite != null ? " sprite=" + sprite.name : "") + (color != Color.white ? " color=" + color : "");
    }
}
