// Stand-in for the iPhoneSpeaker native plugin (routes iOS audio to the loudspeaker): plain, reports only.
public static class iPhoneSpeaker
{
    public static void ForceToSpeaker() { UnityEngine.Host.Report("speaker: forced to speaker"); }
}
