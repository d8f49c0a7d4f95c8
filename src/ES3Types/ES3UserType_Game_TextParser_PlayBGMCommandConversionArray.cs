/*
 * Registers Easy Save array handling for PlayBGMCommandConversion by reusing the element type's
 * shared Instance, which must already exist or null is passed.
 */
using Game.TextParser;
using UnityEngine;

namespace ES3Types
{
	public class ES3UserType_Game_TextParser_PlayBGMCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_PlayBGMCommandConversionArray() : base(typeof(Game.TextParser.PlayBGMCommandConversion[]), ES3UserType_Game_TextParser_PlayBGMCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
