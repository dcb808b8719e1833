// Stand-in for the host platform's data model: SaveRecallType (Keysight.SA.Data), the save/recall
// class of a setting. The code sets it from named members, from their combinations and from plain
// numbers, so it is a flags value that converts from int. The members most used get bits of their
// own; the platform's numbering is not known. The other save/recall kinds the code assigns to it
// convert to it by member name where it has one, else by number.
namespace Keysight.SA.Data
{
    public struct SaveRecallType : System.IEquatable<SaveRecallType>
    {
        private readonly int _value;
        private SaveRecallType(int value) { _value = value; }

        public static implicit operator SaveRecallType(int value) { return new SaveRecallType(value); }
        public static implicit operator SaveRecallType(SettingSaveRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(StateSaveRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(DataObjectSaveRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(Keysight.SA.Data.Persistence.ParameterSaveRecallMode value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(SaveRecallKind value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(SaveRecallEnum value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(SettingSaveRecallTypes value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(SaveRecallTypeEnum value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(SaveRecallFlags value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(RecallOptions value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(DataModificationType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(SettingType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(ParameterSaveRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.InstInterfaces.SaveRecallState value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.InstInterfaces.ConfigurationSaveRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.InstInterfaces.SaveTypes value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(reSaveRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(SettingFlags value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(RPGParameterType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.InstInterfaces.MeasResultsRecallTypes value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(StateType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(AppState value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(EnumParameterSaveRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(AppSetting.SaveRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(DataObject.PersistType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(SettingMeta.RecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(RecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(Keysight.SA.Hooks.RegisterValueType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Application.ParameterSaveRecallTypes value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.AppCommon.SaveRecallEntryType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(Keysight.Ccl.Api.UI.States.SaveRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(Keysight.Ccl.Api.UI.Scpi.WlanPvTSaveRecall value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Instrument.Shared.MeasSaveRecallCategory value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Legacy.RecallDataKind value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Application.MeasurementSaveRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Application.SaveRecallObjectType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Utils.SaveRecallLevel value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Framework.MarkerControl.UI.SaveRecallDirections value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(Keysight.SA.Framework.Storage.SaveRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Vsa.StateRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Utils.SettingDataType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(Keysight.SA.Hooks.StateChangeBit value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Vsa.LTE.UI.ObjectModel.ParamSaveRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Utils.MeasRecallRestoreBehavior value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Instrument.Shared.SaveRecallCategory value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Application.ResourceCatalog.eDeviceSaveRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(Keysight.SA.InstConfInterfaces.SaveRecallBehaviorTypes value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(Agilent.Vsa.Measurement.SaveRecallRestoreTypes value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(Keysight.Ccl.Api.StateSaveRecallTypes value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(Keysight.Ccl.Api.FactoryRegisteredSaveType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Instrument.Shared.Utils.SaveRecallAndHeaderType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Instrument.Shared.SerializationUsage value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(Keysight.NativeMemory.Arrays.SaveRecallGroup value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(Keysight.Ccl.Api.UI.Scpi.SaveRecallValueType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Vsa.HardwareExtensions.Interfaces.Enums.SaveRecallTypes value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(Keysight.SA.Application.SaveRecallScopeType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(Keysight.Ccl.Api.UI.Scpi.SaveDataType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(Keysight.Ccl.Api.UI.Scpi.PersistenceInfo value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Instrument.Shared.SaveRecallEnums value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(Keysight.SA.InstInterfaces.eSaveRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Instrument.Shared.DataRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Infrastructure.SaveableType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.FrameworkCore.Persist.SaveRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(Agilent.TMFramework.ApplicationRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(Keysight.SA.Application.StateMachines.XmlSerializationElementTypes value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Utils.__SaveRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.MeasCore.LogPlot.PrivateSaveRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(Keysight.Ccl.Api.UI.Scpi.WaveSaveRecall value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(Keysight.Ccl.Api.UI.Scpi.SettingAttribute.SaveRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Utils.ShareableType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Utils.SaveRecallTypeFlags value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Types.DataObjectInfo.eSaveRecallType value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.PlatformDatabase.eSaveRecallTypes value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(BriroDor.Application.Data.ESaveRecallSetting value) { return FromEnum(value); }
        public static implicit operator SaveRecallType(System.Enum value) { return FromEnum(value); }
        private static SaveRecallType FromEnum(System.Enum value)
        {
            int result = 0;
            foreach (string name in value.ToString().Split(new[] { ", " }, System.StringSplitOptions.None))
            {
                System.Reflection.FieldInfo field = typeof(SaveRecallType).GetField(name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
                // A kind with no name here keeps its number; one of a 64-bit kind past int's range has its high word folded onto the low.
                if (field == null) { long number = System.Convert.ToInt64(value); return unchecked((int)(number | number >> 32)); }
                result |= ((SaveRecallType)field.GetValue(null))._value;
            }
            return result;
        }
        public static explicit operator int(SaveRecallType value) { return value._value; }
        public static SaveRecallType operator |(SaveRecallType a, SaveRecallType b) { return a._value | b._value; }
        public static SaveRecallType operator &(SaveRecallType a, SaveRecallType b) { return a._value & b._value; }
        public static SaveRecallType operator ~(SaveRecallType a) { return ~a._value; }
        public static bool operator ==(SaveRecallType a, SaveRecallType b) { return a._value == b._value; }
        public static bool operator !=(SaveRecallType a, SaveRecallType b) { return a._value != b._value; }
        public bool HasFlag(SaveRecallType flag) { return (_value & flag._value) == flag._value; }
        public bool Equals(SaveRecallType other) { return _value == other._value; }
        public override bool Equals(object obj) { return obj is SaveRecallType o && o._value == _value; }
        public override int GetHashCode() { return _value; }
        public override string ToString() { return _value.ToString(); }

        public static readonly SaveRecallType None = 0;
        public static readonly SaveRecallType State = 1 << 0;
        public static readonly SaveRecallType Measurement = 1 << 1;
        public static readonly SaveRecallType Sequence = 1 << 2;
        public static readonly SaveRecallType Custom = 1 << 3;
        public static readonly SaveRecallType Instrument = 1 << 4;
        public static readonly SaveRecallType InstrumentState = 1 << 5;
        public static readonly SaveRecallType ParameterHasNotChanged = 1 << 6;
        public static readonly SaveRecallType Default = 1 << 7;
        public static readonly SaveRecallType SequenceType = 1 << 8;
        public static readonly SaveRecallType StackRecall = 1 << 9;
        public static readonly SaveRecallType Mode = 1 << 10;
        public static readonly SaveRecallType AutoSaveAndAutoRecall = 1 << 11;
        public static readonly SaveRecallType BothOutOfPreset = 1 << 12;
        public static readonly SaveRecallType DeviceState = 1 << 13;
        public static readonly SaveRecallType Ignored = 1 << 14;
        public static readonly SaveRecallType PowerOnPersistent = 1 << 15;
        public static readonly SaveRecallType Result = 1 << 16;
        public static readonly SaveRecallType SessionUse = 1 << 17;
        public static readonly SaveRecallType Nothing = 1 << 18;
        public static readonly SaveRecallType NonPublic = 1 << 19;
        public static readonly SaveRecallType Application = 1 << 20;
        public static readonly SaveRecallType Never = 1 << 21;
        public static readonly SaveRecallType NoSave = 1 << 22;
        public static readonly SaveRecallType NonVolatile = 1 << 23;
        public static readonly SaveRecallType Setup = 1 << 24;
        public static readonly SaveRecallType Save = 1 << 25;
        public static readonly SaveRecallType Data = 1 << 26;
        public static readonly SaveRecallType Always = 1 << 27;
        public static readonly SaveRecallType Saveable = 1 << 28;
        public static readonly SaveRecallType CopyForRecalling = 1 << 29;
        public static readonly SaveRecallType AbortAndRestart = 1 << 30;
        public static readonly SaveRecallType MeasurementAcquisition = 31;
        public static readonly SaveRecallType Settings = 32;
        public static readonly SaveRecallType CopyForRecallingAsTemporary = 33;
        public static readonly SaveRecallType INSTR_STATE = 34;
        public static readonly SaveRecallType Local = 35;
        public static readonly SaveRecallType MeasDependent = 36;
        public static readonly SaveRecallType SaveAndRecall = 37;
        public static readonly SaveRecallType Setting = 38;
        public static readonly SaveRecallType DataSetSim = 39;
        public static readonly SaveRecallType FactoryPreset = 40;
        public static readonly SaveRecallType SetLoadRegisteredData = 41;
        public static readonly SaveRecallType GraphAttributes = 42;
        public static readonly SaveRecallType InternalLabview = 43;
        public static readonly SaveRecallType AllMeasurementState = 44;
        public static readonly SaveRecallType OtherData = 45;
        public static readonly SaveRecallType PersistAll = 46;
        public static readonly SaveRecallType QuickMeas = 47;
        public static readonly SaveRecallType AllowSetOutsideOfSequencer = 48;
        public static readonly SaveRecallType Bundled = 49;
        public static readonly SaveRecallType MeasSetup = 50;
        public static readonly SaveRecallType NoSaveNoRecall = 51;
        public static readonly SaveRecallType OnlyInSettingsFile = 52;
        public static readonly SaveRecallType StateFile = 53;
        public static readonly SaveRecallType ConfigurationTemplate = 54;
        public static readonly SaveRecallType Instance = 55;
        public static readonly SaveRecallType Overriding = 56;
        public static readonly SaveRecallType AdvancedModeSetting = 57;
        public static readonly SaveRecallType DefinedBySetting = 58;
        public static readonly SaveRecallType DoNotRecallOrReset = 59;
        public static readonly SaveRecallType DoNotSave = 60;
        public static readonly SaveRecallType Frontpanel = 61;
        public static readonly SaveRecallType Meas = 62;
        public static readonly SaveRecallType NotSaved = 63;
        public static readonly SaveRecallType PowerState = 64;
        public static readonly SaveRecallType SaveState = 65;
        public static readonly SaveRecallType SessionWithLock = 66;
        public static readonly SaveRecallType Auto = 67;
        public static readonly SaveRecallType CopyForNeverRecalling = 68;
        public static readonly SaveRecallType FrameworkOnly = 69;
        public static readonly SaveRecallType Ignore = 70;
        public static readonly SaveRecallType UserPreset = 71;
        public static readonly SaveRecallType ALL = 72;
        public static readonly SaveRecallType CoreAndApp = 73;
        public static readonly SaveRecallType ExtraData = 74;
        public static readonly SaveRecallType MeasurementState = 75;
        public static readonly SaveRecallType STATE_SAVE_RECALL = 76;
        public static readonly SaveRecallType StateOnly = 77;
        public static readonly SaveRecallType All = 78;
        public static readonly SaveRecallType AppState = 79;
        public static readonly SaveRecallType InstrumentAndDataFile = 80;
        public static readonly SaveRecallType MeasSpecific = 81;
        public static readonly SaveRecallType Volatile = 82;
        public static readonly SaveRecallType DoNotPersist = 83;
        public static readonly SaveRecallType SpecificMeasurement = 84;
        public static readonly SaveRecallType UI = 85;
        public static readonly SaveRecallType UndoRedo = 86;
        public static readonly SaveRecallType Deny = 87;
        public static readonly SaveRecallType DontSave = 88;
        public static readonly SaveRecallType SaveStateOnly = 89;
        public static readonly SaveRecallType StateData = 90;
        public static readonly SaveRecallType FactoryPresetApply = 91;
        public static readonly SaveRecallType FullOnly = 92;
        public static readonly SaveRecallType Hardware = 93;
        public static readonly SaveRecallType Instr = 94;
        public static readonly SaveRecallType MeasMode = 95;
        public static readonly SaveRecallType Preset = 96;
        public static readonly SaveRecallType PropertyBag = 97;
        public static readonly SaveRecallType View = 98;
        public static readonly SaveRecallType Both = 99;
        public static readonly SaveRecallType DuringAnyMeasurement = 100;
        public static readonly SaveRecallType Hidden = 101;
        public static readonly SaveRecallType LightWeightDefault = 102;
        public static readonly SaveRecallType Persist = 103;
        public static readonly SaveRecallType RequiredForRecall = 104;
        public static readonly SaveRecallType Session = 105;
        public static readonly SaveRecallType ViewData = 106;
        public static readonly SaveRecallType AllTimeDomain = 107;
        public static readonly SaveRecallType AlwaysNoDependent = 108;
        public static readonly SaveRecallType Dependent = 109;
        public static readonly SaveRecallType ForceSRQ = 110;
        public static readonly SaveRecallType GlobalData = 111;
        public static readonly SaveRecallType InstrState = 112;
        public static readonly SaveRecallType InstrumentSettingOnly = 113;
        public static readonly SaveRecallType MarkersState = 114;
        public static readonly SaveRecallType NeverSave = 115;
        public static readonly SaveRecallType NeverSaved = 116;
        public static readonly SaveRecallType OmitFromMeasurementRecall = 117;
        public static readonly SaveRecallType OmitFromMeasurementSetup = 118;
        public static readonly SaveRecallType RecallFirst = 119;
        public static readonly SaveRecallType Recallable = 120;
        public static readonly SaveRecallType RestartSetting = 121;
        public static readonly SaveRecallType SCPI = 122;
        public static readonly SaveRecallType SaveRecallYscale = 123;
        public static readonly SaveRecallType StateAndData = 124;
        public static readonly SaveRecallType UserPersistent = 125;
        public static readonly SaveRecallType ALL_BUT_PRESET = 126;
        public static readonly SaveRecallType AppStateUpgrade = 127;
        public static readonly SaveRecallType AutoUserData = 128;
        public static readonly SaveRecallType InstState = 129;
        public static readonly SaveRecallType Machine = 130;
        public static readonly SaveRecallType ModeDependent = 131;
        public static readonly SaveRecallType NonInstrSetup = 132;
        public static readonly SaveRecallType OneBigFileWithDefault = 133;
        public static readonly SaveRecallType PreservedButDoNotRun = 134;
        public static readonly SaveRecallType Profile = 135;
        public static readonly SaveRecallType QuickSave = 136;
        public static readonly SaveRecallType RecallData = 137;
        public static readonly SaveRecallType SaveRecallInstAndMeasState = 138;
        public static readonly SaveRecallType State_SaveRecallable = 139;
        public static readonly SaveRecallType VolatileState = 140;
        public static readonly SaveRecallType AppStateTool = 141;
        public static readonly SaveRecallType ApplicationData = 142;
        public static readonly SaveRecallType DeviceScope = 143;
        public static readonly SaveRecallType InstrumentModeState = 144;
        public static readonly SaveRecallType InternalStateFile = 145;
        public static readonly SaveRecallType MeasResAndProcConstant = 146;
        public static readonly SaveRecallType MeasResults = 147;
        public static readonly SaveRecallType OptionsSame = 148;
        public static readonly SaveRecallType RecallGlobal = 149;
        public static readonly SaveRecallType RecallInstrumentState = 150;
        public static readonly SaveRecallType Rsv = 151;
        public static readonly SaveRecallType ScpiCommand = 152;
        public static readonly SaveRecallType SingleAlgReset = 153;
        public static readonly SaveRecallType AllStates = 154;
        public static readonly SaveRecallType AmpCorrectableState = 155;
        public static readonly SaveRecallType AsPartOfDataset = 156;
        public static readonly SaveRecallType Calibration = 157;
        public static readonly SaveRecallType CommonSetting = 158;
        public static readonly SaveRecallType DontSaveRecall = 159;
        public static readonly SaveRecallType InstrumentData = 160;
        public static readonly SaveRecallType Mandatory = 161;
        public static readonly SaveRecallType MeasKeepAsLifetime = 162;
        public static readonly SaveRecallType MeasurementData = 163;
        public static readonly SaveRecallType Module = 164;
        public static readonly SaveRecallType ObjectPresentButNoContent = 165;
        public static readonly SaveRecallType ResultData = 166;
        public static readonly SaveRecallType SaveRecallInInstrumentStateAndDeviceState = 167;
        public static readonly SaveRecallType Saved = 168;
        public static readonly SaveRecallType Skip = 169;
        public static readonly SaveRecallType SweepCount = 170;
        public static readonly SaveRecallType SystemSetting = 171;
        public static readonly SaveRecallType TraceData = 172;
        public static readonly SaveRecallType Undefined = 173;
        public static readonly SaveRecallType Yes = 174;
        public static readonly SaveRecallType Applyingpreset = 175;
        public static readonly SaveRecallType Autostates = 176;
        public static readonly SaveRecallType ConstView = 177;
        public static readonly SaveRecallType DoNotSaveRecall = 178;
        public static readonly SaveRecallType DontIncludeValue = 179;
        public static readonly SaveRecallType EntireState = 180;
        public static readonly SaveRecallType Equal = 181;
        public static readonly SaveRecallType ExtensionResults = 182;
        public static readonly SaveRecallType Framework = 183;
        public static readonly SaveRecallType GuiOnly = 184;
        public static readonly SaveRecallType LEARN_SETTINGS = 185;
        public static readonly SaveRecallType MeasOrBranchPersist = 186;
        public static readonly SaveRecallType MeasResOnly = 187;
        public static readonly SaveRecallType MeasureOnly = 188;
        public static readonly SaveRecallType MeasurementSettings = 189;
        public static readonly SaveRecallType NoSaveNoRecallChange = 190;
        public static readonly SaveRecallType NonSavRcl = 191;
        public static readonly SaveRecallType Normal = 192;
        public static readonly SaveRecallType NtFilterAll = 193;
        public static readonly SaveRecallType PartialPreset = 194;
        public static readonly SaveRecallType RECALL_SETTING = 195;
        public static readonly SaveRecallType Recall = 196;
        public static readonly SaveRecallType ResetOnly = 197;
        public static readonly SaveRecallType Run = 198;
        public static readonly SaveRecallType SaveRecallExclude = 199;
        public static readonly SaveRecallType StateSetting = 200;
        public static readonly SaveRecallType SweepCouple = 201;
        public static readonly SaveRecallType SweepList = 202;
        public static readonly SaveRecallType AllSettingsOnly = 203;
        public static readonly SaveRecallType App = 204;
        public static readonly SaveRecallType AppSetting = 205;
        public static readonly SaveRecallType AssetOnly = 206;
        public static readonly SaveRecallType AutoReset = 207;
        public static readonly SaveRecallType BothSave = 208;
        public static readonly SaveRecallType CheckForAdvancedMode = 209;
        public static readonly SaveRecallType ClearOrRecall = 210;
        public static readonly SaveRecallType ConstState = 211;
        public static readonly SaveRecallType ContextDisplay = 212;
        public static readonly SaveRecallType Core = 213;
        public static readonly SaveRecallType CrossMode = 214;
        public static readonly SaveRecallType DefaultTrace = 215;
        public static readonly SaveRecallType Dependant = 216;
        public static readonly SaveRecallType FilterExceptFactory = 217;
        public static readonly SaveRecallType Global = 218;
        public static readonly SaveRecallType InstRestore = 219;
        public static readonly SaveRecallType InstrumentStateAndRecentStateArchive = 220;
        public static readonly SaveRecallType Internal = 221;
        public static readonly SaveRecallType Marker = 222;
        public static readonly SaveRecallType MarkerLevel = 223;
        public static readonly SaveRecallType MeasPersistent = 224;
        public static readonly SaveRecallType MeasurementOverlap = 225;
        public static readonly SaveRecallType Model = 226;
        public static readonly SaveRecallType NO_SAVE_RECALL = 227;
        public static readonly SaveRecallType No = 228;
        public static readonly SaveRecallType NoRecall = 229;
        public static readonly SaveRecallType NoSaveRecall = 230;
        public static readonly SaveRecallType ObjectNotPresent = 231;
        public static readonly SaveRecallType ObjectPresentAndContents = 232;
        public static readonly SaveRecallType Parameter = 233;
        public static readonly SaveRecallType PersistentAcrossPresets = 234;
        public static readonly SaveRecallType PreserveType = 235;
        public static readonly SaveRecallType Public = 236;
        public static readonly SaveRecallType ReadOnly = 237;
        public static readonly SaveRecallType RecallOnly = 238;
        public static readonly SaveRecallType RecallParameter = 239;
        public static readonly SaveRecallType RecordBound = 240;
        public static readonly SaveRecallType Register = 241;
        public static readonly SaveRecallType RetainedInPreset = 242;
        public static readonly SaveRecallType Right = 243;
        public static readonly SaveRecallType SETTINGS_AND_METADATA_FILE = 244;
        public static readonly SaveRecallType SaveOnly = 245;
        public static readonly SaveRecallType SaveRecallAfterAcquisition = 246;
        public static readonly SaveRecallType SaveRecallSubsystem = 247;
        public static readonly SaveRecallType ScpiOnly = 248;
        public static readonly SaveRecallType Scpicommand = 249;
        public static readonly SaveRecallType Screen = 250;
        public static readonly SaveRecallType ShortForm = 251;
        public static readonly SaveRecallType SkipParamValueInSaveRecall = 252;
        public static readonly SaveRecallType Standard = 253;
        public static readonly SaveRecallType Standardpreset = 254;
        public static readonly SaveRecallType StatesFile = 255;
        public static readonly SaveRecallType SystemRestore = 256;
        public static readonly SaveRecallType Systempreset = 257;
        public static readonly SaveRecallType ToDefault = 258;
        public static readonly SaveRecallType Trigger = 259;
        public static readonly SaveRecallType UserPreference = 260;
        public static readonly SaveRecallType Utility = 261;
        public static readonly SaveRecallType DevicePropertyNoRecall = 262;
        public static readonly SaveRecallType AllExceptCal = 263;
        public static readonly SaveRecallType MeasurementSpecific = 264;
        public static readonly SaveRecallType ExpandAll = 265;
        public static readonly SaveRecallType CClParam = 266;
        public static readonly SaveRecallType User = 267;
        public static readonly SaveRecallType SequenceOnly = 268;
        public static readonly SaveRecallType Current = 269;
        public static readonly SaveRecallType CheckWithinRange = 270;
        public static readonly SaveRecallType NotRequired = 271;
        public static readonly SaveRecallType Int = 272;
        public static readonly SaveRecallType Integer_machine_dependent = 273;
    }
}
