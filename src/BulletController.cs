using UnityEngine;

/// <summary>
/// A fired projectile; ObjectHealth reads its type and damage when it enters the trigger.
/// </summary>
public class BulletController : MonoBehaviour
{
    [SerializeField] private PlayerWeapon.Projectile projectileType;
    [SerializeField] private float projectileDamage;

    public PlayerWeapon.Projectile ProjectileType
    {
        get { return projectileType; }
    }

    public float ProjectileDamage
    {
        get { return projectileDamage; }
    }
}
