/*
 * Base class for event options: subclasses override Run, and Enter wraps it with guards, an
 * optional blocking plot key and trigger-node bookkeeping. GetKey creates the key lazily from the
 * hash code and keeps it in the serialized _baseKey, so the key added before Run is the same one
 * removed after it.
 */
using System.Threading.Tasks;
using GamePlayEvent;
using UnityEngine;

namespace GamePlayEvent
{
    public class BaseOption : MOD_ES3Data,IOptionFunction
    {
        [HideInInspector]
        public string _baseKey;

        public string BaseKey
        {
            get => GetKey();
        }

        public virtual async Task Run(MOD_Entity_BaseUnit element)
        {

            
        }
        /// <summary>
        /// Does nothing for a null element or outside exploration; with isBlock the element becomes
        /// the current trigger node and the plot key is held for the whole of Run.
        /// </summary>
        public virtual async Task Enter(MOD_Entity_BaseUnit element,bool isBlock = true)
        {
            if (element==null)
            {
                return;
            }
            if (!BattleHelper.IsInExplore)
            {
                return;
            }
            if (isBlock)
            {
                BattleHelper.WorldContent.CurrentTriggerNode = element;
                await BattleHelper.World.AddPlotKey(BaseKey);
            }
            // Exceptions from Run are logged, not rethrown, so the plot key and trigger node are
            // still released.
            try
            {
                await Run(element);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
            }
            if (isBlock)
            {
                if (BattleHelper.World!=null)
                {
                    await BattleHelper.World.RemovePlotKey(BaseKey);
                }
                if (BattleHelper.WorldContent!=null)
                {
                    // Clears the trigger node only if it still points at this element, so a node
                    // set by a later trigger is left alone.
                    if (BattleHelper.WorldContent.CurrentTriggerNode == element && Singleton<GameWorld>.HasInstance)
                    {
                        BattleHelper.WorldContent.CurrentTriggerNode = null;
                    }
                }
            }
        }

        public virtual string GetKey()
        {
            if (string.IsNullOrEmpty(_baseKey))
            {
                _baseKey = GetHashCode().ToString();
            }
            return _baseKey;
        }

        public virtual bool CheckEnter(MOD_Entity_BaseUnit element)
        {
            return true;
        }

        /// <summary>
        /// Unlike GetKey, this replaces a key that is already set.
        /// </summary>
        public void FreshBaseKey()
        {
            _baseKey = GetHashCode().ToString();
        }
    }
}
