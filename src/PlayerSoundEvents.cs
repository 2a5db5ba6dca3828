/*
 * Serializable group of FMOD event references for player sounds, filled in the Inspector; it plays
 * nothing by itself.
 */
using UnityEngine;
using FMODUnity;

[System.Serializable]

class PlayerSoundEvents
{
    [SerializeField] public EventReference movement;
    [SerializeField] public EventReference boost;
    [SerializeField] public EventReference playerHit;
    [SerializeField] public EventReference playerDeath;

    [Space(10f)]
    [SerializeField] public EventReference healthCritical;
    [SerializeField] public EventReference incomingWarning;
}
