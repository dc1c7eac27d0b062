namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpAttackStart, KOpAudio.
    /// </summary>
    public enum E_ActionSoundType
    {
        PlayStart = 0,
        PlaySpeak = 1,
    }
}
