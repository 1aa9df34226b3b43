using UnityEngine;
using Xunit;

// each job of the game, through the example's scenes and the stand-in's frames
public class GameTests
{
    static BattleScript battle
    {
        get { return BattleScript.battleScript; }
    }

    static GameScript game
    {
        get { return GameScript.gameScript; }
    }

    // a fight, after its first frame
    public GameTests()
    {
        // Register assigns the same dictionary keys each time, so calling it per test overwrites
        // rather than duplicates; Engine.Load then destroys the previous test's objects.
        Scenes.Register();
        Engine.Load("FightScene");
        // This frame runs every behaviour's Start before its first Update, so no test sees a fight
        // that has not started.
        Scenes.Frame("");
    }

    static void Frames(int count, string line = "")
    {
        for (int i = 0; i < count; i++)
        {
            Scenes.Frame(line);
        }
    }

    /// <summary>
    /// Puts the fight one player hit from a win: with the move given to the player and 1 HP left,
    /// one Fire1 press is expected to end the enemy.
    /// </summary>
    static void KillEnemy()
    {
        battle.playerMove = true;
        battle.currentEnemyHP = 1;
        Scenes.Frame("Fire1");
    }

    [Fact]
    public void FightStartRollsTheEnemyAndShowsBothSides()
    {
        EnemyStats enemy = EnemyStats.eStats;
        Assert.InRange(enemy.HP, 6, 7);
        Assert.InRange(enemy.ATK, 4, 5);
        Assert.Equal(1, enemy.DEF);
        Assert.InRange(enemy.timePenalty, 0f, 2f);
        // Screen joins the active labels with " | " in the order Scenes.Fight made them: the
        // player's HP, ATK, DEF, then the enemy's, then TIME.
        Assert.StartsWith("HP: 20 | ATK: 5 | DEF: 2 | HP: " + enemy.HP + " | ATK: " + enemy.ATK + " | DEF: 1 | TIME: ", Scenes.Screen());
        Assert.NotEqual(game.playeMOVEtext.gameObject.activeSelf, game.enemyMOVEtext.gameObject.activeSelf);
        Assert.False(game.playerEVASIONtext.gameObject.activeSelf);
        Assert.Equal(9, battle.battlesLeft);
    }

    [Fact]
    public void PlayerAttackHitsTheEnemyAndPassesTheMove()
    {
        battle.playerMove = true;
        battle.currentEnemyHP = 10;
        Scenes.Frame("Fire1");
        // Expected 10 − (5 − 1) = 6: the player's ATK 5 against the enemy's DEF 1, as the first
        // test checks.
        Assert.Equal(6, battle.currentEnemyHP);
        Assert.Equal("HP: 6", game.enemyHPtext.text);
        // The move is expected to pass on the frame after the hit, not in the same one.
        Scenes.Frame("");
        Assert.False(battle.playerMove);
    }

    [Fact]
    public void EnemyAttackHitsThePlayerAndPassesTheMove()
    {
        battle.playerMove = false;
        battle.currentEnemyAttackDelay = 0.05f;
        EnemyStats.eStats.ATK = 6;
        // A 0.05 s delay is under one 0.1 s frame, so the hit lands now: 20 − (6 − 2) = 16 against
        // the player's DEF 2.
        Scenes.Frame("");
        Assert.Equal(16, battle.currentPlayerHP);
        Assert.Equal("HP: 16", game.playerHPtext.text);
        Scenes.Frame("");
        Assert.True(battle.playerMove);
    }

    [Fact]
    public void EvasionInTheWindowTakesNoHit()
    {
        battle.playerMove = false;
        // With 0.25 s left and 0.1 s frames the hit comes due in the third frame, which Frames(2)
        // reaches after this Fire2 frame.
        battle.currentEnemyAttackDelay = 0.25f;
        Scenes.Frame("Fire2");
        Assert.True(game.playerEVASIONtext.gameObject.activeSelf);
        Frames(2);
        Assert.Equal(20, battle.currentPlayerHP);
        Assert.False(game.playerEVASIONtext.gameObject.activeSelf);
    }

    [Fact]
    public void MoveTimerCountsDownAndPassesTheMove()
    {
        Assert.Equal(game.battleTimer + (PlayerStats.pStats.timeBonus - EnemyStats.eStats.timePenalty), battle.maxMoveTime);
        battle.playerMove = true;
        // One frame leaves 1.05, which the text is expected to show as 1.
        battle.currentMoveTime = 1.15f;
        Scenes.Frame("");
        Assert.Equal("TIME: 1", game.roundTIMEtext.text);
        // At zero the next frame runs out the player's time: the move passes and the timer refills
        // to maxMoveTime.
        battle.currentMoveTime = 0;
        Scenes.Frame("");
        Assert.False(battle.playerMove);
        Assert.Equal(battle.maxMoveTime, battle.currentMoveTime);
        Assert.True(game.enemyMOVEtext.gameObject.activeSelf);
        Assert.False(game.playeMOVEtext.gameObject.activeSelf);
    }

