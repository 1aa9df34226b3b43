// plays the host's part: lays out the game's scenes as unity's scene files would,
// and runs one frame a line of input, its words the buttons that go down
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    static readonly List<Text> labels = new List<Text>();

    // the scenes of the build, as SceneController.sceneNames names them
    public static void Register()
    {
        Add("MainMenu", Menu);
        Add("FightScene", Fight);
        // The win screen is built just as the main menu is.
        Add("WinScene", Menu);
    }

    static void Add(string name, System.Action build)
    {
        Engine.scenes[name] = () =>
        {
            System.Console.WriteLine("Scene: " + name);
            // The list is static and outlives a load, so the last scene's texts would show too
            // without this.
            labels.Clear();
            build();
        };
    }

    // the menus' buttons call this
    static void Menu()
    {
        new GameObject("SceneController").AddComponent<SceneController>();
    }

    // the game's object comes first, so its Start runs first
    static void Fight()
    {
        GameScript game = new GameObject("GameScript").AddComponent<GameScript>();
        new GameObject("SceneController").AddComponent<SceneController>();
        new GameObject("PlayerStats").AddComponent<PlayerStats>();
        new GameObject("EnemyStats").AddComponent<EnemyStats>();
        // Screen lists labels in the order made here, so it shows player stats, enemy stats, then
        // TIME; the tests match that prefix.
        game.playerHPtext = Label("HP");
        game.playerATKtext = Label("ATK");
        game.playerDEFtext = Label("DEF");
        game.enemyHPtext = Label("HP");
        game.enemyATKtext = Label("ATK");
        game.enemyDEFtext = Label("DEF");
        game.roundTIMEtext = Label("TIME");
        game.playeMOVEtext = Label("YOUR MOVE");
        game.enemyMOVEtext = Label("ENEMY MOVE");
        game.playerEVASIONtext = Label("EVADED!");
        game.gameTIMEtext = Label("");
        game.sun = new GameObject("Sun");
        game.sun.transform.position = new Vector3(-10, 5, 0);
        // Added last, after every text and the sun are set on the game.
        new GameObject("BattleScript").AddComponent<BattleScript>();
    }

    static Text Label(string text)
    {
        Text label = new GameObject(text).AddComponent<Text>();
        label.text = text;
        labels.Add(label);
        return label;
    }

    // one frame of 0.1 s; in the menus a word is a button: a scene's name, or exit
    public static string Frame(string line)
    {
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        // A word is read as a scene or exit only while no GameScript lives; a loaded scene
        // destroys the last one, which then reads as false.
        if (!GameScript.gameScript && words.Length > 0)
        {
            if (words[0] == "exit")
            {
                SceneController.sceneController.ExitGame();
            }
            else
            {
                SceneController.sceneController.LoadScene(words[0]);
            }
        }
        // A load asked for above happens at the end of this frame, after every Update.
        Engine.Frame(0.1f, words);
        return Screen();
    }

    // what the active texts show, and where the sun is
    public static string Screen()
    {
        // Hidden texts are left out, so EVADED! shows only while active.
        string texts = string.Join(" | ", labels.Where(label => label.gameObject.activeSelf).Select(label => label.text));
        return GameScript.gameScript ? texts + " | sun " + GameScript.gameScript.sun.transform.position : texts;
    }
}
