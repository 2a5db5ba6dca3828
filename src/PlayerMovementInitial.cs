using UnityEngine;

/// <summary>
/// The player's craft as other scripts read it: armour, the two weapons and the activate input.
/// </summary>
public class PlayerMovementInitial : MonoBehaviour
{
    public float armourPoints = 100f;
    public float maxAP = 100f;
    public PlayerWeapon primaryWeapon;
    public PlayerWeapon secondaryWeapon;
    public bool activate;

    public void DoDamage(float damage)
    {
        armourPoints -= damage;
    }

    /// <summary>
    /// Raises armour by repair, never above maxAP.
    /// </summary>
    public void RepairDamage(float repair)
    {
        armourPoints += repair;
        if (armourPoints > maxAP)
        {
            armourPoints = maxAP;
        }
    }

    public bool GetAlive()
    {
        return armourPoints > 0;
    }
}
