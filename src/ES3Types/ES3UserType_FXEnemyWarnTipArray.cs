/*
 * Adds Easy Save handling for FXEnemyWarnTip arrays. The element type is
 * ES3UserType_FXEnemyWarnTip.Instance at construction.
 */
using ES3Internal;

namespace ES3Types
{
	public class ES3UserType_FXEnemyWarnTipArray : ES3ArrayType
	{
		public ES3UserType_FXEnemyWarnTipArray() : base(typeof(FXEnemyWarnTip[]), ES3UserType_FXEnemyWarnTip.Instance)
		{
			ES3UserType_FXEnemyWarnTipArray.Instance = this;
		}

		public static ES3Type Instance;
	}
}
