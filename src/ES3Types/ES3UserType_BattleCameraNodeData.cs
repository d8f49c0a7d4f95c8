/*
 * Saves and restores the camera references held by a BattleCameraNodeData component: four
 * CinemachineVirtualCamera fields and two CinemachineTargetGroup fields. As a component serializer
 * it overrides WriteComponent and ReadComponent, and reading fills an existing component rather
 * than constructing one. All six written fields are stored by reference. On load, each recognised
 * key is assigned and any other key is skipped.
 */
using UnityEngine;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
		[ES3PropertiesAttribute(new string[] {"LookAll", "LookSelectTarget", "LookControlRole", "LookSelectSkillRole", "TargetGroup_LookAll", "TargetGroup_LookControl", "serializationData"})]
	public class ES3UserType_BattleCameraNodeData : ES3ComponentType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleCameraNodeData() : base(typeof(BattleCameraNodeData)){ Instance = this; priority = 1;}


		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (BattleCameraNodeData)obj;
			
			// WritePropertyByRef stores each camera by reference instead of writing the camera's
			// own fields out.
			writer.WritePropertyByRef("LookAll", instance.LookAll);
			
			writer.WritePropertyByRef("LookSelectTarget", instance.LookSelectTarget);
			
			writer.WritePropertyByRef("LookControlRole", instance.LookControlRole);
			
			writer.WritePropertyByRef("LookSelectSkillRole", instance.LookSelectSkillRole);
			
			writer.WritePropertyByRef("TargetGroup_LookAll", instance.TargetGroup_LookAll);
			
			writer.WritePropertyByRef("TargetGroup_LookControl", instance.TargetGroup_LookControl);
			}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleCameraNodeData)obj;
			// Keys arrive in stored order, and a key missing from the data leaves that field as it
			// already is on the component.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "LookAll":
						// Virtual cameras are read through the
						// ES3UserType_CinemachineVirtualCamera serializer, while the target-group
						// reads below pass none and let the reader resolve one from the type.
						instance.LookAll = reader.Read<Cinemachine.CinemachineVirtualCamera>(ES3UserType_CinemachineVirtualCamera.Instance);
						break;
					
					case "LookSelectTarget":
						instance.LookSelectTarget = reader.Read<Cinemachine.CinemachineVirtualCamera>(ES3UserType_CinemachineVirtualCamera.Instance);
						break;
					
					case "LookControlRole":
						instance.LookControlRole = reader.Read<Cinemachine.CinemachineVirtualCamera>(ES3UserType_CinemachineVirtualCamera.Instance);
						break;
					
					case "LookSelectSkillRole":
						instance.LookSelectSkillRole = reader.Read<Cinemachine.CinemachineVirtualCamera>(ES3UserType_CinemachineVirtualCamera.Instance);
						break;
					
					case "TargetGroup_LookAll":
						instance.TargetGroup_LookAll = reader.Read<Cinemachine.CinemachineTargetGroup>();
						break;
					
					case "TargetGroup_LookControl":
						instance.TargetGroup_LookControl = reader.Read<Cinemachine.CinemachineTargetGroup>();
						break;
					// Unknown keys are consumed here so the next property still reads correctly.
					default:
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_BattleCameraNodeDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Copies ES3UserType_BattleCameraNodeData.Instance when built, so the element serializer
		/// must be constructed first.
		/// </summary>
		public ES3UserType_BattleCameraNodeDataArray() : base(typeof(BattleCameraNodeData[]), ES3UserType_BattleCameraNodeData.Instance){Instance = this;}
	}
}
