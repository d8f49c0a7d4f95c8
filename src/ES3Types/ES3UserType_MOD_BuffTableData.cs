/*
 * Saves and loads MOD.BuffTableData with Easy Save 3 as 27 named properties and registers an array
 * serializer for it. WriteObject emits every property in a fixed order and picks a serializer for
 * each field: built-in ones for strings, numbers, bools and enums, other user types' Instance
 * fields for nested data, and ES3TypeMgr lookups for the two lists. ReadObject walks the stored
 * properties, sends each name through a chain of comparisons and assigns the decoded value to the
 * matching field. Properties that are absent from the data keep their current values.
 */
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	/// <summary>
	/// Each name here also appears as a literal in WriteObject and ReadObject. A field must use the
	/// same string in both methods, or its saved value is skipped on load.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]
	{
		"IconPath",
		"Id",
		"Name",
		"Des",
		"IconPathReference",
		"Comment",
		"BuffType",
		"BuffEffectType",
		"OverlayType",
		"LayerCount",
		"OverrideInitLayer",
		"InitLayer",
		"MaxLayer",
		"FxPlayType",
		"UseFxPrefab",
		"PlayFxInBattle",
		"DelayTime",
		"EffectClip",
		"EndClip",
		"IsClipLoop",
		"Duration",
		"Priority",
		"IsDeathClear",
		"IsShowUI",
		"Arrts",
		"Events",
		"EditorSheetKey"
	})]
	public class ES3UserType_MOD_BuffTableData : ES3ObjectType
	{
		// Set by the constructor. The array serializer below hands this field to its base, so this
		// type must be constructed first.
		public static ES3Type Instance;

		public ES3UserType_MOD_BuffTableData() : base(typeof(MOD.BuffTableData))
		{
			ES3UserType_MOD_BuffTableData.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// The cast expects a BuffTableData; any other object makes it throw
			// InvalidCastException.
			MOD.BuffTableData buffTableData = (MOD.BuffTableData)obj;
			writer.WriteProperty("IconPath", buffTableData.IconPath, ES3Type_string.Instance);
			writer.WriteProperty("Id", buffTableData.Id, ES3Type_int.Instance);
			// Name and Des share the LocalizationBuffKeyData serializer, and EffectClip and
			// EndClip share the AudioClipData one. Each nested serializer is taken from its static
			// Instance when the write runs.
			writer.WriteProperty("Name", buffTableData.Name, ES3UserType_LocalizationBuffKeyData.Instance);
			writer.WriteProperty("Des", buffTableData.Des, ES3UserType_LocalizationBuffKeyData.Instance);
			writer.WriteProperty("IconPathReference", buffTableData.IconPathReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("Comment", buffTableData.Comment, ES3Type_string.Instance);
			// All four enum fields go through the generic ES3Type_enum. The concrete enum type
			// appears only on read, as the type argument of reader.Read.
			writer.WriteProperty("BuffType", buffTableData.BuffType, ES3Type_enum.Instance);
			writer.WriteProperty("BuffEffectType", buffTableData.BuffEffectType, ES3Type_enum.Instance);
			writer.WriteProperty("OverlayType", buffTableData.OverlayType, ES3Type_enum.Instance);
			writer.WriteProperty("LayerCount", buffTableData.LayerCount, ES3UserType_MOD_MODValue.Instance);
			writer.WriteProperty("OverrideInitLayer", buffTableData.OverrideInitLayer, ES3Type_bool.Instance);
			// InitLayer and MaxLayer are plain ints written beside the OverrideInitLayer flag. No
			// bounds are checked here, so any stored int loads as it is.
			writer.WriteProperty("InitLayer", buffTableData.InitLayer, ES3Type_int.Instance);
			writer.WriteProperty("MaxLayer", buffTableData.MaxLayer, ES3Type_int.Instance);
			writer.WriteProperty("FxPlayType", buffTableData.FxPlayType, ES3Type_enum.Instance);
			writer.WriteProperty("UseFxPrefab", buffTableData.UseFxPrefab, ES3UserType_MOD_ItemFxInfoData.Instance);
			writer.WriteProperty("PlayFxInBattle", buffTableData.PlayFxInBattle, ES3Type_bool.Instance);
			writer.WriteProperty("DelayTime", buffTableData.DelayTime, ES3Type_float.Instance);
			writer.WriteProperty("EffectClip", buffTableData.EffectClip, ES3UserType_AudioClipData.Instance);
			writer.WriteProperty("EndClip", buffTableData.EndClip, ES3UserType_AudioClipData.Instance);
			writer.WriteProperty("IsClipLoop", buffTableData.IsClipLoop, ES3Type_bool.Instance);
			writer.WriteProperty("Duration", buffTableData.Duration, ES3Type_int.Instance);
			writer.WriteProperty("Priority", buffTableData.Priority, ES3Type_int.Instance);
			writer.WriteProperty("IsDeathClear", buffTableData.IsDeathClear, ES3Type_bool.Instance);
			writer.WriteProperty("IsShowUI", buffTableData.IsShowUI, ES3Type_bool.Instance);
			// The list serializers are looked up by their closed List type on every write rather
			// than held in a field.
			writer.WriteProperty("Arrts", buffTableData.Arrts, ES3TypeMgr.GetES3Type(typeof(List<MOD.ChangeAttrData>)));
			writer.WriteProperty("Events", buffTableData.Events, ES3TypeMgr.GetES3Type(typeof(List<MOD.BuffEventData>)));
			// EditorSheetKey is written last, but reading does not depend on this order.
			writer.WriteProperty("EditorSheetKey", buffTableData.EditorSheetKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.BuffTableData buffTableData = (MOD.BuffTableData)obj;
			// Every branch below either reads the value or calls Skip, which keeps the reader
			// positioned at the next property.
			foreach (string propertyName in reader.Properties)
			{
				string name = propertyName;
				// A null name cannot match any field, so its value is skipped like an unknown one.
				if (name != null)
				{
					// Example: a stored "Duration" fails 20 comparisons before it is read, while a
					// name such as "Speed" fails all 27 and reaches Skip.
					if (!(name == "IconPath"))
					{
						if (!(name == "Id"))
						{
							if (!(name == "Name"))
							{
								if (!(name == "Des"))
								{
									if (!(name == "IconPathReference"))
									{
										if (!(name == "Comment"))
										{
											if (!(name == "BuffType"))
											{
												if (!(name == "BuffEffectType"))
												{
													if (!(name == "OverlayType"))
													{
														if (!(name == "LayerCount"))
														{
															if (!(name == "OverrideInitLayer"))
															{
																if (!(name == "InitLayer"))
																{
																	if (!(name == "MaxLayer"))
																	{
																		if (!(name == "FxPlayType"))
																		{
																			if (!(name == "UseFxPrefab"))
																			{
																				if (!(name == "PlayFxInBattle"))
																				{
																					if (!(name == "DelayTime"))
																					{
																						if (!(name == "EffectClip"))
																						{
																							if (!(name == "EndClip"))
																							{
																								if (!(name == "IsClipLoop"))
																								{
																									if (!(name == "Duration"))
																									{
																										if (!(name == "Priority"))
																										{
																											if (!(name == "IsDeathClear"))
																											{
																												if (!(name == "IsShowUI"))
																												{
																													if (!(name == "Arrts"))
																													{
																														if (!(name == "Events"))
																														{
																															if (!(name == "EditorSheetKey"))
																															{
																																// Skipping lets data that holds property names this
																																// class does not handle still load, with the other
																																// fields unaffected.
																																reader.Skip();
																															}
																															else
																															{
																																buffTableData.EditorSheetKey = reader.Read<string>(ES3Type_string.Instance);
																															}
																														}
																														else
																														{
																															// The list is read without a serializer argument, so
																															// the reader resolves List<MOD.BuffEventData> on its
																															// own.
																															buffTableData.Events = reader.Read<List<MOD.BuffEventData>>();
																														}
																													}
																													else
																													{
																														buffTableData.Arrts = reader.Read<List<MOD.ChangeAttrData>>();
																													}
																												}
																												else
																												{
																													buffTableData.IsShowUI = reader.Read<bool>(ES3Type_bool.Instance);
																												}
																											}
																											else
																											{
																												buffTableData.IsDeathClear = reader.Read<bool>(ES3Type_bool.Instance);
																											}
																										}
																										else
																										{
																											buffTableData.Priority = reader.Read<int>(ES3Type_int.Instance);
																										}
																									}
																									else
																									{
																										buffTableData.Duration = reader.Read<int>(ES3Type_int.Instance);
																									}
																								}
																								else
																								{
																									buffTableData.IsClipLoop = reader.Read<bool>(ES3Type_bool.Instance);
																								}
																							}
																							else
																							{
																								buffTableData.EndClip = reader.Read<AudioClipData>(ES3UserType_AudioClipData.Instance);
																							}
																						}
																						else
																						{
																							buffTableData.EffectClip = reader.Read<AudioClipData>(ES3UserType_AudioClipData.Instance);
																						}
																					}
																					else
																					{
																						buffTableData.DelayTime = reader.Read<float>(ES3Type_float.Instance);
																					}
																				}
																				else
																				{
																					buffTableData.PlayFxInBattle = reader.Read<bool>(ES3Type_bool.Instance);
																				}
																			}
																			else
																			{
																				buffTableData.UseFxPrefab = reader.Read<MOD.ItemFxInfoData>(ES3UserType_MOD_ItemFxInfoData.Instance);
																			}
																		}
																		else
																		{
																			buffTableData.FxPlayType = reader.Read<EBuffFXPlayType>(ES3Type_enum.Instance);
																		}
																	}
																	else
																	{
																		buffTableData.MaxLayer = reader.Read<int>(ES3Type_int.Instance);
																	}
																}
																else
																{
																	buffTableData.InitLayer = reader.Read<int>(ES3Type_int.Instance);
																}
															}
															else
															{
																buffTableData.OverrideInitLayer = reader.Read<bool>(ES3Type_bool.Instance);
															}
														}
														else
														{
															// LayerCount goes through the MODValue user
															// serializer, so its inner layout is defined there,
															// not here.
															buffTableData.LayerCount = reader.Read<MOD.MODValue>(ES3UserType_MOD_MODValue.Instance);
														}
													}
													else
													{
														buffTableData.OverlayType = reader.Read<EBuffOverlyingType>(ES3Type_enum.Instance);
													}
												}
												else
												{
													buffTableData.BuffEffectType = reader.Read<MOD.EBuffEffectType>(ES3Type_enum.Instance);
												}
											}
											else
											{
												buffTableData.BuffType = reader.Read<MOD.EBuffType>(ES3Type_enum.Instance);
											}
										}
										else
										{
											buffTableData.Comment = reader.Read<string>(ES3Type_string.Instance);
										}
									}
									else
									{
										buffTableData.IconPathReference = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
									}
								}
								else
								{
									buffTableData.Des = reader.Read<LocalizationBuffKeyData>(ES3UserType_LocalizationBuffKeyData.Instance);
								}
							}
							else
							{
								buffTableData.Name = reader.Read<LocalizationBuffKeyData>(ES3UserType_LocalizationBuffKeyData.Instance);
							}
						}
						else
						{
							buffTableData.Id = reader.Read<int>(ES3Type_int.Instance);
						}
					}
					else
					{
						buffTableData.IconPath = reader.Read<string>(ES3Type_string.Instance);
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}

		// Creates a default BuffTableData and fills it through the overload above, so fields
		// missing from the data keep the values set by the parameterless constructor.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.BuffTableData buffTableData = new MOD.BuffTableData();
			this.ReadObject<T>(reader, buffTableData);
			return buffTableData;
		}
	}

	/// <summary>
	/// Pairs BuffTableData[] with the element serializer, so every element goes through
	/// ES3UserType_MOD_BuffTableData.
	/// </summary>
	public class ES3UserType_MOD_BuffTableDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is read from its static Instance when this constructor runs; if
		/// that field is still null at that point, the array type receives null.
		/// </summary>
		public ES3UserType_MOD_BuffTableDataArray() : base(typeof(MOD.BuffTableData[]), ES3UserType_MOD_BuffTableData.Instance)
		{
			ES3UserType_MOD_BuffTableDataArray.Instance = this;
		}
	}
}
