using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the player does and plays it through the player's commands.
public class GameTests
{
    static string Scene => SceneManager.GetActiveScene().name;

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static void Menu()
    {
        Player.Start();
        Player.Run("wait 2.1");
    }

    [Fact]
    public void The_splash_opens_the_menu_after_its_time()
    {
        Player.Start();
        Player.Run("wait 1.9");
        Assert.Equal("Splashscreen", Scene);
        Player.Run("wait 0.2");
        Assert.Equal("Initial", Scene);
    }

    [Fact]
    public void Credits_show_in_place_of_the_background_until_a_click()
    {
        Menu();
        Player.Run("press Credits");
        Assert.True(Find<RawImage>("Credits image").enabled);
        Assert.False(Find<RawImage>("Background").enabled);
        Player.Run("click 0 0");
        Assert.False(Find<RawImage>("Credits image").enabled);
        Assert.True(Find<RawImage>("Background").enabled);
    }

    [Fact]
    public void Exit_quits()
    {
        Menu();
        var quit = false;
        Application.quitting += () => quit = true;
        Player.Run("press Exit");
        Assert.True(quit);
    }

    [Fact]
    public void RandomizeSfx_plays_one_of_its_clips_at_a_pitch_in_range()
    {
        Player.Start();
        var clips = new[] { AudioClip.Create("Step", 1, 1, 44100, false), AudioClip.Create("Bell", 1, 1, 44100, false) };
        SoundManager.instance.RandomizeSfx(clips);
        var efxSource = SoundManager.instance.efxSource;
        Assert.Contains(efxSource.clip, clips);
        Assert.InRange(efxSource.pitch, 0.95f, 1.05f);
        Assert.True(efxSource.isPlaying);
    }
}
