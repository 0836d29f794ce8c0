/*
 * Lazily finds the scene object of type T and caches it in a static field, one field per closed
 * generic type. OnDestroy runs the base close and then clears the cache, so the next lookup
 * searches the scene again.
 */
using UnityEngine;

namespace Talmenix.ParentCenter.Core{
    /// <summary>
    /// 可直接引用的单例模块<///summary>
    public class PCModuleSingleton<T>:PCModuleBase where T : PCModuleBase{

        protected static T instance;
        /// <summary>
        /// 获取实例<///summary>
        public static T Instance{
            get{
                return M_GetInstance();
            }
        }

        /// <summary>
        /// 获取实例，类型转换<///summary>
        public static W GetInstance<W>() where W : T{
            // The cast throws if the found instance is not a W, and a null instance passes through
            // as null.
            return (W)M_GetInstance();
        }
        static T M_GetInstance(){
            if (instance == null){
                instance = (T)FindObjectOfType(typeof(T));
            }
            if (instance == null){
                Debug.LogWarning("You are trying to get an instance in scene, but there is none.");
            }
            return instance;
        }
        protected override void OnDestroy(){
            base.OnDestroy();
            instance = null;
        }
    }
}
