using System;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The player's typed input (README): each command is carried out on the scene, frames run, and
/// what changed on screen is returned.
/// </summary>
public static class commands
{
    const float frame = 0.02f;
    static List<string> shown = new List<string>();

    /// <summary>
    /// Runs one command line; returns the screen lines that changed (all of them for "screen").
    /// </summary>
    public static string run(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return "";
        }
        string rest = line.Trim().Substring(w[0].Length).Trim();
        switch (w[0])
        {
            case "key":
                Host.KeyDown(rest);
                Host.Step(frame);
                Host.KeyUp(rest);
                Host.Step(frame);
                break;
            case "hold":
                string key = rest.Substring(0, rest.LastIndexOf(' '));
                Host.KeyDown(key);
                Host.Run(number(w[w.Length - 1]), frame);
                Host.KeyUp(key);
                Host.Step(frame);
                break;
            case "click":
                GameObject target = find(rest);
                if (target == null)
                {
                    return "no " + rest + " on screen\n";
                }
                // The pointer is on the UI, not over whatever world object the last drag left it on.
                Host.MouseMove(-1000, -1000);
                Host.PointerOverUI = true;
                Host.SendUIEvent(target, EventTriggerType.PointerClick);
                Host.MouseDown(0);
                Host.Step(frame);
                Host.MouseUp(0);
                Host.Step(frame);
                Host.PointerOverUI = false;
                break;
            case "drag":
                Host.MouseMove(number(w[1]), number(w[2]));
                Host.Step(frame);
                Host.MouseDown(0);
                Host.Step(frame);
                Host.MouseMove(number(w[3]), number(w[4]));
                Host.Step(frame);
                Host.Step(frame);
                Host.MouseUp(0);
                Host.Step(frame);
                break;
            case "rclick":
                Host.MouseMove(number(w[1]), number(w[2]));
                Host.Step(frame);
                Host.MouseDown(1);
                Host.Step(frame);
                Host.MouseUp(1);
                Host.Step(frame);
                break;
            case "uidrag":
                // Dropped at world (X, Y), or on another UI element named last (a card back on the hand).
                float y;
                bool onUI = !float.TryParse(w[w.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
                GameObject dragged = find(string.Join(" ", w, 1, w.Length - (onUI ? 2 : 3)));
                GameObject dropOn = onUI ? find(w[w.Length - 1]) : null;
                if (dragged == null || (onUI && dropOn == null))
                {
                    return "no " + rest + " on screen\n";
                }
                Host.MouseMove(-1000, -1000);
                Host.PointerOverUI = true;
                Host.MouseDown(0);
                Host.Step(frame);
                Host.SendUIEvent(dragged, EventTriggerType.PointerEnter);
                Host.SendUIEvent(dragged, EventTriggerType.BeginDrag);
                if (!onUI)
                {
                    Host.MouseMove(number(w[w.Length - 2]), y);
                }
                Host.SendUIEvent(dragged, EventTriggerType.Drag);
                Host.Step(frame);
                if (onUI)
                {
                    Host.SendUIEvent(dropOn, EventTriggerType.PointerEnter);
                }
                Host.PointerOverUI = onUI;
                Host.SendUIEvent(dragged, EventTriggerType.EndDrag);
                Host.Step(frame);
                Host.MouseUp(0);
                Host.Step(frame);
                Host.PointerOverUI = false;
                break;
            case "scroll":
                Host.Scroll(number(rest));
                Host.Step(frame);
                break;
            case "wait":
                Host.Run(number(rest), frame);
                break;
            case "screen":
                shown = screen();
                return string.Join("\n", shown) + "\n";
            case "quit":
                Application.Quit();
                return "";
            default:
                return "unknown command: " + w[0] + "\n";
        }
        Host.Run(0.1f, frame);
        return changes();
    }

    static float number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The active object of that name the player can act on, the last made first (a fresh card
    /// before its template); failing that, the last text showing exactly that (a hand card by the
    /// runic it plays), whose events reach the element that holds it.
    /// </summary>
    static GameObject find(string name)
    {
        GameObject found = null;
        GameObject showing = null;
        foreach (GameObject go in Host.Objects)
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            if (go.name == name)
            {
                found = go;
            }
            TextMeshProUGUI t = go.GetComponent<TextMeshProUGUI>();
            if (t != null && t.text == name)
            {
                showing = go;
            }
        }
        return found ?? showing;
    }

    /// <summary>
    /// The lines gone ("- ") and new ("+ ") since the last screen; a line shown twice (two like
    /// cards) counts twice.
    /// </summary>
    static string changes()
    {
        List<string> now = screen();
        List<string> lines = new List<string>();
        List<string> left = new List<string>(now);
        foreach (string s in shown)
        {
            if (!left.Remove(s))
            {
                lines.Add("- " + s);
            }
        }
        List<string> gone = new List<string>(shown);
        foreach (string s in now)
        {
            if (!gone.Remove(s))
            {
                lines.Add("+ " + s);
            }
        }
        shown = now;
        return lines.Count == 0 ? "" : string.Join("\n", lines) + "\n";
    }

    /// <summary>
    /// What the player sees: where the camera looks, each active text, image, toggle and button by
    /// object name, and each world object with a sprite, with its position.
    /// </summary>
    public static List<string> screen()
    {
        List<string> lines = new List<string>();
        Camera view = Camera.main;
        lines.Add("camera" + at(view.gameObject, true) + " view " + view.fieldOfView.ToString(CultureInfo.InvariantCulture));
        foreach (GameObject go in Host.Objects)
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            TextMeshProUGUI t = go.GetComponent<TextMeshProUGUI>();
            if (t != null && t.text != "")
            {
                lines.Add(go.name + ": " + t.text.Replace("\n", " / ") + color(t.color) + at(go, false));
            }
            Image i = go.GetComponent<Image>();
            if (i != null && i.sprite != null)
            {
                lines.Add(go.name + " [image " + i.sprite.name + color(i.color) + (i.fillAmount < 1 ? " fill " + i.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : "") + "]");
            }
            Toggle tg = go.GetComponent<Toggle>();
            if (tg != null)
            {
                lines.Add(go.name + " [toggle " + (tg.isOn ? "on" : "off") + "]");
            }
            Button b = go.GetComponent<Button>();
            if (b != null)
            {
                lines.Add(go.name + " [button" + (b.interactable ? "" : " greyed") + "]");
            }
            SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
            if (sr != null && sr.sprite != null)
            {
                lines.Add(go.name + " " + sr.sprite.name + color(sr.color) + at(go, true));
            }
        }
        return lines;
    }

    /// <summary>
    /// Where a world object stands; UI stays at the origin and shows no position.
    /// </summary>
    static string at(GameObject go, bool always)
    {
        Vector3 p = go.transform.position;
        if (!always && p.x == 0 && p.y == 0)
        {
            return "";
        }
        return " at (" + p.x.ToString("0.##", CultureInfo.InvariantCulture) + ", " + p.y.ToString("0.##", CultureInfo.InvariantCulture) + ")";
    }

    static string color(Color c)
    {
        return c == Color.white ? "" : " colour " + hex(c);
    }

    static string hex(Color c)
    {
        return "#" + ((int)(c.r * 255)).ToString("X2") + ((int)(c.g * 255)).ToString("X2") + ((int)(c.b * 255)).ToString("X2");
    }
}
