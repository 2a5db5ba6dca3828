/*
 * Scene holder for the pickup prefabs that ItemDrops spawns, and for the parent transform that new
 * pickups are placed under.
 */
using UnityEngine;

public class ItemDropPrefabManager : MonoBehaviour
{
    [SerializeField] public GameObject apRepairKit;
    [SerializeField] public GameObject primaryAmmoPack;
    [SerializeField] public GameObject secondaryAmmoPack;
    [Space(10f)]
    [SerializeField] public GameObject pickupParent;
}
