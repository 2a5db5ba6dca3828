// The start. In Unity the engine loads a scene and calls the scripts; here this program does that
// host's part and no more: it builds one sortie scene from the game's classes, then plays it in frames
// of 1/60 s, doing only what the player, the physics and the clock do. What it prints is computed by
// the game's code.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

EngineHost.NewScene();

var player = new GameObject("Player") { tag = "Player" };
var playerCollider = player.AddComponent<CapsuleCollider>();
var pilot = player.AddComponent<PlayerMovementInitial>();
pilot.maxAP = 200f;
pilot.armourPoints = 40f;
pilot.primaryWeapon = Weapon(80, 100);
pilot.secondaryWeapon = Weapon(4, 8);

// Must exist and stay active: EnemyBehaviour.DoDamage increments the stats object that
// FindObjectOfType returns, and without this object that call gives null and the first kill
// throws.
var stats = new GameObject("Global stats").AddComponent<GlobalStatsManager>();
var prefabs = new GameObject("Item drop prefabs").AddComponent<ItemDropPrefabManager>();
// Dropped pickups are found afterwards by having this object's transform as their parent, and the
// prefabs below have no parent, so only their clones can match.
prefabs.pickupParent = new GameObject("Pickups");
prefabs.apRepairKit = Pickup("AP Repair Kit");
prefabs.primaryAmmoPack = Pickup("Primary Ammo Pack");
prefabs.secondaryAmmoPack = Pickup("Secondary Ammo Pack");

var pauseMenu = new GameObject("Pause menu");
pauseMenu.SetActive(false);
EngineHost.Set(new GameObject("Menu").AddComponent<MenuButtonFunctions>(), "pauseMenu", pauseMenu);

var camera = new GameObject("Camera").AddComponent<CameraController>();
EngineHost.Set(camera, "target", player.transform);
EngineHost.Set(camera, "targetOffset", new Vector3(0f, 5f, -10f));
EngineHost.Set(camera, "movementSpeed", 5f);

var manager = new GameObject("Objectives").AddComponent<ObjectiveManager>();

var marker = new GameObject("Marker");
marker.transform.position = new Vector3(0f, 0f, 50f);
marker.AddComponent<MeshRenderer>();
marker.AddComponent<BoxCollider>();
var reach = marker.AddComponent<ObjectiveReachObjective>();

var target = new GameObject("Target");
target.transform.position = new Vector3(20f, 0f, 60f);
target.AddComponent<BoxCollider>();
var targetHealth = target.AddComponent<ObjectHealth>();
EngineHost.Set(targetHealth, "navMeshObstacle", target.AddComponent<NavMeshObstacle>());
EngineHost.Set(target.AddComponent<ItemDrops>(), "itemDrops", new Drops { apRepairKit = true, primaryAmmoPack = true, secondaryAmmoPack = true });
var destroy = manager.gameObject.AddComponent<ObjectiveDestroyObjective>();
EngineHost.Set(destroy, "objects", new List<ObjectHealth> { targetHealth });

var enemyCraft = new GameObject("Enemy craft");
var enemyCollider = enemyCraft.AddComponent<BoxCollider>();
var enemy = enemyCraft.AddComponent<EnemyBehaviour>();
enemy.enemyName = "Raider";
var destroyEnemy = manager.gameObject.AddComponent<ObjectiveDestroyEnemyCraft>();
EngineHost.Set(destroyEnemy, "enemies", new List<EnemyBehaviour> { enemy });

var console = new GameObject("Console");
var interactible = console.AddComponent<InteractibleObject>();
var eventAfterTime = console.AddComponent<EventAfterTime>();
// Interacting starts a 2 s timer whose end calls ProgressToNextObjective; with
// succeedOnFinalInteract off, the objective moves on through that timer rather than through its
// own success.
EngineHost.Set(eventAfterTime, "timer", 2f);
EngineHost.Set(eventAfterTime, "runOnTimerEnd", Event(manager.ProgressToNextObjective));
EngineHost.Set(interactible, "onInteract", Event(eventAfterTime.StartTimer));
var activate = manager.gameObject.AddComponent<ObjectiveActivateObjective>();
EngineHost.Set(activate, "objects", new List<InteractibleObject> { interactible });
EngineHost.Set(activate, "succeedOnFinalInteract", false);

