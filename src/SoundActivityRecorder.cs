/*
 * Listens to the first microphone through a looping 15-second clip and records a pitch-shifted
 * copy of sounds that rise clearly above the background. Each Update reads the samples added since
 * the last frame and turns their RMS into dB. maxDb holds the peak, decaying at dbDropSpd per
 * second. Recording starts when maxDb reaches the background average plus recordDifferDb, first
 * copying a third of a second of earlier audio. It stops when the level stays below that gate
 * beyond lingerDuration, or when RecordedSamples fills. Samples pass through SoundTouch at pitch
 * 1.55 before storage, and quiet peaks feed the background average while idle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SoundActivityRecorder : MonoBehaviour {

    public const int SAMPLE_RATE = 44100;
    /// <summary>
    /// Floor for every dB value; the peak never decays below it.
    /// </summary>
    private const float LOWEST_DB_VAL = -60f;
    private const int BUFFER_LENGTH = 2048;
    /// <summary>
    /// The background buffer grows to 129 entries, because adding stops only once Count exceeds
    /// this value; after that it swaps the oldest entry for the newest.
    /// </summary>
    private const int AVG_DB_BUFFER_LENGTH = 128;

    public AudioSource recorder;

    public float maxRecordingTime = 60.0f;
    public float dbDropSpd;
    public float maxDbGate;
	public float recordDifferDb = 20f;
    public float lingerDuration;
    public float recordingSpacing;

    private AudioClip clip;
    private float[] bufferSamples;
    /// <summary>
    /// Peak level in dB, kept between -60 and 20.
    /// </summary>
    private float maxDb;
    /// <summary>
    /// Seconds the recording may continue below the gate before it stops.
    /// </summary>
    private float lingerTimeLeft;
    /// <summary>
    /// Clip write position seen on the previous frame; the samples between it and the current
    /// position are the new ones.
    /// </summary>
    private int lastMicPos;
    /// <summary>
    /// Cooldown after a recording ends, during which no new one can start.
    /// </summary>
    private float recordingSpacingTime;
    /// <summary>
    /// Stays true until the microphone has started in Start; Update does nothing while it is true.
    /// </summary>
    private bool isPending = true;
    private DbCalculation dbCal;
    private Queue<float> avgDbBuffer;
    private float warningTime;
    private SoundTouchWrapper st;

    public int SampleRate { get; private set; }
    public bool IsRecording { get; private set; }
    public float CurrentDB { get{ return maxDb; } }
    public float BaselineDb { get { return GetAverageDb(); } }
    public int CurrentRecordedSampleIndex { get; private set; }
    public float[] RecordedSamples { get; private set; }
    public RecordState State { get; set; }

    void Awake()
    {
        State = RecordState.Unavailable;
        avgDbBuffer = new Queue<float>();
        dbCal = new DbCalculation();
    }

    void OnDestroy()
    {
        if (!isPending)
        {
            Microphone.End(Microphone.devices[0]);
            st.Dispose();
        }
            
    }

    IEnumerator Start()
    {
        if (maxRecordingTime <= 1)
        {
            throw new ArgumentNullException("maxRecordingTime must greater or equal to 1!");           
        }

        bufferSamples = new float[BUFFER_LENGTH];

        if (Microphone.devices.Length > 0)
        {
            // If any step here throws DllNotFoundException, isPending stays true and State stays
            // Unavailable, so Update and OnDisable do nothing.
            try
            {
                SampleRate = SAMPLE_RATE;

                CreateRecordingSoundClip();

                // Sized for the full maximum length: 44100 Hz * 60 s * 1 channel gives 2,646,000
                // floats.
                RecordedSamples = new float[(int)(SampleRate * maxRecordingTime * clip.channels)];

                recorder.loop = true;
                recorder.Play(4096UL);

                isPending = false;
                State = RecordState.Standby;
            }
            catch (DllNotFoundException)
            {

            }
        }

        yield return null;
    }

    void Update()
    {
        if (isPending) return;

        // Echoing returns before lastMicPos is updated, so the samples captured meanwhile are
        // handled as one span on the next frame.
        if (State == RecordState.Echoing) return;

        int micPos = Microphone.GetPosition(Microphone.devices[0]);
        
        // During the cooldown new samples are neither measured nor stored, but lastMicPos still
        // advances below, so those samples are skipped.
        if (recordingSpacingTime > 0)
        {
            recordingSpacingTime = Mathf.Max(0, recordingSpacingTime - Time.deltaTime);
        }
        else
        {
            // The gate follows the background: a background of -40 dB with recordDifferDb 20 gives
            // -20 dB.
            float gate = GetAverageDb() + recordDifferDb;

            // Stopping needs the peak below the gate and the linger time used up.
            if (maxDb < gate && lingerTimeLeft <= 0 && IsRecording)
            {
                StopRecording();
                Debug.Log("sound recording ended because of no sound detected.");
            }
            else if (maxDb >= gate)
            {
                if (!IsRecording)
                {
                    // Pre-roll up to the last position; this frame's new samples are written below
                    int start = Mathf.Max(0, lastMicPos - SampleRate / 3);

                    // The pre-roll start is clamped at 0 rather than wrapped; with lastMicPos
                    // 10000 at 44100 Hz, 10000 - 14700 becomes 0.
                    CurrentRecordedSampleIndex = 0;
                    HandleSamples(clip, start, lastMicPos, false, true);

                    State = RecordState.Recording;
                    Debug.Log("sound recording started.");
                }
                IsRecording = true;
            }

            if (lastMicPos != micPos)
            {
                if (IsRecording)
                {
                    // Go only within "newly" added samples
                    HandleSamples(clip, lastMicPos, micPos, true, true);

                    // Reaching the end of RecordedSamples ends the take, and st.Clear drops
                    // anything still buffered in SoundTouch.
                    if (CurrentRecordedSampleIndex >= RecordedSamples.LongLength)
                    {
                        StopRecording();
                        st.Clear();
                        Debug.Log("force end sound recording.");
                    }
                }
                else
                {
                    // While not recording, the new samples only feed the dB measurement.
                    HandleSamples(clip, lastMicPos, micPos, true, false);
                }


                // Evaluate averages everything passed to SetSamples since its last call, here this
                // frame's new samples, and resets the sums.
                float db = dbCal.Evaluate();

                if (db < LOWEST_DB_VAL)
                {
                    db = LOWEST_DB_VAL;
                }
                else if (db > 20)
                {
                    db = 20;
                }

                // Peak hold: a louder value replaces maxDb at once, and a quieter one lets it fall
                // by dbDropSpd * deltaTime; 30 dB/s over 0.02 s is a drop of 0.6 dB.
                if (maxDb < db)
                {
                    maxDb = db;
                }
                else
                {
                    maxDb = Mathf.Max(LOWEST_DB_VAL, maxDb - dbDropSpd * Time.deltaTime);
                }

                // Any frame at or above the gate refills the linger time, so short pauses inside a
                // sound do not end the recording.
                if (maxDb >= gate)
                {
                    lingerTimeLeft = lingerDuration;
                }
                else
                {
                    lingerTimeLeft = Mathf.Max(0, lingerTimeLeft - Time.deltaTime);
                }

                this.DbDetect();
            }
        }

        // Set even during the cooldown.
        lastMicPos = micPos;
    }

    void HandleSamples(AudioClip clip, int start, int end, bool calculateDb, bool processAudio)
    {
        // end < start means the write position wrapped past the end of the looping clip, so the
        // tail up to clip.samples is read first and then the head from 0. With 661500 samples (15
        // s at 44100 Hz), start 660000 and end 1000, it reads 660000..661499 and then 0..999.
        if (end < start)
        {
            // Manage roll over to avoid having data loss
            int numSamples = clip.samples;
            while (start < numSamples)
            {
                clip.GetData(bufferSamples, start);
                // Only length samples of the filled buffer belong to this span; start still steps
                // by a full buffer, which ends the loop once the limit is passed.
                int length = Mathf.Min(bufferSamples.Length, numSamples - start);

                if (calculateDb)
                {
                    dbCal.SetSamples(bufferSamples, length);
                }

                if (processAudio)
                {
                    WriteSamples(bufferSamples, length);
                }


                start += bufferSamples.Length;
            }
            start = 0;
        }

        while (start < end)
        {
            clip.GetData(bufferSamples, start);
            int length = Mathf.Min(bufferSamples.Length, end - start);

            if (calculateDb)
            {
                dbCal.SetSamples(bufferSamples, length);
            }

            if (processAudio)
            {
                WriteSamples(bufferSamples, length);
            }

            start += bufferSamples.Length;
        }
    }

    void StopRecording()
    {
        IsRecording = false;
        lingerTimeLeft = lingerDuration;
        recordingSpacingTime = recordingSpacing;
        State = RecordState.Standby;
    } 

    void WriteSamples(float[] samples, int length = -1)
    {
        if (length <= 0)
        {
            length = samples.Length;
        }

        // SoundTouch counts samples per channel, so the length is divided by clip.channels; 2048
        // stereo floats are 1024 frames.
        st.PutSamples(samples, (uint)(length / clip.channels));
        int received = 0;
        // Drains all processed output, reusing samples as the output buffer, until SoundTouch
        // returns nothing.
        do
        {
            received = (int)st.ReceiveSamples(samples, (uint)(samples.Length / clip.channels));

            // Output is stored only while it fits in RecordedSamples; the index still advances,
            // which lets Update see that the buffer is full.
            if (CurrentRecordedSampleIndex + received < RecordedSamples.LongLength)
            {
               
                for (int i = 0; i < samples.LongLength; ++i)
                {
                    if (CurrentRecordedSampleIndex + i >= RecordedSamples.LongLength - 1)
                    {
                        break;
                    }
                    RecordedSamples[CurrentRecordedSampleIndex + i] = samples[i];
                }
            }

            CurrentRecordedSampleIndex += received;

        } while (received > 0);
    }

    void DbDetect()
    {
        // The background average learns only while not recording.
        if (IsRecording) return;

        float avg = GetAverageDb();
        // Until the buffer holds more than 128 values, every peak is added. After that, a peak
        // replaces the oldest value only when it is above -55 dB and either below the average or
        // at most half of recordDifferDb above it. With an average of -40 and recordDifferDb 20,
        // peaks up to -30 are taken, so loud sounds do not raise the background.
        if (avgDbBuffer.Count > AVG_DB_BUFFER_LENGTH)
        {
			if ( maxDb > -55f)
			{
                if (maxDb < avg || maxDb - avg <= recordDifferDb/2f)
                {
                    avgDbBuffer.Dequeue();
                    avgDbBuffer.Enqueue(maxDb);
                }
			}

        }
        else
        {
            avgDbBuffer.Enqueue(maxDb);
        }
    }

    void OnEnable()
    {
        // The peak starts at the floor whenever the component is enabled.
        maxDb = LOWEST_DB_VAL;
    }

    void OnDisable()
    {
        if (State == RecordState.Unavailable)
        {
            return;
        }

        // Disabling ends any recording in progress and starts the cooldown.
        StopRecording();
    }

    void CreateRecordingSoundClip()
    {
        st = new SoundTouchWrapper();
        st.SetSetting(SoundTouchSettings.SETTING_SEQUENCE_MS, 40);
        st.SetSetting(SoundTouchSettings.SETTING_SEEKWINDOW_MS, 15);
        st.SetSetting(SoundTouchSettings.SETTING_OVERLAP_MS, 8);
        st.SetPitch(1.55f);

        // The microphone writes into a looping 15-second clip, which is why HandleSamples must
        // handle wraparound.
        clip = Microphone.Start(Microphone.devices[0], true, 15, SampleRate);
        iPhoneSpeaker.ForceToSpeaker();
        st.SetSampleRate(SampleRate);
        // SoundTouch gets the clip's rate and channel count so it reads the clip's interleaved
        // data correctly.
        st.SetChannels(clip.channels);

        if (clip != null)
        {
            recorder.clip = clip;
        }
    }

    float GetAverageDb()
    {
        // With fewer than 12 values a fixed -5 dB is returned, which makes the gate high (15 dB
        // with recordDifferDb 20) until the background has been measured.
        if (avgDbBuffer.Count < 12)
        {
            return -5f;
        }

        float value = 0.0f;
        foreach (float db in avgDbBuffer)
        {
            value += db;
        }
        value /= avgDbBuffer.Count;

        // The average is capped at maxDbGate - recordDifferDb, so the gate never exceeds
        // maxDbGate.
        if (value > maxDbGate - recordDifferDb)
        {
            return maxDbGate - recordDifferDb;
        }

        return value;
    }

    /// <summary>
    /// Keeps a running sum of squared samples and their count over several SetSamples calls;
    /// Evaluate turns them into dB.
    /// </summary>
    private class DbCalculation
    {
        public float currentVal = 0.0f;
        public int totalLength = 0;

        public void SetSamples(float[] samples, int length)
        {
            if (length > samples.Length)
            {
                length = samples.Length;
            }

            for (int i = 0; i < length; ++i)
            {
                currentVal += samples[i] * samples[i];
            }
            totalLength += length;

        }

        public float Evaluate()
        {
            float rms = Mathf.Sqrt(currentVal / totalLength);
            // dB relative to an RMS of 0.1: RMS 0.1 gives 0 dB, 0.01 gives -20 dB and 1.0 gives 20
            // dB.
            float db = 20f * Mathf.Log10(rms / 0.1f);
            if (db < LOWEST_DB_VAL)
            {
                db = LOWEST_DB_VAL;
            }
            else if (db > 20f)
            {
                db = 0f;
            }
            currentVal = 0;
            totalLength = 0;
            return db;
        }
    }
}

/// <summary>
/// Only Unavailable, Standby and Recording are assigned by the recorder; Update returns early in
/// Echoing.
/// </summary>
public enum RecordState
{
    Unavailable,
    Standby,
    Recording,
    Echoing
}
