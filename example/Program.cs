// The start: does the engine's part for the game's scripts. It builds and loads "TempScene 1", runs
// its first frame, then runs the commands read from standard input, one a line (README.md lists them).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Numbers that show prints and that frames parses then use the invariant format, with a
        // dot for decimals, on any thread that has not set a culture of its own.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        // The builder is registered under the scene name before LoadScene asks for that name.
        Host.Register(TempScene.Name, TempScene.Build);
        SceneManager.LoadScene(TempScene.Name);
        Host.Frame();
        Host.Frame();
        string line;
        // ReadLine gives null at the end of input, which ends the program; each line is handled
        // fully, frames included, before the next is read.
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>Runs one command; what it cannot find it answers with one line.</summary>
    public static void Run(string line)
    {
        // Only spaces split words, and a run of them counts as one: "  frames   3 " gives
        // ["frames", "3"].
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
        {
            return;
        }
        // The words after the command, joined by single spaces, so show can find a name with a
        // space in it, such as "Main Camera".
        string rest = string.Join(" ", w.Skip(1));
        switch (w[0])
        {
            // A wrong word count fails this guard and falls to default as an unknown command. With
            // four words the fourth names an object passed as the message argument; if that object
            // is missing, nothing is sent.
            case "click" when w.Length == 3 || w.Length == 4:
                GameObject argument = w.Length == 4 ? Find(w[3]) : null;
                if (Find(w[1]) is GameObject target && (w.Length == 3 || argument != null))
                {
                    target.SendMessage(w[2], argument);
                }
                break;
            case "trigger" when w.Length >= 3:
                // The last word is the tag and the words between are the path, so "trigger Main
                // Camera Coin" sends to "Main Camera".
                string tag = w[^1];
                // Tagged objects without a collider give null and are skipped; only the first one
                // with an enabled collider is used.
                Collider other = GameObject.FindGameObjectsWithTag(tag).Select(g => g.GetComponent<Collider>()).FirstOrDefault(c => c != null && c.enabled);
                if (other == null)
                {
                    Console.WriteLine("no active object tagged " + tag + " with an enabled collider");
                }
                else
                {
                    // The tag is checked first, so when both the tag and the path are missing only
                    // the tag's line is printed.
                    Find(string.Join(" ", w[1..^1]))?.SendMessage("OnTriggerEnter", other);
                }
                break;
            // Enum.TryParse is case-sensitive here and also accepts a number; a key that does not
            // parse, or a last word other than down or up, ends in default.
            case "key" when w.Length == 3 && Enum.TryParse(w[1], out KeyCode key) && (w[2] == "down" || w[2] == "up"):
                Host.Hold(key, w[2] == "down");
                break;
            // A count of zero or less runs no frame; a count that does not parse is reported as an
            // unknown command.
            case "frames" when w.Length == 2 && int.TryParse(w[1], out int n):
                for (int i = 0; i < n; i++)
                {
                    Host.Frame();
                }
                break;
            case "show" when Find(rest) is GameObject shown:
                // Marks an object that is switched on itself but inactive through an inactive
                // parent.
                string hidden = shown.activeSelf && !shown.activeInHierarchy ? " (hidden by a parent)" : "";
                Console.WriteLine(shown.name + " active " + shown.activeSelf + hidden + " position " + shown.transform.position);
                foreach (Component c in shown.GetComponents<Component>())
                {
                    Console.WriteLine("  " + Describe(c));
                }
                break;
            // Takes a show whose object was not found, which Find in the guard above has already
            // reported, so the line is not also called unknown.
            case "show":
                break;
            case "prefs":
                // Listed in key order, whatever order the preferences were stored in.
                foreach (var pref in Host.Prefs.OrderBy(p => p.Key))
                {
                    Console.WriteLine(pref.Key + " = " + pref.Value);
                }
                break;
            default:
                Console.WriteLine("unknown command: " + line.Trim());
                break;
        }
    }

    /// <summary>
    /// Each miss prints one line, so a command that looks up two missing objects prints two.
    /// </summary>
    static GameObject Find(string path)
    {
        GameObject g = GameObject.Find(path);
        if (g == null)
        {
            Console.WriteLine("no object at " + path);
        }
        return g;
    }

    /// <summary>
    /// Derived types come before their bases (RectTransform before Transform, WheelCollider before
    /// Collider, the behaviours before Behaviour), since the first matching case wins.
    /// </summary>
    static string Describe(Component c)
    {
        switch (c)
        {
            case RectTransform t:
                return $"RectTransform anchored {t.anchoredPosition} scale {t.localScale}";
            case Transform t:
                return $"Transform local {t.localPosition} rotation {t.eulerAngles} scale {t.localScale}";
            case Rigidbody b:
                return $"Rigidbody velocity {b.velocity} kinematic {b.isKinematic} mass {b.mass} gravity {b.useGravity}";
            case WheelCollider wheel:
                return $"WheelCollider enabled {wheel.enabled} grounded {wheel.isGrounded}";
            case Collider collider:
                return $"{collider.GetType().Name} enabled {collider.enabled}";
            case AudioSource a:
                return $"AudioSource {a.clip?.name} enabled {a.enabled} playing {a.isPlaying} pitch {a.pitch:F2}";
            case ParticleSystem p:
                return $"ParticleSystem playing {p.isPlaying} emission {p.enableEmission} size {p.startSize} speed {p.startSpeed} lifetime {p.startLifetime}";
            case Light l:
                return $"Light enabled {l.enabled} intensity {l.intensity:F2}";
            case Renderer r:
                Material m = r.sharedMaterial;
                // GetColor gives the all-zero colour for a name that was never set on the
                // material.
                return $"Renderer material {m.name} texture {m.mainTexture?.name ?? "none"} _CarColor {m.GetColor("_CarColor")}";
            case TextMesh mesh:
                return $"TextMesh \"{mesh.text}\"";
            case Text text:
                return $"Text \"{text.text}\"";
            case Behaviour b:
                return $"{b.GetType().Name} enabled {b.enabled}";
            default:
                return c.GetType().Name;
        }
    }
}
