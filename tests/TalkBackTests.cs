using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Qiqi.Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Qiqi.Tests
{
    public class TalkBackTests : HostTest
    {
        const int Rate = SoundActivityRecorder.SAMPLE_RATE;

        // a 16-bit mono WAV of parts (seconds, Hz, amplitude) in the test's data dir; Hz 0 is silence
        string Wav(params (float s, float hz, float amp)[] parts)
        {
            var v = parts.SelectMany(p => Enumerable.Range(0, (int)(p.s * Rate)).Select(i => p.amp * Math.Sin(2 * Math.PI * p.hz * i / Rate))).ToArray();
            Directory.CreateDirectory(Host.DataPath);
            string path = Path.Combine(Host.DataPath, "mic.wav");
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write("RIFF".ToCharArray()); w.Write(36 + v.Length * 2); w.Write("WAVEfmt ".ToCharArray());
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(Rate); w.Write(Rate * 2); w.Write((short)2); w.Write((short)16);
                w.Write("data".ToCharArray()); w.Write(v.Length * 2);
                foreach (var x in v) w.Write((short)(x * 32767));
            }
            return path;
        }

        // runs the loop, gives each frame's time and recorder state
        List<(float t, RecordState s)> Run(SoundActivityRecorder sar, float seconds)
        {
            var seen = new List<(float, RecordState)>();
            for (float t = 0; t < seconds; t += Program.FrameTime)
            {
                Host.Frame(Program.FrameTime);
                seen.Add((t, sar.State));
            }
            return seen;
        }

        static float Hz(float[] v, int from, int to)
        {
            int up = 0;
            for (int i = from + 1; i < to; i++) if (v[i - 1] < 0 && v[i] >= 0) up++;
            return up * (float)Rate / (to - from);
        }

        [Fact]
        public void SpeechIsRecordedPitchedUpEchoedAndBackToStandby()
        {
            Load("Main");
            var sar = UnityEngine.Object.FindObjectOfType<SoundActivityRecorder>();
            Assert.Equal(RecordState.Standby, sar.State);
            Do("mic " + Wav((1.5f, 0, 0), (1.5f, 300, 0.5f), (1f, 0, 0)));
            var seen = Run(sar, 1.7f);
            Assert.Equal(RecordState.Recording, sar.State);
            Assert.True(sar.IsRecording);
            Assert.Equal(1, GameObject.Find("SoundIndicator/Sphere").GetComponent<Renderer>().sharedMaterial.color.r);
            Assert.Equal(0, GameObject.Find("SoundIndicator/Sphere").GetComponent<Renderer>().sharedMaterial.color.g);
            Assert.Equal(sar.CurrentDB, UnityEngine.Object.FindObjectOfType<Slider>().value);
            Assert.Equal(sar.BaselineDb.ToString("0.000"), GameObject.Find("SoundIndicator/slider/baseline").GetComponent<Text>().text);
            seen.AddRange(Run(sar, 12f).Select(x => (x.t + 1.7f, x.s)));

            var rec = seen.Where(x => x.s == RecordState.Recording).Select(x => x.t).ToArray();
            Assert.InRange(rec.First(), 1.5f, 1.7f);          // the speech starts it
            Assert.InRange(rec.Last(), 3f, 6f);               // the quiet after it ends it
            Assert.Contains(seen, x => x.s == RecordState.Echoing && x.t > rec.Last());
            Assert.Equal(RecordState.Standby, sar.State);
            Assert.False(sar.IsRecording);
            Assert.Contains("sound recording started.", Screen);
            Assert.Contains("sound recording ended because of no sound detected.", Screen);
            Assert.Contains("[unity] sound: echo on voice", Screen);

            // a third of a second before the speech, then the speech at 1.55 times its pitch
            float[] r = sar.RecordedSamples;
            int first = Array.FindIndex(r, x => Math.Abs(x) > 0.1f), last = Array.FindLastIndex(r, x => Math.Abs(x) > 0.1f);
            Assert.InRange(first, Rate / 5, Rate / 3);
            Assert.InRange(last - first, Rate * 1.3f, Rate * 1.7f);
            Assert.InRange(Hz(r, first + Rate / 10, last - Rate / 10), 455f, 475f);
        }

        [Fact]
        public void TheFrameThatStartsTheRecordingIsWrittenOnce()
        {
            Load("Main");
            var sar = UnityEngine.Object.FindObjectOfType<SoundActivityRecorder>();
            Do("mic " + Wav((1.5f, 0, 0), (1.5f, 300, 0.5f), (1f, 0, 0)));
            Run(sar, 5f);
            float[] r = sar.RecordedSamples;
            int first = Array.FindIndex(r, x => Math.Abs(x) > 0.1f), last = Array.FindLastIndex(r, x => Math.Abs(x) > 0.1f);
            Assert.InRange(last - first, Rate * 1.49f, Rate * 1.52f);   // the 1.5 s of speech, none of it twice
        }

        [Fact]
        public void LevelMustRiseTheDifferAboveTheQuietBaseline()
        {
            Load("Main");
            var sar = UnityEngine.Object.FindObjectOfType<SoundActivityRecorder>();
            // quiet at -30 dB (long enough to fill the baseline), then -15 dB, then 0 dB
            Do("mic " + Wav((4.5f, 200, 0.0045f), (0.5f, 200, 0.025f), (1f, 200, 0.14f)));
            Run(sar, 4.5f);
            Assert.InRange(sar.BaselineDb, -31f, -29f);
            Assert.DoesNotContain(Run(sar, 0.5f), x => x.s == RecordState.Recording);
            Assert.InRange(sar.BaselineDb, -31f, -29f);   // louder levels do not raise the baseline
            Run(sar, 0.2f);
            Assert.True(sar.IsRecording);
        }

        [Fact]
        public void AFullBufferEndsTheRecording()
        {
            Load("Main");
            var sar = UnityEngine.Object.FindObjectOfType<SoundActivityRecorder>();
            Do("mic " + Wav((1f, 0, 0), (11f, 300, 0.5f)));
            var seen = Run(sar, 11.5f);
            Assert.Contains("force end sound recording.", Screen);
            Assert.True(sar.CurrentRecordedSampleIndex >= sar.RecordedSamples.Length);
            Assert.InRange(seen.Where(x => x.s == RecordState.Recording).Max(x => x.t), 10.5f, 11.3f);
        }

        [Fact]
        public void RecordingSettingOffStopsRecorderAndEchoerUntilOn()
        {
            Load("Main");
            var sar = UnityEngine.Object.FindObjectOfType<SoundActivityRecorder>();
            var echo = UnityEngine.Object.FindObjectOfType<CharEchoActivity>();
            var anim = sar.GetComponent<Animator>();
            Do("mic " + Wav((1f, 0, 0), (4f, 300, 0.5f)));
            Run(sar, 0.5f);

            GNotify.Player.Send("recording_setting", this, "off");
            Assert.False(sar.enabled);
            Assert.False(echo.enabled);
            anim.Play("listen");
            Run(sar, 1f);
            Assert.False(sar.enabled);   // no state turns them on while off, the speech is not heard
            Assert.False(sar.IsRecording);
            anim.Play("idle");
            Run(sar, 0.1f);

            GNotify.Player.Send("recording_setting", this, "on");
            Run(sar, 0.1f);
            Assert.True(sar.enabled);
            Assert.True(echo.enabled);
            Run(sar, 1f);
            Assert.True(sar.IsRecording);

            // off in the middle of a recording ends it
            GNotify.Player.Send("recording_setting", this, "off");
            Assert.False(sar.IsRecording);
            Assert.Equal(RecordState.Standby, sar.State);
            GNotify.Player.Send("recording_setting", this, "on");

            // a state the interrupt does not list turns both off, a listed one back on
            anim.Play("eat");
            Run(sar, 0.1f);
            Assert.False(sar.enabled);
            Assert.False(echo.enabled);
            anim.Play("idle");
            Run(sar, 0.1f);
            Assert.True(sar.enabled);
            Assert.True(echo.enabled);
        }
    }
}
