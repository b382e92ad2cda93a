/*
 * Runs the game from standard input. It registers and loads the Game scene, steps one frame, then
 * runs each non-blank, non-# line as a command through Run, printing the command and any exception
 * before moving on. If no command line was read, it runs a fixed sequence: 300 frames of Game,
 * then Welcome, printing a few UI texts. Find resolves slash paths, including inactive objects,
 * through SceneKit.Roots. The exit code is 1 when EngineHost has recorded errors.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static int Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Game");
        // One frame lets the loaded scene build and start before any command runs.
        EngineHost.Frame(1);
        // Set by the first line that is not blank or a comment, including quit, so any such line
        // skips the fixed sequence.
        bool typed = false;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            typed = true;
            if (line == "quit")
            {
                break;
            }
            Console.WriteLine("> " + line);
            // A failing command is printed and the loop goes on; the exit code depends only on
            // EngineHost.Errors.
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
            }
        }
        if (!typed)
        {
            EngineHost.Frame(300);
            // GameObject.Find reaches this label because the dashboard is active after the 300
            // frames.
            Console.WriteLine("Game ran 300 frames, camera " + GameObject.Find("UI/DashBoard/Change Camera Button/Text").GetComponent<Text>().text);
            SceneManager.LoadScene("Welcome");
            EngineHost.Frame(300);
            Console.WriteLine("Welcome ran 300 frames, player " + GameObject.Find("Canvas/" + UIReName.PlayerNamePath).GetComponent<Text>().text
                + " level " + GameObject.Find("Canvas/" + UIReName.PlayerLvPath).GetComponent<Text>().text);
        }
        // The stand-in catches and prints a script's exception as the engine does; any such fails the run.
        return EngineHost.Errors.Count > 0 ? 1 : 0;
    }

    static void Run(string line)
    {
        // The first word is the command and the trimmed remainder is its argument: "click
        // UI/Pause" gives cmd "click" and rest "UI/Pause".
        int space = line.IndexOf(' ');
        string cmd = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        switch (cmd)
        {
            case "frames":
                EngineHost.Frame(int.Parse(rest));
                Console.WriteLine("stepped " + rest + " frames, time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
                break;
            case "click":
                Button button = Find(rest).GetComponent<Button>();
                // A disabled button is reported and its listeners are not called.
                if (!button.interactable)
                {
                    Console.WriteLine(rest + " is disabled");
                    break;
                }
                button.onClick.Invoke();
                Console.WriteLine("clicked " + rest);
                break;
            case "toggle":
                Find(rest).GetComponent<Toggle>().isOn = true;
                Console.WriteLine(rest + " is on");
                break;
            case "slider":
                // The number is taken from the end, so "slider UI/X 0.5" sets 0.5 on UI/X. Without
                // a Slider, the Image fill is set instead.
                float value = Last(ref rest);
                GameObject slid = Find(rest);
                if (slid.GetComponent<Slider>())
                {
                    slid.GetComponent<Slider>().value = value;
                }
                else
                {
                    slid.GetComponent<Image>().fillAmount = value;
                }
                Console.WriteLine(rest + " set to " + value);
                break;
            case "key":
                // Key names parse case-insensitively, and a frame is stepped so scripts see the
                // press.
                EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                EngineHost.Frame(1);
                Console.WriteLine("pressed " + rest);
                break;
            case "axis":
                float axis = Last(ref rest);
                EngineHost.SetAxis(rest, axis);
                Console.WriteLine("axis " + rest + " held at " + axis);
                break;
            case "enter":
            case "stay":
            case "exit":
                // The three trigger commands pass their own name to EngineHost as the event kind.
                Pair(rest, out GameObject a, out GameObject b);
                EngineHost.Trigger(cmd, a, b);
                Console.WriteLine(cmd + " between " + Path(a) + " and " + Path(b));
                break;
            case "speed":
                Find("Truck").GetComponent<RCC_CarControllerV3>().speed = float.Parse(rest, CultureInfo.InvariantCulture);
                Console.WriteLine("truck speed " + rest + " km/h");
                break;
            case "collide":
                float relative = Last(ref rest);
                Pair(rest, out GameObject hit, out GameObject other);
                EngineHost.Collide(hit, other, new Vector3(0f, 0f, relative));
                Console.WriteLine("collision between " + Path(hit) + " and " + Path(other) + " at " + relative);
                break;
            case "move":
                // Last pops from the end, so z is read first: "move Truck 1 2 3" gives x = 1, y =
                // 2, z = 3.
                float z = Last(ref rest), y = Last(ref rest), x = Last(ref rest);
                Find(rest).transform.position = new Vector3(x, y, z);
                Console.WriteLine(rest + " moved to " + new Vector3(x, y, z));
                break;
            case "text":
                GameObject shown = Find(rest);
                // Text wins over Toggle, and Toggle over Slider.
                Console.WriteLine(rest + ": " + (shown.GetComponent<Text>() ? shown.GetComponent<Text>().text
                    : shown.GetComponent<Toggle>() ? "on " + shown.GetComponent<Toggle>().isOn
                    : shown.GetComponent<Slider>() ? "value " + shown.GetComponent<Slider>().value : "no Text, Toggle or Slider"));
                break;
            case "active":
                Console.WriteLine(rest + " active: " + Find(rest).activeInHierarchy);
                break;
            case "prefs":
                // Job name and route are added only when JobID is non-zero.
                Console.WriteLine("money " + Prefs.Money.ToString("0", CultureInfo.InvariantCulture) + ", level " + Prefs.Level + ", xp " + Prefs.Xp + "/" + Prefs.XpToLevelUp
                    + ", fuel " + Prefs.Fuel.ToString("0.00", CultureInfo.InvariantCulture) + ", damage " + Prefs.TruckDamage.ToString("0.00", CultureInfo.InvariantCulture)
                    + ", city '" + Prefs.CurrentCity + "', job " + Prefs.Job.JobID + (Prefs.Job.JobID != 0 ? " " + Prefs.Job.Name + " " + Prefs.Job.From + " to " + Prefs.Job.To : string.Empty));
                break;
            case "scene":
                SceneManager.LoadScene(rest);
                EngineHost.Frame(1);
                Console.WriteLine("loaded " + rest);
                break;
            default:
                Console.WriteLine("unknown command " + cmd);
                break;
        }
    }

    static float Last(ref string rest)
    {
        // With no space, LastIndexOf gives -1, so the whole string is parsed and rest becomes
        // empty through Math.Max(-1, 0). A non-number throws FormatException, which Main prints.
        int space = rest.LastIndexOf(' ');
        float value = float.Parse(rest.Substring(space + 1), CultureInfo.InvariantCulture);
        rest = rest.Substring(0, Math.Max(space, 0)).Trim();
        return value;
    }

    // Paths may hold spaces: take the first split where both sides are found.
    static void Pair(string rest, out GameObject a, out GameObject b)
    {
        // Splits are tried left to right at each space, and the first one where both halves
        // resolve wins. With no space the loop is skipped and the exception is thrown.
        for (int i = rest.IndexOf(' '); i > 0; i = rest.IndexOf(' ', i + 1))
        {
            a = Find(rest.Substring(0, i), false);
            b = Find(rest.Substring(i + 1), false);
            if (a && b)
            {
                return;
            }
        }
        throw new ArgumentException("two objects expected: " + rest);
    }

    public static GameObject Find(string path, bool required = true)
    {
        // GameObject.Find only returns active objects. The fallback matches the first path segment
        // against the built roots and uses Transform.Find, which also reaches inactive children
        // such as UI/RescueMenu.
        GameObject go = GameObject.Find(path);
        if (!go)
        {
            string[] parts = path.Split(new[] { '/' }, 2);
            foreach (GameObject root in SceneKit.Roots)
            {
                if (root && root.name == parts[0])
                {
                    // A single-segment path returns the root itself.
                    Transform t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
                    if (t)
                    {
                        go = t.gameObject;
                        break;
                    }
                }
            }
        }
        // With required false, a miss returns null, and Pair relies on that.
        if (!go && required)
        {
            throw new ArgumentException("no object " + path);
        }
        return go;
    }

    static string Path(GameObject go)
    {
        // Builds the full hierarchy path recursively from the root down.
        return go.transform.parent ? Path(go.transform.parent.gameObject) + "/" + go.name : go.name;
    }
}
