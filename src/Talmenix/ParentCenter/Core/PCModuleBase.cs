/*
 * Base lifecycle for parent-center modules: Init marks the module initialized and active and
 * caches its RectTransform, Show and Hide require that state, and Close clears it again.
 * Subclasses override Show(ShowOption), Hide and Close and call the base first, so the
 * initialization check runs before their own work. OnDestroy closes a module that is still
 * initialized.
 */
using UnityEngine;

namespace Talmenix.ParentCenter.Core{
    /// <summary>
    /// 家长中心模块基类
    /// <///summary>
    public class PCModuleBase : MonoBehaviour{
        public enum ShowOption:int{
            /// <summary>
            /// 无需
            /// <///summary>
            None,
            /// <summary>
            /// 自动激活该模块
            /// <///summary>
            AutoActive,
            /// <summary>
            /// 自动初始化该模块
            /// <///summary>
            AutoInit,
            /// <summary>
            /// 自动激活该模块并且初始化
            /// <///summary>
            AutoActiveAndInit
        }
        /// <summary>
        /// 模块是否激活
        /// <///summary>
        public bool IsModuleActive { get; set; }
        /// <summary>
        /// 模块是否初始化
        /// <///summary>
        public bool IsInitialized { get; private set; }
        /// <summary>
        /// 记录RectTransform
        /// <///summary>
        public RectTransform ModuleRectTransform { get; private set; }

        virtual public void Init(){
            IsInitialized = true;
            IsModuleActive = true;
            ModuleRectTransform = GetComponent<RectTransform>();
        }
        /// <summary>
        /// 当显示模块时被调用
        /// <///summary>
        virtual protected void Show(ShowOption option){
            // Relies on enum order: AutoInit and AutoActiveAndInit are the only values at or above
            // AutoInit, so both run Init, and Init also sets IsModuleActive.
            if (option >= ShowOption.AutoInit)
                Init();
            if (!IsInitialized)
                throw new UnInitializedException("Module:(" + name + ") is UnInitialized!");
            if (option == ShowOption.AutoActive || option == ShowOption.AutoActiveAndInit)
                IsModuleActive = true;

        }
        public void Show(){
            Show(ShowOption.None);
        }
        /// <summary>
        /// 当隐藏模块时调用
        /// <///summary>
        virtual public void Hide(){
            if (!IsInitialized)
                throw new UnInitializedException("Module:(" + name + ") is UnInitialized!");
        }
        /// <summary>
        /// 当关闭模块时调用
        /// <///summary>
        virtual public void Close(){
            if (!IsInitialized)
                throw new UnInitializedException("Module:(" + name + ") is UnInitialized!");
            IsModuleActive = false;
            IsInitialized = false;
            ModuleRectTransform = null;
        }
        /// <summary>
        /// Guarded so that destroying a module that was never initialized, or was already closed,
        /// does not reach the exception in Close.
        /// </summary>
        virtual protected void OnDestroy(){
            if (IsInitialized)
                Close();
        }
    }
}
