/*
 * An objective that succeeds after a wait. Once active, it counts timer down and shows the
 * remaining time in its name, using whole seconds above 10 and two decimals at or below 10.
 */
using UnityEngine;

public class ObjectiveWaitForTime : Objective
{
    [SerializeField] private float timer = 15f;

    private string objname;
    private string status;

    bool isTimerRunning;

    void Start()
    {
        objname = "Wait for time";
    }

    void Update()
    {
        if (!active)
        {
            return;
        }

        if (!isTimerRunning && !fail && !success)
        {
            isTimerRunning = true;
        }

        if (timer > 10)
        {
            status = "\n\t" + timer.ToString("0");
        }
        else
        {
            status = "\n\t" + timer.ToString("0.00");
        }
        ObjectiveName = objname + status;

        if (timer > 0 && isTimerRunning)
        {
            timer -= Time.deltaTime;
        }
        else
        {
            // A countdown that reaches zero, or a timer set to zero or below, is clamped to 0 and
            // succeeds.
            timer = 0;
            success = true;
            isTimerRunning = false;
        }
    }
}
