/*
 * About-us panel that adds nothing to PCModulePanel; both overrides only call the base.
 */
using UnityEngine;
using Talmenix.ParentCenter.Core;
using UnityEngine.UI;

namespace Talmenix.ParentCenter.UI
{
    public class PCAboutUs : PCModulePanel
    {
        public override void Init()
        {
            base.Init();
        }
        override protected void Show(ShowOption option)
        {
            base.Show(option);
        }
    }
}
