using UnityEngine;

/// <summary>
/// A player weapon's ammunition and the kind of projectile it fires.
/// </summary>
public class PlayerWeapon : MonoBehaviour
{
    public enum Projectile { Bullet }

    [SerializeField] private int currentAmmunition;
    [SerializeField] private int maximumAmmunition;

    public int CurrentAmmunition
    {
        get { return currentAmmunition; }
        set { currentAmmunition = value; }
    }

    public int MaximumAmmunition
    {
        get { return maximumAmmunition; }
    }
}
