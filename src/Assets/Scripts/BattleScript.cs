/*
 * Runs a chain of timed, turn-based fights between the shared PlayerStats and EnemyStats, rolling
 * the first enemy from the player's stats. Each frame, Update waits between battles, counts down
 * the current turn, or lets the side whose turn it is attack; a turn ends on timeout or right
 * after an attack. Attacks go through CalculateHP and attackStrength. After each enemy falls, both
 * sides are buffed and a new battle starts until none are left and the win scene loads, while
 * player death loads scene 0.
 */
using UnityEngine;

public class BattleScript : MonoBehaviour
{
    public static BattleScript battleScript;

    private PlayerStats playerStats;
    private EnemyStats enemyStats;

    public bool playerMove;
    public int healBetweenRoundsAmount = 5;

    public int currentPlayerHP;
    public int currentEnemyHP;

    public float maxMoveTime;
    public float currentMoveTime;

    public float currentEnemyAttackDelay;

    public bool playerIsDead;
    public bool enemyIsDead;
    public bool inBattle;

    public float currentNextBattleDelay;
    public int battlesLeft;

    public float playerEvasionFrame = 0.5f;
    private bool playerHadEvaded = false;

    private void Awake()
    {
        if (!battleScript)
        {
            battleScript = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        playerStats = PlayerStats.pStats;
        enemyStats = EnemyStats.eStats;

        // enemy stats
        enemyStats.HP = Mathf.Max(4, Random.Range(playerStats.ATK + 1, playerStats.ATK + 3));
        enemyStats.ATK = Mathf.Max(1, Random.Range(playerStats.HP / 5, playerStats.HP / 3));
        enemyStats.DEF = Mathf.Max(1, Random.Range(enemyStats.HP / 8, enemyStats.HP / 4));
        enemyStats.timePenalty = Random.Range(0f, 2f);

        // player stats
        currentPlayerHP = playerStats.HP;

        // StartBattle decrements this, so numOfBattles 10 gives ten battles: 9 are left after the
        // first start and 0 after the tenth.
        battlesLeft = GameScript.gameScript.numOfBattles;

        GameScript.gameScript.UpdateMoveText();

        StartBattle();

    }

    private bool initialization = true;
    // Update is called once per frame
    void Update()
    {
        if (enemyIsDead)
        {
            inBattle = false;

            GameScript.gameScript.enemyMOVEtext.gameObject.SetActive(false);
            GameScript.gameScript.playeMOVEtext.gameObject.SetActive(false);
        }
        else if (playerIsDead)
        {
            // loss scene
            SceneController.sceneController.LoadScene(SceneController.sceneController.sceneNames[0]);
        }

        if (!inBattle)
        {
            if (battlesLeft != 0)
            {
                NextOpponent();
            }
            else
            {
                // win scene
                SceneController.sceneController.LoadScene(SceneController.sceneController.sceneNames[2]);
            }
            return;
        }

        if (currentMoveTime > 0)
        {
            currentMoveTime -= Time.deltaTime;
            GameScript.gameScript.UpdateBattleTimer();
        }
        else
        {
            // Flips the turn and refills the timer, so a turn ends either by timing out or by an
            // attack zeroing currentMoveTime.
            ChangeMove();
        }

        if (playerMove)
        {
            PlayerAttack();

        }
        else
        {
            // button for evasion
            currentEnemyAttackDelay -= Time.deltaTime;

            // The delay only runs during the enemy's turn, so if that turn times out first, the
            // remaining delay carries into the enemy's next turn.
            if(currentEnemyAttackDelay <= 0)
            {
                EnemyAttack();
            }
            else if(currentEnemyAttackDelay <= playerEvasionFrame)
            {
                // Fire2 counts only in the last playerEvasionFrame seconds before the hit, 0.5 by
                // default; the flag zeroes the next enemy hit.
                if (Input.GetButtonDown("Fire2"))
                {
                    GameScript.gameScript.playerEVASIONtext.gameObject.SetActive(true);
                    playerHadEvaded = true;
                    return;
                }
            }
        }
    }

    private void PlayerAttack()
    {
        if (Input.GetButtonDown("Fire1"))
        {

            Debug.Log("Player Attack!");
            CalculateHP();
            // Ends the turn at once, so ChangeMove runs next frame and the player gets one attack
            // per turn.
            currentMoveTime = 0;


        }
    }

    private void EnemyAttack()
    {
        // only able to attack when currentDelay = 0
        if (currentEnemyAttackDelay <= 0)
        {
            Debug.Log("Enemy Attack!");
            CalculateHP();
            currentEnemyAttackDelay = enemyStats.eAttackDelay;
            GameScript.gameScript.playerEVASIONtext.gameObject.SetActive(false);
            currentMoveTime = 0;
        }

    }

    /// <summary>
    /// Gives the damage of whoever's turn it is, floored at 0: player ATK 5 against DEF 2 deals 3.
    /// Reading it on the enemy's turn also consumes the evasion flag.
    /// </summary>
    private int attackStrength
    {
        get
        {
            int strength = 0;
            if (playerMove)
            {
                strength = playerStats.ATK - enemyStats.DEF;
            }
            else
            {
                strength = (enemyStats.ATK - playerStats.DEF) * ((playerHadEvaded) ? 0 : 1);
                playerHadEvaded = false;
            }

            // prevents negative strength
            return Mathf.Max(0, strength);
        }
    }

    private void ChangeMove()
    {
        playerMove = !playerMove;
        // whenever the other person takes a move, their move timer resets, other player has the same time, but earlier
        currentMoveTime = maxMoveTime;
        GameScript.gameScript.UpdateMoveText();
    }

    private void CheckHP()
    {
        if (!playerMove)
        {
            if (currentPlayerHP <= 0)
            {
                playerIsDead = true;
            }
                
        }
        else
        {
            if (currentEnemyHP <= 0)
            {
                enemyIsDead = true;
            }
                
        }
    }

    private void CalculateHP()
    {
        if (playerMove)
        {
            currentEnemyHP -= attackStrength;
        }
        else
        {
            currentPlayerHP -= attackStrength;
        }

        GameScript.gameScript.UpdateHPtext();
        CheckHP();
    }

    private void StartBattle()
    {
        battlesLeft--;
        // heal player
        int playerHPHealTotal = currentPlayerHP + healBetweenRoundsAmount;
        if (playerHPHealTotal > playerStats.HP)
        {
            currentPlayerHP = playerStats.HP;
        }
        else
        {
            currentPlayerHP = playerHPHealTotal;
        }

        // randomize who goes first
        playerMove = Random.Range(0f, 1f) > 0.5f;

        // enemy HP
        currentEnemyHP = enemyStats.HP;

        // timer
        maxMoveTime = GameScript.gameScript.battleTimer + (playerStats.timeBonus - enemyStats.timePenalty);
        currentMoveTime = maxMoveTime;

        // enemy stats
        currentEnemyAttackDelay = enemyStats.eAttackDelay;

        //timer for next battle
        currentNextBattleDelay = GameScript.gameScript.nextBattleDelay;

        // only it first initialization
        GameScript.gameScript.InitializeBattleText();
        if (!initialization)
        {
            GameScript.gameScript.UpdateMoveText();
        }
        else
        {
            GameScript.gameScript.enemyMOVEtext.gameObject.SetActive(!battleScript.playerMove);
            GameScript.gameScript.playeMOVEtext.gameObject.SetActive(battleScript.playerMove);
            initialization = false;
        }


        // NECESSARY CODE
        enemyIsDead = false;
        inBattle = true;
    }


    private void BuffEnemy()
    {
        // With the default bonuses, HP gains 2 to 4 and ATK gains 1 or 2, capped at a third of
        // player HP. DEF gains 1 to 4, capped at player ATK minus 8, which is negative below ATK
        // 8.
        enemyStats.HP += Random.Range(GameScript.gameScript.difficultyVariables.healthBonus, (GameScript.gameScript.difficultyVariables.healthBonus + 3));
        enemyStats.ATK += Mathf.Min(playerStats.HP / 3, Random.Range(
            GameScript.gameScript.difficultyVariables.attackBonus, (GameScript.gameScript.difficultyVariables.attackBonus + 2)));

        enemyStats.DEF += Mathf.Min(playerStats.ATK - 8, Random.Range(GameScript.gameScript.difficultyVariables.defenseBonus, (GameScript.gameScript.difficultyVariables.defenseBonus + 4)));

        // With the defaults, 2 − 0.5 = 1.5 falls below minAttackDelay 2, so the delay stays at 2.
        float newEnemyATKdelay = enemyStats.eAttackDelay - GameScript.gameScript.difficultyVariables.delayBonus;

        // check if new attack delay is greater than minAttackDelay
        if (newEnemyATKdelay >= enemyStats.minAttackDelay)
        {
            enemyStats.eAttackDelay = newEnemyATKdelay;
        }

        float newTimePenalty = enemyStats.timePenalty + GameScript.gameScript.difficultyVariables.timePenaltyBonus;

        // check if time bonus beats enemyStat by atleast a little
        if (Mathf.Abs(playerStats.timeBonus - newTimePenalty) <= 6.0f)
        {
            enemyStats.timePenalty = newTimePenalty;
        }
    }

    private void BuffPlayer()
    {
        // HP gains 1 or 2, ATK 2 or 3 and DEF 0 to 2; HP is the max, so this raises the heal cap.
        int healBonus = Random.Range(1, 3);
        int attackBonus = Random.Range(2, 4);
        int defenseBonus = Random.Range(0, 3);

        playerStats.HP += healBonus;
        playerStats.ATK += attackBonus;
        playerStats.DEF += defenseBonus;
    }
    private void NextOpponent()
    {
        // Waits out nextBattleDelay, which StartBattle resets, then buffs both sides before
        // StartBattle reads the new enemy HP.
        if (currentNextBattleDelay > 0)
        {
            currentNextBattleDelay -= Time.deltaTime;
            return;
        }

        BuffPlayer();
        BuffEnemy();
        StartBattle();
    }
}
