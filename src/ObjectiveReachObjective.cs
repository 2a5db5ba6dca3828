/*
 * An objective that succeeds when the player enters its trigger. It can hide its renderer and
 * disable its box and mesh colliders, so the marker vanishes and stops triggering.
 */
using UnityEngine;

public class ObjectiveReachObjective : Objective
{
    [SerializeField] private bool toggleVisibleOnTrigger = true;

    // Start is called before the first frame update
    void Start()
    {
        ObjectiveName = "Reach Objective";
    }

    // Update is called once per frame
    void Update()
    {
        if (!active)
        {
            return;
        }
    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Success is set on entry whether or not this objective is active yet.
            success = true;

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
