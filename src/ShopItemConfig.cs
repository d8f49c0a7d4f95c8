/*
 * Holds string effect parameters by key. GetEffectParams returns the stored value, or the string
 * "0" when the key is absent.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using MOD;

public class ShopItemConfig
{
    public Dictionary<string, string> EffectParams = new Dictionary<string, string>();
    
    public virtual string GetEffectParams(string key)
    {
        if (EffectParams.ContainsKey(key))
            return EffectParams[key];
        else
            return "0";
    }
}
