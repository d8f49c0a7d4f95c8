/*
 * Saves and loads a YogSwitchCardStateController component through ES3: four Animator references
 * and the IsOpen flag. The Animators are written by reference and read back through
 * ES3UserType_Animator.Instance, which ties this type to the Animator user type. The controller's
 * other fields are not written and keep their current values on load.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"EyeController", "RHandController", "LHandController", "FXController", "IsOpen", "_isEnter", "_isLeave", "_isTrigger", "serializationData"})]
	public class ES3UserType_YogSwitchCardStateController : ES3ComponentType
	{
		public static ES3Type Instance;

		public ES3UserType_YogSwitchCardStateController() : base(typeof(global::YogSwitchCardStateController))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (global::YogSwitchCardStateController)obj;
			
			writer.WritePropertyByRef("EyeController", instance.EyeController);
			writer.WritePropertyByRef("RHandController", instance.RHandController);
			writer.WritePropertyByRef("LHandController", instance.LHandController);
			writer.WritePropertyByRef("FXController", instance.FXController);
			writer.WriteProperty("IsOpen", instance.IsOpen, ES3Type_bool.Instance);
		}

		// Keys absent from the data leave the existing references and flag unchanged, and unknown
		// keys are skipped.
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (global::YogSwitchCardStateController)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "EyeController":
						// Reading depends on ES3UserType_Animator.Instance being set, which
						// happens when that type is constructed.
						instance.EyeController = reader.Read<UnityEngine.Animator>(ES3UserType_Animator.Instance);
						break;
					case "RHandController":
						instance.RHandController = reader.Read<UnityEngine.Animator>(ES3UserType_Animator.Instance);
						break;
					case "LHandController":
						instance.LHandController = reader.Read<UnityEngine.Animator>(ES3UserType_Animator.Instance);
						break;
					case "FXController":
						instance.FXController = reader.Read<UnityEngine.Animator>(ES3UserType_Animator.Instance);
						break;
					case "IsOpen":
						instance.IsOpen = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3UserType_YogSwitchCardStateControllerArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes ES3UserType_YogSwitchCardStateController.Instance as its element serializer at
		/// construction time.
		/// </summary>
		public ES3UserType_YogSwitchCardStateControllerArray() : base(typeof(YogSwitchCardStateController[]), ES3UserType_YogSwitchCardStateController.Instance)
		{
			Instance = this;
		}
	}
}
