/*
 * Page that shows its panel in the shared content area the same way as PageManager. It hides the
 * selected page, loads and initializes the panel named after this GameObject on first use, then
 * selects and shows that panel.
 */
using System;
using UnityEngine;
using Talmenix.ParentCenter.Core;
using Talmenix.ParentCenter.Data;
using UnityEngine.Events;
using Talmenix.ParentCenter.Core.Widget;
using Talmenix.ParentCenter.Practical;

namespace Talmenix.ParentCenter.Events
{
    public class PageTalmenixWeixin : PageBase
    {
        public override PageType Type
        {
            get
            {
                return PageType.NewPage;
            }
        }
        private PCModulePanel currentShow;
        protected override void Show(ShowOption option)
        {
            base.Show (option);
            //当当前页有值的时候隐藏
            if (PCModuleSingleton<ParentCenter>.Instance.CurrentSelectPage != null)
            {
                PCModuleSingleton<ParentCenter>.Instance.CurrentSelectPage.Hide();
            }
            //如果当前页读取失败
            if (currentShow == null)
            {
                // Always loads from the ParentCenter/ folder; there is no portrait branch here.
                currentShow = Utility.LoadPanel<PCModulePanel>("ParentCenter/"+name, PCModuleSingleton<ParentCenter>.Instance.PageContain);
                currentShow.Init();
            }
            PCModuleSingleton<ParentCenter>.Instance.CurrentSelectPage = currentShow;
            PCModuleSingleton<ParentCenter>.Instance.CurrentSelectPage.Show();
        }
        public override void Hide()
        {
            // Hides the selected page, which is this page's panel after a show, before the base
            // initialization check.
            PCModuleSingleton<ParentCenter>.Instance.CurrentSelectPage.Hide();
            base.Hide();
        }
    }
}
