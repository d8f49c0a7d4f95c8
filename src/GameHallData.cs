/*
 * Root save object for the game hall, grouping module, library, partner, tutorial, mythical item,
 * clue and game record state. RoleSave and EditorSave have no initializer and stay null until
 * assigned, while every other reference field starts as an empty object or list.
 */
using System.Collections.Generic;
using MOD;
using UnityEngine;


public class GameHallData : MOD_ES3Data
{
	public bool IsInModule;
    public int SpacePoint;

    public RoleSaveData RoleSave;

	public RoleSaveData EditorSave;

	public MythicalData HallMythicalData = new MythicalData();

	public List<MapRecordValue> EventRecords = new List<MapRecordValue>();

	public HallModuleData HallModule = new HallModuleData();

	public HallLibraryData HallLibrary = new HallLibraryData();

	public HallPartnerData PartnerData = new HallPartnerData();

	public TutorialRecordData TutorialRecord = new TutorialRecordData();

	public List<RuleModuleClueRecord> RuleModuleClueDatas = new List<RuleModuleClueRecord>();

	public List<RoleGameRecordData> RoleGameRecords = new List<RoleGameRecordData>();

	public GameRecordData RecordData = new GameRecordData();
}
