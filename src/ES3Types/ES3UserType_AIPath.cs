/*
 * Saves and loads the tuning settings of a Pathfinding AIPath component through ES3.
 * WriteComponent writes twenty named values: nineteen public members, each with the ES3 type that
 * encodes it, and one private field accessed by name. ReadComponent walks the names found in the
 * stored data and assigns each one back onto an existing AIPath, skipping names it does not
 * recognise. The constructor publishes the type in the static Instance, and the array type below
 * reads that field in its own constructor, so the element type has to be built first.
 */
using UnityEngine;
using Pathfinding;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"maxAcceleration", "rotationSpeed", "slowdownDistance", "pickNextWaypointDist", "endReachedDistance", "alwaysDrawGizmos", "slowWhenNotFacingTarget", "whenCloseToDestination", "constrainInsideGraph", "radius", "height", "repathRate", "canSearch", "canMove", "maxSpeed", "gravity", "groundMask", "centerOffsetCompatibility", "orientation", "enableRotation"})]
	public class ES3UserType_AIPath : ES3ComponentType
	{
		public static ES3Type Instance;

		public ES3UserType_AIPath() : base(typeof(Pathfinding.AIPath))
		{
			Instance = this;
			priority = 1;
		}

		// A value only round-trips if its key string is identical here and in the ReadComponent
		// switch. A key that differs falls to the default branch on load and is skipped.
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (Pathfinding.AIPath)obj;

			writer.WriteProperty("maxAcceleration", instance.maxAcceleration, ES3Type_float.Instance);
			writer.WriteProperty("rotationSpeed", instance.rotationSpeed, ES3Type_float.Instance);
			writer.WriteProperty("slowdownDistance", instance.slowdownDistance, ES3Type_float.Instance);
			writer.WriteProperty("pickNextWaypointDist", instance.pickNextWaypointDist, ES3Type_float.Instance);
			writer.WriteProperty("endReachedDistance", instance.endReachedDistance, ES3Type_float.Instance);
			writer.WriteProperty("alwaysDrawGizmos", instance.alwaysDrawGizmos, ES3Type_bool.Instance);
			writer.WriteProperty("slowWhenNotFacingTarget", instance.slowWhenNotFacingTarget, ES3Type_bool.Instance);
			writer.WriteProperty("whenCloseToDestination", instance.whenCloseToDestination, ES3Type_enum.Instance);
			writer.WriteProperty("constrainInsideGraph", instance.constrainInsideGraph, ES3Type_bool.Instance);
			writer.WriteProperty("radius", instance.radius, ES3Type_float.Instance);
			writer.WriteProperty("height", instance.height, ES3Type_float.Instance);
			writer.WriteProperty("repathRate", instance.repathRate, ES3Type_float.Instance);
			writer.WriteProperty("canSearch", instance.canSearch, ES3Type_bool.Instance);
			writer.WriteProperty("canMove", instance.canMove, ES3Type_bool.Instance);
			writer.WriteProperty("maxSpeed", instance.maxSpeed, ES3Type_float.Instance);
			writer.WriteProperty("gravity", instance.gravity, ES3Type_Vector3.Instance);
			writer.WriteProperty("groundMask", instance.groundMask, ES3Type_LayerMask.Instance);
			// centerOffsetCompatibility is written by its field name rather than through a member
			// access. Renaming that field breaks both this call and the matching SetPrivateField
			// in ReadComponent.
			writer.WritePrivateField("centerOffsetCompatibility", instance);
			writer.WriteProperty("orientation", instance.orientation, ES3Type_enum.Instance);
			writer.WriteProperty("enableRotation", instance.enableRotation, ES3Type_bool.Instance);
		}

		// Reads into the AIPath passed in and never creates one. Keys are applied in whatever
		// order the data lists them, so the order here does not matter. A key absent from the data
		// leaves that setting as it was. Unknown keys are consumed with Skip so the reader moves
		// on to the next key.
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (Pathfinding.AIPath)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "maxAcceleration":
						instance.maxAcceleration = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "rotationSpeed":
						instance.rotationSpeed = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "slowdownDistance":
						instance.slowdownDistance = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "pickNextWaypointDist":
						instance.pickNextWaypointDist = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "endReachedDistance":
						instance.endReachedDistance = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "alwaysDrawGizmos":
						instance.alwaysDrawGizmos = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "slowWhenNotFacingTarget":
						instance.slowWhenNotFacingTarget = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "whenCloseToDestination":
						// Enums are written through the shared ES3Type_enum, so the concrete enum
						// type has to be supplied as the generic argument when reading.
						instance.whenCloseToDestination = reader.Read<Pathfinding.CloseToDestinationMode>(ES3Type_enum.Instance);
						break;
					case "constrainInsideGraph":
						instance.constrainInsideGraph = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "radius":
						instance.radius = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "height":
						instance.height = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "repathRate":
						instance.repathRate = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "canSearch":
						instance.canSearch = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "canMove":
						instance.canMove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "maxSpeed":
						instance.maxSpeed = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "gravity":
						instance.gravity = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "groundMask":
						instance.groundMask = reader.Read<UnityEngine.LayerMask>(ES3Type_LayerMask.Instance);
						break;
					case "centerOffsetCompatibility":
						// No ES3 type is passed, so the value is decoded as a float from the
						// generic argument and then assigned to the private field by name.
						reader.SetPrivateField("centerOffsetCompatibility", reader.Read<System.Single>(), instance);
						break;
					case "orientation":
						instance.orientation = reader.Read<Pathfinding.OrientationMode>(ES3Type_enum.Instance);
						break;
					case "enableRotation":
						instance.enableRotation = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}


	/// <summary>
	/// Serializes AIPath[] by delegating each element to ES3UserType_AIPath.Instance, captured once
	/// when this constructor runs. If that field is still null at that point, null is what the
	/// array type receives as its element type.
	/// </summary>
	public class ES3UserType_AIPathArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_AIPathArray() : base(typeof(Pathfinding.AIPath[]), ES3UserType_AIPath.Instance)
		{
			Instance = this;
		}
	}
}
