using UnityEngine;

/// <summary>
/// Terminal objective; its name is what ObjectiveManager checks to start the exit sequence.
/// </summary>
public class SortieComplete : Objective
{
    // Start is called before the first frame update
    void Start()
    {
        ObjectiveName = "Sortie complete";
    }

    // Update is called once per frame
    void Update()
    {
        if (!active)
        {
            return;
        }
    }
}
