/*
 * Defines a sheet record for a shared battle effect sequence. It has a lookup Key, an editor
 * Comment and the EffectShowData to play. The config name is Id as text, and the folder is
 * FolderName.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;

namespace MOD
{
    //通用战斗表现效果
    [LabelText("通用战斗表现效果")]
    public class CommonBattleEffectShowData : BaseSheetData
    {
        public const string FolderName = "Game/CommonBattleEffectShow";
        public int Id;

        [LabelText("索引key")]
        public string Key;
        [LabelText("备注")]
        public string Comment;
        
        [LabelText("表演序列")]
        public EffectShowData EffectShow;
        
        public override string GetConfigName()
        {
            return Id.ToString();
        }

        public override string GetFolderName()
        {
            return FolderName;
        }
    }
    
    
}
