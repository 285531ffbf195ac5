// The host's part: runs the frames and takes the typed commands (key, click, hit, move, look, wait),
// and tells what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public const string Usage = "commands: key NAME..., click NAME, hit A B, move NAME x y z, look NAME, wait N";

    /// <summary>
    /// Registers the scenes and opens the given one, as the program does at its start.
    /// </summary>
    public static void Start(string scene)
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Step();
    }

    /// <summary>
    /// One frame; when it loads a scene, also the new scene's first frame, so that what is shown has
    /// been through its scripts' Start.
    /// </summary>
    static void Step(params KeyCode[] keys)
    {
        if (Engine.Frame(keys))
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Carries out one command line; a mistake in it is told, not thrown, and so is what `look` finds.
    /// </summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length < 2)
        {
            return Usage;
        }
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "key":
                KeyCode[] keys;
                try
                {
                    keys = words.Skip(1).Select(Input.KeyFromName).ToArray();
                }
                catch (ArgumentException e)
                {
                    return e.Message;
                }
                Step(keys);
                // Scripts such as KeyMenu draw before they read the keys: one more frame shows it.
                Step();
                return null;
            case "click":
                GameObject target = Find(rest);
                if (target == null || target.GetComponent<Button>() == null)
                {
                    return "no button " + rest + " on the screen";
                }
                ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.submitHandler);
                Step();
                return null;
            case "hit":
                return Hit(words);
            case "move":
                if (words.Length < 5 || !float.TryParse(words[^3], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                    || !float.TryParse(words[^2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y)
                    || !float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float z))
                {
                    return Usage;
                }
                string name = string.Join(" ", words.Skip(1).Take(words.Length - 4));
                GameObject moved = Find(name);
                if (moved == null)
                {
                    return "no " + name + " in the scene";
                }
                moved.transform.position = new Vector3(x, y, z);
                return null;
            case "look":
                return Look(rest);
            case "wait":
                if (!int.TryParse(rest, out int frames))
                {
                    return Usage;
                }
                for (int i = 0; i < frames && !Engine.HasQuit; i++)
                {
                    Step();
                }
                return null;
        }
        return Usage;
    }

    /// <summary>
    /// The host's physics: A and B touch, so each gets OnCollisionEnter and then OnCollisionStay with
    /// the other. Names may hold spaces; the split that names two objects is taken.
    /// </summary>
    static string Hit(string[] words)
    {
        for (int split = 2; split < words.Length; split++)
        {
            GameObject a = Find(string.Join(" ", words.Skip(1).Take(split - 1)));
            GameObject b = Find(string.Join(" ", words.Skip(split)));
            if (a == null || b == null)
            {
                continue;
            }
            Collider colliderA = a.GetComponent<Collider>();
            Collider colliderB = b.GetComponent<Collider>();
            if (colliderA == null || colliderB == null)
            {
                return "no collider: nothing touches";
            }
            foreach (string message in new[] { "OnCollisionEnter", "OnCollisionStay" })
            {
                a.SendMessage(message, new Collision(colliderB));
                b.SendMessage(message, new Collision(colliderA));
            }
            return null;
        }
        return "hit needs two objects of the scene";
    }

    /// <summary>
    /// The world that Unity's renderer would show: each active object whose name starts with the
    /// given one, with its position, its renderer's colour and its Rigidbody's velocity.
    /// </summary>
    static string Look(string name)
    {
        StringBuilder found = new StringBuilder();
        foreach (GameObject gameObject in Engine.Objects.Where(each => each.name.StartsWith(name) && each.activeInHierarchy))
        {
            found.Append(gameObject.name + " at " + Numbers(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z));
            Renderer renderer = gameObject.GetComponent<Renderer>();
            if (renderer != null)
            {
                Color color = renderer.material.color;
                found.Append(", colour " + Numbers(color.r, color.g, color.b));
            }
            Rigidbody body = gameObject.GetComponent<Rigidbody>();
            if (body != null)
            {
                found.Append(", velocity " + Numbers(body.velocity.x, body.velocity.y, body.velocity.z));
            }
            found.Append("\n");
        }
        return found.Length > 0 ? found.ToString().TrimEnd() : "no " + name + " in the scene";
    }

    static string Numbers(params float[] values)
    {
        return "(" + string.Join(", ", values.Select(value => value.ToString("0.##", CultureInfo.InvariantCulture))) + ")";
    }

    /// <summary>
    /// The newest active object of that name in the scene, or null.
    /// </summary>
    public static GameObject Find(string name)
    {
        return Engine.Objects.LastOrDefault(gameObject => gameObject.name == name && gameObject.activeInHierarchy);
    }

    /// <summary>
    /// The scene's name, each visible text with its text, the visible images and what plays. A
    /// graphic is visible when its object is active, it is enabled, neither its colour nor its
    /// CanvasRenderer is transparent and it stands within the screen's width.
    /// </summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder("[" + SceneManager.GetActiveScene().name + "]\n");
        List<string> images = new List<string>();
        List<string> playing = new List<string>();
        foreach (GameObject gameObject in Engine.Objects)
        {
            AudioSource audio = gameObject.GetComponent<AudioSource>();
            if (audio != null && audio.isPlaying)
            {
                playing.Add(gameObject.name);
            }
            Graphic graphic = gameObject.GetComponent<Graphic>();
            if (graphic == null || !graphic.IsActive() || graphic.color.a <= 0 || graphic.GetComponent<CanvasRenderer>().GetColor().a <= 0
                || gameObject.transform.position.x < 0 || gameObject.transform.position.x > Screen.width)
            {
                continue;
            }
            if (graphic is TextMeshProUGUI text)
            {
                screen.Append("  " + gameObject.name + ": " + Regex.Replace(text.text, "<[^>]*>", "").Replace("\n", " ") + "\n");
            }
            else
            {
                RawImage raw = graphic as RawImage;
                images.Add(raw != null && raw.texture != null ? gameObject.name + " (" + raw.texture.name + ")" : gameObject.name);
            }
        }
        screen.Append("  images: " + string.Join(", ", images) + "\n");
        if (playing.Count > 0)
        {
            screen.Append("  playing: " + string.Join(", ", playing) + "\n");
        }
        return screen.ToString();
    }
}