var wait = manager.gameObject.AddComponent<ObjectiveWaitForTime>();
// Order of play: reach the marker, destroy the target, destroy the raider, use the console, wait,
// then end the sortie.
manager.objectives.AddRange(new Objective[] { reach, destroy, destroyEnemy, activate, wait, manager.gameObject.AddComponent<SortieComplete>() });
destroy.ToggleDebug = destroyEnemy.ToggleDebug = true;

var bullet = new GameObject("Bullet");
var bulletCollider = bullet.AddComponent<CapsuleCollider>();
EngineHost.Set(bullet.AddComponent<BulletController>(), "projectileDamage", 40f);

// Shared by every PlayUntil call and never reset, so the printed time runs on through the whole
// sortie; a null title makes the first objective print.
int frames = 0;
string title = null;
PlayUntil(() => manager.GetCurrentObjective() != null);

player.transform.position = marker.transform.position;
// No physics runs, so moving the player onto the marker does nothing by itself and the trigger
// message is delivered by hand.
EngineHost.Trigger(marker, "OnTriggerEnter", playerCollider);
PlayUntil(() => manager.GetCurrentObjective() == destroy);

PlayUntil(() => !targetHealth.IsAlive, () => EngineHost.Trigger(target, "OnTriggerEnter", bulletCollider));
var pickup = EngineHost.objects.Find(o => o && o.transform.parent == prefabs.pickupParent.transform);
Console.WriteLine(pickup ? $"Pickup dropped: {pickup.name} at {pickup.transform.position}" : "No pickup dropped");
PlayUntil(() => manager.GetCurrentObjective() == destroyEnemy);

// 150 damage against the raider's default 100 armour leaves -50, so this one call counts the first
// and only kill.
new ExplosionDoDamage().SendDamage(enemyCollider, 150f, true);
PlayUntil(() => manager.GetCurrentObjective() == activate);

EngineHost.Trigger(console, "OnTriggerEnter", playerCollider);
pilot.activate = true;
PlayUntil(() => manager.GetCurrentObjective() != activate, () => EngineHost.Trigger(console, "OnTriggerStay", playerCollider));

// The wait objective and SortieComplete come after the console, and SortieComplete asks for the
// main menu about six seconds after it starts, so this loop plays through both.
PlayUntil(() => SceneManager.requestedScene != null);
Console.WriteLine($"Objects destroyed: {stats.ObjectsDestroyed}, enemies killed: {stats.EnemiesKilled}");
Console.WriteLine($"Scene asked for: {SceneManager.requestedScene}");

// Plays frames until done, doing eachFrame before each; prints the current objective when its title
// changes.
void PlayUntil(Func<bool> done, Action eachFrame = null)
{
    while (!done())
    {
        // 60 × 60 × 5 = 18000 frames, five minutes at 60 frames a second; since frames is shared,
        // the limit covers the whole sortie, not one call.
        if (frames++ == 60 * 60 * 5)
            throw new TimeoutException("The sortie did not move on in five minutes of play.");
        eachFrame?.Invoke();
        EngineHost.Frame();
        // Only the first line of the name is compared, so a counter on the second line changing
        // from 0 to 1 prints nothing; a null objective counts as an empty title.
        var name = manager.GetCurrentObjective()?.ObjectiveName ?? "";
        if (name.Split('\n')[0] != title)
        {
            title = name.Split('\n')[0];
            Console.WriteLine($"[{frames / 60f,6:0.00} s] Objective: {name.Replace("\n\t", " ")}");
        }
    }
}

// Both weapons go on the player object, so a plain GetComponent<PlayerWeapon> there would find the
// primary, added first.
PlayerWeapon Weapon(int current, int maximum)
{
    var weapon = player.AddComponent<PlayerWeapon>();
    EngineHost.Set(weapon, "currentAmmunition", current);
    EngineHost.Set(weapon, "maximumAmmunition", maximum);
    return weapon;
}

GameObject Pickup(string name)
{
    var pickup = new GameObject(name);
    pickup.AddComponent<BoxCollider>();
    pickup.AddComponent<Item>();
    return pickup;
}

// Wraps one callback in a UnityEvent, the type the serialized event fields hold.
static UnityEvent Event(UnityAction call)
{
    var e = new UnityEvent();
    e.AddListener(call);
    return e;
}
