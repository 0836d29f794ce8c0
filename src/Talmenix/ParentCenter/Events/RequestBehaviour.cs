using System;
using System.Collections;
using UnityEngine;

namespace Talmenix.ParentCenter.Events
{
    /// <summary>
    /// 网络请求：在一个临时物体上用WWW下载，完成后回调，释放请求并删除该物体
    /// </summary>
    public class RequestBehaviour : MonoBehaviour
    {
        public static void Download(string url, Action<string, bool> callback)
        {
            RequestBehaviour request = new GameObject("RequestBehaviour").AddComponent<RequestBehaviour>();
            request.StartCoroutine(request.Request(url, callback));
        }

        IEnumerator Request(string url, Action<string, bool> callback)
        {
            WWW www = new WWW(url);
            yield return www;
            bool success = string.IsNullOrEmpty(www.error);
            callback(success ? www.text : www.error, success);
            www.Dispose();
            Destroy(gameObject);
        }
    }
}
