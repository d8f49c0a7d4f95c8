/*
 * Builds a shop check from a comma-separated key:value string, choosing the check type from the
 * limit entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Shop.Skill
{
    public static class CheckHelper
    {
        public static BaseShopItemCheck GetCheck(string param)
        {
            if (string.IsNullOrEmpty(param))
            {
                return null;
            }

            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            // For example, "limit:charge,target:12" gives limit=charge and target=12. A part
            // without a colon throws at data[1], a repeated key throws in Add, and any text after
            // a second colon is dropped.
            foreach (var configParam in param.Split(',', StringSplitOptions.None))
            {
                var data = configParam.Split(':', StringSplitOptions.None);
                string key = data[0];
                string value = data[1];
                dictionary.Add(key,value);
            }

            BaseShopItemCheck check =  null;
            // A string without a limit key throws here. An unknown limit value leaves check null,
            // so the method returns null.
            switch (dictionary["limit"])
            {
                case "charge":
                    check = new ChargeCountCheck();
                    break;
            }
            
            if (check == null)
            {
                return null;
            }
            // The whole dictionary, including the limit entry, becomes the check's parameters.
            check.Install(dictionary);
            return check;
        }
    }
}
