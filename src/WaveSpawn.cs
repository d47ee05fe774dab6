using UnityEngine;

/// <summary>
/// A spawner of monster waves; each monster it spawns tells it of its death through
/// AMuritMonstrul.
/// </summary>
public abstract class WaveSpawn : MonoBehaviour
{
    public abstract void AmOmoratUnMonstru();

    public void AMuritMonstrul()
    {
        AmOmoratUnMonstru();
    }
}
