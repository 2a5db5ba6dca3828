/*
 * Base state for a mission objective. ObjectiveManager sets active and reads success, and
 * subclasses update the displayed name and set success or fail. An active objective marks itself
 * failed once the player is no longer alive.
 */
using UnityEngine;

public class Objective : MonoBehaviour
{
    [HideInInspector] private string objectiveName = "";

    [HideInInspector] public bool active;
    [HideInInspector] public bool success;
    [HideInInspector] public bool fail;

    private bool toggleDebug;
    private PlayerMovementInitial player;

    void Start()
    {
        player = FindObjectOfType<PlayerMovementInitial>();
    }

    private void Update()
    {
        // Fail is only ever set here, never cleared.
        if(!player.GetAlive() && active && !fail)
        {
            fail = true;
        }
    }


    public string ObjectiveName
    {
        get { return objectiveName; }
        set { objectiveName = value; }
    }

    public bool ToggleDebug
    {
        get { return toggleDebug; }
        set { toggleDebug = value; }
    }
}
