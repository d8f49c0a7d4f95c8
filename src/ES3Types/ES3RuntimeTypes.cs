/*
 * Describes how a set of Unity, Cinemachine and project types are saved and loaded. Each
 * ES3UserType class names chosen members and writes them through ES3Writer in one of three ways:
 * by value with an explicit ES3Type, by reference, or through reflection for private fields.
 * Reading matches each stored property name in a switch and sends it to the right setter, and
 * names with no case are skipped. Component types fill an object that already exists, while
 * LensSettings and InterludeCompleteOption build a new instance and fill it. Each constructor
 * stores itself in a static Instance, and each Array companion captures its element type's
 * Instance when it is constructed, so the element type must be constructed first.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
/// <summary>
/// Preserve keeps this class and its constructor from being removed by Unity's managed code
/// stripping in player builds.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute("renderMode", "scaleFactor", "referencePixelsPerUnit", "overridePixelPerfect", "pixelPerfect", "planeDistance", "overrideSorting", "sortingOrder", "sortingLayerID", "sortingLayerName")]
public class ES3UserType_Canvas : ES3ComponentType
{
	/// <summary>
	/// Stays null until the constructor runs; after that it holds the most recently constructed
	/// ES3UserType_Canvas, which ES3UserType_CanvasArray reads.
	/// </summary>
	public static ES3Type Instance = null;

	public ES3UserType_Canvas() : base(typeof(UnityEngine.Canvas))
	{ 
		Instance = this;
		priority = 1;
	}

	/// <summary>
	/// Writes ten Canvas members in a fixed order, each under its own name and with an explicit
	/// ES3Type, so reading can match them by name rather than by position.
	/// </summary>
	protected override void WriteComponent(object obj, ES3Writer writer)
	{
		// The cast throws InvalidCastException if obj is not a Canvas, so callers must pass the
		// component this type was registered for.
		var instance = (UnityEngine.Canvas)obj;
		
			
				// Enums are written through the shared ES3Type_enum; the concrete enum type is
				// given again on read as Read<UnityEngine.RenderMode>.
				writer.WriteProperty("renderMode", instance.renderMode, ES3Type_enum.Instance);
			
		
			
				writer.WriteProperty("scaleFactor", instance.scaleFactor, ES3Type_float.Instance);
			
		
			
				writer.WriteProperty("referencePixelsPerUnit", instance.referencePixelsPerUnit, ES3Type_float.Instance);
			
		
			
				writer.WriteProperty("overridePixelPerfect", instance.overridePixelPerfect, ES3Type_bool.Instance);
			
		
			
				writer.WriteProperty("pixelPerfect", instance.pixelPerfect, ES3Type_bool.Instance);
			
		
			
				writer.WriteProperty("planeDistance", instance.planeDistance, ES3Type_float.Instance);
			
		
			
				writer.WriteProperty("overrideSorting", instance.overrideSorting, ES3Type_bool.Instance);
			
		
			
				writer.WriteProperty("sortingOrder", instance.sortingOrder, ES3Type_int.Instance);
			
		
			
				// Both the layer ID and the layer name are stored; on a round trip the name is
				// written last, so its setter runs after the ID's setter.
				writer.WriteProperty("sortingLayerID", instance.sortingLayerID, ES3Type_int.Instance);
			
		
			
				writer.WriteProperty("sortingLayerName", instance.sortingLayerName, ES3Type_string.Instance);
			
		
	}

	/// <summary>
	/// Fills the existing Canvas passed in rather than creating one; any member missing from the
	/// data keeps its current value on the component.
	/// </summary>
	protected override void ReadComponent<T>(ES3Reader reader, object obj)
	{
		var instance = (UnityEngine.Canvas)obj;
		// Names arrive in stored order, and every branch consumes the value after its name, by
		// Read or by Skip, so the next loop starts at the next name.
		foreach(string propertyName in reader.Properties)
		{
			
				switch(propertyName)
				{
					
													case "renderMode":
							instance.renderMode = reader.Read<UnityEngine.RenderMode>(ES3Type_enum.Instance);
							break;
						
			
				
													case "scaleFactor":
							instance.scaleFactor = reader.Read<System.Single>(ES3Type_float.Instance);
							break;
						
			
				
													case "referencePixelsPerUnit":
							instance.referencePixelsPerUnit = reader.Read<System.Single>(ES3Type_float.Instance);
							break;
						
			
				
													case "overridePixelPerfect":
							instance.overridePixelPerfect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
							break;
						
			
				
													case "pixelPerfect":
							instance.pixelPerfect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
							break;
						
			
				
													case "planeDistance":
							instance.planeDistance = reader.Read<System.Single>(ES3Type_float.Instance);
							break;
						
			
				
													case "overrideSorting":
							instance.overrideSorting = reader.Read<System.Boolean>(ES3Type_bool.Instance);
							break;
						
			
				
													case "sortingOrder":
							instance.sortingOrder = reader.Read<System.Int32>(ES3Type_int.Instance);
							break;
						
			
				
													case "sortingLayerID":
							instance.sortingLayerID = reader.Read<System.Int32>(ES3Type_int.Instance);
							break;
						
			
				
													case "sortingLayerName":
							instance.sortingLayerName = reader.Read<System.String>(ES3Type_string.Instance);
							break;
						
			
					// Skip lets data that holds extra or renamed members load without throwing;
					// their values are dropped.
					default:
						reader.Skip();
						break;
				}
			}
	}
}

/// <summary>
/// Lets Canvas[] be serialized, with each element handled by the ES3UserType_Canvas element type.
/// </summary>
public class ES3UserType_CanvasArray : ES3ArrayType
{
	public static ES3Type Instance;

	/// <summary>
	/// Reads ES3UserType_Canvas.Instance at this moment; if that constructor has not run yet, null
	/// is passed as the element type.
	/// </summary>
	public ES3UserType_CanvasArray() : base(typeof(UnityEngine.Canvas[]), ES3UserType_Canvas.Instance)
	{
		Instance = this;
	}
}


/// <summary>
/// Of the members this attribute names, WriteComponent writes ten, and ReadComponent has a case for
/// the same ten.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute("m_ShowDebugText", "m_ShowCameraFrustum", "m_IgnoreTimeScale", "m_WorldUpOverride", "m_UpdateMethod", "m_BlendUpdateMethod", "m_DefaultBlend", "m_CustomBlends", "m_OutputCamera", "m_CameraCutEvent", "m_CameraActivatedEvent", "mSoloCamera", "mWaitForFixedUpdate", "mFrameStack", "mNextFrameId", "mActiveCameraPreviousFrame", "mActiveCameraPreviousFrameGameObject", "<CurrentCameraState>k__BackingField")]
public class ES3UserType_CinemachineBrain : ES3ComponentType
{
	public static ES3Type Instance = null;

	public ES3UserType_CinemachineBrain() : base(typeof(Cinemachine.CinemachineBrain))
	{ 
		Instance = this;
		priority = 1;
	}

	protected override void WriteComponent(object obj, ES3Writer writer)
	{
		// The cast throws InvalidCastException for any object that is not a CinemachineBrain.
		var instance = (Cinemachine.CinemachineBrain)obj;
		
			
				writer.WriteProperty("m_ShowDebugText", instance.m_ShowDebugText, ES3Type_bool.Instance);
			
		
			
				writer.WriteProperty("m_ShowCameraFrustum", instance.m_ShowCameraFrustum, ES3Type_bool.Instance);
			
		
			
				writer.WriteProperty("m_IgnoreTimeScale", instance.m_IgnoreTimeScale, ES3Type_bool.Instance);
			
		
			
				// Stored by reference, so the Transform's own data is not serialized here; on
				// read, ES3Type_Transform turns the reference back into an object.
				writer.WritePropertyByRef("m_WorldUpOverride", instance.m_WorldUpOverride);
			
		
			
				writer.WriteProperty("m_UpdateMethod", instance.m_UpdateMethod, ES3Type_enum.Instance);
			
		
			
				writer.WriteProperty("m_BlendUpdateMethod", instance.m_BlendUpdateMethod, ES3Type_enum.Instance);
			
		
			
				// The ES3Type is looked up from ES3TypeMgr at write time; the matching read calls
				// Read<CinemachineBlendDefinition>() with no explicit type and leaves the reader
				// to choose.
				writer.WriteProperty("m_DefaultBlend", instance.m_DefaultBlend, ES3TypeMgr.GetES3Type(typeof(Cinemachine.CinemachineBlendDefinition)));
			
		
			
				// The blender settings are stored as a reference, not inlined, so loading gives
				// back a link to that object rather than a copy of its contents.
				writer.WritePropertyByRef("m_CustomBlends", instance.m_CustomBlends);
			
		
			
				// Both events are written by value, with ES3Types taken from ES3TypeMgr for their
				// nested event classes.
				writer.WriteProperty("m_CameraCutEvent", instance.m_CameraCutEvent, ES3TypeMgr.GetES3Type(typeof(Cinemachine.CinemachineBrain.BrainEvent)));
			
		
			
				writer.WriteProperty("m_CameraActivatedEvent", instance.m_CameraActivatedEvent, ES3TypeMgr.GetES3Type(typeof(Cinemachine.CinemachineBrain.VcamActivatedEvent)));
			
		
	}

	/// <summary>
	/// Applies stored values to the existing brain by name; members absent from the data are left
	/// unchanged.
	/// </summary>
	protected override void ReadComponent<T>(ES3Reader reader, object obj)
	{
		var instance = (Cinemachine.CinemachineBrain)obj;
		foreach(string propertyName in reader.Properties)
		{
			
				switch(propertyName)
				{
					
													case "m_ShowDebugText":
							instance.m_ShowDebugText = reader.Read<System.Boolean>(ES3Type_bool.Instance);
							break;
						
			
				
													case "m_ShowCameraFrustum":
							instance.m_ShowCameraFrustum = reader.Read<System.Boolean>(ES3Type_bool.Instance);
							break;
						
			
				
													case "m_IgnoreTimeScale":
							instance.m_IgnoreTimeScale = reader.Read<System.Boolean>(ES3Type_bool.Instance);
							break;
						
			
				
													case "m_WorldUpOverride":
							// The reference written by WritePropertyByRef is read back here with
							// ES3Type_Transform.
							instance.m_WorldUpOverride = reader.Read<UnityEngine.Transform>(ES3Type_Transform.Instance);
							break;
						
			
				
													case "m_UpdateMethod":
							instance.m_UpdateMethod = reader.Read<Cinemachine.CinemachineBrain.UpdateMethod>(ES3Type_enum.Instance);
							break;
						
			
				
													case "m_BlendUpdateMethod":
							instance.m_BlendUpdateMethod = reader.Read<Cinemachine.CinemachineBrain.BrainUpdateMethod>(ES3Type_enum.Instance);
							break;
						
			
				
													case "m_DefaultBlend":
							instance.m_DefaultBlend = reader.Read<Cinemachine.CinemachineBlendDefinition>();
							break;
						
			
				
													case "m_CustomBlends":
							// Read with no explicit ES3Type, to match the by-reference write of
							// m_CustomBlends.
							instance.m_CustomBlends = reader.Read<Cinemachine.CinemachineBlenderSettings>();
							break;
						
			
				
													case "m_CameraCutEvent":
							instance.m_CameraCutEvent = reader.Read<Cinemachine.CinemachineBrain.BrainEvent>();
							break;
						
			
				
													case "m_CameraActivatedEvent":
							instance.m_CameraActivatedEvent = reader.Read<Cinemachine.CinemachineBrain.VcamActivatedEvent>();
							break;
						
			
					// Names with no case, including any other member the attribute lists, are
					// skipped.
					default:
						reader.Skip();
						break;
				}
			}
	}
}


[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute("m_LookAt", "m_Follow", "m_Lens", "m_Transitions", "m_State", "m_Priority")]
public class ES3UserType_CinemachineVirtualCamera : ES3ComponentType
{
	public static ES3Type Instance = null;

	public ES3UserType_CinemachineVirtualCamera() : base(typeof(Cinemachine.CinemachineVirtualCamera))
	{ 
		Instance = this;
		priority = 1;
	}

	/// <summary>
	/// Writes the look-at and follow targets by reference, the lens and transitions by value, the
	/// private m_State through reflection, and then the priority.
	/// </summary>
	protected override void WriteComponent(object obj, ES3Writer writer)
	{
		var instance = (Cinemachine.CinemachineVirtualCamera)obj;
		
			
				// Only a reference to each target Transform is stored, so the Transform is not
				// duplicated inside the camera's data.
				writer.WritePropertyByRef("m_LookAt", instance.m_LookAt);
			
		
			
				writer.WritePropertyByRef("m_Follow", instance.m_Follow);
			
		
			
				// Uses the static set by ES3UserType_LensSettings' constructor, and reading uses
				// the same static, so both sides follow that class's member layout.
				writer.WriteProperty("m_Lens", instance.m_Lens, ES3UserType_LensSettings.Instance);
			
		
			
				writer.WriteProperty("m_Transitions", instance.m_Transitions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(Cinemachine.CinemachineVirtualCameraBase.TransitionParams)));
			
		
			
				// m_State is private, so it is written by name through reflection; the string must
				// match the field's declared name.
				writer.WritePrivateField("m_State", instance);
			
		
			
				writer.WriteProperty("m_Priority", instance.m_Priority, ES3Type_int.Instance);
			
		
	}

	/// <summary>
	/// Fills the existing virtual camera; every branch consumes its value so the property loop
	/// stays aligned.
	/// </summary>
	protected override void ReadComponent<T>(ES3Reader reader, object obj)
	{
		var instance = (Cinemachine.CinemachineVirtualCamera)obj;
		foreach(string propertyName in reader.Properties)
		{
			
				switch(propertyName)
				{
					
													case "m_LookAt":
							instance.m_LookAt = reader.Read<UnityEngine.Transform>(ES3Type_Transform.Instance);
							break;
						
			
				
													case "m_Follow":
							instance.m_Follow = reader.Read<UnityEngine.Transform>(ES3Type_Transform.Instance);
							break;
						
			
				
													case "m_Lens":
							instance.m_Lens = reader.Read<Cinemachine.LensSettings>(ES3UserType_LensSettings.Instance);
							break;
						
			
				
													case "m_Transitions":
							// ES3TypeMgr is written in full with its namespace here, but it refers
							// to the same class used unqualified elsewhere through the using
							// directive.
							instance.m_Transitions = reader.Read<Cinemachine.CinemachineVirtualCameraBase.TransitionParams>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(Cinemachine.CinemachineVirtualCameraBase.TransitionParams)));
							break;
						
			
				
													case "m_State":
							// The CameraState is read with no explicit ES3Type and then stored
							// into the private field by name through SetPrivateField.
							reader.SetPrivateField("m_State", reader.Read<Cinemachine.CameraState>(), instance);
							break;
						
			
				
													case "m_Priority":
							instance.m_Priority = reader.Read<System.Int32>(ES3Type_int.Instance);
							break;
						
			
					default:
						reader.Skip();
						break;
				}
			}
	}
}


[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute()]
public class ES3UserType_CompositeShadowCaster2D : ES3ComponentType
{
	public static ES3Type Instance = null;

	public ES3UserType_CompositeShadowCaster2D() : base(typeof(UnityEngine.Rendering.Universal.CompositeShadowCaster2D))
	{ 
		Instance = this;
		priority = 1;
	}

	/// <summary>
	/// Adds no members for this component, so the written entry carries no CompositeShadowCaster2D
	/// settings of its own.
	/// </summary>
	protected override void WriteComponent(object obj, ES3Writer writer)
	{
		var instance = (UnityEngine.Rendering.Universal.CompositeShadowCaster2D)obj;
		
	}

	protected override void ReadComponent<T>(ES3Reader reader, object obj)
	{
		var instance = (UnityEngine.Rendering.Universal.CompositeShadowCaster2D)obj;
		// Every stored property is skipped, so loading never changes the component, whatever the
		// data holds.
		foreach(string propertyName in reader.Properties)
		{
			reader.Skip();
		}
	}
}

/// <summary>
/// Lets CompositeShadowCaster2D[] be serialized, using the element type's Instance as it stands
/// when this constructor runs.
/// </summary>
public class ES3UserType_CompositeShadowCaster2DArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_CompositeShadowCaster2DArray() : base(typeof(UnityEngine.Rendering.Universal.CompositeShadowCaster2D[]), ES3UserType_CompositeShadowCaster2D.Instance)
	{
		Instance = this;
	}
}


[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute("RefId")]
public class ES3UserType_EasySave_Animator : ES3ComponentType
{
	public static ES3Type Instance = null;

	public ES3UserType_EasySave_Animator() : base(typeof(EasySave_Animator))
	{ 
		Instance = this;
		priority = 1;
	}

	/// <summary>
	/// Writes only RefId, as a 64-bit long.
	/// </summary>
	protected override void WriteComponent(object obj, ES3Writer writer)
	{
		var instance = (EasySave_Animator)obj;
		
			
				// ES3Type_long is used on both sides, so any Int64 value, including negatives,
				// round-trips without narrowing.
				writer.WriteProperty("RefId", instance.RefId, ES3Type_long.Instance);
			
		
	}

	protected override void ReadComponent<T>(ES3Reader reader, object obj)
	{
		var instance = (EasySave_Animator)obj;
		// RefId is the only recognised name; anything else in the data is skipped.
		foreach(string propertyName in reader.Properties)
		{
			
				switch(propertyName)
				{
					
													case "RefId":
							instance.RefId = reader.Read<System.Int64>(ES3Type_long.Instance);
							break;
						
			
					default:
						reader.Skip();
						break;
				}
			}
	}
}

/// <summary>
/// Array companion for EasySave_Animator; it needs ES3UserType_EasySave_Animator constructed first
/// for its element type to be non-null.
/// </summary>
public class ES3UserType_EasySave_AnimatorArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_EasySave_AnimatorArray() : base(typeof(EasySave_Animator[]), ES3UserType_EasySave_Animator.Instance)
	{
		Instance = this;
	}
}


/// <summary>
/// The attribute names InterludeKey, but WriteObject writes no members and ReadObject matches none.
/// </summary>
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute("InterludeKey")]
public class ES3UserType_InterludeCompleteOption : ES3ObjectType
{
	public static ES3Type Instance = null;

	public ES3UserType_InterludeCompleteOption() : base(typeof(InterludeEvent.InterludeCompleteOption))
	{ 
		Instance = this;
		priority = 1;
	}

	/// <summary>
	/// The cast throws InvalidCastException if obj is not an InterludeCompleteOption; nothing is
	/// written after it.
	/// </summary>
	protected override void WriteObject(object obj, ES3Writer writer)
	{
		var instance = (InterludeEvent.InterludeCompleteOption)obj;
		
	}

	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		var instance = (InterludeEvent.InterludeCompleteOption)obj;
		// Each stored property is skipped, so the object passed in is returned unchanged.
		foreach(string propertyName in reader.Properties)
		{
			reader.Skip();
		}
	}

	/// <summary>
	/// Creates the object with its parameterless constructor and passes it to the overload above,
	/// which only skips values, so loading always yields a default-constructed
	/// InterludeCompleteOption.
	/// </summary>
	protected override object ReadObject<T>(ES3Reader reader)
	{
		var instance = new InterludeEvent.InterludeCompleteOption();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

/// <summary>
/// Array companion for InterludeCompleteOption, built around the element type's Instance as it
/// stands when this constructor runs.
/// </summary>
public class ES3UserType_InterludeCompleteOptionArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_InterludeCompleteOptionArray() : base(typeof(InterludeEvent.InterludeCompleteOption[]), ES3UserType_InterludeCompleteOption.Instance)
	{
		Instance = this;
	}
}


[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute("FieldOfView", "OrthographicSize", "NearClipPlane", "FarClipPlane", "Dutch", "ModeOverride", "LensShift", "GateFit", "m_SensorSize", "m_OrthoFromCamera", "m_PhysicalFromCamera", "Orthographic", "SensorSize")]
public class ES3UserType_LensSettings : ES3Type
{
	public static ES3Type Instance = null;

	public ES3UserType_LensSettings() : base(typeof(Cinemachine.LensSettings))
	{ 
		Instance = this;
		priority = 1;
	}

	
	
	/// <summary>
	/// Writes thirteen members: ten public members through their ES3Types and three private fields
	/// through reflection.
	/// </summary>
	public override void Write(object obj, ES3Writer writer)
	{
		var instance = (Cinemachine.LensSettings)obj;
		
			
				writer.WriteProperty("FieldOfView", instance.FieldOfView, ES3Type_float.Instance);
			
		
			
				writer.WriteProperty("OrthographicSize", instance.OrthographicSize, ES3Type_float.Instance);
			
		
			
				writer.WriteProperty("NearClipPlane", instance.NearClipPlane, ES3Type_float.Instance);
			
		
			
				writer.WriteProperty("FarClipPlane", instance.FarClipPlane, ES3Type_float.Instance);
			
		
			
				writer.WriteProperty("Dutch", instance.Dutch, ES3Type_float.Instance);
			
		
			
				// ModeOverride and GateFit are both enums and share ES3Type_enum; on read each
				// gives its own enum type to Read<T>.
				writer.WriteProperty("ModeOverride", instance.ModeOverride, ES3Type_enum.Instance);
			
		
			
				writer.WriteProperty("LensShift", instance.LensShift, ES3Type_Vector2.Instance);
			
		
			
				writer.WriteProperty("GateFit", instance.GateFit, ES3Type_enum.Instance);
			
		
			
				// The three private fields are fetched from the instance by name; each string must
				// match its declared field name.
				writer.WritePrivateField("m_SensorSize", instance);
			
		
			
				writer.WritePrivateField("m_OrthoFromCamera", instance);
			
		
			
				writer.WritePrivateField("m_PhysicalFromCamera", instance);
			
		
			
				// Orthographic and SensorSize are written after the private fields, so on a round
				// trip their setters run after those fields are restored.
				writer.WriteProperty("Orthographic", instance.Orthographic, ES3Type_bool.Instance);
			
		
			
				writer.WriteProperty("SensorSize", instance.SensorSize, ES3Type_Vector2.Instance);
			
		
	}

	
	/// <summary>
	/// Builds a new LensSettings and sets each member it finds; any member missing from the data
	/// keeps the value from new LensSettings().
	/// </summary>
	public override object Read<T>(ES3Reader reader)
	{
		var instance = new Cinemachine.LensSettings();
		string propertyName;
		// ReadPropertyName returns null when the object's properties end, which stops the loop; an
		// object with no properties returns the default lens.
		while((propertyName = reader.ReadPropertyName()) != null)
		{
			switch(propertyName)
			{
				
									case "FieldOfView":
						instance.FieldOfView = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					
		
				
									case "OrthographicSize":
						instance.OrthographicSize = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					
		
				
									case "NearClipPlane":
						instance.NearClipPlane = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					
		
				
									case "FarClipPlane":
						instance.FarClipPlane = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					
		
				
									case "Dutch":
						instance.Dutch = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					
		
				
									case "ModeOverride":
						instance.ModeOverride = reader.Read<Cinemachine.LensSettings.OverrideModes>(ES3Type_enum.Instance);
						break;
					
		
				
									case "LensShift":
						instance.LensShift = reader.Read<UnityEngine.Vector2>(ES3Type_Vector2.Instance);
						break;
					
		
				
									case "GateFit":
						instance.GateFit = reader.Read<UnityEngine.Camera.GateFitMode>(ES3Type_enum.Instance);
						break;
					
		
				
									case "m_SensorSize":
						// The private fields are read with no explicit ES3Type and then stored by
						// name through SetPrivateField.
						reader.SetPrivateField("m_SensorSize", reader.Read<UnityEngine.Vector2>(), instance);
						break;
					
		
				
									case "m_OrthoFromCamera":
						reader.SetPrivateField("m_OrthoFromCamera", reader.Read<System.Boolean>(), instance);
						break;
					
		
				
									case "m_PhysicalFromCamera":
						reader.SetPrivateField("m_PhysicalFromCamera", reader.Read<System.Boolean>(), instance);
						break;
					
		
				
									case "Orthographic":
						instance.Orthographic = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					
		
				
									// This case comes after m_SensorSize in the written order, so
									// on a round trip this setter's effect is what remains.
									case "SensorSize":
						instance.SensorSize = reader.Read<UnityEngine.Vector2>(ES3Type_Vector2.Instance);
						break;
					
		
				// Unknown names are skipped so that data with members not listed here still loads.
				default:
					reader.Skip();
					break;
			}
		}
		return instance;
	}
}

/// <summary>
/// Array companion for LensSettings; it needs ES3UserType_LensSettings constructed first for its
/// element type to be non-null.
/// </summary>
public class ES3UserType_LensSettingsArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_LensSettingsArray() : base(typeof(Cinemachine.LensSettings[]), ES3UserType_LensSettings.Instance)
	{
		Instance = this;
	}
}


[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute("m_ComponentVersion", "m_LightType", "m_BlendStyleIndex", "m_FalloffIntensity", "m_Color", "m_Intensity", "m_LightVolumeIntensity", "m_LightVolumeIntensityEnabled", "m_ApplyToSortingLayers", "m_LightCookieSprite", "m_DeprecatedPointLightCookieSprite", "m_LightOrder", "m_OverlapOperation", "m_NormalMapDistance", "m_NormalMapQuality", "m_UseNormalMap", "m_ShadowIntensityEnabled", "m_ShadowIntensity", "m_ShadowVolumeIntensityEnabled", "m_ShadowVolumeIntensity", "m_PointLightInnerAngle", "m_PointLightOuterAngle", "m_PointLightInnerRadius", "m_PointLightOuterRadius", "m_ShapeLightParametricSides", "m_ShapeLightParametricAngleOffset", "m_ShapeLightParametricRadius", "m_ShapeLightFalloffSize", "m_ShapeLightFalloffOffset", "m_ShapePath")]
public class ES3UserType_Light2D : ES3ComponentType
{
	public static ES3Type Instance = null;

	public ES3UserType_Light2D() : base(typeof(UnityEngine.Rendering.Universal.Light2D))
	{ 
		Instance = this;
		priority = 1;
	}

	/// <summary>
	/// All thirty members are private fields, each written through reflection by name in a fixed
	/// order; the two sprite fields are written by reference.
	/// </summary>
	protected override void WriteComponent(object obj, ES3Writer writer)
	{
		var instance = (UnityEngine.Rendering.Universal.Light2D)obj;
		
			
				// m_ComponentVersion is written, but ReadComponent has no case for it, so on load
				// it reaches default, is skipped, and the light keeps its own value.
				writer.WritePrivateField("m_ComponentVersion", instance);
			
		
			
				writer.WritePrivateField("m_LightType", instance);
			
		
			
				writer.WritePrivateField("m_BlendStyleIndex", instance);
			
		
			
				writer.WritePrivateField("m_FalloffIntensity", instance);
			
		
			
				writer.WritePrivateField("m_Color", instance);
			
		
			
				writer.WritePrivateField("m_Intensity", instance);
			
		
			
				writer.WritePrivateField("m_LightVolumeIntensity", instance);
			
		
			
				writer.WritePrivateField("m_LightVolumeIntensityEnabled", instance);
			
		
			
				// The sorting layer list is stored as a whole array; on read it comes back as
				// Int32[] through SetPrivateField.
				writer.WritePrivateField("m_ApplyToSortingLayers", instance);
			
		
			
				// The sprite is written by reference, so the Sprite asset is not embedded in the
				// save data.
				writer.WritePrivateFieldByRef("m_LightCookieSprite", instance);
			
		
			
				writer.WritePrivateFieldByRef("m_DeprecatedPointLightCookieSprite", instance);
			
		
			
				writer.WritePrivateField("m_LightOrder", instance);
			
		
			
				writer.WritePrivateField("m_OverlapOperation", instance);
			
		
			
				writer.WritePrivateField("m_NormalMapDistance", instance);
			
		
			
				writer.WritePrivateField("m_NormalMapQuality", instance);
			
		
			
				writer.WritePrivateField("m_UseNormalMap", instance);
			
		
			
				writer.WritePrivateField("m_ShadowIntensityEnabled", instance);
			
		
			
				writer.WritePrivateField("m_ShadowIntensity", instance);
			
		
			
				writer.WritePrivateField("m_ShadowVolumeIntensityEnabled", instance);
			
		
			
				writer.WritePrivateField("m_ShadowVolumeIntensity", instance);
			
		
			
				writer.WritePrivateField("m_PointLightInnerAngle", instance);
			
		
			
				writer.WritePrivateField("m_PointLightOuterAngle", instance);
			
		
			
				writer.WritePrivateField("m_PointLightInnerRadius", instance);
			
		
			
				writer.WritePrivateField("m_PointLightOuterRadius", instance);
			
		
			
				writer.WritePrivateField("m_ShapeLightParametricSides", instance);
			
		
			
				writer.WritePrivateField("m_ShapeLightParametricAngleOffset", instance);
			
		
			
				writer.WritePrivateField("m_ShapeLightParametricRadius", instance);
			
		
			
				writer.WritePrivateField("m_ShapeLightFalloffSize", instance);
			
		
			
				writer.WritePrivateField("m_ShapeLightFalloffOffset", instance);
			
		
			
				// The shape path is written as a whole array and read back as Vector3[].
				writer.WritePrivateField("m_ShapePath", instance);
			
		
	}

	/// <summary>
	/// Restores twenty-nine private fields by name through SetPrivateField; each value is read
	/// without an explicit ES3Type, so the reader uses the generic type argument.
	/// </summary>
	protected override void ReadComponent<T>(ES3Reader reader, object obj)
	{
		var instance = (UnityEngine.Rendering.Universal.Light2D)obj;
		foreach(string propertyName in reader.Properties)
		{
			
				switch(propertyName)
				{
					
													case "m_LightType":
							reader.SetPrivateField("m_LightType", reader.Read<UnityEngine.Rendering.Universal.Light2D.LightType>(), instance);
							break;
						
			
				
													case "m_BlendStyleIndex":
							reader.SetPrivateField("m_BlendStyleIndex", reader.Read<System.Int32>(), instance);
							break;
						
			
				
													case "m_FalloffIntensity":
							reader.SetPrivateField("m_FalloffIntensity", reader.Read<System.Single>(), instance);
							break;
						
			
				
													case "m_Color":
							reader.SetPrivateField("m_Color", reader.Read<UnityEngine.Color>(), instance);
							break;
						
			
				
													case "m_Intensity":
							reader.SetPrivateField("m_Intensity", reader.Read<System.Single>(), instance);
							break;
						
			
				
													case "m_LightVolumeIntensity":
							reader.SetPrivateField("m_LightVolumeIntensity", reader.Read<System.Single>(), instance);
							break;
						
			
				
													case "m_LightVolumeIntensityEnabled":
							reader.SetPrivateField("m_LightVolumeIntensityEnabled", reader.Read<System.Boolean>(), instance);
							break;
						
			
				
													case "m_ApplyToSortingLayers":
							reader.SetPrivateField("m_ApplyToSortingLayers", reader.Read<System.Int32[]>(), instance);
							break;
						
			
				
													case "m_LightCookieSprite":
							// The sprite that was written by reference is read back as a Sprite
							// and then stored into the private field.
							reader.SetPrivateField("m_LightCookieSprite", reader.Read<UnityEngine.Sprite>(), instance);
							break;
						
			
				
													case "m_DeprecatedPointLightCookieSprite":
							reader.SetPrivateField("m_DeprecatedPointLightCookieSprite", reader.Read<UnityEngine.Sprite>(), instance);
							break;
						
			
				
													case "m_LightOrder":
							reader.SetPrivateField("m_LightOrder", reader.Read<System.Int32>(), instance);
							break;
						
			
				
													case "m_OverlapOperation":
							reader.SetPrivateField("m_OverlapOperation", reader.Read<UnityEngine.Rendering.Universal.Light2D.OverlapOperation>(), instance);
							break;
						
			
				
													case "m_NormalMapDistance":
							reader.SetPrivateField("m_NormalMapDistance", reader.Read<System.Single>(), instance);
							break;
						
			
				
													case "m_NormalMapQuality":
							reader.SetPrivateField("m_NormalMapQuality", reader.Read<UnityEngine.Rendering.Universal.Light2D.NormalMapQuality>(), instance);
							break;
						
			
				
													case "m_UseNormalMap":
							reader.SetPrivateField("m_UseNormalMap", reader.Read<System.Boolean>(), instance);
							break;
						
			
				
													case "m_ShadowIntensityEnabled":
							reader.SetPrivateField("m_ShadowIntensityEnabled", reader.Read<System.Boolean>(), instance);
							break;
						
			
				
													case "m_ShadowIntensity":
							reader.SetPrivateField("m_ShadowIntensity", reader.Read<System.Single>(), instance);
							break;
						
			
				
													case "m_ShadowVolumeIntensityEnabled":
							reader.SetPrivateField("m_ShadowVolumeIntensityEnabled", reader.Read<System.Boolean>(), instance);
							break;
						
			
				
													case "m_ShadowVolumeIntensity":
							reader.SetPrivateField("m_ShadowVolumeIntensity", reader.Read<System.Single>(), instance);
							break;
						
			
				
													case "m_PointLightInnerAngle":
							reader.SetPrivateField("m_PointLightInnerAngle", reader.Read<System.Single>(), instance);
							break;
						
			
				
													case "m_PointLightOuterAngle":
							reader.SetPrivateField("m_PointLightOuterAngle", reader.Read<System.Single>(), instance);
							break;
						
			
				
													case "m_PointLightInnerRadius":
							reader.SetPrivateField("m_PointLightInnerRadius", reader.Read<System.Single>(), instance);
							break;
						
			
				
													case "m_PointLightOuterRadius":
							reader.SetPrivateField("m_PointLightOuterRadius", reader.Read<System.Single>(), instance);
							break;
						
			
				
													case "m_ShapeLightParametricSides":
							reader.SetPrivateField("m_ShapeLightParametricSides", reader.Read<System.Int32>(), instance);
							break;
						
			
				
													case "m_ShapeLightParametricAngleOffset":
							reader.SetPrivateField("m_ShapeLightParametricAngleOffset", reader.Read<System.Single>(), instance);
							break;
						
			
				
													case "m_ShapeLightParametricRadius":
							reader.SetPrivateField("m_ShapeLightParametricRadius", reader.Read<System.Single>(), instance);
							break;
						
			
				
													case "m_ShapeLightFalloffSize":
							reader.SetPrivateField("m_ShapeLightFalloffSize", reader.Read<System.Single>(), instance);
							break;
						
			
				
													case "m_ShapeLightFalloffOffset":
							reader.SetPrivateField("m_ShapeLightFalloffOffset", reader.Read<UnityEngine.Vector2>(), instance);
							break;
						
			
				
													case "m_ShapePath":
							reader.SetPrivateField("m_ShapePath", reader.Read<UnityEngine.Vector3[]>(), instance);
							break;
						
			
					// Any name without a case is skipped, including m_ComponentVersion, so the
					// loop stays aligned.
					default:
						reader.Skip();
						break;
				}
			}
	}
}

/// <summary>
/// Array companion for Light2D, built around ES3UserType_Light2D.Instance as it stands when this
/// constructor runs.
/// </summary>
public class ES3UserType_Light2DArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_Light2DArray() : base(typeof(UnityEngine.Rendering.Universal.Light2D[]), ES3UserType_Light2D.Instance)
	{
		Instance = this;
	}
}


[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute("extrapolationMode", "playableAsset", "timeUpdateMode", "time", "initialTime")]
public class ES3UserType_PlayableDirector : ES3ComponentType
{
	public static ES3Type Instance = null;

	public ES3UserType_PlayableDirector() : base(typeof(UnityEngine.Playables.PlayableDirector))
	{ 
		Instance = this;
		priority = 1;
	}

	/// <summary>
	/// Writes the wrap mode, the asset reference, the update mode and both time values, in that
	/// order.
	/// </summary>
	protected override void WriteComponent(object obj, ES3Writer writer)
	{
		var instance = (UnityEngine.Playables.PlayableDirector)obj;
		
			
				writer.WriteProperty("extrapolationMode", instance.extrapolationMode, ES3Type_enum.Instance);
			
		
			
				// The playable asset is written by reference, so only a link to the asset is
				// stored, not its contents.
				writer.WritePropertyByRef("playableAsset", instance.playableAsset);
			
		
			
				writer.WriteProperty("timeUpdateMode", instance.timeUpdateMode, ES3Type_enum.Instance);
			
		
			
				// Both times use ES3Type_double, so they round-trip at full double precision.
				writer.WriteProperty("time", instance.time, ES3Type_double.Instance);
			
		
			
				writer.WriteProperty("initialTime", instance.initialTime, ES3Type_double.Instance);
			
		
	}

	/// <summary>
	/// Fills the existing director by name; members absent from the data keep their current values.
	/// </summary>
	protected override void ReadComponent<T>(ES3Reader reader, object obj)
	{
		var instance = (UnityEngine.Playables.PlayableDirector)obj;
		foreach(string propertyName in reader.Properties)
		{
			
				switch(propertyName)
				{
					
													case "extrapolationMode":
							instance.extrapolationMode = reader.Read<UnityEngine.Playables.DirectorWrapMode>(ES3Type_enum.Instance);
							break;
						
			
				
													case "playableAsset":
							// Read with no explicit ES3Type, to match the by-reference write of
							// playableAsset.
							instance.playableAsset = reader.Read<UnityEngine.Playables.PlayableAsset>();
							break;
						
			
				
													case "timeUpdateMode":
							instance.timeUpdateMode = reader.Read<UnityEngine.Playables.DirectorUpdateMode>(ES3Type_enum.Instance);
							break;
						
			
				
													// time is written after timeUpdateMode and
													// playableAsset, so on a round trip it is set after
													// those two.
													case "time":
							instance.time = reader.Read<System.Double>(ES3Type_double.Instance);
							break;
						
			
				
													case "initialTime":
							instance.initialTime = reader.Read<System.Double>(ES3Type_double.Instance);
							break;
						
			
					default:
						reader.Skip();
						break;
				}
			}
	}
}

/// <summary>
/// Array companion for PlayableDirector; it needs ES3UserType_PlayableDirector constructed first
/// for its element type to be non-null.
/// </summary>
public class ES3UserType_PlayableDirectorArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_PlayableDirectorArray() : base(typeof(UnityEngine.Playables.PlayableDirector[]), ES3UserType_PlayableDirector.Instance)
	{
		Instance = this;
	}
}
}
