/*
 * Shared player stats; HP is the maximum that BattleScript heals up to and raises between battles.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour
{
    public static PlayerStats pStats;
    [Header("Player Stats")]
    public int HP = 20;
    public int ATK = 5;
    public int DEF = 2;
    public float timeBonus = 0;


    private void Awake()
    {
        if (!pStats)
        {
            pStats = this;
        }
    }
}
