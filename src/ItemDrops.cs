/*
 * Rolls for at most one pickup when ItemDrop is called, which ObjectHealth does when an object
 * dies. The Drops settings enable each kind and give its chance and strength. Kinds are tried in
 * the order repair kit, primary ammo, secondary ammo, each with its own random roll, and the first
 * success wins. The chosen prefab comes from ItemDropPrefabManager, is spawned at this object and
 * is initialised with the rolled type and strength.
 */
using UnityEngine;

/// <summary>
/// Inspector-edited drop table; each kind has an enable flag, a strength fraction that is passed to
/// Item, and a chance per roll.
/// </summary>
[System.Serializable]
class Drops
{
    [Header("AP Repair Kits")]
    [SerializeField] public bool apRepairKit;
    [Tooltip("Percentage of max health that drop will heal")]
    [Range(0f, 1f)]
    [SerializeField] public float apRepairKitValue = 0.2f;
    [Tooltip("Percentage chance of the AP Repair Kit dropping")]
    [Range(0f, 1f)]
    [SerializeField] public float apRepairKitDropRate = 0.5f;
    [Header("Ammo Packs")]
    [SerializeField] public bool primaryAmmoPack;
    [Range(0f, 1f)]
    [SerializeField] public float primaryAmmoPackValue = 0.5f;
    [Range(0f, 1f)]
    [SerializeField] public float primaryAmmoPackDropRate = 0.2f;
    [SerializeField] public bool secondaryAmmoPack;
    [Range(0f, 1f)]
    [SerializeField] public float secondaryAmmoPackValue = 0.5f;
    [Range(0f, 1f)]
    [SerializeField] public float secondaryAmmoPackDropRate = 0.2f;
}
public class ItemDrops : MonoBehaviour
{
    [SerializeField] private Drops itemDrops;
    Item.ItemType droppedItem;
    /// <summary>
    /// Extra repair kit chance, applied when the player's armour is low.
    /// </summary>
    float apBoost;
    float primaryAmmoBoost;
    float secondaryAmmoBoost;

    PlayerMovementInitial player;
    PlayerWeapon primaryWeapon;
    PlayerWeapon secondaryWeapon;
    ItemDropPrefabManager itemDropPrefabManager;

    private void Awake()
    {
        player = FindObjectOfType<PlayerMovementInitial>();
        primaryWeapon = FindObjectOfType<PlayerWeapon>();
        itemDropPrefabManager = FindObjectOfType<ItemDropPrefabManager>();
    }
    public void ItemDrop()
    {
        GameObject item = null;
        // Reset on each call so that a previous drop's type is never reused.
        droppedItem = Item.ItemType.None;
        float value = 0f;

        // At or below a quarter of maxAP, the repair kit chance rises by 0.25; e.g. a rate of 0.5
        // becomes 0.75. A sum of 1 or more always succeeds, because the roll never exceeds 1.
        if (player.armourPoints <= player.maxAP / 4)
        {
            apBoost = .25f;
        }
        else
        {
            apBoost = 0f;
        }


        if (itemDrops.apRepairKit && Random.Range(0f, 1f) <= itemDrops.apRepairKitDropRate + apBoost)
        {
            droppedItem = Item.ItemType.ApRepairKit;
            value = itemDrops.apRepairKitValue;
            item = itemDropPrefabManager.apRepairKit;
        }
        else if (itemDrops.primaryAmmoPack && Random.Range(0f, 1f) <= itemDrops.primaryAmmoPackDropRate + primaryAmmoBoost)
        {
            droppedItem = Item.ItemType.PrimaryAmmoPack;
            value = itemDrops.primaryAmmoPackValue;
            item = itemDropPrefabManager.primaryAmmoPack;
        }
        else if (itemDrops.secondaryAmmoPack && Random.Range(0f, 1f) <= itemDrops.secondaryAmmoPackDropRate + secondaryAmmoBoost)
        {
            droppedItem = Item.ItemType.SecondaryAmmoPack;
            value = itemDrops.secondaryAmmoPackValue;
            item = itemDropPrefabManager.secondaryAmmoPack;
        }

        if (droppedItem != Item.ItemType.None)
        {
            // Spawns at this object's horizontal position but at a fixed height of 1, under the
            // shared pickup parent.
            Vector3 spawnPosition = new Vector3(gameObject.transform.position.x, 1f, gameObject.transform.position.z);
            var pickup = Instantiate(item, spawnPosition, gameObject.transform.rotation, itemDropPrefabManager.pickupParent.transform);
            // Overrides the prefab's serialized type and value with the rolled ones.
            pickup.GetComponent<Item>().Initialize(droppedItem, value);
        }
    }
}
