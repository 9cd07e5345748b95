// The start: builds scene 0 as Unity would, runs frames, and reads typed commands from standard input.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
    const float Dt = 1f / 30;

    // scene 0 built and two seconds run: the logo has loaded scene 1 and its lobby
    public static void Start()
    {
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.Frames(60, Dt);
    }

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            if (line == "quit") break;
            try { Console.WriteLine(Run(line)); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    public static string Run(string line)
    {
        string[] p = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string rest = line.Substring(p[0].Length).Trim(); // a whole path may hold spaces ("UI Root/...")
        switch (p[0])
        {
            case "frames":
                Engine.Frames(int.Parse(p[1]), Dt);
                return "ok";
            case "click":
                UICamera.Notify(Need(rest), "OnClick", null);
                Engine.Frame(Dt);
                return "ok";
            case "press":
            {
                GameObject go = Need(rest);
                UICamera.Notify(go, "OnPress", true);
                Engine.Frame(Dt);
                UICamera.Notify(go, "OnPress", false);
                Engine.Frame(Dt);
                return "ok";
            }
            case "drag":
            {
                string[] d = p[2].Split(' ');
                GameObject go = Need(p[1]);
                UICamera.Notify(go, "OnPress", true);
                UICamera.Notify(go, "OnDrag", new Vector2(F(d[0]), F(d[1])));
                Engine.Frame(Dt);
                UICamera.Notify(go, "OnPress", false);
                Engine.Frame(Dt);
                return "ok";
            }
            case "type":
            {
                // the text is the last word, the path (which may hold spaces) the rest
                int cut = Find(rest) == null ? rest.LastIndexOf(' ') : -1;
                UIInput input = Need(cut < 0 ? rest : rest.Substring(0, cut)).GetComponent<UIInput>();
                input.value = cut < 0 ? "" : rest.Substring(cut + 1);
                input.Submit();
                Engine.Frame(Dt);
                return "ok";
            }
            case "swipe":
            {
                Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
                Vector2 dir = p[1] == "left" ? new Vector2(-1, 0) : p[1] == "right" ? new Vector2(1, 0) : p[1] == "up" ? new Vector2(0.05f, 1) : new Vector2(0.05f, -1); // a finger is never quite vertical (TouchController skips dx == 0)
                Engine.MouseDown(start);
                Engine.Frame(Dt);
                Engine.MouseMove(start + dir * 200f);
                Engine.Frame(Dt);
                Engine.MouseUp();
                Engine.Frame(Dt);
                return "ok";
            }
            case "tap":    // a finger on a 3D object (its point on the main camera's screen), or on a screen point "x y" (y from the bottom)
            {
                GameObject target = Find(rest);
                Vector2 at;
                if (target != null)
                {
                    Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
                    at = new Vector2(point.x, point.y);
                }
                else
                {
                    string[] d = rest.Split(' ');
                    at = new Vector2(F(d[0]), F(d[1]));
                }
                Engine.MouseDown(at);
                Engine.Frame(Dt);
                Engine.MouseUp();
                Engine.Frame(Dt);
                return "ok";
            }
            case "key":
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), p[1]));
                Engine.Frames(2, Dt);
                return "ok";
            case "tree":
                return Tree(rest.Length > 0 ? rest : null);
            default:
                return "unknown command: " + p[0];
        }
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static GameObject Need(string path)
    {
        GameObject go = Find(path);
        if (go == null) throw new Exception("no active object at " + path);
        return go;
    }

    // A path as GameObject.Find takes it, where a step "name#n" is the n-th active child of that name, as tree lists
    // them (from 1): the second of several rows is Grid/EmailItem(Clone)#2.
    static GameObject Find(string path)
    {
        int hash = path.IndexOf('#'), cut = hash < 0 ? -1 : path.LastIndexOf('/', hash);
        if (cut < 0) return GameObject.Find(path);
        GameObject from = GameObject.Find(path.Substring(0, cut));
        Transform t = from == null ? null : from.transform;
        foreach (string step in path.Substring(cut + 1).Split('/'))
        {
            int h = step.IndexOf('#'), n = 1;
            if (h >= 0 && !int.TryParse(step.Substring(h + 1), out n)) n = 0;
            Transform next = null;
            if (t != null)
                foreach (Transform c in t)
                    if (c.name == (h < 0 ? step : step.Substring(0, h)) && c.gameObject.activeSelf && --n == 0) { next = c; break; }
            t = next;
        }
        return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
    }

    // The active objects with their labels' text and sprites' names: the screen.
    public static string Tree(string path)
    {
        var sb = new StringBuilder();
        if (path != null) Write(sb, Need(path).transform, 0);
        else
            foreach (GameObject go in Engine.RootObjects())
                if (go.activeSelf) Write(sb, go.transform, 0);
        return sb.ToString().TrimEnd();
    }

    // looked up without the blank objects' add-on-demand
    static T First<T>(Transform t) where T : Component { T[] all = t.gameObject.GetComponents<T>(); return all.Length > 0 ? all[0] : null; }

    static void Write(StringBuilder sb, Transform t, int depth)
    {
        sb.Append(' ', depth * 2).Append(t.name);
        UILabel label = First<UILabel>(t);
        if (label != null && !string.IsNullOrEmpty(label.text)) sb.Append(" \"").Append(label.text).Append('"');
        UISprite sprite = First<UISprite>(t);
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append(" [").Append(sprite.spriteName).Append(']');
        AudioSource audio = First<AudioSource>(t);
        if (audio != null && audio.isPlaying && audio.clip != null) sb.Append(" (playing ").Append(audio.clip.name).Append(')');
        UnityEngine.UI.Text text = First<UnityEngine.UI.Text>(t);
        if (text != null && !string.IsNullOrEmpty(text.text)) sb.Append(" \"").Append(text.text).Append('"');
        sb.AppendLine();
        foreach (Transform c in t)
            if (c.gameObject.activeSelf) Write(sb, c, depth + 1);
    }
}
