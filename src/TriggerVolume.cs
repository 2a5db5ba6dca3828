/*
 * A trigger component whose OnTriggerEnter is empty and whose two events are never invoked.
 */
using UnityEngine;
using UnityEngine.Events;

public class TriggerVolume : MonoBehaviour
{
    UnityEvent onEnter;
    UnityEvent onExit;
    private void OnTriggerEnter(Collider other)
    {
    }
}
