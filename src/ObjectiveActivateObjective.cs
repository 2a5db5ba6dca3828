/*
 * An objective completed by using a list of InteractibleObjects. At start, the objects are
 * interactable only if canInteractBeforeObjective is set, and all of them are enabled on the first
 * frame this objective is active. Each frame, used objects are removed from the list and counted.
 * When the list is empty, success is set only if succeedOnFinalInteract is on; otherwise a call
 * such as ObjectiveManager.ProgressToNextObjective must set it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ObjectiveActivateObjective : Objective
{
    [SerializeField] private List<InteractibleObject> objects = new List<InteractibleObject>();
    [Tooltip("Uncheck this if using \"EventAfterTime\" and progressing the objective there.")]
    [SerializeField] private bool succeedOnFinalInteract = true;
    [SerializeField] private bool canInteractBeforeObjective = false;

    private string objname;
    private int objectsInteractedWith;
    private int objectsTotal;
    /// <summary>
    /// Makes the enabling happen only on the first active frame instead of on every frame.
    /// </summary>
    bool firstactive;

    void Start()
    {
        objname = "Interact with objective";
        ObjectiveName = objname;

        objectsTotal = objects.Count;
        SetInteractible(canInteractBeforeObjective);
    }

    void Update()
    {
        if (active && !firstactive)
        {
            SetInteractible(true);
            firstactive = true;
        }

        if (objects.Count > 0)
        {
            for (int i = 0; i < objects.Count; i++)
            {
                // A destroyed or unassigned entry marks the whole objective as succeeded at once.
                if (objects[i] == null)
                {
                    success = true;
                    continue;
                }
                 
                if (objects[i].hasBeenInteractedWith)
                {
                    objects.RemoveAt(i);
                    objectsInteractedWith++;
                }
            }
            
        }
        else
        {
            // Keeps any success already set elsewhere; with succeedOnFinalInteract off, an empty
            // list alone does not complete the objective.
            success = success || succeedOnFinalInteract;
            return;
        }
    }

    /// <summary>
    /// Applies the flag to every non-null entry.
    /// </summary>
    private void SetInteractible(bool ableToInteract)
    {
        if(objects.Count > 0)
        {
            for (int i = 0; i < objects.Count; i++)
            {
                if (objects[i] == null)
                {
                    continue;
                }
                objects[i].AbleToInteract = ableToInteract;
            }
        }
    }
}
