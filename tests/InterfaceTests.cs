/*
 * Drives the menu, timer, camera and rebinding scripts through EngineHost as the engine would,
 * then checks what each leaves in the objects and in the shared static state of Time, Cursor and
 * SceneManager. The player, Add, Play and Event come from SceneTest.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;

public class InterfaceTests : SceneTest
{
    [Fact]
    public void PauseTogglesTheMenuTimeAndCursor()
    {
        var menu = Add<MenuButtonFunctions>("Menu");
        var pauseMenu = new GameObject("Pause menu");
        pauseMenu.SetActive(false);
        EngineHost.Set(menu, "pauseMenu", pauseMenu);

        menu.OnPause();
        Assert.True(pauseMenu.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));

        menu.OnPause();
        Assert.False(pauseMenu.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
    }

    [Fact]
    public void MenuButtonsAskForTheirScenes()
    {
        var menu = Add<MenuButtonFunctions>("Menu");
        EngineHost.Set(menu, "pauseMenu", new GameObject("Pause menu"));
        EngineHost.Set(menu, "scene", "010 Sortie");
        SceneManager.activeScene.buildIndex = 3;

        menu.LoadScene();
        Assert.Equal("010 Sortie", SceneManager.requestedScene);
        // Restart asks for the active scene by its build index, 3 here, so the request is an int
        // where LoadScene sends a name; QuitToMenu also sets time back to 1.
        menu.Restart();
        Assert.Equal(3, SceneManager.requestedScene);
        Time.timeScale = 0f;
        menu.QuitToMenu();
        Assert.Equal("000 MainMenu", SceneManager.requestedScene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void EventAfterTimeFiresOncePerStartAfterItsTimer()
    {
        var timer = Add<EventAfterTime>("Timer");
        int fired = 0;
        EngineHost.Set(timer, "runOnTimerEnd", Event(() => fired++));
        EngineHost.Set(timer, "timer", 2f);
        EngineHost.Frame();

        // Two starts 0.5 s apart each run their own 2 s countdown: at 1.9 s neither has ended, at
        // 2.1 s the first fires, and at 2.6 s the second does, 2.1 s after it began.
        timer.StartTimer();
        Play(0.5f);
        timer.StartTimer();
        Play(1.4f);
        Assert.Equal(0, fired);
        Play(0.2f);
        Assert.Equal(1, fired);
        Play(0.5f);
        Assert.Equal(2, fired);
    }

    [Fact]
    public void CameraMovesTowardTheTargetByItsSpeedTimesDeltaTime()
    {
        var camera = Add<CameraController>("Camera");
        player.transform.position = new Vector3(10f, 0f, 0f);
        EngineHost.Set(camera, "target", player.transform);
        EngineHost.Set(camera, "targetOffset", new Vector3(0f, 5f, -20f));
        EngineHost.Set(camera, "movementSpeed", 6f);

        // The camera starts at the origin and the goal is (10, 5, -20); 6 × 0.05 = 0.3 of the way
        // gives (3, 1.5, -6), and strings are compared so float error below two decimals passes.
        EngineHost.Frame(0.05f);
        Assert.Equal(new Vector3(3f, 1.5f, -6f).ToString(), camera.transform.position.ToString());
    }

    [Fact]
    public void ChangeBindingOverridesTheFirstBindingWithG()
    {
        var rebinding = Add<BasicRebinding>("Rebinding");
        rebinding.triggerAction = InputActionReference.Create(new InputAction("Fire", "<Keyboard>/space"));

        rebinding.ChangeBinding();
        Assert.Equal("<Keyboard>/#(g)", rebinding.triggerAction.action.bindings[0].overridePath);
    }
}
