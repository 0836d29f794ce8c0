/*
 * Panel module that turns the base lifecycle into visibility: showing activates the GameObject,
 * optionally after resetting the RectTransform offsets, while Hide and Close deactivate it after
 * the base checks.
 */
using UnityEngine;

namespace Talmenix.ParentCenter.Core{
    /// <summary>
    /// 家长中心模块面板基类
    /// <///summary>
    public class PCModulePanel : PCModuleBase{

        public bool ResetOffset;
        /// <summary>
        /// 模块左下角坐标
        /// <///summary>
        public Vector2 OffsetMin;
        /// <summary>
        /// 模块右上角坐标
        /// <///summary>
        public Vector2 OffsetMax;

        /// <summary>
        /// The parameterless show for panels passes AutoActive, so IsModuleActive is set.
        /// </summary>
        public void Show(){
            Show(ShowOption.AutoActive);
        }
        override protected void Show(ShowOption option){
            base.Show(option);
            // ModuleRectTransform is set by Init, and base.Show has already thrown if the module
            // is uninitialized.
            if (ResetOffset){
                ModuleRectTransform.offsetMax = OffsetMax;
                ModuleRectTransform.offsetMin = OffsetMin;
            }
            gameObject.SetActive(true);
        }
        /// <summary>
        /// 隐藏模块
        /// <///summary>
        public override void Hide(){
            base.Hide();
            gameObject.SetActive(false);
        }
        /// <summary>
        /// 关闭模块
        /// <///summary>
        public override void Close(){
            base.Close();
            gameObject.SetActive(false);
        }
    }
}
