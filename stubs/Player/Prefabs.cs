// Stand-in for the game's prefabs under Resources: blank GameObject trees holding only the children, tags and scripts that the code looks up or taps.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Prefabs
{
    public const string Folder = "MadSurgeon/Prefabs/";

    public static readonly string[] Tools = { "Bandage", "Scissors", "Saw", "Cotton", "Drill", "Scapel", "Hammer", "Medicine", "Syringe", "Tablet", "Pill", "Plier" };

    /// <summary>Registers every placeholder prefab with the engine.</summary>
    public static void Register()
    {
        Texture2D more1 = new Texture2D { name = "moregames1" };
        Texture2D more2 = new Texture2D { name = "moregames2" };
        GameObject moreGames = Node("MoreGames", typeof(MDMoreGamesScript), typeof(BoxCollider));
        moreGames.GetComponent<MDMoreGamesScript>().Texture1 = more1;
        moreGames.GetComponent<MDMoreGamesScript>().Texture2 = more2;
        moreGames.GetComponent<exSprite>().atlas.names.AddRange(new[] { more1.name, more2.name });
        Add("TitleScreen", Node("TitleScreen", Node("Play", typeof(MDPlayButtonScript)), Node("About", typeof(MDAboutButtonScript)),
            Node("Tutorial", typeof(MDTutorialScript)), Node("Option", typeof(MDOptionScript)), Node("Score", typeof(MDScoreButtonScript)),
            moreGames, Node("GameCenter", typeof(MDGameCenterScript))));

        GameObject link = Node("Link", typeof(MDOpenURLScript), typeof(BoxCollider));
        link.GetComponent<MDOpenURLScript>().link = "https://example.com/";
        Add("AboutScreen", Node("AboutScreen", Node("Back", typeof(MDAboutBackButtonScript)), link));
        Add("TutorialScreen", Node("TutorialScreen", Node("Back", typeof(MDTutorialBackButtonScript))));
        Add("TutorialScreenFNP", Node("TutorialScreenFNP", Node("Play", typeof(MDPlayButtonScript))));
        Add("OptionScreen", Node("OptionScreen", Node("Music", typeof(MDMusicScript)), Node("Sound", typeof(MDSoundScript)),
            Node("Back", typeof(MDOptionBackButtonScript))));

        Add("PauseScreen", Node("PauseScreen", Node("Resume", typeof(MDResumeButtonScript)), Node("Option", typeof(MDOptionSoundScript)),
            Node("MainMenu", typeof(MDMainMenuScript)), Replay(true)));
        Add("AreYouSureScreen", Node("AreYouSureScreen", Node("Yes", typeof(MDAYSYesButtonScript)), Node("No", typeof(MDAYSNoButtonScript))));

        GameObject back = Node("Back", typeof(MDBackButtonScript));
        back.GetComponent<MDBackButtonScript>().FunctionName = "TitleScreen";
        Add("GameOverScreen", Node("GameOverScreen",
            Node("HighScore", Enumerable.Range(1, 4).SelectMany(i => new[] { Font("ScoreText" + i), Font("NameText" + i) }).ToArray()),
            Node("GameOver", Font("BestScore"), Font("TotalScore"), Node("Collider", typeof(MDHighScoreAchieveScript), typeof(BoxCollider)),
                Replay(false), Node("Quit", typeof(MDQuitButtonScript))),
            back));

        GameObject[] tools = Tools.Select((tool, i) =>
        {
            GameObject node = Node(tool, typeof(MDFoodScript));
            node.GetComponent<MDFoodScript>().Food = i + 1;
            node.GetComponent<MDFoodScript>().Price = 10;
            return node;
        }).ToArray();
        GameObject play = Node("PlayScreen", typeof(MDFoodHolderScript), tools, Node("PauseUI", typeof(MDPauseButtonScript)), Node("CoverBar"),
            Font("ScoreText"), Node("BellButton", typeof(MDDeliverScript)), Node("DingUI"));
        play.GetComponent<MDFoodHolderScript>().Food = tools;
        Add("PlayScreen", play);

        Add("OrderSlip", Node("OrderSlip", "OrderSlip", typeof(MDOrderSlipScript), typeof(BoxCollider)));
        Add("Doctor", Node("Doctor", "Doctor", typeof(MSDoctorScript), Faces("d_normal", "d_success", "d_serious", "d_lose", "d_ko")));
        Add("Nurse", Node("Nurse", "Nurse", typeof(MSNurseScript), Faces("n_normal", "n_success", "n_serious", "n_lose")));
        foreach (string patient in new[] { "Patient1", "Patient2" })
            Add(patient, Node(patient, "Patient", typeof(MSPatientScript), Faces("p_normal", "p_success", "p_serious", "p_lose", "p_ko")));
        Add("Bin", Node("Bin", "Bin", typeof(MDCatScript), Faces("b_normal", "b_success", "b_serious", "b_lose", "mouth")));
        Add("TimerUI", Node("TimerUI", "Timer", typeof(MSTimerScript), Faces("t_1", "t_2", "t_3", "t_4")));
        Add("CountDown", Node("CountDown", typeof(MDCountDownScript), Faces("Ready", "Go")));
        Add("TimesUp", Node("TimesUp", typeof(MDTimesUpScript)));
        Add("PatientDied", Node("PatientDied", typeof(MDTimesUpScript)));
        Add("LoadingScreen", Node("LoadingScreen", typeof(MDLoadingScreenScript), Node("LoadingCat")));
    }

    static void Add(string name, GameObject prefab) { Host.AddAsset(Folder + name, prefab); }

    /// <summary>
    /// A prefab node: a Type part adds that script, a string part is the tag, GameObjects are children. Every node but a
    /// font gets a Renderer and an exSprite with an empty atlas.
    /// </summary>
    static GameObject Node(string name, params object[] parts)
    {
        GameObject node = Host.NewPrefab(name);
        foreach (object part in parts)
        {
            if (part is Type script) node.AddComponent(script);
            else if (part is string tag) node.tag = tag;
            else foreach (GameObject child in part as IEnumerable<GameObject> ?? new[] { (GameObject)part }) child.transform.parent = node.transform;
        }
        if (!node.GetComponent<exSpriteFont>())
        {
            node.AddComponent(typeof(Renderer));
            ((exSprite)node.AddComponent(typeof(exSprite))).atlas = new exAtlas();
        }
        return node;
    }

    static GameObject Font(string name) { return Node(name, typeof(exSpriteFont)); }

    static GameObject[] Faces(params string[] names) { return names.Select(n => Node(n)).ToArray(); }

    static GameObject Replay(bool option)
    {
        GameObject replay = Node("Replay", typeof(MDReplayButtonScript));
        replay.GetComponent<MDReplayButtonScript>().option = option;
        return replay;
    }
}
