/*
 * Saves and loads an FXRotationLookTarget component's settings. Its two GameObject fields, Target
 * and ScaleTarget, are written by reference, and its bool, three floats and Vector2 are written by
 * value. ReadComponent fills the component passed to it, matching each stored name against the
 * seven keys and skipping anything else, including serializationData.
 */
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[Preserve]
	[ES3Properties(new string[]
	{
		"Target",
		"IsControlScale",
		"ScaleTarget",
		"ScaleRatio",
		"BaseScale",
		"Speed",
		"ClampRot",
		"serializationData"
	})]
	public class ES3UserType_FXRotationLookTarget : ES3ComponentType
	{
		public ES3UserType_FXRotationLookTarget() : base(typeof(FXRotationLookTarget))
		{
			ES3UserType_FXRotationLookTarget.Instance = this;
			this.priority = 1;
		}

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			FXRotationLookTarget fxrotationLookTarget = (FXRotationLookTarget)obj;
			// Target and ScaleTarget go through WritePropertyByRef, so a reference is stored
			// rather than the object's contents.
			writer.WritePropertyByRef("Target", fxrotationLookTarget.Target);
			writer.WriteProperty("IsControlScale", fxrotationLookTarget.IsControlScale, ES3Type_bool.Instance);
			writer.WritePropertyByRef("ScaleTarget", fxrotationLookTarget.ScaleTarget);
			writer.WriteProperty("ScaleRatio", fxrotationLookTarget.ScaleRatio, ES3Type_float.Instance);
			writer.WriteProperty("BaseScale", fxrotationLookTarget.BaseScale, ES3Type_float.Instance);
			writer.WriteProperty("Speed", fxrotationLookTarget.Speed, ES3Type_float.Instance);
			// ClampRot is stored as a Vector2 and must be read back with the same type.
			writer.WriteProperty("ClampRot", fxrotationLookTarget.ClampRot, ES3Type_Vector2.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			FXRotationLookTarget fxrotationLookTarget = (FXRotationLookTarget)obj;
			foreach (string text in reader.Properties)
			{
				// The name is copied to a local before the null check and the comparisons;
				// behaviour is the same as testing text directly.
				string text2 = text;
				if (text2 != null)
				{
					if (text2 == "Target")
					{
						// GameObject references are read with ES3Type_GameObject on the read side.
						fxrotationLookTarget.Target = reader.Read<GameObject>(ES3Type_GameObject.Instance);
						continue;
					}
					if (text2 == "IsControlScale")
					{
						fxrotationLookTarget.IsControlScale = reader.Read<bool>(ES3Type_bool.Instance);
						continue;
					}
					if (text2 == "ScaleTarget")
					{
						fxrotationLookTarget.ScaleTarget = reader.Read<GameObject>(ES3Type_GameObject.Instance);
						continue;
					}
					if (text2 == "ScaleRatio")
					{
						fxrotationLookTarget.ScaleRatio = reader.Read<float>(ES3Type_float.Instance);
						continue;
					}
					if (text2 == "BaseScale")
					{
						fxrotationLookTarget.BaseScale = reader.Read<float>(ES3Type_float.Instance);
						continue;
					}
					if (text2 == "Speed")
					{
						fxrotationLookTarget.Speed = reader.Read<float>(ES3Type_float.Instance);
						continue;
					}
					if (text2 == "ClampRot")
					{
						fxrotationLookTarget.ClampRot = reader.Read<Vector2>(ES3Type_Vector2.Instance);
						continue;
					}
				}
				// Only names matched by no branch, or a null name, get here.
				reader.Skip();
			}
		}

		public static ES3Type Instance;
	}
}
