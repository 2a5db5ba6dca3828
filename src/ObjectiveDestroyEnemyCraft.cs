/*
 * An objective to destroy a list of enemies, showing a killed-over-total counter in its name. Each
 * frame it removes and counts enemies whose armour has reached zero. An empty list or a missing
 * entry sets success. With no enemies assigned, the component removes itself at start.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectiveDestroyEnemyCraft : Objective
{
    [SerializeField] private List<EnemyBehaviour> enemies = new List<EnemyBehaviour>();

    private string objname;
    private string status;
    private int enemiesKilled;
    private int enemiesTotal;

    // Start is called before the first frame update
    void Start()
    {
        if (enemies.Count == 0)
        {
            // Destroy is deferred, so Start still finishes and sets the total.
            Destroy(this);
        }
        else if (enemies.Count == 1)
        {
            objname = "Destroy Enemy Craft";
        }
        else if (enemies.Count >= 2)
        {
            objname = "Destroy Enemy Crafts";
        }

        enemiesTotal = enemies.Count;
    }

    // Update is called once per frame
    void Update()
    {
        // E.g. 2 of 3 killed appends a new tabbed line reading "2 / 3" to the name.
        status = "\n\t" + enemiesKilled.ToString() + " / " + enemiesTotal.ToString();
        ObjectiveName = objname + status;

        if (enemies.Count > 0)
        {
            for (int i = 0; i < enemies.Count; i++)
            {
                if(enemies[i] == null)
                {
                    // A missing enemy completes the whole objective instead of counting as one
                    // kill.
                    success = true;
                    continue;
                }
                // Death is judged by armourPoints reaching zero, not by the enemy object being
                // destroyed.
                if (enemies[i].armourPoints <= 0)
                {
                    if (ToggleDebug)
                    {
                        Debug.Log(enemies[i].enemyName + " killed and removed");
                    }
                    enemies.RemoveAt(i);
                    enemiesKilled++;
                }
            }
        }
        else
        {
            success = true;
        }
    }
}
