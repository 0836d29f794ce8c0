/*
 * Listens on GNotify for two messages. "换装" passes its sender string to PaneControl.AddAttribute.
 * "禁止交互" blocks raycasts on the panel's CanvasGroup for the number of seconds given by its sender
 * string, then restores them. Watches are added in Awake and removed in OnDestroy with the same
 * handlers.
 */
using UnityEngine;
using DraveTia;
using UnityEngine.UI;
using DraveTia.Event;
using Talmenix.Olympic;

public class MainCanvasControl : MonoBehaviour
{
    public GameObject paneControl;

    protected void Awake()
    {
        GNotify.Player.Watch("换装", PaneAction);
        GNotify.Player.Watch("禁止交互", StopInteractive);
    }
    public void OnDestroy()
    {
        GNotify.Player.Unwatch("换装", PaneAction);
        GNotify.Player.Unwatch("禁止交互", StopInteractive);
    }
    public void PaneAction(Notifier.Args watchValue)
    {
        string accessories = watchValue.sender as string;
        Singleton<PaneControl>.Instance.AddAttribute(accessories);
    }
    public void StopInteractive(Notifier.Args delayTime)
    {
        paneControl.GetComponent<CanvasGroup>().blocksRaycasts = false;
        // The sender must be a numeric string; for example, "0.5" blocks input for half a second.
        var delaytime = float.Parse(delayTime.sender as string);
        Debug.Log(delaytime);
        MonoBehaviourExtension.InvokeWaitForSeconds(this, () => {
            paneControl.GetComponent<CanvasGroup>().blocksRaycasts = true;
        },delaytime);
       
        //二级菜单滑入滑出按钮停止交互
    }
}
