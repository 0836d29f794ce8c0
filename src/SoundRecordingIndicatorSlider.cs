using UnityEngine;
using UnityEngine.UI;

public class SoundRecordingIndicatorSlider : MonoBehaviour {
    public Text textInd;
    public Text baselineInd;
    public Slider slider;

    public SoundActivityRecorder sar;
	// Use this for initialization
	void Start () {
      
	}
	
	// Update is called once per frame
	void Update () {
        baselineInd.text = sar.BaselineDb.ToString("0.000");
        textInd.text = sar.CurrentDB.ToString("0.000");
        // Shows the peak-held level, which stays between -60 and 20 dB, so the slider range should
        // cover that span.
        slider.value = sar.CurrentDB;
    }
}
