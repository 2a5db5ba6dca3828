/*
 * A timed reach objective. Once active, it counts down from timer and shows the remaining time in
 * its name. Reaching the trigger before the countdown ends sets success; running out first sets
 * fail.
 */
using UnityEngine;

public class ObjectiveReachObjectiveInTime : Objective
{
    [SerializeField] private bool toggleVisibleOnTrigger = true;
    [SerializeField] private float timer = 15f;

    private string objname;
    private string status;

    bool isTimerRunning;
    void Start()
    {
        objname = "Reach Objective";
    }

    void Update()
    {
        if (!active)
        {
            return;
        }

        // Starts the countdown on the first active frame while the objective is unresolved.
        if(!isTimerRunning && !fail && !success)
        {
            isTimerRunning = true;
        }

        // Above 10 seconds, whole seconds are shown, and two decimals below that; e.g. 12.4 shows
        // "12" and 7.256 shows "7.26".
        if (timer > 10)
        {
            status = "\n\t" + timer.ToString("0");
        }
        else
        {
            status = "\n\t" + timer.ToString("0.00");
        }
        ObjectiveName = objname + status;

        // Timer ticks only while active and unresolved; on success it stops, and only running out
        // unreached sets fail.
        if (timer > 0 && isTimerRunning)
        {
            timer -= Time.deltaTime;
        }
        else if (!success)
        {
            timer = 0;
            fail = true;
            isTimerRunning = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Entry after failure is ignored, so a late arrival cannot turn a fail into a success.
        if (other.CompareTag("Player") && !fail)
        {
            success = true;
            isTimerRunning = false;

            if (toggleVisibleOnTrigger)
            {
                if (gameObject.TryGetComponent<MeshRenderer>(out var m))
                    m.enabled = false;
                if (gameObject.TryGetComponent<BoxCollider>(out var bc))
                    bc.enabled = false;
                if (gameObject.TryGetComponent<MeshCollider>(out var mc))
                    mc.enabled = false;
            }
        }
    }
}
