// The scenes of the build, set up with Unity's own calls in place of the editor's scene files; art and sounds are blank placeholders.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    // Unity's build settings: the player loads the first one.
    public static readonly (string name, System.Action setup)[] BuildSettings =
    {
        ("Splashscreen", Splashscreen),
        ("Initial", Initial),
        ("main", Main),
        ("Ending", Ending),
    };

    /// <summary>
    /// Only this first scene creates the sound and score managers, yet the tests reach
    /// SoundManager.instance from the menu and the ending. Its two AudioSources keep effects and
    /// music on separate sources.
    /// </summary>
    static void Splashscreen()
    {
        new GameObject("Splashscreen").AddComponent<SplashscreenLogic>().SplashscreenTime = 2;
        new GameObject("Logo").AddComponent<RawImage>();
        var soundManager = new GameObject("SoundManager").AddComponent<SoundManager>();
        soundManager.efxSource = soundManager.gameObject.AddComponent<AudioSource>();
        soundManager.musicSource = soundManager.gameObject.AddComponent<AudioSource>();
        new GameObject("ScoreManager").AddComponent<ScoreManager>();
    }

    static void Initial()
    {
        var initialLogic = new GameObject("InitialLogic").AddComponent<InitialLogic>();
        initialLogic.music = Clip("Menu music");
        initialLogic.BackgroundImg = new GameObject("Background").AddComponent<RawImage>();
        initialLogic.CreditsImg = new GameObject("Credits image").AddComponent<RawImage>();
        AddButton("Play", initialLogic.Play);
        AddButton("Credits", initialLogic.Credits);
        AddButton("Exit", initialLogic.Exit);
    }

    static void Ending()
    {
        var endingLogic = new GameObject("EndingLogic").AddComponent<EndingLogic>();
        endingLogic.ScoreText = AddText("Score");
        endingLogic.MoneyText = AddText("Money");
        AddButton("Back", endingLogic.Back);
    }

    /// <summary>
    /// The text starts null; AddButton fills it with the name.
    /// </summary>
    static Text AddText(string name) => new GameObject(name).AddComponent<Text>();

    /// <summary>
    /// The button's object is named and labelled with the same word, which is how "press Play"
    /// finds it through GameObject.Find.
    /// </summary>
    static void AddButton(string name, UnityAction onClick)
    {
        var label = AddText(name);
        label.text = name;
        label.gameObject.AddComponent<Button>().onClick.AddListener(onClick);
    }

    /// <summary>
    /// A blank one-sample clip; only its name matters, in the printed sound lines and in the tests'
    /// checks of the music clip.
    /// </summary>
    static AudioClip Clip(string name) => AudioClip.Create(name, 1, 1, 44100, false);
}
