/*
 * Lets the player trigger a one-time interaction while standing inside this object's trigger
 * volume. Enter and exit events fire only while the object is still interactable and unused. The
 * interact event fires once, on a stay frame when the player's activate flag is set, and the
 * object then locks itself. ObjectiveActivateObjective switches AbleToInteract and polls
 * hasBeenInteractedWith to count progress.
 */
using UnityEngine;
using UnityEngine.Events;

public class InteractibleObject : MonoBehaviour
{
    [Space(5f)]
    [SerializeField] private bool ableToInteract = true;
    [SerializeField] private UnityEvent onInteract;
    [SerializeField] private UnityEvent onEnter;
    [SerializeField] private UnityEvent onExit;

    [HideInInspector] public bool hasBeenInteractedWith;

    private PlayerMovementInitial player;
    void Start()
    {
        // The player is looked up once here; OnTriggerStay reads its activate flag on every stay
        // frame.
        player = FindObjectOfType<PlayerMovementInitial>();
    }

    private void OnTriggerStay(Collider other)
    {
        if (hasBeenInteractedWith)
        {
            return;
        }

        if (other.CompareTag("Player") && ableToInteract && player.activate)
        {
            onInteract?.Invoke();
            // Both flags are set, so later stays, enters and exits are all ignored.
            hasBeenInteractedWith = true;
            ableToInteract = false;
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !hasBeenInteractedWith && ableToInteract)
        {
            onEnter?.Invoke();
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") && !hasBeenInteractedWith && ableToInteract)
        {
            onExit?.Invoke();
        }
    }

    public bool AbleToInteract
    {
        get { return ableToInteract; }
        set { ableToInteract = value; }
    }
}
