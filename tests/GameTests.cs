/*
 * Plays the game end to end through the same static entry points as the console player.
 * Player.Start registers the build scenes afresh, which clears every object, and then Run, Drag
 * and Mouse drive frames while the assertions read scene names, HUD texts and game components
 * found by name. Engine, Player and the game's singletons are static, so the tests share state,
 * and the assembly attribute runs them one at a time. Menu brings the game to the menu and Main to
 * the first frames of the main scene with service slowed; several tests then set line sizes or
 * product weights by hand before waiting.
 */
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

    /// <summary>
    /// Throws if no live object has the name, since GameObject.Find then gives null, so a test that
    /// reaches for a missing object fails right here.
    /// </summary>
    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static void Menu()
    {
        Player.Start();
        // 2.1 s is 126 frames of 1/60 s, which is past the splash's 2 s; Player.Start itself plays
        // the frame that loads the splash.
        Player.Run("wait 2.1");
    }

    // The main scene in its first frame; after their first turn, its lines serve only if told to.
    static LineManager[] Main(float servicePeriod = 100)
    {
        Menu();
        Player.Run("press Play");
        var lines = Find<ShopManager>("Manager").Lines.Select(line => line.GetComponent<LineManager>()).ToArray();
        foreach (var line in lines)
            line.ServicePeriod = servicePeriod;
        return lines;
    }

    /// <summary>
    /// A bare Person on a new live object, not copied from the prefab, so it has none of the
    /// prefab's settings.
    /// </summary>
    static Person NewPerson() => new GameObject("Person").AddComponent<Person>();

    [Fact]
    public void The_splash_opens_the_menu_after_its_time()
    {
        Player.Start();
        // 1.9 s is 114 frames, short of 2 s; the next 0.2 s brings the total to 126.
        Player.Run("wait 1.9");
        Assert.Equal("Splashscreen", Scene);
        Player.Run("wait 0.2");
        Assert.Equal("Initial", Scene);
    }

    [Fact]
    public void The_menu_plays_its_music_and_Play_opens_the_game()
    {
        Menu();
        Assert.Equal("Menu music", SoundManager.instance.musicSource.clip.name);
        Player.Run("press Play");
        Assert.Equal("main", Scene);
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
        // Player.Main's own quit handler is never attached here, because the tests start the game
        // through Player.Start.
        Application.quitting += () => quit = true;
        Player.Run("press Exit");
        Assert.True(quit);
    }

    [Fact]
    public void The_HUD_counts_seconds_and_shows_lives_and_cash_to_the_game_music()
    {
        Main();
        Player.Run("wait 3.5");
        Assert.Equal("3", Find<Text>("Timer").text);
        Assert.Equal("Remaining: 3", Find<Text>("Remaining").text);
        Assert.Equal("Cash: 0", Find<Text>("Cash").text);
        Assert.Equal("Game music", SoundManager.instance.musicSource.clip.name);
        Assert.True(SoundManager.instance.musicSource.isPlaying);
    }

    [Fact]
    public void Customers_come_in_ever_faster_walk_the_waypoints_and_queue()
    {
        var lines = Main();
        Player.Run("wait 1.1");
        var customer = Find<Person>("Customer(Clone)");
        Assert.Equal(1, customer.CurrentWaypoint);
        Player.Run("wait 5");
        var line = lines.Single(l => l.CurrentPersons.Contains(customer));
        Assert.True(Vector3.Distance(line.GetPlacePosition(0), customer.transform.position) < 0.1f);
        Assert.True(Find<ShopManager>("Manager").SpawnPeriod < 4);
    }

    [Fact]
    public void Customers_come_no_faster_than_the_minimum_spawn_period()
    {
        Main();
        // A decrement of 1 takes the period straight to its 0.25 s floor; five persons within 2 s
        // shows that spawning stays bounded by that floor.
        Find<ShopManager>("Manager").SpawnPeriodDecrement = 1;
        Player.Run("wait 2");
        Assert.Equal(5, Object.FindObjectsOfType<Person>().Length);
    }

    [Fact]
    public void A_customer_gets_a_line_that_is_not_full_or_none()
    {
        var lines = Main();
        Player.Run("wait 0.1");
        foreach (var line in lines.Take(2))
            while (!line.isLineFull())
                line.OcuppyLinePlace(NewPerson());
        var shopManager = Find<ShopManager>("Manager");
        for (int place = 0; place < 4; place++)
        {
            Assert.True(shopManager.RequestLine(NewPerson(), out var placeGiven, out var lineGiven, out _));
            Assert.Equal((place, 2), (placeGiven, lineGiven));
        }
        Assert.False(shopManager.RequestLine(NewPerson(), out _, out var noLine, out _));
        Assert.Equal(-1, noLine);
    }

    [Fact]
    public void ProductHandler_gives_a_product_by_its_probability_or_none()
    {
        Main();
        var productHandler = Find<ProductHandler>("Manager");
        foreach (var product in productHandler.possibleProducts)
            product.probability = 0;
        Assert.Null(productHandler.GetRandomProduct());
        productHandler.possibleProducts[1].probability = 100;
        Assert.Same(productHandler.possibleProducts[1], productHandler.GetRandomProduct());
    }

    [Theory]
    [InlineData(0, "Cash: 5")]
    [InlineData(100, "Cash: 8")]
    public void The_front_customer_is_served_and_pays_for_the_product_or_the_base_value(int milkProbability, string cash)
    {
        // Service runs every second. With every weight at 0 the served customer carries no product
        // and pays the baseValue of 5, while Milk at 100 makes it pay Milk's money of 8.
        Main(servicePeriod: 1);
        var products = Find<ProductHandler>("Manager").possibleProducts;
        foreach (var product in products)
            product.probability = 0;
        products[0].probability = milkProbability;
        var sounds = new StringWriter();
        // The AudioSource prints each sound to the console, so redirecting Console.Out captures
        // the cash register's line.
        System.Console.SetOut(sounds);
        Player.Run("wait 9");
        Assert.Equal(cash, Find<Text>("Cash").text);
        Assert.Contains("Cash register", sounds.ToString());
    }

    [Fact]
    public void The_line_moves_up_when_a_customer_leaves_it()
    {
        var line = Main()[0];
        Player.Run("wait 0.1");
        var persons = Enumerable.Range(0, 4).Select(_ => NewPerson()).ToArray();
        foreach (var person in persons)
            line.OcuppyLinePlace(person);
        // Removing index 1 and then the front leaves persons 2 and 3, who must move up to places 0
        // and 1.
        line.RemovePersonAt(1);
        line.DeocuppyLinePlace();
        Assert.Equal(new[] { persons[2], persons[3] }, line.CurrentPersons);
        Assert.Equal(new[] { 0, 1 }, line.CurrentPersons.Select(person => person.GetPlace()));
    }

    [Fact]
    public void A_dragged_customer_follows_the_mouse_and_joins_the_line_dropped_on()
    {
        var lines = Main();
        Player.Run("wait 6");
        var customer = Find<Person>("Customer(Clone)");
        var from = customer.CurrentLineManager;
        var to = lines.First(line => line != from);
        // The camera sits at (0, 0, -10), and ScreenToWorldPoint only adds the camera's position,
        // so a screen point has the same x and y in the world; pressing at the customer's position
        // therefore grabs it.
        Player.Mouse(customer.transform.position, true);
        Assert.Empty(from.CurrentPersons);
        Assert.True(to.holderRenderer.enabled);
        // Moving while held carries the customer to 0.5 above the line, its HoldingHeight, and
        // tilts it.
        Player.Mouse(to.transform.position, true);
        Assert.Equal(to.transform.position.y + 0.5f, customer.transform.position.y);
        Assert.NotEqual(0, customer.transform.eulerAngles.z);
        // Releasing over the line hides its marker and queues the customer there; two more seconds
        // then bring it to the front place.
        Player.Mouse(to.transform.position, false);
        Assert.False(to.holderRenderer.enabled);
        Assert.Equal(new[] { customer }, to.CurrentPersons);
        Player.Run("wait 2");
        Assert.True(Vector3.Distance(to.GetPlacePosition(0), customer.transform.position) < 0.1f);
    }

    [Theory]
    [InlineData(6, 3)]
    [InlineData(0, -6)]
    public void A_customer_dropped_on_a_full_line_or_elsewhere_leaves_angry_and_costs_a_life(float x, float y)
    {
        var lines = Main();
        lines[0].maxLineSize = 0;
        Player.Run("wait 6");
        var customer = Find<Person>("Customer(Clone)");
        Player.Drag(customer.transform.position, new Vector3(x, y, 0));
        Player.Run("wait 1");
        Assert.True(customer.isLeaving);
        // By now the customer has walked out and been destroyed, so the Object bool conversion
        // gives false.
        Player.Run("wait 5");
        Assert.False(customer);
        Assert.Equal("Remaining: 2", Find<Text>("Remaining").text);
    }

    [Fact]
    public void A_customer_who_finds_every_line_full_walks_back_out_and_costs_a_life()
    {
        foreach (var line in Main())
            line.maxLineSize = 0;
        Player.Run("wait 4");
        var customer = Find<Person>("Customer(Clone)");
        Assert.True(customer.isLeaving);
        Player.Run("wait 3");
        Assert.False(customer);
        Assert.Equal("Remaining: 2", Find<Text>("Remaining").text);
    }

    /// <summary>
    /// With every line closed, 14 s of customers who find no room cost all three lives and load
    /// Ending.
    /// </summary>
    static void LoseTheGame()
    {
        foreach (var line in Main())
            line.maxLineSize = 0;
        Player.Run("wait 14");
    }

    [Fact]
    public void At_zero_lives_the_game_ends_showing_time_and_cash()
    {
        LoseTheGame();
        Assert.Equal("Ending", Scene);
        Assert.False(SoundManager.instance.musicSource.isPlaying);
        Assert.Equal("13 seconds", Find<Text>("Score").text);
        // No customer is served while every line is closed, so the cash stays at $0.
        Assert.Equal("$0", Find<Text>("Money").text);
    }

    [Fact]
    public void Back_opens_the_menu_again()
    {
        LoseTheGame();
        Player.Run("press Back");
        Assert.Equal("Initial", Scene);
    }

    [Fact]
    public void RandomizeSfx_plays_one_of_its_clips_at_a_pitch_in_range()
    {
        // Only the splash scene is needed, since that scene creates the SoundManager.
        Player.Start();
        var clips = new[] { AudioClip.Create("Step", 1, 1, 44100, false), AudioClip.Create("Bell", 1, 1, 44100, false) };
        SoundManager.instance.RandomizeSfx(clips);
        var efxSource = SoundManager.instance.efxSource;
        Assert.Contains(efxSource.clip, clips);
        Assert.InRange(efxSource.pitch, 0.95f, 1.05f);
        Assert.True(efxSource.isPlaying);
    }
}
