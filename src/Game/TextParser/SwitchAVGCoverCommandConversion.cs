/*
 * Builds a SwitchAvgCoverOption from any number of parameters. Each parameter is split on ',' and
 * classified by the type of its first entry: a background key, a numeric Y offset or a title. A
 * later parameter of the same type overwrites an earlier one, and parameters of other types are
 * ignored. No parameter count is required, so it never returns null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("切换文字封面")]
    public class SwitchAVGCoverCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            //切换文字封面
            var opt = new GamePlayEvent.SwitchAvgCoverOption();
            for (int i = 0; i < parameters.Count; i++)
            {
                var paramdatas = TextParserHelper.GetParams(parameters[i], ',');
                // Only the first entry of each parameter is used; any entries after a ',' are
                // dropped.
                if (paramdatas.Count > 0)
                {
                    switch (paramdatas[0].Type)
                    {
                        //背景图选择
                        case TextParserConfig.ParamCommandBindData.EType.Tex_BG:
                            opt.RoomCover.ReferenceType = ETextureReferenceType.TextModScene;
                            opt.RoomCover.Key = paramdatas[0].ParamContent;
                            break;
                        case TextParserConfig.ParamCommandBindData.EType.NumericalValue:
                            {
                                // float.Parse uses the invariant culture's decimal separator and
                                // throws on bad text.
                                opt.YAxisOffet = float.Parse(paramdatas[0].ParamContent, CultureInfo.InvariantCulture);
                            }
                            break;
                        //标题
                        case TextParserConfig.ParamCommandBindData.EType.EventTitleInfo:
                            // A new LocalizationKeyData is created for the title, replacing any
                            // earlier one.
                            opt.CoverTitle = new LocalizationKeyData();
                            opt.CoverTitle.InputText = paramdatas[0].ParamContent;
                            break;
                    }
                }
            }

            return opt;
        }
    }
}
