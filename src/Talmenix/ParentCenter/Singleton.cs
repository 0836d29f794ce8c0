/*
 * Generic scene singleton with one static field per T. Awake registers the component in that
 * field, lookups fall back to finding any T in the scene and log a warning when none exists, and
 * OnDestroy clears the field.
 */
using UnityEngine;

    /// <summary>
    /// 单例基类<///summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
        protected static T instance;
        /// <summary>
        /// 获取实例<///summary>
        public static T Instance{
            get{
                return m_GetInstance();
            }
        }
        /// <summary>
        /// 获取实例并进行类型转换<///summary>
        public static W GetInstance<W>() where W : T {
            return (W)m_GetInstance();
        }

        protected static T m_GetInstance(){
            if(instance == null){
                instance = (T)FindObjectOfType(typeof(T));
            }
            if(instance == null){
                Debug.LogWarning("You are trying to get an instance in scene, but there is none.");
            }
            return instance;
        }
        protected virtual void Awake(){
            // Stores null if this component is not a T.
            instance = this as T;
        }
        protected virtual void OnDestroy(){
            instance = null;
        }
    }
