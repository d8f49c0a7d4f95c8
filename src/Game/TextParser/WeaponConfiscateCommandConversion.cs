/*
 * Builds a RoleWeaponConfiscateOption whose Target_Role is filled from the first parameter.
 * Further parameters are ignored, and a missing one yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("没收武器")]
    public class WeaponConfiscateCommandConversion: BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1)
            {
                return null;
            }

            var data = new GamePlayEvent.RoleWeaponConfiscateOption();
            TextParserHelper.Assignment(data.Target_Role, parameters[0]);
            return data;
        }
    }
}
