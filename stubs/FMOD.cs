// A plain stand-in for FMOD's Unity integration (FMODUnity); it is not FMOD, and no sound plays here.
namespace FMODUnity
{
    [System.Serializable]
    public struct EventReference { }
}
