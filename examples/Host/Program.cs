/*
 * The start: registers the scene builders, loads scene 1 and plays on from typed commands, one a
 * line. After each command it prints the time, the scene's build index and every active Text, as
 * `name: text`: what the screen shows. `--mobile` puts the touch controls in place of the keyboard.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    public static void Main(string[] args)
    {
        // The builders are registered before the first load so that LoadScene(1) finds the builder
        // for index 1; the flag is true only when some argument is exactly "--mobile".
        Scenes.Register(args.Contains("--mobile"));
        Engine.LoadScene(1);
        Commands commands = new Commands();
        Console.WriteLine(commands.Screen());
        string line;
        // The loop ends at end of input, when ReadLine returns null, or on a line that trims to
        // "quit". A blank line still goes to Do, which just prints the screen again.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.WriteLine(commands.Do(line));
    }
}

public class Commands
{
    /// <summary>
    /// Help is returned for any command that matches no case below, including a known word whose
    /// arguments fail their checks, such as "run abc" or "key NotAKey".
    /// </summary>
    public const string Help = "run N | run Ns | key KEYCODE[+KEYCODE...] [N] | button NAME [N] | axis NAME VALUE | click BUTTON | type FIELD TEXT | look | quit";

    /// <summary>Runs one command and returns what the screen shows after it.</summary>
    public string Do(string line)
    {
        // Empty entries are dropped, so several spaces between words still give one word each, and
        // a line of spaces gives no words.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return Screen();
        // The third word is the hold length in frames for key and button: "key Space 10" holds
        // Space for 10 frames. It falls back to 1 when missing or not an integer. Other commands
        // compute it but ignore it.
        int count = w.Length > 2 && int.TryParse(w[2], out int n) ? n : 1;
        switch (w[0])
        {
            // "run 1.5s" strips the trailing s and rounds seconds divided by the frame time: at a
            // frame time of 0.02 s that is 75 frames. "run 10" fails the EndsWith check and is
            // handled by the frame-count case below.
            case "run" when w.Length == 2 && w[1].EndsWith("s") && float.TryParse(w[1].TrimEnd('s'), out float seconds):
                Run((int)Math.Round(seconds / Engine.FrameTime));
                break;
            case "run" when w.Length == 2 && int.TryParse(w[1], out int frames):
                Run(frames);
                break;
            // Every part joined by '+' must name a KeyCode, or the command falls through to Help.
            // All keys are pressed together, held for count frames and then released together.
            case "key" when w.Length >= 2 && w[1].Split('+').All(k => Enum.TryParse(k, out KeyCode _)):
                KeyCode[] keys = w[1].Split('+').Select(Enum.Parse<KeyCode>).ToArray();
                foreach (KeyCode key in keys) Engine.PressKey(key);
                Run(count);
                foreach (KeyCode key in keys) Engine.ReleaseKey(key);
                // One more frame after the release lets scripts see the keys come up in a frame of
                // their own.
                Run(1);
                break;
            case "button" when w.Length >= 2:
                // SetButtonDown stamps the press for Engine.frame + 1, so scripts see
                // GetButtonDown on that single frame and GetButton until the release. A name that
                // is already held gets no new down stamp.
                CrossPlatformInputManager.SetButtonDown(w[1]);
                Run(count);
                CrossPlatformInputManager.SetButtonUp(w[1]);
                Run(1);
                break;
            // The axis value persists until set again and no frame is run here, so "axis
            // Horizontal 1" takes effect on the next "run".
            case "axis" when w.Length == 3 && float.TryParse(w[2], out float value):
                CrossPlatformInputManager.SetAxis(w[1], value);
                break;
            case "click" when w.Length == 2:
                // The name must be registered in Scenes.Buttons and an active object must carry
                // it, since GameObject.Find skips inactive objects. The registered method is then
                // sent to its target, as the button's OnClick would do, with no frame run.
                if (!Scenes.Buttons.TryGetValue(w[1], out var button) || GameObject.Find(w[1]) == null)
                    return $"no button '{w[1]}' on the screen\n" + Screen();
                button.target.SendMessage(button.method);
                break;
            case "type" when w.Length >= 2:
                InputField field = GameObject.Find(w[1])?.GetComponent<InputField>();
                if (field == null) return $"no input field '{w[1]}' on the screen\n" + Screen();
                // The words after the field name are rejoined with single spaces, so runs of
                // spaces collapse. With no text the field becomes empty.
                field.text = string.Join(" ", w.Skip(2));
                break;
            case "look":
                return Look() + Screen();
            default:
                return Help;
        }
        return Screen();
    }

    static void Run(int frames)
    {
        // A zero or negative count steps no frames.
        for (int i = 0; i < frames; i++) Engine.Step();
    }

    public string Screen()
    {
        // The header shows the seconds since the scene loaded, to two decimals, and the build
        // index of the active scene.
        StringBuilder s = new StringBuilder($"[t={Time.timeSinceLevelLoad:F2}s scene {UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex}]\n");
        foreach (GameObject g in Engine.LiveObjects())
        {
            Text text = g.GetComponent<Text>();
            // A Text whose component is disabled is skipped even if its object is live. An
            // InputField is printed in brackets even when empty, as "[]".
            if (text != null && text.enabled) s.Append($"  {g.name}: {text.text}\n");
            InputField field = g.GetComponent<InputField>();
            if (field != null) s.Append($"  {g.name}: [{field.text}]\n");
        }
        // The final newline is trimmed because the caller prints with WriteLine.
        return s.ToString().TrimEnd('\n');
    }

    static string Look()
    {
        StringBuilder s = new StringBuilder();
        foreach (GameObject g in Engine.LiveObjects())
        {
            Vector3 p = g.transform.position;
            s.Append($"{g.name} ({p.x:F1}, {p.y:F1}) {g.tag}");
            Animator a = g.GetComponent<Animator>();
            // Only layer 0's state is shown, and only when the animator reports one.
            if (a != null && a.CurrentState(0) != null) s.Append($" [{a.CurrentState(0)}]");
            Image image = g.GetComponent<Image>();
            if (image != null) s.Append($" {image.color}");
            if (image?.sprite != null) s.Append($" sprite {image.sprite.name}");
            RectTransform rect = g.GetComponent<RectTransform>();
            if (rect != null) s.Append($" anchored {rect.anchoredPosition}");
            float angle = g.transform.eulerAngles.z;
            // The angle is rounded to one decimal before taking it modulo 360, so 0 and values
            // such as 359.96, which round to 360.0, count as unrotated and are omitted.
            if (Math.Round(angle, 1) % 360 != 0) s.Append($" rotated {angle:F1}°");
            Renderer renderer = g.GetComponent<Renderer>();
            // A texture offset is listed only when it is not zero, which shows materials whose
            // texture has been scrolled.
            if (renderer != null && renderer.material.mainTextureOffset != Vector2.zero) s.Append($" offset {renderer.material.mainTextureOffset}");
            s.Append('\n');
        }
        return s.ToString();
    }
}
