/*
 * Gives a destructible object health, which player bullets and direct DoDamage calls reduce.
 * Update watches for health reaching zero. It then hides the model and colliders, stops navmesh
 * carving, counts the destruction in GlobalStatsManager and asks any ItemDrops on the object for a
 * pickup. Afterwards the object respawns at full health after respawnTime, is destroyed, or is
 * deactivated after three seconds. A short invincibility window after each bullet hit blocks
 * further bullet damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

public class ObjectHealth : MonoBehaviour
{
    [Header("Values")]
    [SerializeField] private float health = 100f;
    [Tooltip("Time immediately after taking damage that obj is invincible to more damage")]
    [SerializeField] private float invincibilityTime = 0.05f;
    [SerializeField] private bool respawns = true;
    [SerializeField] private float respawnTime = 10f;
    [Space(10f)]
    [SerializeField] private GameObject objectModel;
    [SerializeField] private bool destroyOnDeath;
    [SerializeField] private NavMeshObstacle navMeshObstacle;
    
    /// <summary>
    /// Health captured at Start and restored on respawn.
    /// </summary>
    private float initialHealth;
    private bool isRespawnTimerRunning;
    private bool isAlive = true;
    private bool tempInvincible;
    private GlobalStatsManager statsManager;

    private void Start()
    {
        initialHealth = health;
        statsManager = FindObjectOfType<GlobalStatsManager>();
        // Carving starts on, so the living object cuts its shape out of the navmesh; a
        // NavMeshObstacle must be assigned.
        navMeshObstacle.carving = true;
    }
    void Update()
    {
        // The isAlive flag makes death handling run once per death, even though health stays at or
        // below zero on later frames.
        if (isAlive && health <= 0)
        {
            isAlive = false;
            ToggleActive(false);
            navMeshObstacle.carving = false;

            statsManager.ObjectsDestroyed++;

            // Objects without ItemDrops die without dropping anything.
            if (GetComponent<ItemDrops>() != null)
            {
                GetComponent<ItemDrops>().ItemDrop();
            }

        }

        // Runs every frame while the object is dead; isRespawnTimerRunning stops a second respawn
        // coroutine from starting.
        if (!isAlive && !isRespawnTimerRunning)
        {
            if (respawns)
            {
                StartCoroutine(RespawnTimer());
            }
            else
            {
                if (destroyOnDeath)
                {
                    Destroy(gameObject);
                }
                else if (!destroyOnDeath)
                {
                    StartCoroutine(SetInactiveInTime());
                }
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // Only projectiles of type Bullet hurt the object, and only outside the invincibility
        // window; DoDamage bypasses both checks.
        if (other.gameObject.GetComponent<BulletController>() && !tempInvincible)
        {
            if (other.gameObject.GetComponent<BulletController>().ProjectileType.Equals(PlayerWeapon.Projectile.Bullet))
            {
                health -= other.gameObject.GetComponent<BulletController>().ProjectileDamage;
                // Each bullet hit opens a window of invincibilityTime seconds, 0.05 by default.
                StartCoroutine(InvincibilityTime());
            } 
        }
    }

    IEnumerator InvincibilityTime()
    {
        tempInvincible = true;

        yield return new WaitForSeconds(invincibilityTime);

        tempInvincible = false;
    }
    IEnumerator RespawnTimer()
    {
        isRespawnTimerRunning = true;

        yield return new WaitForSeconds(respawnTime);

        // Reverses the death steps: the object is alive again, the model and colliders are on,
        // carving is on, and health returns to its starting value.
        isRespawnTimerRunning = false;
        isAlive = true;
        ToggleActive(true);
        navMeshObstacle.carving = true;
        health = initialHealth;
    }
    IEnumerator SetInactiveInTime()
    {
        yield return new WaitForSeconds(3f);

        gameObject.SetActive(false);
    }
    /// <summary>
    /// Shows or hides the optional model, and enables or disables this object's own renderer and
    /// any box, mesh and capsule colliders present.
    /// </summary>
    void ToggleActive(bool state)
    {
        if (objectModel != null)
            objectModel.SetActive(state);

        if (gameObject.TryGetComponent<MeshRenderer>(out var m))
            m.enabled = state;
        if (gameObject.TryGetComponent<BoxCollider>(out var bc))
            bc.enabled = state;
        if (gameObject.TryGetComponent<MeshCollider>(out var mc))
            mc.enabled = state;
        if (gameObject.TryGetComponent<CapsuleCollider>(out var cc))
            cc.enabled = state;
    }

    /// <summary>
    /// Called by ExplosionDoDamage; it ignores invincibility and projectile type, and death is
    /// handled on the next Update.
    /// </summary>
    public void DoDamage(float damage)
    {
        health -= damage;
    }

    public float Health 
    { 
        get { return health; } 
    }
    public bool IsAlive 
    { 
        get { return isAlive; } 
    }
}
