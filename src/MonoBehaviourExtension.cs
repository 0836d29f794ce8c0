using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// MonoBehaviour 扩展方法
/// </summary>
public static class MonoBehaviourExtension
{
    /// <summary>
    /// 等待若干秒后执行(协程)
    /// </summary>
    public static void InvokeWaitForSeconds(this MonoBehaviour mono, Action action, float seconds)
    {
        mono.StartCoroutine(WaitThenInvoke(action, seconds));
    }

    static IEnumerator WaitThenInvoke(Action action, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }
}
