/*
 * Fires a configurable UnityEvent once, a set number of seconds after StartTimer is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class EventAfterTime : MonoBehaviour
{
[SerializeField] private UnityEvent runOnTimerEnd;
[SerializeField] private float timer = 5f;

public void StartTimer()
    {
        // Each call starts its own coroutine, so calling StartTimer twice schedules the event
        // twice.
        StartCoroutine(RunEventAfterTimer());
    }
private void Update()
{
}
private IEnumerator RunEventAfterTimer()
{
    yield return new WaitForSeconds(timer);

    runOnTimerEnd.Invoke();
}

}
