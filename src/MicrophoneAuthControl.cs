/*
 * Entry screen that decides whether to ask for microphone permission before loading the next
 * scene. Awake hides all three panels. Start swaps in the "ar" text and image children when the
 * language is "ar". It then either shows the request panel, when PlayerPrefs "first_run" is 0, or
 * goes straight to nextLevelId through the SceneLoader on the same object. RequestMicAuth asks for
 * permission and then loads that scene. ShowErrorPanel and ShowFixPanel hide the panels before
 * them and show their own.
 */
using UnityEngine;
using Talmenix.Framework.Extension;

public class MicrophoneAuthControl : MonoBehaviour {

    public GameObject requestPanel;
    public GameObject errorPanel;
    public GameObject fixPanel;
    public AudioSource aud;
    public int nextLevelId;
    bool firstRun;

    private void Awake()
    {
        // Panels are hidden before Start, so only the branch chosen there shows anything.
        requestPanel.SetActive(false);
        errorPanel.SetActive(false);
        fixPanel.SetActive(false);
    }

    void Start()
    {

        if (BabySystem.GetLanguage() == "ar")
        {
            // Each pair hides the default child and shows its Arabic counterpart; every listed
            // path must exist under this object, or .gameObject is read on null.
            this.transform.FindChild("need_mic/board/Text").gameObject.SetActive(false);
            this.transform.FindChild("need_mic/board/T_Ar").gameObject.SetActive(true);
            this.transform.FindChild("need_mic/ok_btn/Text").gameObject.SetActive(false);
            this.transform.FindChild("need_mic/ok_btn/T_Ar").gameObject.SetActive(true);

            this.transform.FindChild("cannot_record/board/Text").gameObject.SetActive(false);
            this.transform.FindChild("cannot_record/board/T_Ar").gameObject.SetActive(true);
            this.transform.FindChild("cannot_record/ok_btn/Text").gameObject.SetActive(false);
            this.transform.FindChild("cannot_record/ok_btn/T_Ar").gameObject.SetActive(true);

            this.transform.FindChild("fix_win/Image/Setting").gameObject.SetActive(false);
            this.transform.FindChild("fix_win/Image/Set_ar").gameObject.SetActive(true);
            this.transform.FindChild("fix_win/Image/Privacy").gameObject.SetActive(false);
            this.transform.FindChild("fix_win/Image/Pri_ar").gameObject.SetActive(true);
            this.transform.FindChild("fix_win/Image/Microphone").gameObject.SetActive(false);
            this.transform.FindChild("fix_win/Image/Mic_ar").gameObject.SetActive(true);

            this.transform.FindChild("fix_win/Image/ok_btn/Text").gameObject.SetActive(false);
            this.transform.FindChild("fix_win/Image/ok_btn/T_Ar").gameObject.SetActive(true);
        }


        Debug.Log("MicrophoneAuthControl.Start");
        // GetInt returns 0 for a missing key, so a device that never stored "first_run" counts as
        // a first run.
        firstRun = PlayerPrefs.GetInt("first_run") == 0;
        if (firstRun)
        {
            requestPanel.SetActive(true);
        }

        else
        {
            LoadNextScene();
        }
    }

    public void RequestMicAuth()
    {
        SystemPlugin.RequestRecordPermission();
        // LoadNextScene is called as soon as the request call returns.
        LoadNextScene();
    }

    public void LoadNextScene()
    {
        GetComponent<SceneLoader>().LoadSceneIndex(nextLevelId);
    }

    public void ShowErrorPanel()
    {
        if (requestPanel.activeInHierarchy)
        {
            requestPanel.SetActive(false);
        }
        errorPanel.SetActive(true);
        aud.Play();
    }

    public void ShowFixPanel()
    {
        if (requestPanel.activeInHierarchy)
        {
            requestPanel.SetActive(false);
        }
        if (errorPanel.activeInHierarchy)
        {
            errorPanel.SetActive(false);
        }
        fixPanel.SetActive(true);
    }
}
