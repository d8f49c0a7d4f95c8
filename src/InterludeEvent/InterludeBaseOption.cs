/*
 * Base class for interlude options. It gives each option a lazily made string key and a Run hook
 * that subclasses override. Enter chooses between the controller path and the per-role path before
 * starting Run.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace InterludeEvent
{
    /// <summary>
    /// 幕间变更基类
    /// </summary>
    public class InterludeBaseOption : MOD_ES3Data
    {
        //使用记录的key值保证Option不会乱
        [HideInInspector]
        public string _baseKey;
        
        /// <summary>
        /// Reading BaseKey goes through GetKey, so it fills _baseKey on first use.
        /// </summary>
        [ShowInInspector]
        public string BaseKey
        {
            get { return GetKey(); }
        }

        public virtual string GetKey()
        {
            // An empty key is replaced once by the object's hash code as text; after that the
            // stored value is returned unchanged.
            if (string.IsNullOrEmpty(_baseKey))
            {
                _baseKey = GetHashCode().ToString();
            }
            
            return _baseKey;
        }

        /// <summary>
        /// 执行自己的幕间事件
        /// </summary>
        public virtual async System.Threading.Tasks.Task Run(InterludeControl interludeCtrl, HeroRoleData roleData = null)
        {
        }

        /// <summary>
        /// With neither roleData nor a controller, nothing runs. Run is started without await, so
        /// the catch sees only exceptions thrown before Run returns its task.
        /// </summary>
        public async System.Threading.Tasks.Task Enter(InterludeControl interludeCtrl, HeroRoleData roleData = null)
        {
            //普通的幕间处理
            if (roleData == null)
            {
                if (interludeCtrl == null)
                {
                    return;
                }
                try
                {
                    //注意正常不会用await
                    Run(interludeCtrl);
                }
                catch (System.Exception e)
                {
                    Debug.LogError(e.Message);
                }
            }
            else
            {
                try
                {
                    // The per-role path always passes a null controller.
                    Run(null, roleData);
                }
                catch (System.Exception e)
                {
                    Debug.LogError(e.Message);
                }
            }
        }
    }
}
