/*
 * Runs objectives in list order. The objective at currentObjectiveIndex is marked active. When it
 * reports success, it is deactivated and the next one is activated; the last objective stays
 * current once it succeeds. Other scripts read the current objective through GetCurrentObjective
 * or force completion with ProgressToNextObjective. When the current objective's name reads
 * "Sortie complete", a six-second exit sequence frees the cursor and returns to the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectiveManager : MonoBehaviour
{
    [SerializeField] public List<Objective> objectives = new List<Objective>();

    private Objective currentObjective;
    /// <summary>
    /// Serialized so a scene can start partway through the list; it must be a valid index.
    /// </summary>
    [SerializeField] private int currentObjectiveIndex;

    [Space(8f)]
    [SerializeField] MenuButtonFunctions mbf;

    bool startExitSequence;

    // Start is called before the first frame update
    void Start()
    {
        if (objectives.Count == 0)
        {
            // An empty list gets a placeholder objective added to this object, so Update always
            // has an entry to index.
            currentObjective = gameObject.AddComponent<Objective>();
            currentObjective.ObjectiveName = "--No current objective--";
            objectives.Add(currentObjective);
        }
        else
        {
            currentObjective = objectives[currentObjectiveIndex];
        }

        currentObjective.active = true;

        if(mbf == null)
        {
            mbf = FindObjectOfType<MenuButtonFunctions>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (objectives[currentObjectiveIndex].active)
        {
            currentObjective = objectives[currentObjectiveIndex];
        }

        if (currentObjective.success)
        {
            currentObjective.active = false;
            // Advances only if another objective exists; the last objective stays current with
            // success set.
            if(objectives.Count > currentObjectiveIndex + 1)
            {
                currentObjectiveIndex++;
                currentObjective = objectives[currentObjectiveIndex];
                currentObjective.active = true;
            }
        }

        // The coroutine sets startExitSequence before its first wait, so the sequence starts only
        // once.
        if(currentObjective.ObjectiveName == "Sortie complete" && !startExitSequence)
        {
            StartCoroutine(ExitSequence());
        }
    }

    public Objective GetCurrentObjective()
    {
        return currentObjective;
    }

    public void ProgressToNextObjective()
    {
        currentObjective.success = true;
    }

    /// <summary>
    /// Passing false also clears success.
    /// </summary>
    public void ProgressToNextObjective(bool value)
    {
        currentObjective.success = value;
    }

    IEnumerator ExitSequence()
    {
        startExitSequence = true;

        yield return new WaitForSeconds(6f);

        // The cursor is freed because the pause logic may have locked and hidden it.
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        mbf.QuitToMenu();
    }
}
