/*
 * Owns the whole-game countdown and the battle HUD. Awake sizes the countdown from the battle
 * count and turn time and sets the enemy buff increments; Update runs it down each frame, slides
 * the sun across the sky and returns to scene 0 when time is up. BattleScript calls the public
 * update methods to mirror its turn, timer and HP state into the text fields.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameScript : MonoBehaviour
{
    public float battleTimer = 10;
    public int numOfBattles = 10;

    public static GameScript gameScript;
    public float gameTimer;
    public int secondsBonus = 20;
    public int minuteBonus = 0;

    public (int healthBonus, int attackBonus, int defenseBonus, float delayBonus, float timePenaltyBonus) difficultyVariables;

    public GameObject sun;
    private Vector3 sunStartPos;
    private Vector3 sunEndPos;

    private float sunStartTime;
    private float currentSunTime;

    public float nextBattleDelay = 5;

    [HideInInspector]
    public Text playerHPtext;
    [HideInInspector]
    public Text playerATKtext;
    [HideInInspector]
    public Text playerDEFtext;

    [HideInInspector]
    public Text enemyHPtext;
    [HideInInspector]
    public Text enemyATKtext;
    [HideInInspector]
    public Text enemyDEFtext;
    [HideInInspector]
    public Text roundTIMEtext;
    [HideInInspector]
    public Text gameTIMEtext;

    [HideInInspector]
    public Text playeMOVEtext;
    [HideInInspector]
    public Text enemyMOVEtext;
    public Text playerEVASIONtext;

    private BattleScript battleScript;
    

    private void Awake()
    {
        if (!gameScript)
        {
            gameScript = this;
        }

        // game timer
        gameTimer = (battleTimer * numOfBattles) + (minuteBonus * 60) + secondsBonus;
        sunStartTime = gameTimer;

        // difficulty
        difficultyVariables.healthBonus = 2;
        difficultyVariables.attackBonus = 1;
        difficultyVariables.defenseBonus = 1;
        difficultyVariables.delayBonus = 0.5f;
        difficultyVariables.timePenaltyBonus = 0.5f;

    }
    void Start()
    {
        battleScript = BattleScript.battleScript;
        sunStartPos = sun.transform.position;
        sunEndPos = -sunStartPos;

    }

    // Update is called once per frame
    void Update()
    {
        if (gameTimer > 0)
        {
            gameTimer -= Time.deltaTime;
            // Adds the elapsed fraction of the total time, so the sun moves from its start
            // position to the mirror point through the origin exactly as the timer reaches zero.
            currentSunTime += Time.deltaTime/sunStartTime;
            sun.transform.position = Vector3.Lerp(sunStartPos, sunEndPos, currentSunTime);
            UpdateGameTimeText();
        }
        else
        {
            // Once time is up, this runs every frame until the scene changes.
            SceneController.sceneController.LoadScene(SceneController.sceneController.sceneNames[0]);
        }
    }

    private void UpdateGameTimeText() {
        gameTIMEtext.text = "THE WORLD WILL END IN: " + Mathf.Floor(gameTimer).ToString();
    }

    public void UpdateBattleTimer()
    {
        roundTIMEtext.text = "TIME: " + Mathf.Floor(battleScript.currentMoveTime).ToString();
    }

    public void UpdateHPtext()
    {
        // playerMove still names the attacker, so only the side that was just hit is refreshed.
        if (battleScript.playerMove)
        {
            enemyHPtext.text = "HP: " + battleScript.currentEnemyHP.ToString();
        }
        else
        {
            playerHPtext.text = "HP: " + battleScript.currentPlayerHP.ToString();
        }
    }

    public void InitializeBattleText()
    {
        float roundTime = PlayerStats.pStats.timeBonus - EnemyStats.eStats.timePenalty;
        // Before GameScript.Start has stored the BattleScript reference, this falls back to values
        // from the stats: full player HP and base timer plus the time difference.
        int currentHP = battleScript ? battleScript.currentPlayerHP : PlayerStats.pStats.HP;
        float maxRoundTime = battleScript ? battleScript.maxMoveTime : battleTimer + roundTime;

        Debug.Log(roundTime);
        // PLAYER
        playerHPtext.text = "HP: " + currentHP.ToString();
        playerDEFtext.text = "DEF: " + PlayerStats.pStats.DEF.ToString();
        playerATKtext.text = "ATK: " + PlayerStats.pStats.ATK.ToString();       

        // ENEMY
        enemyHPtext.text = "HP: " + EnemyStats.eStats.HP.ToString();
        enemyDEFtext.text = "DEF: " + EnemyStats.eStats.DEF.ToString();
        enemyATKtext.text = "ATK: " + EnemyStats.eStats.ATK.ToString();


        // BATTLE
        roundTIMEtext.text = "TIME: " + Mathf.Floor(maxRoundTime).ToString();
        playerEVASIONtext.gameObject.SetActive(false);

    }


    public void UpdateMoveText()
    {
        // if player moves = true then shows playerMovetext, else it shows the enemyMoveText
        enemyMOVEtext.gameObject.SetActive(!battleScript.playerMove);
        playeMOVEtext.gameObject.SetActive(battleScript.playerMove);

    }
}