    [Fact]
    public void NextOpponentComesStrongerAfterTheDelay()
    {
        PlayerStats player = PlayerStats.pStats;
        EnemyStats enemy = EnemyStats.eStats;
        int hp = player.HP, atk = player.ATK, def = player.DEF, enemyHP = enemy.HP, enemyATK = enemy.ATK;
        KillEnemy();
        battle.currentPlayerHP = 3;
        // 50 frames are 5 s: the pause between battles is expected to still run, and two more
        // frames end it.
        Frames(50);
        Assert.False(battle.inBattle);
        Assert.False(game.playeMOVEtext.gameObject.activeSelf || game.enemyMOVEtext.gameObject.activeSelf);
        Frames(2);
        Assert.True(battle.inBattle);
        Assert.InRange(player.HP - hp, 1, 2);
        Assert.InRange(player.ATK - atk, 2, 3);
        Assert.InRange(player.DEF - def, 0, 2);
        Assert.InRange(enemy.HP - enemyHP, 2, 4);
        Assert.InRange(enemy.ATK - enemyATK, 1, 2);
        // battlesLeft drops from 9 to 8 for the battle won.
        Assert.Equal(8, battle.currentPlayerHP);
        Assert.Equal(8, battle.battlesLeft);
        Assert.Equal("HP: " + enemy.HP, game.enemyHPtext.text);
    }

    [Fact]
    public void WinningTheLastBattleLoadsWinScene()
    {
        battle.battlesLeft = 0;
        KillEnemy();
        // The win's scene load is requested within these two frames and carried out at that
        // frame's end by Engine.Frame.
        Scenes.Frame("");
        Assert.Equal("WinScene", Engine.scene);
    }

    [Fact]
    public void LosingLoadsMainMenu()
    {
        battle.playerMove = false;
        battle.currentEnemyAttackDelay = 0.05f;
        battle.currentPlayerHP = 1;
        Frames(2);
        Assert.Equal("MainMenu", Engine.scene);
    }

    [Fact]
    public void WorldClockMovesTheSunAndEndsTheWorld()
    {
        Assert.Equal("THE WORLD WILL END IN: 119", game.gameTIMEtext.text);
        // Behaviours skips inactive objects, so BattleScript gets no more Update calls and only
        // the world clock can end the scene.
        battle.gameObject.SetActive(false);
        // With the constructor's frame these are 1185 frames, 118.5 s; the sun, which Scenes.Fight
        // put at (−10, 5, 0), is expected near (9.75, −4.87).
        Frames(1184);
        Assert.Equal("THE WORLD WILL END IN: 1", game.gameTIMEtext.text);
        Assert.InRange(game.sun.transform.position.x, 9.7f, 9.8f);
        Assert.InRange(game.sun.transform.position.y, -4.9f, -4.85f);
        Frames(20);
        Assert.Equal("MainMenu", Engine.scene);
    }

    [Fact]
    public void ATypedSceneNameStartsAFreshFight()
    {
        BattleScript first = battle;
        // The raised ATK is not expected to survive: the reloaded scene builds fresh stats
        // objects, so ATK 5 shows again.
        PlayerStats.pStats.ATK = 50;
        SceneController.sceneController.LoadScene("MainMenu");
        // The load happens at this frame's end; after it, gameScript reads false because its
        // object is destroyed, so the next word is taken as a menu button.
        Scenes.Frame("");
        Scenes.Frame("FightScene");
        Assert.Equal("FightScene", Engine.scene);
        Assert.StartsWith("HP: 20 | ATK: 5 | DEF: 2 |", Scenes.Frame(""));
        Assert.NotSame(first, battle);
        Assert.True(battle.inBattle);
    }

    [Fact]
    public void ExitInAMenuQuits()
    {
        bool quit = false;
        // The handler stays on the static event for later tests; it only sets this local.
        Application.quitting += () => quit = true;
        SceneController.sceneController.LoadScene("WinScene");
        Scenes.Frame("");
        // WinScene has no GameScript, so "exit" goes to SceneController.ExitGame.
        Scenes.Frame("exit");
        Assert.True(quit);
    }

    [Fact]
    public void OutOfTurnEarlyAndOutweighedMovesDoNothing()
    {
        battle.playerMove = false;
        // At 0.95 s, Fire1 is out of turn and Fire2 is expected to be too early to evade; the hit
        // lands in the tenth frame, the last of Frames(9).
        battle.currentEnemyAttackDelay = 0.95f;
        battle.currentEnemyHP = 10;
        Scenes.Frame("Fire1 Fire2");
        Assert.Equal(10, battle.currentEnemyHP);
        Assert.False(game.playerEVASIONtext.gameObject.activeSelf);
        Frames(9);
        Assert.Equal(20 - (EnemyStats.eStats.ATK - 2), battle.currentPlayerHP);

        battle.playerMove = true;
        battle.currentMoveTime = 5;
        // DEF 9 above the player's ATK is expected to leave enemy HP unchanged, with no heal from
        // negative damage.
        EnemyStats.eStats.DEF = 9;
        Scenes.Frame("Fire1");
        Assert.Equal(10, battle.currentEnemyHP);
    }

    [Fact]
    public void HealBetweenBattlesStopsAtPlayerHP()
    {
        KillEnemy();
        // Starting full, the heal between battles is expected to end equal to PlayerStats.HP as it
        // stands after the upgrade, not above it.
        battle.currentPlayerHP = PlayerStats.pStats.HP;
        Frames(52);
        Assert.True(battle.inBattle);
        Assert.Equal(PlayerStats.pStats.HP, battle.currentPlayerHP);
    }
}
