/*
 * Routes damage to whichever health-bearing component a collider's object carries, and returns
 * whether any component received it.
 */
using UnityEngine;

public class ExplosionDoDamage
{
    public bool SendDamage(Collider collider, float damage)
    {
        if(collider == null)
        {
            return false;
        }

        // Checks run in a fixed order of player, then object, then enemy. The first match takes
        // the damage and returns, so an object with several of these components is damaged only
        // once.
        if (collider.TryGetComponent<PlayerMovementInitial>(out var playerHealth))
        {
            playerHealth.DoDamage(damage);
            return true;
        }
        if (collider.TryGetComponent<ObjectHealth>(out var objHealth))
        {
            objHealth.DoDamage(damage);
            return true;
        }
        if (collider.TryGetComponent<EnemyBehaviour>(out var enemyHealth))
        {
            enemyHealth.DoDamage(damage);
            return true;
        }

        return false;
    }
    public bool SendDamage(Collider collider, float damage, bool debug)
    {
        // The component checks are repeated only to decide whether to log. A collider with none of
        // these components returns false without logging; otherwise the hit is logged and the
        // plain overload does the work.
        if(collider == null || (!collider.TryGetComponent<PlayerMovementInitial>(out var playerHealth) && !collider.TryGetComponent<ObjectHealth>(out var objHealth) && !collider.TryGetComponent<EnemyBehaviour>(out var enemyHealth)))
        {
            return false;
        }

        Debug.Log("Collider: " + collider.name + "\tDamage: " + damage.ToString());
        return SendDamage(collider, damage);
    }
}
