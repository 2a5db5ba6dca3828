/*
 * A pickup that restores armour or ammunition when the player enters its trigger. Its type and
 * strength fraction come from the Inspector, or from Initialize when ItemDrops spawns it. The
 * pickup applies only if the player is below the relevant maximum, and it is destroyed on the next
 * Update after use. If the player is already full, the pickup stays in place.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public enum ItemType { None, ApRepairKit, PrimaryAmmoPack, SecondaryAmmoPack }

    [SerializeField] ItemType type;
    /// <summary>
    /// Fraction of the relevant maximum to restore, from 0 to 1.
    /// </summary>
    [SerializeField][Range(0f, 1f)] private float value;

    PlayerMovementInitial player;
    bool pickedUp;

    void Start()
    {
        player = FindObjectOfType<PlayerMovementInitial>();
    }

    public void Initialize(ItemType type, float value)
    {
        this.type = type;
        this.value = value;
    }
    void Update()
    {
        // Destruction waits for Update through the pickedUp flag instead of happening inside the
        // trigger callback.
        if (pickedUp)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The kit is used only when armour is below maximum, and it adds maxAP times value;
            // e.g. 100 × 0.2 = 20 points.
            if (type == ItemType.ApRepairKit && player.armourPoints < player.maxAP)
            {
                player.RepairDamage(player.maxAP * value);
                pickedUp = true;
                return;
            }

            if (type == ItemType.PrimaryAmmoPack && player.primaryWeapon.CurrentAmmunition < player.primaryWeapon.MaximumAmmunition)
            {
                // If the missing ammo is less than the pack's share, ammo is filled to maximum;
                // otherwise the rounded share is added. E.g. max 60 and value 0.5 give a share of
                // 30: at 50 rounds, 10 are missing, so ammo becomes 60; at 20 rounds, 40 are
                // missing, so 30 are added, giving 50.
                if (player.primaryWeapon.MaximumAmmunition - player.primaryWeapon.CurrentAmmunition < player.primaryWeapon.MaximumAmmunition * value)
                {
                    player.primaryWeapon.CurrentAmmunition = player.primaryWeapon.MaximumAmmunition;
                }
                else
                {
                    player.primaryWeapon.CurrentAmmunition += Mathf.RoundToInt(player.primaryWeapon.MaximumAmmunition * value);
                }
                pickedUp = true;
                return;
            }

            if (type == ItemType.SecondaryAmmoPack && player.secondaryWeapon.CurrentAmmunition < player.secondaryWeapon.MaximumAmmunition)
            {
                // The same fill rule as the primary pack, applied to the secondary weapon.
                if (player.secondaryWeapon.MaximumAmmunition - player.secondaryWeapon.CurrentAmmunition < player.secondaryWeapon.MaximumAmmunition * value)
                {
                    player.secondaryWeapon.CurrentAmmunition = player.secondaryWeapon.MaximumAmmunition;
                }
                else
                {
                    player.secondaryWeapon.CurrentAmmunition += Mathf.RoundToInt(player.secondaryWeapon.MaximumAmmunition * value);
                }
                pickedUp = true;
                return;
            }
        }
    }
}
