/*
 * Gathers the string keys for data dictionary entries in one class, so code that writes an entry
 * and code that reads it use identical text. The class holds no state. Lookups such as
 * SafeGet<IDoubleParameter>(NameStrings.XScalePerDiv) pass the string value, so the value, not the
 * field name, is what must match. Const entries can serve as switch labels and attribute
 * arguments; static readonly ones cannot.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements.Apd
{
    /// <summary>
    /// String contstants used to access variables in the data dictionary.
    /// </summary>
	public class NameStrings
	{
		/// <summary>
		/// The value equals the field name here, unlike the later block, whose values carry an Apd
		/// prefix.
		/// </summary>
		public static readonly string TraceXArray = "TraceXArray";
		public const string FreqToSignal = "FreqToSignal";
		public const string FreqToList = "FreqToList";
		public static readonly string MarkerXNormal = "MarkerXNormal";
		/// <summary>
		/// MarkerToList and MarkerToParamFactory are readonly while FreqToSignal and FreqToList
		/// above are const, so only the latter fit switch labels.
		/// </summary>
		public static readonly string MarkerToList = "MarkerToList";
		public static readonly string MarkerToParamFactory = "MarkerToParamFactory";
		public const string AutoRange = "AutoRange";
		public const string AutoPreamp = "AutoPreamp";
		/// <summary>
		/// LimitsEditorViewOn and LimitsTableEditorView differ only in their endings, yet they name
		/// separate entries.
		/// </summary>
		public static readonly string LimitsEditorViewOn = "LimitsEditorViewOn";
		public static readonly string APDTraceViewOn = "APDTraceViewOn";
		public static readonly string LimitsTableEditorView = "LimitsTableEditorView";
		/// <summary>
		/// Several values contain spaces, as in "Meas Time"; whatever reads or writes these entries
		/// must use the same spacing.
		/// </summary>
		public const string MeasTime = "Meas Time";
		public const string MeasControl = "Meas Control";
		public const string MeasMode = "Meas Mode";
		public static readonly string IsStopped = "IsStopped";
		public static readonly string StartStop = "StartStop";
		public static readonly string PauseResume = "PauseResume";
		/// <summary>
		/// Mark and clear keys differ in word order ("Mark All Signals" against "Clear All Signals
		/// Mark"), so one key cannot be built from another by swapping a verb.
		/// </summary>
		public const string MarkCurrentSignal = "Mark Current Signal";
		public const string ClearCurrentSignalMark = "Clear Current Signal Mark";
		public const string MarkAllSignals = "Mark All Signals";
		public const string ClearAllSignalsMark = "Clear All Signals Mark";
		public const string DeleteCurrentSignal = "Delete Current Signal";
		public const string DeleteAllSignals = "Delete All Signals";
		public const string DeleteMarkedSignals = "Delete Marked Signals";
		public const string DeleteUnmarkedSignals = "Delete Unmarked Signals";

		public const string SortSignalBy = "Sort Signal By";
		public const string SortOrder = "Sort Order";
		public const string AutoSort = "Auto Sort";
		/// <summary>
		/// PerformSorting has no spaces, unlike its neighbours, so it cannot be derived from them
		/// by formatting the name.
		/// </summary>
		public const string PerformSorting = "PerformSorting";

		public const string APDMethod = "APD Method";
		public const string DistLevelAtPrblty = "Dist Level At Prblty";
		public const string DistLevelAtPrbltyValue = "Dist Level At Prblty Value";
		public const string PrbltyAtDistLevel = "Prblty At Dist Level";
		/// <summary>
		/// Limit keys pair an axis with a quantity; "Limit Y Dist Level" and "Limit X Dist Level"
		/// are separate entries.
		/// </summary>
		public const string LimitYDistLevel = "Limit Y Dist Level";
		public const string LimitAbsPrblty = "Limit Abs Prblty";
		public const string LimitYPrblty = "Limit Y Prblty";
		public const string LimitXDistLevel = "Limit X Dist Level";
		public const string LimitXPrblty = "Limit X Prblty";
		public const string PrbltyEnumLimit = "Prblty Enum Limit";
		public const string UpdateDeltaLimits = "Update Delta Limits";
		public const string DeleteCurrentLimit = "Delete Current Limit";
		public const string DeleteAllLimits = "Delete All Limits";
		public const string LimitTraceType = "Limit Trace Type";

		/// <summary>
		/// Keys ending in Limit1 and their Stored counterparts are distinct entries; the Stored
		/// values drop the spaces, so each pair needs both strings spelt out.
		/// </summary>
		public const string LimitDisplayLimit1 = "Limit Display Limit1";
		public const string APDMethodLimit1 = "APD Method Limit1";
		public const string DistLevelAtPrbltyLimit1 = "Dist Level At Prblty Limit1";
		public const string DistLevelAtPrbltyStored = "DistLevelAtPrbltyStored";
		public const string PrbltyAtDistLevelLimit1 = "Prblty At Dist Level Limit1";
		public const string PrbltyAtDistLevelStored = "PrbltyAtDistLevelStored";
		public const string LimitXDistLevelLimit1 = "Limit X Dist Level Limit1";
		public const string LimitXDistLevelStored = "LimitXDistLevelStored";
		public const string LimitXPrbltyLimit1 = "Limit X Prblty Limit1";
		public const string LimitXPrbltyStored = "LimitXPrbltyStored";
		public const string LimitYDistLevelLimit1 = "Limit Y Dist Level Limit1";
		public const string LimitYDistLevelStored = "LimitYDistLevelStored";
		public const string LimitYPrbltyLimit1 = "Limit Y Prblty Limit1";
		public const string LimitYPrbltyStored = "LimitYPrbltyStored";
		public const string LimitTraceLimit1 = "Limit Trace Limit1";

		/// <summary>
		/// Trace keys use spaced wording too, so changing a value affects every store and lookup
		/// that uses it.
		/// </summary>
		public const string SelectedTrace = "Selected Trace";
		public const string TraceDisplay = "Trace Display";
		public const string TraceUpdate = "Trace Update";
		public const string ResetExceededLimit = "Reset Exceeded Limit";
		public const string ForceUpdate = "Force Update";
		public const string ForceDirtyMarker = "Force Dirty Marker";
		public const string TraceParamFactory = "Trace Param Factory";

 		/// <summary>
 		/// Export and import keys are kept apart for each data kind, so export and import
 		/// selections are separate entries.
 		/// </summary>
 		public static readonly string ApdExportDataType = "ApdExportDataType";
		public static readonly string ApdImportDataType = "ApdImportDataType";
		public static readonly string ApdExportSelectedAmptdCorr = "ApdExportSelectedAmptdCorr";
		public static readonly string ApdExportSelectedLimit = "ApdExportSelectedLimit";
		public static readonly string ApdExportSelectedTrace = "ApdExportSelectedTrace";
		public static readonly string ApdImportSelectedAmptdCorr = "ApdImportSelectedAmptdCorr";
		public static readonly string ApdImportSelectedLimit = "ApdImportSelectedLimit";
		public static readonly string ApdImportSelectedTrace = "ApdImportSelectedTrace";

		public static readonly string XStart = "XStart";
		public static readonly string XAxisUnitParameter = "XAxisUnitParameter";
		/// <summary>
		/// From here the values add an Apd prefix that the field names omit; for example,
		/// TriggerSource maps to "ApdTriggerSource".
		/// </summary>
		public static readonly string TriggerSource = "ApdTriggerSource";
		public static readonly string AcquisitionPoints =  "ApdAcquisitionPoints";
		public static readonly string InformationBw = "ApdInformationBw";
		/// <summary>
		/// Read by LimitYDistLevelStepProvider as the base step for the limit Y distribution level.
		/// </summary>
		public static readonly string XScalePerDiv = "ApdXScalePerDiv";
		public static readonly string RefTraceVisible = "ApdRefTraceVisible";
		public static readonly string GaussTraceVisible = "ApdGaussTraceVisible";

		/// <summary>
		/// MarkerXPosition, MarkerXPositionAbs and MarkerAbsXPosition are three different keys
		/// despite their similar names.
		/// </summary>
		public static readonly string MarkerXPosition = "ApdMarkerXPosition";
		public static readonly string MarkerXPositionAbs = "ApdMarkerXPositionAbs";
		public static readonly string MarkerAbsXPosition = "ApdMarkerAbsXPosition";
		public static readonly string MarkerXIndex = "ApdMarkerXIndex";
		public static readonly string MarkerYPosition = "ApdMarkerYPosition";
		public static readonly string MarkerState = "ApdMarkerState";
		public static readonly string SelectedMarker = "ApdSelectedMarker";
		public static readonly string MarkerType = "ApdMarkerType";
		public static readonly string MarkerTrace = "ApdMarkerTrace";
		public static readonly string MarkerRefTrace = "ApdMarkerRefTrace";
		public static readonly string MarkerCoupling = "ApdMarkerCoupling";
		public static readonly string IsAnyMarkerOn = "ApdIsAnyMarkerOn";
		public static readonly string IsMarkerFctnOn = "ApdIsMarkerFctnOn";
		/// <summary>
		/// EnforceAutoAtten has no Apd prefix, unlike the marker keys around it.
		/// </summary>
		public static readonly string EnforceAutoAtten = "EnforceAutoAtten";
		public static readonly string MarkerTypeTrig = "ApdMarkerTypeTrigger";

		/// <summary>
		/// DirtyFlag's value is "ApdDirtyFlag"; the Apd prefix continues through the value keys
		/// below.
		/// </summary>
		public static readonly string DirtyFlag = "ApdDirtyFlag";
		public static readonly string SelectedMarkerRel = "ApdSelectedMarkerRelative";
		public static readonly string AveragePowDbm = "ApdAveragePowDbm";
		public static readonly string AveragePowPercent = "ApdAveragePowPercent";
		public static readonly string OneHundredthPerValue = "ApdOneHundredthPerValue";
		public static readonly string OnePerValue = "ApdOnePerValue";
		public static readonly string OneTenthPerValue = "ApdOneTenthPerValue";
		/// <summary>
		/// Field name and value differ: TenThousandthPerValue stores under
		/// "ApdOneTenThousandthPerValue".
		/// </summary>
		public static readonly string TenThousandthPerValue = "ApdOneTenThousandthPerValue";
		public static readonly string OneThousandthPerValue = "ApdOneThousandthPerValue";
		public static readonly string PeakAbsValue = "ApdPeakAbsValue";
		public static readonly string PeakRelValue = "ApdPeakRelValue";
		public static readonly string TenPerValue = "ApdTenPerValue";

		/// <summary>
		/// Fake entries are ordinary keys; their values begin "ApdFake" and match nothing else
		/// here.
		/// </summary>
		public static readonly string FakeCenterFreq = "ApdFakeCenterFreq";
		public static readonly string FakeSpan = "ApdFakeSpan";
		public static readonly string FakeMarkerTrace = "ApdFakeMarkerTrace";
		public static readonly string SlotNum = "ApdSlotNum";
		public static readonly string RfEnvelopeTrace = "ApdRfEnvelopeTrace";

		/// <summary>
		/// Slot timing keys come as a state plus a start and a width, and each is a separate entry.
		/// </summary>
		public static readonly string SlotState = "ApdSlotState";
		public static readonly string SlotStartTime = "ApdSlotStartTime";
		public static readonly string SlotWidthTime = "ApdSlotWidthTime";

		public static readonly string SlotViewState = "ApdSlotViewState";
		/// <summary>
		/// The value writes "Difftime" with a lowercase t, unlike the field name, so use the field
		/// rather than a retyped string.
		/// </summary>
		public static readonly string TriggerDiffTime = "ApdTriggerDifftime";
		public static readonly string SlotViewDspMargin = "ApdSlotViewDisplayMargin";
		public static readonly string SlotViewSampleTime = "ApdSlotViewSampleTime";

		/// <summary>
		/// Dummy and MeasType are plain keys like the rest; nothing in this class links them to
		/// other entries.
		/// </summary>
		public static readonly string Dummy = "ApdDummyParam";
		public static readonly string MeasType = "ApdMeasType";
		
		public static readonly string MarkerXArrayRel = "MarkerXArrayRel";

		public static readonly string ApdAmptdTrace = "ApdAmptdTrace";
		public static readonly string StartXGridAnnotations = "StartXGridAnnotations";		//must sync with AnnotationParameters.StartXGridAnnotations
		public static readonly string ApdMetricsResults = "ApdMetricsResults";//MetricsResults<double>, for Limit Failure Marker

		public static readonly string ApdMeasPowerAmplitude = "ApdMeasPowerAmplitude";
		public static readonly string ApdMeasPowerApd = "ApdMeasPowerApd";

		public static readonly string ApdRefLevel = "ApdRefLevel";

		/// <summary>
		/// One unit key per marker, numbered 1 to 12 with no zero entry; the key for marker n reads
		/// "ApdMarker" + n + "AmptdUnit".
		/// </summary>
		public static readonly string ApdMarker1AmptdUnit = "ApdMarker1AmptdUnit";
		public static readonly string ApdMarker2AmptdUnit = "ApdMarker2AmptdUnit";
		public static readonly string ApdMarker3AmptdUnit = "ApdMarker3AmptdUnit";
		public static readonly string ApdMarker4AmptdUnit = "ApdMarker4AmptdUnit";
		public static readonly string ApdMarker5AmptdUnit = "ApdMarker5AmptdUnit";
		public static readonly string ApdMarker6AmptdUnit = "ApdMarker6AmptdUnit";
		public static readonly string ApdMarker7AmptdUnit = "ApdMarker7AmptdUnit";
		public static readonly string ApdMarker8AmptdUnit = "ApdMarker8AmptdUnit";
		public static readonly string ApdMarker9AmptdUnit = "ApdMarker9AmptdUnit";
		public static readonly string ApdMarker10AmptdUnit = "ApdMarker10AmptdUnit";
		public static readonly string ApdMarker11AmptdUnit = "ApdMarker11AmptdUnit";
		/// <summary>
		/// Marker12 is the last key, so a thirteenth marker would have no unit entry.
		/// </summary>
		public static readonly string ApdMarker12AmptdUnit = "ApdMarker12AmptdUnit";
	}
}
