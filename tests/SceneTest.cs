/*
 * Gives every test a fresh scene holding a Player-tagged object with a capsule collider and
 * PlayerMovementInitial, plus a GlobalStatsManager. It also offers helpers that build
 * destructibles, pickup prefabs and events, advance frames and count children. The scene lives in
 * EngineHost, which is shared state, so the assembly attribute turns off parallel test runs.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in a fresh scene with the player and the global stats, as a sortie scene holds them.
/// </summary>
public abstract class SceneTest
{
    protected readonly PlayerMovementInitial player;
    protected readonly Collider playerCollider;
    protected readonly GlobalStatsManager stats;

    /// <summary>
    /// xUnit builds a new instance for every test, so this constructor resets the scene before each
    /// one; subclasses read player, playerCollider and stats from the fields it fills.
    /// </summary>
    protected SceneTest()
    {
        EngineHost.NewScene();
        var go = new GameObject("Player") { tag = "Player" };
        playerCollider = go.AddComponent<CapsuleCollider>();
        player = go.AddComponent<PlayerMovementInitial>();
        stats = Add<GlobalStatsManager>("Global stats");
    }

    protected static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    protected static void Play(float seconds)
    {
        // Treats a second as 60 frames, so Play(0.1f) runs 6 frames and Play(9.5f) runs 570.
        for (int i = 0; i < Mathf.RoundToInt(seconds * 60f); i++)
            EngineHost.Frame();
    }

    protected static UnityEvent Event(UnityAction call)
    {
        var e = new UnityEvent();
        e.AddListener(call);
        return e;
    }

    protected static ObjectHealth Destructible(string name)
    {
        var go = new GameObject(name);
        go.AddComponent<MeshRenderer>();
        go.AddComponent<BoxCollider>();
        var health = go.AddComponent<ObjectHealth>();
        // The obstacle is stored in the health component under the name navMeshObstacle, as the
        // component would receive it from a scene.
        EngineHost.Set(health, "navMeshObstacle", go.AddComponent<NavMeshObstacle>());
        return health;
    }

    /// <summary>
    /// The pickup prefabs and their parent; returns the parent.
    /// </summary>
    protected static GameObject PickupPrefabs()
    {
        var prefabs = Add<ItemDropPrefabManager>("Item drop prefabs");
        prefabs.pickupParent = new GameObject("Pickups");
        prefabs.apRepairKit = new GameObject("AP Repair Kit");
        prefabs.apRepairKit.AddComponent<Item>();
        return prefabs.pickupParent;
    }

    /// <summary>
    /// Counts only direct children of parent; the o check skips objects Unity already reports as
    /// destroyed.
    /// </summary>
    protected static int Count(GameObject parent) => EngineHost.objects.FindAll(o => o && o.transform.parent == parent.transform).Count;
}
