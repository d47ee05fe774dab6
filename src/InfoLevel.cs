using System;
using UnityEngine;


/// <summary>
/// Per-level tuning row read by index; enemies read index levelMonstri for attack pacing and index
/// currentLevel - 1 for player damage.
/// </summary>
[System.Serializable]
public class InfoLevel
{
    public int puncteLevelUp;
    public int health;
    public float armor;
    public float magicResistance;
    public float block;
    public float damage;
    public float criticalChange;
    public int enemyHealth;
    public int enemyAttack;
    /// <summary>
    /// Seconds an enemy waits between attacks; read by the enemy on spawn.
    /// </summary>
    public float nivelDificultateLevel;
    public int CUSTOMnrGrupeRunda;
    public int reriveLevel;

    public InfoLevel()
    {
    }
}
