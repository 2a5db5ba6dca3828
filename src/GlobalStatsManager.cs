/*
 * Holds scene-wide counters of destroyed enemies and objects as read-write properties;
 * ObjectHealth increments ObjectsDestroyed when an object dies.
 */
using UnityEngine;

public class GlobalStatsManager : MonoBehaviour
{
    [SerializeField] private int s_enemiesKilled;
    [SerializeField] private int s_objectsDestroyed;

    public int EnemiesKilled
    {
        get { return s_enemiesKilled; }
        set { s_enemiesKilled = value; }
    }

    public int ObjectsDestroyed
    {
        get { return s_objectsDestroyed; }
        set { s_objectsDestroyed = value; }
    }
}
