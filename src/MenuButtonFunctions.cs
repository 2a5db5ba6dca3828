/*
 * Button handlers for pausing, resuming, restarting, loading scenes and quitting. The pause state
 * is the pause menu's active state. Opening the menu freezes time and frees the cursor. Resume
 * restores normal time, hides the menu, and locks and hides the cursor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuButtonFunctions : MonoBehaviour
{
    [SerializeField] private GameObject pauseMenu;
    [SerializeField] private string scene = "";

    private void Awake()
    {
    }
    public void Resume()
    {
        Time.timeScale = 1f;
        ResetPause();
        pauseMenu.SetActive(false);
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    public void OnPause()
    {
        // The menu's current visibility is the pause state, so the same call toggles in either
        // direction.
        bool wasPaused = pauseMenu.activeSelf;

        pauseMenu.SetActive(!wasPaused);

        if (!wasPaused)
        {
            Time.timeScale = 0f;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;

            return;
        }

        // Closing path: the toggle above has already hidden the menu, and Resume also restores
        // time and the cursor.
        Resume();
    }
    private void ResetPause()
    {
    }

    public void LoadScene()
    {
        // Loads the scene name set in the Inspector.
        SceneManager.LoadSceneAsync(scene);
    }

    public void LoadScene(string sceneName)
    {
        SceneManager.LoadSceneAsync(sceneName);
    }

    public void Restart()
    {
        // Resume runs right after the asynchronous reload starts, so the time scale is back to 1
        // for the reloaded scene.
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);
        Resume();
    }
    public void QuitToMenu()
    {
        // Time scale persists across scene loads, so it is reset first; otherwise a paused scale
        // of 0 would carry into the menu.
        Time.timeScale = 1f;
        SceneManager.LoadSceneAsync("000 MainMenu");
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
