/*
 * Each frame shows the recorder's peak dB with three decimals. It colors this renderer's shared
 * material red while recording and white otherwise, so every renderer using that material changes
 * too.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundRecordingIndicator3D : MonoBehaviour {
    public Text textInd;
    private Material soundMat;

    public SoundActivityRecorder sar;
	// Use this for initialization
	void Start () {
        Renderer rend = GetComponent<Renderer>();
        soundMat = rend.sharedMaterial;
	}
	
	// Update is called once per frame
	void Update () {
        textInd.text = sar.CurrentDB.ToString("0.000");
        if (sar.IsRecording)
        {
            soundMat.color = new Color(1, 0, 0);
        }
        else
        {
            soundMat.color = new Color(1, 1, 1);
        }
    }
}
