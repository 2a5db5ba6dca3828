/*
 * An objective to destroy a list of ObjectHealth targets, showing a destroyed-over-total counter
 * in its name. Each frame it removes and counts targets whose health is at or below zero. An empty
 * list or a missing entry sets success. With no targets assigned, the component removes itself at
 * start.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectiveDestroyObjective : Objective
{
    [SerializeField] private List<ObjectHealth> objects = new List<ObjectHealth>();

    private string objname;
    private string status;
    private int objectsDestroyed;
    private int objectsTotal;

    // Start is called before the first frame update
    void Start()
    {
        if (objects.Count == 0)
        {
            // Destroy is deferred, so Start still finishes and sets the total.
            Destroy(this);
        }
        else if (objects.Count == 1)
        {
            objname = "Destroy objective";
        }
        else if (objects.Count >= 2)
        {
            objname = "Destroy objectives";
        }

        objectsTotal = objects.Count;
    }

    void Update()
    {
        status = "\n\t" + objectsDestroyed.ToString() + " / " + objectsTotal.ToString();
        ObjectiveName = objname + status;

        if (objects.Count > 0)
        {
            for (int i = 0; i < objects.Count; i++)
            {
                if (objects[i] == null)
                {
                    // A missing target completes the whole objective instead of counting as one
                    // destruction.
                    success = true;
                    continue;
                }
                // Health at or below zero counts, so a target that later respawns has already been
                // removed from the list and counted.
                if (objects[i].Health <= 0)
                {
                    if (ToggleDebug)
                    {
                        Debug.Log(objects[i].name + " destroyed and removed");
                    }
                    objects.RemoveAt(i);
                    objectsDestroyed++;
                }
            }
        }
        else
        {
            success = true;
        }
    }
}
