// Stand-in for Microsoft's PinYinConverter (ChineseChar): no pinyin dictionary ships, so a character's one reading is its code point ("U4E2D" plus tone digit 0).
using System;
using System.Collections.ObjectModel;

namespace Microsoft.International.Converters.PinYinConverter
{
    public class ChineseChar
    {
        /// <summary>Makes the character; only CJK unified ideographs (U+4E00 to U+9FBB) are valid.</summary>
        public ChineseChar(char ch)
        {
            if (!IsValidChar(ch)) throw new NotSupportedException("Not a Chinese character: " + ch);
            ChineseCharacter = ch;
            Pinyins = new ReadOnlyCollection<string>(new[] { "U" + ((int)ch).ToString("X4") + "0" });
        }

        public char ChineseCharacter { get; }

        /// <summary>The readings, each ending in its tone digit: one stand-in reading built from the code point.</summary>
        public ReadOnlyCollection<string> Pinyins { get; }

        public static bool IsValidChar(char ch) => ch >= '\u4e00' && ch <= '\u9fbb';
    }
}
