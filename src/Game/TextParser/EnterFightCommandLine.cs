using System.Collections.Generic;

namespace Game.TextParser
{
    public partial class EnterFightCommandLine
    {
        /// <summary>
        /// 内容.
        /// </summary>
        public List<string> Contents;

        /// <summary>
        /// 解析行的起始信息.
        /// </summary>
        public string StartLine;
    }
}
