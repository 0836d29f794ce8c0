// Replacement for the SoundTouch plugin's C# wrapper: a binding to Debian's libsoundtouch1
// (libSoundTouchDll.so.1, its C API, float samples) that does the real pitch shift.
using System;
using System.Runtime.InteropServices;

// SoundTouch's own setting numbers (SoundTouch.h)
public enum SoundTouchSettings
{
    SETTING_SEQUENCE_MS = 3,
    SETTING_SEEKWINDOW_MS = 4,
    SETTING_OVERLAP_MS = 5
}

public class SoundTouchWrapper : IDisposable
{
    const string Lib = "libSoundTouchDll.so.1";
    [DllImport(Lib)] static extern IntPtr soundtouch_createInstance();
    [DllImport(Lib)] static extern void soundtouch_destroyInstance(IntPtr h);
    [DllImport(Lib)] static extern void soundtouch_setPitch(IntPtr h, float pitch);
    [DllImport(Lib)] static extern void soundtouch_setSampleRate(IntPtr h, uint rate);
    [DllImport(Lib)] static extern void soundtouch_setChannels(IntPtr h, uint channels);
    [DllImport(Lib)] static extern int soundtouch_setSetting(IntPtr h, int id, int value);
    [DllImport(Lib)] static extern void soundtouch_putSamples(IntPtr h, float[] samples, uint numSamples);
    [DllImport(Lib)] static extern uint soundtouch_receiveSamples(IntPtr h, float[] outBuffer, uint maxSamples);
    [DllImport(Lib)] static extern void soundtouch_clear(IntPtr h);

    IntPtr handle = soundtouch_createInstance();

    public void SetSetting(SoundTouchSettings setting, int value) { soundtouch_setSetting(handle, (int)setting, value); }
    public void SetPitch(float pitch) { soundtouch_setPitch(handle, pitch); }
    public void SetSampleRate(int rate) { soundtouch_setSampleRate(handle, (uint)rate); }
    public void SetChannels(int channels) { soundtouch_setChannels(handle, (uint)channels); }
    // numSamples / maxSamples count sample frames (one value per channel each)
    public void PutSamples(float[] samples, uint numSamples) { soundtouch_putSamples(handle, samples, numSamples); }
    public uint ReceiveSamples(float[] outBuffer, uint maxSamples) { return soundtouch_receiveSamples(handle, outBuffer, maxSamples); }
    public void Clear() { soundtouch_clear(handle); }

    public void Dispose()
    {
        if (handle != IntPtr.Zero) { soundtouch_destroyInstance(handle); handle = IntPtr.Zero; }
    }
}
