/*
 * Saves and loads an Animator's root and body pose, root-motion flag, update and culling modes and
 * playback speed through ES3. Each value is written under its name and read back by name onto an
 * existing Animator. Body position and rotation are stored twice, once through the public
 * properties and once through private properties accessed by name, and both copies are assigned
 * again on load. Other user types, such as the YogSwitchCard state controller, pass the static
 * Instance set in the constructor when they read Animator references.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"rootPosition", "rootRotation", "applyRootMotion", "updateMode", "bodyPosition", "bodyPositionInternal", "bodyRotation", "bodyRotationInternal", "speed", "cullingMode"})]
	public class ES3UserType_Animator : ES3ComponentType
	{
		public static ES3Type Instance;

		public ES3UserType_Animator() : base(typeof(UnityEngine.Animator))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (UnityEngine.Animator)obj;

			writer.WriteProperty("rootPosition", instance.rootPosition, ES3Type_Vector3.Instance);
			writer.WriteProperty("rootRotation", instance.rootRotation, ES3Type_Quaternion.Instance);
			writer.WriteProperty("applyRootMotion", instance.applyRootMotion, ES3Type_bool.Instance);
			writer.WriteProperty("updateMode", instance.updateMode, ES3Type_enum.Instance);
			writer.WriteProperty("bodyPosition", instance.bodyPosition, ES3Type_Vector3.Instance);
			// bodyPositionInternal is non-public, so it is written by name. It follows
			// bodyPosition in the output, and because ReadComponent applies keys in stored order,
			// the private value is set after the public one on load.
			writer.WritePrivateProperty("bodyPositionInternal", instance);
			writer.WriteProperty("bodyRotation", instance.bodyRotation, ES3Type_Quaternion.Instance);
			writer.WritePrivateProperty("bodyRotationInternal", instance);
			writer.WriteProperty("speed", instance.speed, ES3Type_float.Instance);
			writer.WriteProperty("cullingMode", instance.cullingMode, ES3Type_enum.Instance);
		}

		// Keys missing from the data leave the Animator's current values in place, and
		// unrecognised keys are skipped.
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (UnityEngine.Animator)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "rootPosition":
						instance.rootPosition = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "rootRotation":
						instance.rootRotation = reader.Read<UnityEngine.Quaternion>(ES3Type_Quaternion.Instance);
						break;
					case "applyRootMotion":
						instance.applyRootMotion = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "updateMode":
						instance.updateMode = reader.Read<UnityEngine.AnimatorUpdateMode>(ES3Type_enum.Instance);
						break;
					case "bodyPosition":
						instance.bodyPosition = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "bodyPositionInternal":
						// Read without an explicit ES3 type; the Vector3 generic argument decides
						// how the value is decoded before it is set by property name.
						reader.SetPrivateProperty("bodyPositionInternal", reader.Read<UnityEngine.Vector3>(), instance);
						break;
					case "bodyRotation":
						instance.bodyRotation = reader.Read<UnityEngine.Quaternion>(ES3Type_Quaternion.Instance);
						break;
					case "bodyRotationInternal":
						// Same scheme as bodyPositionInternal: it follows bodyRotation in the
						// data, so with this write order it is applied second.
						reader.SetPrivateProperty("bodyRotationInternal", reader.Read<UnityEngine.Quaternion>(), instance);
						break;
					case "speed":
						instance.speed = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "cullingMode":
						instance.cullingMode = reader.Read<UnityEngine.AnimatorCullingMode>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}
}
