/*
 * Base purchase check holding a string parameter dictionary. Check passes by default until a
 * subclass overrides it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace Shop.Skill
{
    public class BaseShopItemCheck
    {
        public Dictionary<string,string> ParamDict = new Dictionary<string, string>();

        /// <summary>
        /// Stores the given dictionary object itself rather than copying its entries.
        /// </summary>
        public virtual void Install(Dictionary<string, string> param)
        {
            ParamDict = param;
        }

        public virtual bool Check()
        {
            return true;
        }

        /// <summary>
        /// A missing key yields "0", so callers that parse the result get 0 instead of an
        /// exception.
        /// </summary>
        public virtual string GetEffectParams(string key)
        {
            if (ParamDict.ContainsKey(key))
            {
                return ParamDict[key];
            }
            return "0";
        }
    }
}
