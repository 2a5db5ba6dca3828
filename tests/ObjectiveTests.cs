/*
 * Checks the objective scripts one by one: the manager's order of activation, each objective's
 * success and fail rules, and the counters and countdowns in ObjectiveName, whose second line
 * follows a newline and a tab. Each test builds only the objects it needs, often runs one
 * EngineHost.Frame so Awake and Start have happened, then plays time and delivers trigger messages
 * by hand, since no physics runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ObjectiveTests : SceneTest
{
    [Fact]
    public void ManagerActivatesTheNextObjectiveOnSuccessAndOnProgress()
    {
        var manager = Add<ObjectiveManager>("Objectives");
        var objectives = new[] { Add<Objective>("A"), Add<Objective>("B"), Add<Objective>("C") };
        manager.objectives.AddRange(objectives);
        // The first Frame runs Start, after which the manager has made objective A current and
        // active.
        EngineHost.Frame();
        Assert.Same(objectives[0], manager.GetCurrentObjective());
        Assert.True(objectives[0].active);

        objectives[0].success = true;
        EngineHost.Frame();
        Assert.Same(objectives[1], manager.GetCurrentObjective());
        Assert.True(objectives[1].active);
        Assert.False(objectives[0].active);

        // Moves on without B succeeding; the change shows after the next frame.
        manager.ProgressToNextObjective();
        EngineHost.Frame();
        Assert.Same(objectives[2], manager.GetCurrentObjective());
    }

    [Fact]
    public void ManagerWithNoObjectivesShowsThePlaceholder()
    {
        var manager = Add<ObjectiveManager>("Objectives");
        Play(0.1f);
        Assert.Equal("--No current objective--", manager.GetCurrentObjective().ObjectiveName);
    }

    [Fact]
    public void SortieCompleteFreesTheCursorAndAsksForTheMainMenuSixSecondsLater()
    {
        var manager = Add<ObjectiveManager>("Objectives");
        EngineHost.Set(manager.gameObject.AddComponent<MenuButtonFunctions>(), "pauseMenu", new GameObject("Pause menu"));
        manager.objectives.Add(manager.gameObject.AddComponent<SortieComplete>());
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        // 5.9 s and then 6.1 s in total bracket the six-second delay before the main menu is asked
        // for and the cursor freed.
        Play(5.9f);
        Assert.Null(SceneManager.requestedScene);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Play(0.2f);
        Assert.Equal("000 MainMenu", SceneManager.requestedScene);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void ReachObjectiveSucceedsOnThePlayerAndHidesTheMarker()
    {
        var marker = new GameObject("Marker");
        var renderer = marker.AddComponent<MeshRenderer>();
        var box = marker.AddComponent<BoxCollider>();
        var objective = marker.AddComponent<ObjectiveReachObjective>();
        EngineHost.Frame();

        EngineHost.Trigger(marker, "OnTriggerEnter", Add<BoxCollider>("Enemy craft"));
        Assert.False(objective.success);
        EngineHost.Trigger(marker, "OnTriggerEnter", playerCollider);
        Assert.True(objective.success);
        Assert.False(renderer.enabled);
        Assert.False(box.enabled);
    }

    [Fact]
    public void ReachInTimeCountsDownAndFailsWhenTheTimeRunsOutUnreached()
    {
        var marker = new GameObject("Marker");
        var objective = marker.AddComponent<ObjectiveReachObjectiveInTime>();
        objective.active = true;
        EngineHost.Frame();
        // 15 s at first; after 5.5 s the pattern accepts any 9.xx, leaving room for frame rounding
        // around 9.50.
        Assert.Equal("Reach Objective\n\t15", objective.ObjectiveName);
        Play(5.5f);
        Assert.Matches(@"^Reach Objective\n\t9\.\d\d$", objective.ObjectiveName);
        Assert.False(objective.fail);

        // At 15.5 s in total the time has run out, and reaching the marker afterwards no longer
        // succeeds.
        Play(10f);
        Assert.True(objective.fail);
        EngineHost.Trigger(marker, "OnTriggerEnter", playerCollider);
        Assert.False(objective.success);
    }

    [Fact]
    public void ReachInTimeReachedSucceedsWithoutFail()
    {
        var marker = new GameObject("Marker");
        var objective = marker.AddComponent<ObjectiveReachObjectiveInTime>();
        objective.active = true;
        Play(1f);
        EngineHost.Trigger(marker, "OnTriggerEnter", playerCollider);
        // Reached at about 1 s, the objective stays successful and does not fail when the 15 s run
        // out.
        Play(20f);
        Assert.True(objective.success);
        Assert.False(objective.fail);
    }

    [Fact]
    public void WaitForTimeSucceedsAfterItsTimeAndNotWhileTimeIsFrozen()
    {
        var objective = Add<ObjectiveWaitForTime>("Wait");
        objective.active = true;
        // With timeScale 0 every deltaTime is 0, so 20 s of frames add nothing to the wait.
        Time.timeScale = 0f;
        Play(20f);
        Assert.False(objective.success);

        Time.timeScale = 1f;
        // 14.9 s and then 15.1 s bracket its 15 s wait.
        Play(14.9f);
        Assert.False(objective.success);
        Play(0.2f);
        Assert.True(objective.success);
    }

    [Fact]
    public void DestroyObjectiveCountsObjectsAtZeroHealth()
    {
        var targets = new List<ObjectHealth> { Destructible("Target 1"), Destructible("Target 2") };
        var objective = Add<ObjectiveDestroyObjective>("Destroy");
        EngineHost.Set(objective, "objects", new List<ObjectHealth>(targets));
        EngineHost.Frame();
        Assert.Equal("Destroy objectives\n\t0 / 2", objective.ObjectiveName);

        // The count line moves from 0 / 2 to 1 / 2 once the first target reaches zero health;
        // success waits for both.
        targets[0].DoDamage(100f);
        Play(0.1f);
        Assert.Equal("Destroy objectives\n\t1 / 2", objective.ObjectiveName);
        Assert.False(objective.success);
        targets[1].DoDamage(150f);
        Play(0.1f);
        Assert.True(objective.success);
    }

    [Fact]
    public void DestroyEnemyCraftCountsEachKillOnce()
    {
        var first = Add<EnemyBehaviour>("Enemy 1");
        var second = Add<EnemyBehaviour>("Enemy 2");
        var objective = Add<ObjectiveDestroyEnemyCraft>("Destroy enemies");
        EngineHost.Set(objective, "enemies", new List<EnemyBehaviour> { first, second });
        var explosion = new ExplosionDoDamage();
        EngineHost.Frame();

        // The first 100 takes the default 100 armour to 0, which counts the kill; the second hit
        // on the same craft reaches -100, but killCounted stops a second count, so EnemiesKilled
        // stays 1.
        explosion.SendDamage(first.gameObject.AddComponent<BoxCollider>(), 100f);
        explosion.SendDamage(first.GetComponent<Collider>(), 100f);
        Play(0.1f);
        Assert.Equal("Destroy Enemy Crafts\n\t1 / 2", objective.ObjectiveName);
        Assert.Equal(1, stats.EnemiesKilled);
        Assert.False(objective.success);

        // 120 takes the second craft to -20, the second kill.
        explosion.SendDamage(second.gameObject.AddComponent<BoxCollider>(), 120f);
        Play(0.1f);
        Assert.True(objective.success);
        Assert.Equal(2, stats.EnemiesKilled);
    }

    [Fact]
    public void ActivateObjectiveUnlocksItsObjectsWhenActiveAndSucceedsWhenAllAreUsed()
    {
        var zone = new GameObject("Console");
        var interactible = zone.AddComponent<InteractibleObject>();
        int interactions = 0;
        EngineHost.Set(interactible, "onInteract", Event(() => interactions++));
        var objective = Add<ObjectiveActivateObjective>("Activate");
        EngineHost.Set(objective, "objects", new List<InteractibleObject> { interactible });
        player.activate = true;
        EngineHost.Frame();

        // The objective is not yet active, so standing in the zone with activate held does
        // nothing.
        EngineHost.Trigger(zone, "OnTriggerStay", playerCollider);
        Assert.Equal(0, interactions);

        objective.active = true;
        EngineHost.Frame();
        // Two stay messages bring only one interaction, because the only object has already been
        // used.
        EngineHost.Trigger(zone, "OnTriggerStay", playerCollider);
        EngineHost.Trigger(zone, "OnTriggerStay", playerCollider);
        Assert.Equal(1, interactions);
        Play(0.1f);
        // Succeeds a frame or more later, once every object in its list has been used.
        Assert.True(objective.success);
    }

    [Fact]
    public void ActivateObjectiveWithoutSucceedOnFinalInteractKeepsProgressSetElsewhere()
    {
        var objective = Add<ObjectiveActivateObjective>("Activate");
        EngineHost.Set(objective, "succeedOnFinalInteract", false);
        var manager = Add<ObjectiveManager>("Objectives");
        manager.objectives.AddRange(new Objective[] { objective, Add<Objective>("Next") });
        // With succeedOnFinalInteract off and no interaction, the objective never succeeds by
        // itself, yet the manager still moves past it when told to.
        Play(0.1f);
        Assert.False(objective.success);

        manager.ProgressToNextObjective();
        EngineHost.Frame();
        Assert.NotSame(objective, manager.GetCurrentObjective());
    }
}
