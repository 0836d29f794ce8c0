/*
 * Page whose menu entry appears only if a server reports that the report is enabled. Awake
 * initializes and hides the GameObject, and when the internet is reachable it requests a flag from
 * the release or debug endpoint. A response whose data.is_show is not "0" stores data.url and
 * reactivates the object. Show then opens that address in-app, or reports no network.
 */
using Talmenix.Framework.Extension;
using Talmenix.ParentCenter.Core;
using Talmenix.BabyModule;
using SimpleJSON;
using System;
using UnityEngine;

namespace Talmenix.ParentCenter.Events
{
    public class PageLearningReport : PageBase
    {
        public override PageType Type
        {
            get
            {
                return PageType.MessageBox;
            }
        }

        private string reportUrl;
        protected override void  Awake()
        {
            base.Awake();
            // Hidden by default, so any failed, unparsable or disabled response leaves the entry
            // invisible.
            gameObject.SetActive(false);
            if (BabySystem.internetReachability == NetworkReachability.NotReachable) {
                return;
            }
            string path = "http://app-zh.reportsite.example/api.php?s=/Parents/is_show_parents_report/lang/zh";
            if (BabySystem.isDebugBuild) {
                path = "http://test.app-zh.reportsite.example/api.php?s=/Parents/is_show_parents_report/lang/zh";
            }
            Debug.Log(path);
            RequestBehaviour.Download(path, delegate (string message, bool success)
            {
                Debug.Log(message);
                if (!success){
                    return;
                }
                JSONNode json = JSONNode.Parse(message);
                if (json == null){
                    Debug.LogError("JSONNode.Parse 错误");
                    return;
                }
                // Missing fields or other errors while reading the response are caught and
                // ignored, which also keeps the entry hidden.
                try 
                {
                    JSONNode data = json["data"];
                    JSONNode isShow = data["is_show"];
                    if (isShow.Value == "0"){
                        return;
                    }
                    reportUrl = data["url"].Value;
                    gameObject.SetActive(true);
                }catch (Exception)
                {
                    
                }  
            });
         
        }

        protected override void  Show(ShowOption option)
        {
            base.Show (option);
            if (ParentCenterNetworkUtility.NetWorkState != NetworkReachability.NotReachable)
            {
                // When BABY_IS_AND is true, the address goes to BabyAnd.OpenLocalLink; otherwise
                // it goes to BabySystem.AddWebView with empty extra arguments.
                if (BabySystem.BABY_IS_AND){
                    BabyAnd.OpenLocalLink(reportUrl, false);
                }else{
                    //addWebView
                    BabySystem.AddWebView(reportUrl, string.Empty, string.Empty);
                }
            } else{
                PCModuleSingleton<ParentCenter>.Instance.MessageBox.Show("无法连接网络","请连接网络哦！");
            } 
        }

    }
}
