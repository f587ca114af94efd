// The console start: stands in for the Unity player's window, mouse and clock.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Console = System.Console;

public static class Player
{
    /// <summary>
    /// One frame is 1/60 s, so Wait plays whole frames: "wait 2.1" runs 126 of them.
    /// </summary>
    const float Frame = 1f / 60;
    static Vector3 mouse;
    static bool quit;

    static void Main()
    {
        // Once Exit raises quitting, the read loop ends and Mouse plays no more frames.
        Application.quitting += () => quit = true;
        Start();
        Console.WriteLine(Screen());
        for (string command; !quit && (command = Console.ReadLine()) != null;)
            Console.WriteLine(Run(command) ?? Screen());
    }

    public static void Start()
    {
        Engine.Register(Scenes.BuildSettings);
        // Register only names the first scene. This frame builds it, so the first Screen already
        // lists the splash's objects.
        Mouse(mouse, false);
    }

    // Plays a command; answers in a line when it has no screen to show.
    public static string Run(string command)
    {
        var words = command.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        // Invariant culture makes "2.5" read the same under any locale. A word that is not a
        // number throws FormatException, and that ends in the usage line.
        float Number(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);
        try
        {
            // An empty line gives null here, which matches no case and gets the usage line.
            switch (words.FirstOrDefault())
            {
                case "wait" when words.Length == 2:
                    Wait(Number(1));
                    return null;
                case "press" when words.Length == 2:
                    var button = GameObject.Find(words[1])?.GetComponent<Button>();
                    if (!button)
                        return "No button " + words[1];
                    button.onClick.Invoke();
                    Wait(2 * Frame); // the click's frame, then the first of a scene that it opens
                    return null;
                case "click" when words.Length == 3:
                    Mouse(new Vector3(Number(1), Number(2), 0), true);
                    // The press above moved mouse to the click point, so the button comes up there
                    // on the second frame.
                    Mouse(mouse, false);
                    return null;
                case "drag" when words.Length == 5:
                    Drag(new Vector3(Number(1), Number(2), 0), new Vector3(Number(3), Number(4), 0));
                    return null;
            }
        }
        catch (System.FormatException)
        {
        }
        return "Unknown command: " + command + " (try: wait S, press NAME, click X Y, drag X1 Y1 X2 Y2)";
    }

    public static void Wait(float seconds)
    {
        // Rounding turns 0.1 s into 6 frames; anything under half a frame plays none.
        for (int frame = (int)System.Math.Round(seconds / Frame); frame > 0; frame--)
            Mouse(mouse, false);
    }

    // Presses at one point, moves to the other over a few frames and lets go there.
    public static void Drag(Vector3 from, Vector3 to)
    {
        // Parts 0, 0.25, 0.5, 0.75 and 1 are exact in float, so the five pressed frames start at
        // from and end at to.
        for (float part = 0; part <= 1; part += 0.25f)
            Mouse(from + new Vector3((to.x - from.x) * part, (to.y - from.y) * part, 0), true);
        Mouse(to, false);
    }

    // One frame with the mouse at a screen point, its left button down or up.
    public static void Mouse(Vector3 position, bool pressed)
    {
        mouse = position;
        // After quitting, the position is still kept, but no frame is played.
        if (!quit)
            Engine.Step(Frame, position, pressed);
    }

    /// <summary>
    /// The first line is the active scene's name, then the enabled texts, images and sprites.
    /// </summary>
    public static string Screen() => string.Join(System.Environment.NewLine, Object.FindObjectsOfType<Text>().Where(t => t.enabled).Select(t => $"{t.name} \"{t.text}\"")
        .Concat(Object.FindObjectsOfType<RawImage>().Where(image => image.enabled).Select(image => image.name + " (image)"))
        .Concat(Object.FindObjectsOfType<SpriteRenderer>().Where(sprite => sprite.enabled).Select(sprite => $"{sprite.name} at {sprite.transform.position}"))
        .Prepend("[" + SceneManager.GetActiveScene().name + "]"));
}
