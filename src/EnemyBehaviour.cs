using UnityEngine;

/// <summary>
/// An enemy craft's armour; the first time it reaches zero one kill is counted in GlobalStatsManager.
/// </summary>
public class EnemyBehaviour : MonoBehaviour
{
    public float armourPoints = 100f;
    public string enemyName;

    private bool killCounted;

    public void DoDamage(float damage)
    {
        armourPoints -= damage;

        if (armourPoints <= 0 && !killCounted)
        {
            killCounted = true;
            FindObjectOfType<GlobalStatsManager>().EnemiesKilled++;
        }
    }
}
