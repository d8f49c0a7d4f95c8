namespace Game.TextParser
{
    public partial class DialogueCommandLine
    {
        /// <summary>
        /// 角色名. 为null则是为旁白.
        /// </summary>
        public string RoleCommand;

        /// <summary>
        /// 本次命令对话的文字内容.
        /// </summary>
        public string Text;
    }
}
