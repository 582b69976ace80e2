/*
 * Checks one part of the game at a time: audio channels, the asset holder, high-score insertion,
 * the character faces and the doctor's time penalty, the heartbeat and timer bands, slip
 * generation and shuffling, the splash fade, the bonus pops, the ninja and waiter scripts and the
 * button frames. Tests that need a round boot through Game; the others only reset the host and
 * build the objects they need by hand, so just the script under test runs. Private fields such as
 * time, score, switchMode and cash are read or set by reflection through Game.Field and SetField.
 * Calls like FailDoctor are made directly, with no frame between them unless a wait says so.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>The rules, branches and error paths that the jobs rest on, a part a group.</summary>
public class RuleTests
{
    static AudioSource[] Sources(AudioManager audio)
    {
        return audio.gameObject.GetComponents(typeof(AudioSource)).Cast<AudioSource>().ToArray();
    }

    [Fact]
    public void AudioManagerRestartsTakesOnlyStoppedSourcesAndResumesPausedOnes()
    {
        Host.Reset();
        AudioManager audio = AudioManager.GetInstance();
        audio.LoadAudio("a", "Audio/a");
        audio.LoadAudio("b", "Audio/b");
        // Playing a on channel c, then repeating the call 0.3 s later with only its last argument
        // true, restarts the one source in place: no new source is added and its time goes back to
        // 0.
        audio.PlayAudio("a", "c", false, true, false);
        Program.Wait(0.3f);
        AudioSource first = Sources(audio).Single();
        audio.PlayAudio("a", "c", false, true, true);
        Assert.Single(Sources(audio));
        Assert.Equal(0, first.time);

        // Playing b on c while a still plays needs a second source. 1.1 s later the same b call
        // still leaves two, so a stopped source is reused instead of adding another.
        audio.PlayAudio("b", "c");
        Assert.Equal(2, Sources(audio).Length);
        Program.Wait(1.1f);
        audio.PlayAudio("b", "c");
        Assert.Equal(2, Sources(audio).Length);

        // StopChannel leaves the first source stopped but still holding a. The next b play neither
        // takes that source nor adds a third, and ResumeChannel then plays it again.
        audio.StopChannel("c");
        Assert.False(first.isPlaying);
        audio.PlayAudio("b", "c");
        Assert.Equal("a", first.clip.name);
        Assert.Equal(2, Sources(audio).Length);
        audio.ResumeChannel("c");
        Assert.True(first.isPlaying);

        // Removing a channel that was never used changes nothing.
        audio.RemoveChannel("unknown");
        Assert.Equal(2, Sources(audio).Length);
    }

    [Fact]
    public void AssetHolderReplacesATakenNameAndClearKeepsOnlyAssetPaths()
    {
        Host.Reset();
        Assert.Null(AssetHolderClass.GetTexture("screen"));
        // A second prefab under the same name replaces the first. ClearAll drops the prefabs but
        // keeps the stored asset path, which is also the later of two. A name never added gives
        // null.
        AssetHolderClass.AddPrefabs("screen", "Prefabs/one");
        AssetHolderClass.AddPrefabs("screen", "Prefabs/two");
        Assert.Equal("two", AssetHolderClass.GetPrefab("screen").name);
        AssetHolderClass.AddAssets("path", "Prefabs/one");
        AssetHolderClass.AddAssets("path", "Prefabs/two");
        AssetHolderClass.ClearAll();
        Assert.Equal("Prefabs/two", AssetHolderClass.GetAsset("path"));
        Assert.Null(AssetHolderClass.GetPrefab("screen"));
    }

    [Fact]
    public void HighScoreGoesIntoTheFirstSlotItBeatsAndTheTableStaysAtFour()
    {
        Boot("90,AAA||40,BBB||30,CCC||10,DDD");
        // The state and the private score are set by hand and GameOverScreen is called directly,
        // so no round is played.
        Main.GameState = Status.GameOver;
        SetField(Main, "score", 40);
        Main.GameOverScreen();
        Assert.Equal("90", Text("GameOverScreen", "GameOver", "BestScore"));
        // The new 40 goes below the stored 40, into the first slot it beats outright. 10,DDD falls
        // off, the table stays four long, and 90 is still the best.
        Assert.Equal(new[] { "90", "40", "40", "30" }, Enumerable.Range(1, 4).Select(i => Text("GameOverScreen", "HighScore", "ScoreText" + i)));
        // The separators | and , are stripped from the typed name, so N|e,w is stored as New and
        // cannot break the stored format.
        Program.Run("type N|e,w");
        Assert.Equal("90,AAA||40,BBB||40,New||30,CCC", PlayerPrefs.GetString("High Score"));
    }

    [Fact]
    public void FacesFollowFailsAndSuccesses()
    {
        Boot();
        StartRound();
        MSNurseScript nurse = Find("Nurse").GetComponent<MSNurseScript>();
        // A first fail shows the serious face and a second the lose face; after the doctor's
        // success, the nurse's next fail shows serious again.
        nurse.FailNurse();
        Assert.Equal("n_serious", Face("Nurse"));
        nurse.FailNurse();
        Assert.Equal("n_lose", Face("Nurse"));
        Find("Doctor").GetComponent<MSDoctorScript>().SuccessDoctor();
        Assert.Equal("d_success", Face("Doctor"));
        nurse.FailNurse();
        Assert.Equal("n_serious", Face("Nurse"));

        MSPatientScript patient = Find("Patient").GetComponent<MSPatientScript>();
        MDCatScript bin = Find("Bin").GetComponent<MDCatScript>();
        // The patient and the bin follow the same order: serious, then lose, then success.
        patient.FailPatient();
        bin.FailBin();
        Assert.Equal("p_serious", Face("Patient"));
        Assert.Equal("b_serious", Face("Bin"));
        patient.FailPatient();
        bin.FailBin();
        Assert.Equal("p_lose", Face("Patient"));
        Assert.Equal("b_lose", Face("Bin"));
        patient.SuccessPatient();
        bin.SuccessBin();
        Assert.Equal("p_success", Face("Patient"));
        Assert.Equal("b_success", Face("Bin"));

        MSDoctorScript doctor = Find("Doctor").GetComponent<MSDoctorScript>();
        float time = Field<float>(Main, "time");
        // Each doctor fail takes exactly 1 s off, since no frame runs between the calls, and the
        // third fail sets time to 0.
        doctor.FailDoctor();
        Assert.Equal(time - 1, Field<float>(Main, "time"));
        Assert.Equal("d_serious", Face("Doctor"));
        doctor.FailDoctor();
        Assert.Equal(time - 2, Field<float>(Main, "time"));
        Assert.Equal("d_lose", Face("Doctor"));
        doctor.FailDoctor();
        Assert.Equal(0, Field<float>(Main, "time"));
    }

    [Fact]
    public void HeartbeatBandsAndTimerFacesChangeAt35And10Seconds()
    {
        Boot();
        StartRound();
        Assert.Equal("t_1", Face("TimerUI"));
        Assert.True(Sound("MS_slowbeat").isPlaying);
        // One frame runs after each AddTime so that the timer face and the heartbeat can follow.
        // The sequence is t_1 with the slow beat, t_2 with the medium beat in its place, back to
        // t_1, then t_2, then t_3 where the high beat replaces the medium one.
        Main.AddTime(34);
        Program.Wait(0.05f);
        Assert.Equal("t_2", Face("TimerUI"));
        Assert.True(Sound("MS_mediumbeat").isPlaying);
        Assert.False(Sound("MS_slowbeat").isPlaying);
        Main.AddTime(36);
        Program.Wait(0.05f);
        Assert.Equal("t_1", Face("TimerUI"));
        Main.AddTime(11);
        Program.Wait(0.05f);
        Assert.Equal("t_2", Face("TimerUI"));
        Main.AddTime(10);
        Program.Wait(0.05f);
        Assert.Equal("t_3", Face("TimerUI"));
        Assert.True(Sound("MS_highbeat").isPlaying);
        Assert.False(Sound("MS_mediumbeat").isPlaying);
    }

    /// <summary>
    /// Only the first six tools are shown, and there must be three slips, each with between one and
    /// most tools, all taken from those six.
    /// </summary>
    static void AssertSixShownAndSlipsFromThem(int most)
    {
        GameObject[] food = Find("PlayScreen").GetComponent<MDFoodHolderScript>().Food;
        Assert.All(food.Take(6), tool => Assert.True(tool.active));
        Assert.All(food.Skip(6), tool => Assert.False(tool.active));
        int[] shown = food.Take(6).Select(tool => tool.GetComponent<MDFoodScript>().Food).ToArray();
        Assert.Equal(3, Slips().Count);
        foreach (MDOrderSlipScript slip in Slips())
        {
            Assert.InRange(slip.GetOrderList().Count, 1, most);
            Assert.All(slip.GetOrderList(), tool => Assert.Contains(tool, shown));
        }
    }

    [Fact]
    public void SlipsHoldToolsFromTheSixShownAndAShuffleComesUnderTheCoverBar()
    {
        Boot();
        StartRound();
        // The first list holds one or two tools per slip, and Deselect clears a slip's selection.
        AssertSixShownAndSlipsFromThem(2);
        Slips().First().Deselect();
        Assert.False(Slips().First().GetSelected());

        // switchMode is set to 0 so that clearing this list brings a shuffle, which the next
        // asserts check.
        SetField(Main, "switchMode", 0);
        foreach (MDOrderSlipScript slip in Slips())
        {
            Serve(slip.GetOrderList());
            // The 0.4 s wait after each plate lets the served slip go before the next one is
            // served.
            Program.Wait(0.4f);
        }
        Assert.Equal(Status.Shuffling, Main.GameState);
        Assert.True(Find("CoverBar"));
        // The cover bar is up while shuffling and gone one frame after play resumes. The new list
        // may hold up to four tools per slip.
        Until(() => Main.GameState == Status.Play, 3);
        Program.Wait(0.05f);
        Assert.False(Find("CoverBar"));
        AssertSixShownAndSlipsFromThem(4);
    }

    [Fact]
    public void SplashFadesInWaitsLoadsTheNextLevelAndFadesOut()
    {
        Host.Reset();
        Program.Start();
        Program.Wait(1);
        // One second into the splash, its GUI alpha is between 0.25 and 0.35, partway through the
        // fade in.
        Assert.InRange(GUI.color.a, 0.25f, 0.35f);
        // Either the decoy or the main script counts as the next level. 0.3 s after it loads the
        // splash is fully opaque, a second later it is fading out, and within 4 s the camera and
        // then the splash object are removed.
        Until(() => Find("Decoy") || Find("MainScript"), 3);
        Program.Wait(0.3f);
        Assert.Equal(1, GUI.color.a);
        Program.Wait(1);
        Assert.InRange(GUI.color.a, 0.1f, 0.9f);
        Assert.True(Find("Main Camera"));
        Until(() => !Find("Main Camera"), 4);
        Assert.False(Find("Splash"));
    }

    /// <summary>
    /// Builds a pop with a collider and one named frame, then adds the script. If the pop's private
    /// cash is true the sprite stays at -1; if false it shows frame 0, the only frame.
    /// </summary>
    static GameObject Pop(Type script, string frame)
    {
        GameObject pop = new GameObject(script.Name);
        pop.AddComponent(typeof(BoxCollider));
        exSprite sprite = (exSprite)pop.AddComponent(typeof(exSprite));
        sprite.atlas = new exAtlas();
        sprite.atlas.names.Add(frame);
        pop.AddComponent(script);
        bool cash = Field<bool>(pop.GetComponents(script)[0], "cash");
        Assert.Equal(cash ? -1 : 0, sprite.index);
        return pop;
    }

    [Theory]
    [InlineData(typeof(MDCatPopScript), "mamak_cat_time", -250, -70)]
    [InlineData(typeof(MDSpiderPopScript), "mamak_spider_time", 505, 345)]
    public void BonusPopsRiseWaitGoBackAndRemoveThemselvesOrGoWhenTapped(Type script, string frame, float hidden, float shown)
    {
        Host.Reset();
        GameObject pop = Pop(script, frame);
        // Each pop starts at its hidden height and sits at its shown height after 0.6 s: the cat
        // moves up from -250 to -70 and the spider down from 505 to 345. It stays there through
        // 0.9 s more and then destroys itself within 1 s.
        Assert.Equal(hidden, pop.transform.position.y);
        Program.Wait(0.6f);
        Assert.Equal(shown, pop.transform.position.y);
        Program.Wait(0.9f);
        Assert.Equal(shown, pop.transform.position.y);
        Until(() => !pop, 1);

        // A second pop, tapped by its object's name, is gone as soon as the two-frame tap ends.
        GameObject tapped = Pop(script, frame);
        Program.Run("tap " + script.Name);
        Assert.False(tapped);
    }

    [Fact]
    public void NinjaPlaysTheNamedClipAndTheWaiterShowsItsMood()
    {
        Host.Reset();
        GameObject actor = new GameObject("Ninja");
        actor.AddComponent(typeof(Animation));
        ((ninja)actor.AddComponent(typeof(ninja))).PlayAnimationClip("run");
        Assert.True(actor.GetComponent<Animation>().IsPlaying("run"));

        GameObject waiter = new GameObject("Waiter");
        foreach (string mood in new[] { "normal", "happy", "angry", "veryangry" })
            new GameObject(mood).transform.parent = waiter.transform;
        // The waiter's moods are its children, one shown at a time: normal after the first frame,
        // angry and then veryangry on fails, and happy on a success.
        MDWaiterScript script = (MDWaiterScript)waiter.AddComponent(typeof(MDWaiterScript));
        Program.Wait(0.05f);
        Assert.Equal("normal", Face("Waiter"));
        script.Fail();
        Assert.Equal("angry", Face("Waiter"));
        script.Fail();
        Assert.Equal("veryangry", Face("Waiter"));
        script.Success();
        Assert.Equal("happy", Face("Waiter"));
    }

    /// <summary>
    /// Makes a bare button whose atlas lists up, down, toggled up and toggled down, so those frames
    /// are indices 0 to 3.
    /// </summary>
    static T Button<T>() where T : ButtonEvent
    {
        GameObject button = new GameObject(typeof(T).Name);
        exSprite sprite = (exSprite)button.AddComponent(typeof(exSprite));
        sprite.atlas = new exAtlas();
        sprite.atlas.names.AddRange(new[] { "up", "down", "toggled up", "toggled down" });
        T script = (T)button.AddComponent(typeof(T));
        script.ButtonUp = "up";
        script.ButtonDown = "down";
        return script;
    }

    [Fact]
    public void ButtonsShowTheirDownUpAndToggledFrames()
    {
        Host.Reset();
        ButtonEvent button = Button<ButtonEvent>();
        exSprite sprite = button.GetComponent<exSprite>();
        // A press shows down (1), and either sliding off or a completed tap goes back to up (0).
        button.OnMouseDown();
        Assert.Equal(1, sprite.index);
        button.OnMouseExit();
        Assert.Equal(0, sprite.index);
        button.OnMouseDown();
        button.OnMouseUpAsButton();
        Assert.Equal(0, sprite.index);

        ToggleButtonEvent toggle = Button<ToggleButtonEvent>();
        toggle.ToggledButtonUp = "toggled up";
        toggle.ToggledButtonDown = "toggled down";
        sprite = toggle.GetComponent<exSprite>();
        // A toggle's completed tap flips ToggledBoolean and shows toggled up (2). Pressed while
        // on, it shows toggled down (3) and sliding off returns to 2. A second tap turns it off
        // and shows up (0).
        toggle.OnMouseDown();
        Assert.Equal(1, sprite.index);
        toggle.OnMouseUpAsButton();
        Assert.True(toggle.ToggledBoolean);
        Assert.Equal(2, sprite.index);
        toggle.OnMouseDown();
        Assert.Equal(3, sprite.index);
        toggle.OnMouseExit();
        Assert.Equal(2, sprite.index);
        toggle.OnMouseUpAsButton();
        Assert.False(toggle.ToggledBoolean);
        Assert.Equal(0, sprite.index);
    }
}
