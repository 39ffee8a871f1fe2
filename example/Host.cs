// The host's part, which the engine does on a device: it builds the scene the game asks for, runs frames of
// 1/30 s and turns typed commands into touches, button taps, drags and joystick moves.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Each command except "wait" ends with two frames, and every command returns the screen text that
/// follows it.
/// </summary>
public class Host
{
    /// <summary>
    /// Each frame advances game time by one thirtieth of a second, so 30 frames make one second.
    /// </summary>
    public const float FrameTime = 1f / 30;

    /// <summary>Starts the game at the main menu, keeping PlayerPrefs in the named file.</summary>
    public Host(string prefsFile)
    {
        // The engine is reset before the prefs file is opened and the scene builder is set, so
        // LoadScene("kaishi") builds through Scenes.Build. Two frames then run before the first
        // Screen.
        Engine.Reset();
        PlayerPrefs.Open(prefsFile);
        Engine.sceneBuilder = Scenes.Build;
        Engine.LoadScene("kaishi");
        Frames(2);
    }

    public void Frames(int count)
    {
        // A quit request stops the loop early, even in the middle of a wait.
        for (int i = 0; i < count && !Application.quitRequested; i++) Engine.Frame(FrameTime);
    }

    /// <summary>Runs one command: touch, release, drag dx dy, stick x y, wait seconds, or a button's message.</summary>
    public string Run(string command)
    {
        string[] p = command.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // A missing first or second argument counts as 0. Numbers are read with the invariant
        // culture, so the decimal point is a dot.
        float a = p.Length > 1 ? float.Parse(p[1], CultureInfo.InvariantCulture) : 0;
        float b = p.Length > 2 ? float.Parse(p[2], CultureInfo.InvariantCulture) : 0;
        string note = null;
        // The seconds are rounded to whole frames: "wait 1" runs 30 frames and "wait 0.1" runs 3.
        // The screen is returned directly, without the extra two frames the other commands get.
        if (p[0] == "wait") { Frames((int)Math.Round(a / FrameTime)); return Screen(); }
        if (p[0] == "touch") Input.FingerDown();
        else if (p[0] == "release") Input.FingerUp();
        else if (p[0] == "drag")
        {
            // This takes the first UIDragObject under UI Root, whatever its name.
            UIDragObject drag = Find<UIDragObject>(d => true);
            if (drag == null) note = "nothing to drag";
            else drag.SendMessage("OnDrag", new Vector2(a, b));
        }
        else if (p[0] == "stick")
        {
            // Only the joystick named "movejoystick" is moved; its name goes into the
            // On_JoystickMove event.
            EasyJoystick stick = Find<EasyJoystick>(j => j.name == "movejoystick");
            if (stick == null) note = "no joystick on screen";
            else stick.Move(new Vector2(a, b));
        }
        else
        {
            // Any other word is matched against the buttons' functionName. Because Scenes.Button
            // names each button object after its message, the word is also the name shown on
            // screen.
            UIButtonMessage button = Find<UIButtonMessage>(m => m.functionName == p[0]);
            if (button == null) note = "no button " + p[0] + " on screen";
            else
            {
                // Both OnPress(true) and OnClick are sent, so a press-triggered button and a
                // click-triggered button each send their message exactly once.
                Input.FingerDown();
                button.SendMessage("OnPress", true);
                button.SendMessage("OnClick");
            }
        }
        Frames(2);
        return (note != null ? note + "\n" : "") + Screen();
    }

    static T Find<T>(Func<T, bool> match) where T : Component
    {
        GameObject root = GameObject.Find("UI Root");
        // This returns null when the scene has no UI Root, or when no component passes the match.
        return root == null ? null : root.GetComponentsInChildren<T>().FirstOrDefault(match);
    }

    /// <summary>The scene's name, every active object under its UI root, the sound levels and, in battle, the targets.</summary>
    public string Screen()
    {
        StringBuilder s = new StringBuilder("== " + Application.loadedLevelName + " ==\n");
        GameObject root = GameObject.Find("UI Root");
        // Print shows only active objects, so a hidden panel disappears together with everything
        // under it.
        if (root != null) foreach (Transform t in root.transform.Children()) Print(t, 0, s);
        // The volumes of all sources and all button sounds are reduced to their distinct values.
        s.Append("sound: sources ").Append(Volumes(Engine.sceneObjects.Select(o => o.GetComponent<AudioSource>()).Where(x => x != null).Select(x => x.volume)));
        s.Append(", buttons ").Append(Volumes(Engine.sceneObjects.Select(o => o.GetComponent<UIPlaySound>()).Where(x => x != null).Select(x => x.volume))).Append('\n');
        // The target list is added only in the battle scene, "scene1".
        if (Application.loadedLevelName == "scene1") Scenes.Targets(s);
        return s.ToString();
    }

    static string Volumes(System.Collections.Generic.IEnumerable<float> volumes)
    {
        // Duplicates are dropped and the values sorted, so volumes of 1, 0.5 and 1 print as
        // "0.5/1".
        return string.Join("/", volumes.Distinct().OrderBy(v => v).Select(v => v.ToString(CultureInfo.InvariantCulture)));
    }

    static void Print(Transform t, int depth, StringBuilder s)
    {
        // An inactive object ends the walk for its whole subtree.
        if (!t.gameObject.activeSelf) return;
        s.Append(new string(' ', 2 * depth)).Append(t.name);
        UILabel label = t.GetComponent<UILabel>();
        if (label != null) s.Append(" \"").Append(label.text).Append('"');
        UISprite sprite = t.GetComponent<UISprite>();
        // A sprite's fill is printed only when it is below 1.
        if (sprite != null && sprite.fillAmount < 1) s.Append(" fill ").Append(sprite.fillAmount.ToString(CultureInfo.InvariantCulture));
        // The position is printed only when the object sits more than 0.01 from its parent's
        // origin.
        if (t.localPosition.magnitude > 0.01f) s.Append(" at ").Append(t.localPosition);
        s.Append('\n');
        foreach (Transform c in t.Children()) Print(c, depth + 1, s);
    }
}

public static class TransformChildren
{
    public static Transform[] Children(this Transform t)
    {
        // The children are returned as an array, in index order.
        return Enumerable.Range(0, t.childCount).Select(t.GetChild).ToArray();
    }
}
