/*
 * Plays the game through the same command paths a player uses, with one fact for each job a user
 * does: start-up, the title screen's About, Tutorial, Option and Score screens, the first-play
 * tutorial, serving and failing plates, the bin, time-up with name entry, pause, replay and the
 * back key. Each test starts from Host.Reset, most of them through Game.Boot, which also waits out
 * the splash. After that a test only taps, waits and types, and it reads the results back from
 * objects, faces, sounds and PlayerPrefs. Every tap and wait advances whole 0.05 s frames, so each
 * timing check here counts frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>One test a job, started and driven through the player.</summary>
public class JobTests
{
    /// <summary>
    /// Calls Program.Start itself instead of Boot, so the first second of the splash can be checked
    /// before the game script exists. No table is set here, and the last assert checks the four
    /// 0,MMD entries found in PlayerPrefs.
    /// </summary>
    [Fact]
    public void StartUpShowsSplashThenLoadingThenTitleWithMusicAndDefaultTable()
    {
        Host.Reset();
        Program.Start();
        Program.Wait(1);
        Assert.True(Find("Splash") && !Find("MainScript"));
        Until(() => Find("Decoy"), 5);
        // One 0.05 s frame after Decoy appears, the loading screen is already up.
        Program.Wait(0.05f);
        Assert.True(Find("LoadingScreen"));
        Until(() => Find("TitleScreen"), 1);
        Assert.True(Tappable("Play"));
        Assert.True(Sound("MS_bgm_mainmenuMerryGo").isPlaying);
        Assert.Equal("0,MMD||0,MMD||0,MMD||0,MMD", PlayerPrefs.GetString("High Score"));
    }

    /// <summary>
    /// Each screen sits over the title and turns Play's collider off; Back must remove the screen
    /// and turn Play on again, for both screens in turn.
    /// </summary>
    [Fact]
    public void AboutAndTutorialOpenAndGoBack()
    {
        Boot();
        foreach (string screen in new[] { "About", "Tutorial" })
        {
            Tap(screen);
            Assert.True(Find(screen + "Screen"));
            Assert.False(Tappable("Play"));
            Tap("Back");
            Assert.False(Find(screen + "Screen"));
            Assert.True(Tappable("Play"));
        }
    }

    [Fact]
    public void OptionsMuteMusicAndSoundAndBackReturnsToTitle()
    {
        Boot();
        Tap("Option");
        Tap("Music");
        Assert.True(Sound("MS_bgm_mainmenuMerryGo").mute);
        Tap("Sound");
        Assert.True(Sound("mamak_deselect").mute);
        Tap("Back");
        Assert.False(Find("OptionScreen"));
        Assert.True(Tappable("Play"));
        // Muting on the title carries into the round: the surgery ambience and the slow heartbeat
        // start muted too.
        StartRound();
        Assert.True(Sound("MS_surgeryprocess").mute);
        Assert.True(Sound("MS_slowbeat").mute);
    }

    [Fact]
    public void ScoreShowsTheTableAloneAndBackReturns()
    {
        // Opened from the title, the game-over screen shows just the table: ScoreText2 is the
        // second entry and NameText4 the fourth name, and the GameOver branch with its totals and
        // buttons is not found.
        Boot("90,AAA||40,BBB||30,CCC||10,DDD");
        Tap("Score");
        Assert.Equal("40", Text("GameOverScreen", "HighScore", "ScoreText2"));
        Assert.Equal("DDD", Text("GameOverScreen", "HighScore", "NameText4"));
        Assert.False(Find("GameOver"));
        Tap("Back");
        Assert.False(Find("GameOverScreen"));
    }

    [Fact]
    public void MoreGamesSwapsItsSpriteEveryTwoSeconds()
    {
        Boot();
        exSprite sprite = Find("MoreGames").GetComponent<exSprite>();
        // The sprite swaps on a 2 s cycle, so at 0.05 s a frame index 1 should last 40 frames; the
        // range up to 42 leaves room for the float sum of frame times.
        Until(() => sprite.index == 1, 2.5f);
        int frames = 0;
        for (; sprite.index == 1 && frames < 100; frames++) Host.Frame(Program.FrameSeconds);
        Assert.Equal(0, sprite.index);
        Assert.InRange(frames, 40, 42);
    }

    [Fact]
    public void FirstPlayShowsTheNewPlayerTutorialAndLaterPlaysGoStraightToLoading()
    {
        Boot();
        Tap("Play");
        Assert.True(Find("TutorialScreenFNP"));
        Assert.False(Find("LoadingScreen"));
        Tap("Play");
        Assert.True(Find("LoadingScreen"));
        Until(() => Find("CountDown"), 3);
        Until(() => Main.GameState == Status.Play, 3);
        Assert.True(Tappable("PauseUI"));

        // Leaving the round through pause, Main Menu and Yes and then pressing Play again skips
        // the new-player tutorial, so the first-play mark outlives the round.
        Tap("PauseUI");
        Tap("MainMenu");
        Tap("Yes");
        Tap("Play");
        Assert.False(Find("TutorialScreenFNP"));
        Assert.True(Find("LoadingScreen"));
    }

    [Fact]
    public void MatchingPlateRemovesItsSlipAndScoresAndTheLastSlipBringsABonusAndANewList()
    {
        Boot();
        StartRound();
        int expected = 0;
        for (int served = 1; served <= 3; served++)
        {
            MDOrderSlipScript slip = Slips().First();
            // Every tool costs 10, as set in Prefabs, so a slip scores ten per tool: slips of 2, 1
            // and 2 tools give running scores of 20, 30 and 50.
            expected += 10 * slip.GetOrderList().Count;
            Serve(slip.GetOrderList());
            Program.Wait(0.4f);
            // The served slip is gone 0.4 s after the bell.
            Assert.False(slip);
            Assert.Equal(3 - served, Slips().Count);
            if (served < 3) Assert.Equal(expected.ToString(), Score);
        }
        // Serving the last slip of a list adds a 100 bonus (150 in the example above), and a new
        // list of three slips follows within 2 s.
        Assert.Equal((expected + 100).ToString(), Score);
        Until(() => Slips().Count == 3, 2);
    }

    [Fact]
    public void WrongPlatesChangeFacesCostTimeAndTheThirdDoctorFailKillsThePatient()
    {
        Boot();
        StartRound();
        float before = Field<float>(Main, "time");
        ServeWrongPlate();
        Assert.Equal("d_serious", Face("Doctor"));
        Assert.Equal("n_serious", Face("Nurse"));
        Assert.Equal("p_serious", Face("Patient"));
        Assert.Equal("b_serious", Face("Bin"));
        // The four taps take two frames each, so 0.4 s runs off the clock as well; the one-second
        // penalty therefore shows as a drop of at least 1, not exactly 1.
        Assert.True(Field<float>(Main, "time") <= before - 1);

        // Each further bell tap fails again: the second one gives the doctor's lose face, and the
        // third ends the round with the patient-died banner and both KO faces.
        Tap("BellButton");
        Assert.Equal("d_lose", Face("Doctor"));
        Tap("BellButton");
        Assert.Equal(Status.GameOver, Main.GameState);
        Assert.True(Find("PatientDied"));
        Assert.Equal("p_ko", Face("Patient"));
        Assert.Equal("d_ko", Face("Doctor"));
        Until(() => Find("GameOverScreen"), 10);
    }

    [Fact]
    public void BinThrowsThePlateAwayWithItsPendingPoints()
    {
        Boot();
        StartRound();
        // One tapped tool puts up a Holder plate, and the bin takes it within 0.5 s. The later
        // score, ten per tool of the served slip only, shows that the binned tool counted for
        // nothing.
        GameObject[] food = Find("PlayScreen").GetComponent<MDFoodHolderScript>().Food;
        Tap(food[0].name);
        Assert.True(Find("Holder"));
        Tap("Bin");
        Program.Wait(0.5f);
        Assert.False(Find("Holder"));

        MDOrderSlipScript slip = Slips().First();
        Serve(slip.GetOrderList());
        Assert.Equal((10 * slip.GetOrderList().Count).ToString(), Score);
    }

    [Fact]
    public void TimeUpLeadsToGameOverWhereANewHighScoreTakesTheTypedName()
    {
        Boot();
        StartRound();
        Serve(Slips().First().GetOrderList());
        string score = Score;
        // The scene sets a 60 s limit, so 62 s of frames covers the rest of the round.
        Until(() => Find("TimesUp"), 62);
        Until(() => Find("GameOverScreen"), 10);
        Assert.Equal(score, Text("GameOverScreen", "GameOver", "TotalScore"));
        // Typing keeps only the first six characters, and the new score takes the top slot above
        // the three zero entries.
        Program.Run("type AlexanderTheGreat");
        Assert.Equal("Alexan", Text("GameOverScreen", "HighScore", "NameText1"));
        Assert.Equal(score + ",Alexan||0,MMD||0,MMD||0,MMD", PlayerPrefs.GetString("High Score"));

        Tap("Replay");
        Until(() => Main.GameState == Status.Play, 10);
        Serve(Slips().First().GetOrderList());
        string second = Score;
        Until(() => Find("GameOverScreen"), 75);
        // An empty type leaves the default name MMD.
        Program.Run("type");
        string[] entries = { score + ",Alexan", second + ",MMD" };
        // The higher score comes first, and on a tie the older entry stays first. With 20 and then
        // 30, for example, the table reads 30,MMD||20,Alexan||0,MMD||0,MMD.
        if (int.Parse(second) > int.Parse(score)) entries = entries.Reverse().ToArray();
        Assert.Equal(string.Join("||", entries) + "||0,MMD||0,MMD", PlayerPrefs.GetString("High Score"));
    }

    [Fact]
    public void PauseStopsTheAmbienceAndMainMenuAsksFirst()
    {
        Boot();
        StartRound();
        AudioSource ambience = Sound("MS_surgeryprocess");
        // Pausing stops the surgery ambience; Resume starts it again and removes the pause screen.
        Tap("PauseUI");
        Assert.Equal(Status.Pause, Main.GameState);
        Assert.False(ambience.isPlaying);
        Tap("Resume");
        Assert.Equal(Status.Play, Main.GameState);
        Assert.True(ambience.isPlaying);
        Assert.False(Find("PauseScreen"));

        Tap("PauseUI");
        Tap("MainMenu");
        // The are-you-sure screen disables Resume while it is up. No keeps the pause and enables
        // Resume again, and Yes goes to the title and destroys the play screen.
        Assert.False(Tappable("Resume"));
        Tap("No");
        Assert.False(Find("YesNoScreen"));
        Assert.Equal(Status.Pause, Main.GameState);
        Assert.True(Tappable("Resume"));
        Tap("MainMenu");
        Tap("Yes");
        Assert.Equal(Status.Title, Main.GameState);
        Assert.True(Find("TitleScreen"));
        Assert.False(Find("PlayScreen"));
    }

    [Fact]
    public void ReplayStartsAgainAndQuitGoesToTheTitle()
    {
        Boot();
        StartRound();
        LoseRound();
        Tap("Replay");
        // Replay drops the game-over screen at once and rebuilds the play screen behind the
        // loading screen, and the next round comes up within 10 s.
        Assert.False(Find("GameOverScreen"));
        Assert.True(Find("LoadingScreen") && Find("PlayScreen"));
        Until(() => Main.GameState == Status.Play, 10);
        LoseRound();
        // Quit from the second game-over screen also returns to the title state.
        Tap("Quit");
        Assert.Equal(Status.Title, Main.GameState);
        Assert.True(Find("TitleScreen"));
    }

    [Fact]
    public void BackKeyOnTheTitleOpensTheExitAlertAndYesQuits()
    {
        Boot();
        Program.Run("back");
        // The back key on the title opens the exit alert, which AdManager.Esc marks. The alert
        // command forwards an answer only while that flag is true, so No here must leave the game
        // running and the round still starts.
        Assert.True(AdManager.Esc);
        Program.Run("alert No");
        Assert.False(Host.QuitRequested);
        StartRound();
        Assert.True(Tappable("PauseUI"));

        Tap("PauseUI");
        Tap("MainMenu");
        Tap("Yes");
        Until(() => Find("TitleScreen"), 3);
        Program.Run("back");
        Assert.True(AdManager.Esc);
        // The same key, used after a round and a return to the title, opens the alert again, and
        // Yes asks the host to quit.
        Program.Run("alert Yes");
        Assert.True(Host.QuitRequested);
    }
}
