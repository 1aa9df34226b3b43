/*
 * Shared enemy stats; BattleScript overwrites HP, ATK, DEF and timePenalty at startup and raises
 * them between battles.
 */
using UnityEngine;

public class EnemyStats : MonoBehaviour
{
    public static EnemyStats eStats;
    [Header("Enemy Stats")]
    public int HP = 10;
    public int ATK = 5;
    public int DEF = 2;
    public float eAttackDelay = 2;
    public float minAttackDelay = 2;

    public float timePenalty = 0;

    private void Awake()
    {
        if (!eStats)
        {
            eStats = this;
        }
    }
}
