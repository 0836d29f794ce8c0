using System;
using System.Collections;
using UnityEngine;

//奇奇学说话: 录音结束后用奇奇的声音把录到的(已升调的)话播放出来
public class CharEchoActivity : MonoBehaviour {
	public AudioSource echoSource;
	
	SoundActivityRecorder recorder;
	bool wasRecording;
	
	void Awake() {
		recorder = GetComponent<SoundActivityRecorder>();
	}
	
	void Update () {
		if (recorder.IsRecording) {
			wasRecording = true;
		}
		else if (wasRecording) {
			wasRecording = false;
			if (!CharInteractManager.Ins.DisableRecording && recorder.CurrentRecordedSampleIndex > 0) {
				StartCoroutine(Echo());
			}
		}
	}
	
	IEnumerator Echo() {
		int length = Mathf.Min(recorder.CurrentRecordedSampleIndex, recorder.RecordedSamples.Length);
		float[] samples = new float[length];
		Array.Copy(recorder.RecordedSamples, samples, length);
		AudioClip clip = AudioClip.Create("echo", length, 1, recorder.SampleRate, false);
		clip.SetData(samples, 0);
		
		//播放时录音暂停
		recorder.State = RecordState.Echoing;
		CharInteractManager.Ins.SetEchoStatus(true);
		echoSource.clip = clip;
		echoSource.Play();
		yield return new WaitForSeconds(clip.length);
		CharInteractManager.Ins.SetEchoStatus(false);
		recorder.State = RecordState.Standby;
		Destroy(clip);
	}
	
	//录音中被禁用(打断)时不播放; 物体被关闭时播放的协程随之停止, 要恢复录音和播放状态
	void OnDisable() {
		wasRecording = false;
		if (!gameObject.activeInHierarchy && recorder.State == RecordState.Echoing) {
			CharInteractManager.Ins.SetEchoStatus(false);
			recorder.State = RecordState.Standby;
		}
	}
}
