// Stand-in for Unity's audio: AudioClip, AudioSource, Microphone (plain; plays nothing: a sound is a report line,
// its time passes with Host.Tick; the one microphone hears a WAV file that the host names with Microphone.Feed).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public partial class AudioClip : Object
    {
        float[] data;   // interleaved; made on first write (a silent clip holds none)
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return (float)samples / frequency; } }
        internal float[] Data { get { return data ?? (data = new float[samples * channels]); } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }

        // blank placeholder for missing sound art
        public static AudioClip Silent(string name, float seconds) { return Create(name, (int)(seconds * 44100), 1, 44100, false); }

        // offsetSamples counts sample frames; reading or writing past the end wraps to the start, as in Unity
        public bool GetData(float[] buffer, int offsetSamples)
        {
            int n = samples * channels;
            if (n == 0) return false;
            for (int i = 0, j = offsetSamples * channels % n; i < buffer.Length; i++, j = (j + 1) % n) buffer[i] = data == null ? 0f : data[j];
            return true;
        }

        public bool SetData(float[] buffer, int offsetSamples)
        {
            int n = samples * channels;
            if (n == 0) return false;
            for (int i = 0, j = offsetSamples * channels % n; i < buffer.Length; i++, j = (j + 1) % n) Data[j] = buffer[i];
            return true;
        }

        // reads a PCM WAV (8/16/24/32-bit integer or 32/64-bit float), named after the file
        public static AudioClip FromWav(string path)
        {
            byte[] b = File.ReadAllBytes(path);
            int format = 1, ch = 1, rate = 44100, bits = 16, pos = 12;
            while (pos + 8 <= b.Length)
            {
                string id = Encoding.ASCII.GetString(b, pos, 4);
                int size = BitConverter.ToInt32(b, pos + 4);
                pos += 8;
                if (id == "fmt ")
                {
                    format = BitConverter.ToUInt16(b, pos); ch = BitConverter.ToUInt16(b, pos + 2);
                    rate = BitConverter.ToInt32(b, pos + 4); bits = BitConverter.ToUInt16(b, pos + 14);
                    if (format == 0xFFFE) format = BitConverter.ToUInt16(b, pos + 24);   // WAVE_FORMAT_EXTENSIBLE
                }
                else if (id == "data")
                {
                    int bps = bits / 8, count = Math.Min(size, b.Length - pos) / bps;
                    AudioClip clip = Create(Path.GetFileNameWithoutExtension(path), count / ch, ch, rate, false);
                    float[] d = clip.Data;
                    for (int i = 0; i < count / ch * ch; i++)
                    {
                        int o = pos + i * bps, v = 0;
                        if (format == 3) d[i] = bits == 64 ? (float)BitConverter.ToDouble(b, o) : BitConverter.ToSingle(b, o);
                        else if (bits == 8) d[i] = (b[o] - 128) / 128f;
                        else
                        {
                            for (int k = 0; k < bps; k++) v |= b[o + k] << (8 * (4 - bps + k));
                            d[i] = v / 2147483648f;
                        }
                    }
                    return clip;
                }
                pos += size + (size & 1);
            }
            throw new InvalidDataException("no WAV data in " + path);
        }
    }

    public partial class AudioSource : Behaviour
    {
        static double clock;   // audio time, advanced by Host.Tick
        static AudioSource() { Host.Tick += dt => clock += dt; }

        bool started;
        double endAt, oneShotEnd;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;

        public bool isPlaying
        {
            get { return this != null && enabled && gameObject.activeInHierarchy && ((started && (loop || clock < endAt)) || clock < oneShotEnd); }
        }

        public void Play() { Play(0UL); }

        // delay in samples at 44.1 kHz
        public void Play(ulong delay)
        {
            if (clip == null || !enabled || !gameObject.activeInHierarchy) return;
            started = true;
            endAt = clock + delay / 44100.0 + clip.length;
            Host.Report("sound: " + clip.name + " on " + gameObject.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null || !enabled || !gameObject.activeInHierarchy) return;
            oneShotEnd = Math.Max(oneShotEnd, clock + clip.length);
            Host.Report("sound: " + clip.name + " on " + gameObject.name);
        }

        public void Stop() { started = false; oneShotEnd = 0; }
    }

    // one device; the host feeds it a WAV (mixed to mono, resampled), silence before and after
    public static partial class Microphone
    {
        static float[] feed;
        static int feedRate;
        static long feedPos, written;
        static AudioClip clip;
        static bool loop, recording;
        static double recTime;

        static Microphone()
        {
            Host.Tick += Advance;
            Host.OnReset += () => { recording = false; clip = null; feed = null; };
        }

        public static string[] devices { get { return new[] { "Microphone" }; } }

        // what the microphone hears from now on (from the start of the recording if none runs yet)
        public static void Feed(string wavPath)
        {
            AudioClip w = AudioClip.FromWav(wavPath);
            float[] d = w.Data;
            feed = new float[w.samples];
            for (int i = 0; i < d.Length; i++) feed[i / w.channels] += d[i] / w.channels;
            feedRate = w.frequency;
            feedPos = 0;
            Host.Report("mic: " + wavPath);
        }

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            Microphone.loop = loop;
            recording = true;
            recTime = 0;
            written = 0;
            return clip;
        }

        public static int GetPosition(string deviceName) { return recording ? (int)(written % clip.samples) : 0; }
        public static void End(string deviceName) { recording = false; }

        static void Advance(float dt)
        {
            if (!recording) return;
            long target = (long)((recTime += dt) * clip.frequency);
            float[] d = clip.Data;
            for (; written < target; written++, feedPos++)
            {
                if (!loop && written >= clip.samples) { recording = false; break; }
                double at = (double)feedPos * feedRate / clip.frequency;
                int i = (int)at;
                d[written % clip.samples] = feed == null || i + 1 >= feed.Length ? 0f : (float)(feed[i] + (feed[i + 1] - feed[i]) * (at - i));
            }
        }
    }
}
