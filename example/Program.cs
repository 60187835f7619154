/*
 * Drives the game from standard input instead of an engine loop and a touch screen. Main registers
 * the scene builders, asks for the title and runs one frame so that the load takes effect. It then
 * hands each non-blank line to Command, which finds the named object with GameObject.Find and acts
 * on its Button, Toggle, Slider or InputField, presses a key, ends an ad or lets time pass, and
 * then runs one frame or as many as a wait asks for. After a command that succeeds, PrintScreen
 * lists what can be seen and heard. A rejected command prints only its error and runs no frame.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The start: plays the engine's part. It builds the title, then reads one command a line (click,
/// set, key, wait, ad), runs a frame of 0.02 s after each and prints the screen.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each frame advances the clock by this many seconds, so a wait of 1 s becomes 50 frames.
    /// </summary>
    const float Frame = 0.02f;

    public static void Main()
    {
        Scenes.Register();
        // LoadScene only records the name; the scene is built at the start of the RunFrame that
        // follows, so the first screen already shows the title set up.
        SceneManager.LoadScene("Title");
        Engine.RunFrame(Frame);
        PrintScreen();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Blank lines are ignored without running a frame or printing anything.
            if (line.Trim() == "") continue;
            string error = Command(line.Trim());
            if (error == null) PrintScreen();
            else Console.WriteLine(error);
        }
    }

    /// <summary>Carries out one command and its frames; returns what was wrong with it, or null.</summary>
    static string Command(string line)
    {
        // Splits into at most three words, so a set value keeps its own spaces: "set Answer two
        // words" gives words[2] = "two words". With only a verb, arg is empty.
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string verb = words[0], arg = words.Length > 1 ? words[1] : "";
        GameObject target = GameObject.Find(arg);
        int frames = 1;
        // Button is tried before Toggle, so an object that has both is clicked, not switched.
        if (verb == "click" && target != null && target.GetComponent<Button>() != null)
        {
            target.GetComponent<Button>().onClick.Invoke();
        }
        else if (verb == "click" && target != null && target.GetComponent<Toggle>() != null)
        {
            // A click can only switch a toggle on; no command turns one off.
            target.GetComponent<Toggle>().isOn = true;
        }
        else if (verb == "set" && words.Length == 3 && target != null && target.GetComponent<Slider>() != null
            && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
        {
            // Parsed with the invariant culture, so "set Volume 0.5" works whatever the machine's
            // locale.
            target.GetComponent<Slider>().value = value;
        }
        else if (verb == "set" && words.Length == 3 && target != null && target.GetComponent<InputField>() != null)
        {
            target.GetComponent<InputField>().text = words[2];
        }
        else if (verb == "key" && (arg == "left" || arg == "right" || arg == "space"))
        {
            // The key counts as down only during the single frame this command runs.
            Engine.PressKey(arg);
        }
        else if (verb == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0)
        {
            // Rounded to whole frames: "wait 1" runs 50 frames, and "wait 0" runs none but still
            // prints the screen.
            frames = (int)Math.Round(seconds / Frame);
        }
        else if (verb == "ad" && Enum.TryParse(arg, true, out ShowResult result) && Advertisement.isShowing)
        {
            // The result name is matched ignoring case, so "ad finished" ends the showing ad as
            // Finished and calls its callback before the frame runs.
            Advertisement.End(result);
        }
        else if (verb == "click" || verb == "set")
        {
            return "no such object, or no such value for it, here: " + line;
        }
        else
        {
            return verb == "ad" ? "no ad is showing, or no such result: " + line : "unknown command: " + line;
        }
        for (int i = 0; i < frames; i++) Engine.RunFrame(Frame);
        return null;
    }

    static void PrintScreen()
    {
        Console.WriteLine("== " + SceneManager.GetActiveScene().name + " ==");
        // Only objects active in the hierarchy are listed, in the order the engine holds them, so
        // inactive prefabs and the children of a hidden popup do not appear.
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
        {
            GameObject go = t.gameObject;
            Text text = go.GetComponent<Text>();
            Toggle toggle = go.GetComponent<Toggle>();
            Slider slider = go.GetComponent<Slider>();
            InputField input = go.GetComponent<InputField>();
            Image image = go.GetComponent<Image>();
            // Each part is null when its component is missing, and the nulls are dropped before
            // joining, so an object with both a Text and an Image shows both, separated by a
            // comma.
            string shown = string.Join(", ", new[]
            {
                text == null ? null : "\"" + text.text.Replace("\n", "\\n") + "\"" + Tint(text.color),
                toggle == null ? null : toggle.isOn ? "on" : "off",
                slider == null ? null : slider.value.ToString("0.##", CultureInfo.InvariantCulture),
                input == null ? null : "input \"" + input.text + "\"",
                image == null ? null : "image " + (image.sprite == null ? "none" : image.sprite.name) + Tint(image.color),
            }.Where(s => s != null));
            // Objects that have none of these five components print nothing.
            if (shown != "") Console.WriteLine("  " + go.name + ": " + shown);
        }
        AudioSource music = Camera.main == null ? null : Camera.main.GetComponent<AudioSource>();
        // Until something sets EffectVol, GetFloat finds no entry and effectVol keeps its default
        // of 0.
        Scenes.mixer.GetFloat("EffectVol", out float effectVol);
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  music: volume {0:0.##}{1}; EffectVol {2:0.##}",
            music == null ? 0 : music.volume, music != null && music.mute ? ", muted" : "", effectVol));
        if (AudioSource.started.Count > 0) Console.WriteLine("  sounds: " + string.Join(", ", AudioSource.started.Select(c => c.name)));
        // Clearing here means each screen lists only the sounds started since the previous one.
        AudioSource.started.Clear();
        // The tagged player prefabs under the inactive Prefabs holder are skipped, so this finds a
        // runner placed in the scene, if there is one.
        GameObject player = GameObject.FindWithTag("Player");
        if (player != null)
        {
            float z = player.transform.position.z;
            Console.WriteLine("  player: at " + player.transform.position + ", scale " + player.transform.localScale.x.ToString("0.##", CultureInfo.InvariantCulture)
                + ", animation " + player.GetComponent<Animator>().lastState);
            Console.WriteLine("  camera: at " + Camera.main.transform.position + "; seagull: at "
                + string.Join(" ", Object.FindObjectsOfType<SeagullMove>().Select(s => s.transform.position)));
            // Only what is from 5 m behind the player to 50 m ahead, so the screen stays readable.
            Func<Component, bool> near = c => c.transform.position.z >= z - 5 && c.transform.position.z <= z + 50;
            // The four pickup kinds are gathered into one list and then cut down to the near
            // window.
            Component[] pickups = Object.FindObjectsOfType<Item>().Concat<Component>(Object.FindObjectsOfType<ItemTurbo>())
                .Concat(Object.FindObjectsOfType<ItemBig>()).Concat(Object.FindObjectsOfType<ItemCoin>()).Where(near).ToArray();
            if (pickups.Length > 0) Console.WriteLine("  pickups: " + Places(pickups));
            Component[] robots = Object.FindObjectsOfType<EnemyMove>().Where(near).ToArray();
            if (robots.Length > 0) Console.WriteLine("  robots: " + Places(robots));
        }
        if (Advertisement.isShowing) Console.WriteLine("  ad showing: rewarded video (ad finished|skipped|failed)");
        if (Time.timeScale == 0) Console.WriteLine("  paused");
    }

    static string Tint(Color color)
    {
        // White, the default, is left out to keep lines short; any other colour is printed as
        // RGBA.
        return color.Equals(Color.white) ? "" : " " + color;
    }

    static string Places(Component[] things)
    {
        // Clone names lose "(Clone)" and coordinates get at most one decimal: a coin clone at (1,
        // 1.2, 30.24) prints as Coin(1,1.2,30.2).
        return string.Join(" ", things.Select(c => string.Format(CultureInfo.InvariantCulture, "{0}({1:0.#},{2:0.#},{3:0.#})",
            c.gameObject.name.Replace("(Clone)", ""), c.transform.position.x, c.transform.position.y, c.transform.position.z)));
    }
}
