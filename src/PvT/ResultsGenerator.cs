/*
 * Holds the state of a power-versus-time result computation. It keeps float trace buffers for raw
 * IQ, averaged, max/min hold and limit mask data, where several have a _Copy partner that the
 * public trace properties return. It also keeps bound parameter handles, burst and region
 * bookkeeping arrays, and per-slot average arrays. The constructor stores the measurement, mode,
 * dictionaries and status-bit manager, binds the frame-count parameter and calls BindResultData,
 * and only then stores the trace-point count and the two array managers. The SCPI index 7, 17 and
 * 24 properties return results only in GsmGmsk or EDGE mode, 20 to 23 only in EDGE, and null
 * otherwise, while index 1 and 10 are fetched in every mode.
 */
namespace BriroDor.Measurements.PvT
{
	using System;
	using System.Collections;
	using System.Diagnostics;

	using Agilent.Common.MemoryManager;
	using BriroDor.Application;
	using BriroDor.InstInterfaces;
	using BriroDor.Utils;
	using Keysight.SA.Data;
	using BriroDor.MAC;
	using BriroDor.PlatformDatabase;
	using BriroDor.Types;


	public partial class ResultsGenerator
	{
		// Trace averaging buffer
		private Agilent.Common.MemoryManager.ArrayManager<double> m_ArrayManagerDouble;
		private Agilent.Common.MemoryManager.ArrayManager<float> m_ArrayManagerFloat;
		/// <summary>
		/// The default of 1048576 (2^20) points is replaced by the constructor's maxTracePoints
		/// argument, but only late in the constructor.
		/// </summary>
		private int m_MaxTracePoints = 1048576;

		// To get the right time offset, let's always acquire a full burst worths of IQ data
		// If the user captures an EDGE type of signal but we need to capture only one slot worth of data, then
		// we still need to capture a full burst (8 slots) worth of IQ data to get the right time info.

		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_IQRawData_Copy = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		/// <summary>
		/// Every ArraySegmentEx field is created by its initializer, so none is null when the
		/// constructor body starts, and the constructor assigns none of them directly.
		/// </summary>
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_IQ_Volts = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_IQ_Volts_Avg = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_IQ_MagSqr_Avg = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_IQ_MagSqr_Selective_Avg = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_IQ_dBm = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_IQ_dBm_Avg = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_IQ_dBm_Selective_Avg = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		/// <summary>
		/// The _Copy segments are what the public trace properties hand out (raw IQ, averaged dBm,
		/// max hold and min hold), so the matching working buffers are reachable only through the
		/// fields.
		/// </summary>
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_IQ_dBm_Avg_Copy = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_IQ_dBm_Avg_Selective_Copy = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_Selective_Avg_ActiveCount = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_MaxHold_IQ_dBm = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_MinHold_IQ_dBm = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_MaxHold_IQ_dBm_Copy = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_MinHold_IQ_dBm_Copy = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_MaxHold_ActiveFlags = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_MinHold_ActiveFlags = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();

		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_UpperLimitMaskArray = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_LowerLimitMaskArray = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_UpperLimitMaskArray_Copy = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_LowerLimitMaskArray_Copy = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();

		// used for GSM slot base avg
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_SelectedIQ_dBm_Avg = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_SelectedIQ_dBm_Avg_Copy = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_SelectedMaxHold_IQ_dBm = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_SelectedMinHold_IQ_dBm = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_SelectedMaxHold_IQ_dBm_Copy = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_SelectedMinHold_IQ_dBm_Copy = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();

		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_SelectedUpperLimitMaskArray = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_SelectedLowerLimitMaskArray = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_SelectedUpperLimitMaskArray_Copy = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_SelectedLowerLimitMaskArray_Copy = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();

		private const double IFGAIN_AUTORANGE_LEVEL = -40.0; // [dBm]

		/// <summary>
		/// Stays null when parentApp is null, or when its DataDictionary is not an IDataDictionary,
		/// so any use of it has to null-check.
		/// </summary>
		private IDataDictionary m_appData;
		/// <summary>
		/// This is the measurement's own dictionary, stored as passed in. The PvT_CaptureNumFrames
		/// binding reads from it, so it is assigned before that binding and before BindResultData.
		/// </summary>
		private IDataDictionary m_data;
		private MAC.PvT m_MacMeas;

		/// <summary>
		/// Unknown is only the pre-constructor value, since the constructor always overwrites it.
		/// The SCPI GSM properties switch on it, and Unknown matches none of their cases, so they
		/// return null.
		/// </summary>
		private MeasMode m_MeasMode = MeasMode.Unknown;
		private IMeasurementStatusBitsManager m_statusBitsManager = null;
		/// <summary>
		/// The constructor sets this to false again, so a new instance never starts with a pending
		/// message-line clear.
		/// </summary>
		private bool m_needToClearMsgLineOnNextNoError = false;

		// Averaging Parameters
		private IBooleanParameter m_averageState;
		private IIntParameter m_averageNumber;
		private IIntParameter m_averageCounter;
		private IExpRepeatParameter m_averageMode;
		private IEnumParameter m_AverageType;

		private bool m_NeedToInitMaxMin = false;

		private IBooleanParameter m_MaxHoldState;
		private IBooleanParameter m_MinHoldState;
		private IBooleanParameter m_LimitTestOnOff;

		// TSC Detection
		private IBooleanParameter m_TscStateAutoDet;

		// BurstGating
		private IIntParameter m_NumOfRegionsInTrace;
		private IIntParameter m_1stBurstStartPoint;
		private IIntParameter m_1stBurstStopPoint;
		private ITimeParameter m_1stBurstWidthTime;
		private IAmplitudeParameter m_1stBurstThresholdLvl;

		private IIntParameter m_1stErrorPoint;
		private ITimeParameter m_1stErrorTime;

		// Traces
		private SAListParameter<float> m_RawIQDataTrace;
		private SAListParameter<float> m_RfEnvelopeTrace;
		private SAListParameter<float> m_SelectedRfEnvelopeTrace;
		private SAListParameter<float> m_MaxHoldTrace;
		private SAListParameter<float> m_MinHoldTrace;
		private SAListParameter<float> m_SelectedMaxHoldTrace;
		private SAListParameter<float> m_SelectedMinHoldTrace;

		private IIntParameterArray m_BurstIndexTrace;
		private IIntParameterArray m_RegionIndexTrace;
		private IBooleanParameterArray m_EnableStateTrace;
		private SAListParameter<double> m_AvgPwrAbsTrace;
		private SAListParameter<double> m_AvgPwrRelTrace;
		private SAListParameter<double> m_MaxPkPwrAbsTrace;
		private SAListParameter<double> m_MaxPkPwrRelTrace;
		private SAListParameter<double> m_MinPkPwrAbsTrace;
		private SAListParameter<double> m_MinPkPwrRelTrace;
		private SAListParameter<double> m_RelToUpperLimitTrace;
		private SAListParameter<double> m_RelToLowerLimitTrace;
		private SAListParameter<float> m_UpperLimitMaskTrace;
		private SAListParameter<float> m_LowerLimitMaskTrace;
		private SAListParameter<float> m_SelectedUpperLimitMaskTrace;
		private SAListParameter<float> m_SelectedLowerLimitMaskTrace;

		private IIntParameter m_RfEnvTraceLength;

		// Amplitudes
		private IAmplitudeParameter m_MaxPwrInAvgTrace;
		private IAmplitudeParameter m_MaxPwrInLastAcq;
		private IAmplitudeParameter m_MinPwrInLastAcq;
		private IAmplitudeParameter m_CurrentRefPwr;
		private IAmplitudeParameter m_AveragedPwr;

		private IAmplitudeParameter m_GsmAbsRefPwr;

		/// <summary>
		/// Starts false and is read out through the ClimitsFail property.
		/// </summary>
		private bool m_ClimitsFail = false;
		private IFrequencyParameter m_CenterFrequency;

		// Acquisition
		private IIntParameter m_AcqPoints;
		private IFrequencyParameter m_IFBW;
		private IEnumParameter m_IFFilterShape;
		private ITimeParameter m_SampleInterval;
		private IIntParameter m_DisplayStartPoint;
		private IIntParameter m_PowerRef;
		private ITimeParameter m_ResultCaptureTime;
		private ITimeParameter m_StartTime;
		private ITimeParameter m_StopTime;

		// ACP
		private IIntParameter m_CaptureNumFrames;

		// Burst Index and Slot Index
		private IIntParameter m_SelectedBurstIndex;
		private IIntParameter m_SelectedSlotIndex;

		// PwrCtrLvl Index auto detection
		private IIntParameter m_AutoPowerCtrlLvl;

		// GSM Measurement
		private IBooleanParameter m_TimeSlotStateOn;
		private IIntParameter m_TimeSlot;
		private IIntParameter m_PowerCtrlLvl;
		private IBooleanParameter m_PowerCtrlLvlState;

		private IEnumParameter<RadioDevice> m_RadioDevice;
		private IEnumParameter m_RadioBand;
		private IEnumParameter m_BurstType;
		private IEnumParameter m_ModScheme;
		private IEnumParameter m_ModSchemeHsr;
		private IBooleanParameter m_ModSchemeAuto;
		private IBooleanParameter m_ModSchemeHsrAuto;
		private IEnumParameter m_ManualMethod;
		private IEnumParameter m_LimitMaskType;
		private IEnumParameter m_BurstSyncType;
		private IEnumParameter m_AppalyCustomMask;

		// Mid-amble
		private ITimeParameter m_MidambleStartTime;
		private ITimeParameter m_MidambleStopTime;

		// Ref Power for GSM Limit Mask
		private IAmplitudeParameter m_MaskRefPwrMidamble;
		private IAmplitudeParameter m_EstimatedCarrierPwr;
		private IAmplitudeParameter m_MaskRefPwrTailbits;
		private IIntParameter m_DetectedTsc;

		private IBooleanParameter m_GsmValidBurstFound;
		private IBooleanParameter m_GsmIsLastSlotValid;

		private IEnumParameter m_GsmBurstMode;
		private IEnumParameterArray m_GsmBurstModeArray;

		private IDoubleParameterArray m_EstimatedCarrierPwrAvgArray;

		// External Gain Compensation
		private IRelativeAmplitudeParameter m_ExtGainPreamp;
		private IRelativeAmplitudeParameter m_ExtGainMS;
		private IRelativeAmplitudeParameter m_ExtGainBTS;
		private IEnumParameter m_ExtGainValueSelection;
		private IRelativeAmplitudeParameter m_ElecAtten;
		private IRelativeAmplitudeParameter m_MechAtten;
		private IDoubleParameter m_AutoCalcElecAtten;
		private IDoubleParameter m_AutoCalcMechAtten;
		private IBooleanParameter m_ElecAttenAvailable;
		private IBooleanParameter m_ElecAttenOnOff;
		private IBooleanParameter m_ElecAttenBypass;

		// Auto Scale
		private IBooleanParameter m_DoYAutoScale_RfEnv;

		// BurstGating
		private bool[] m_BurstFoundArray;
		/// <summary>
		/// Each Hold array here and below (burst found, valid for mask, slot-base start, width and
		/// time-ref, burst mode) has a same-named counterpart without the suffix. None of these
		/// arrays has an initializer, so each is null until assigned.
		/// </summary>
		private bool[] m_BurstFoundHoldArray;
		private bool[] m_ValidBurstForMaskArray;
		private bool[] m_ValidBurstForMaskHoldArray;

		/// <summary>
		/// Only a setter (ContMode) exposes this, and the constructor does not reset it, so it is
		/// false until the caller sets it.
		/// </summary>
		private bool m_ContMode = false;
		/// <summary>
		/// The constructor clears this again, and callers can only read it through
		/// LastValidBurstFound.
		/// </summary>
		private bool m_LastValidBurstFound = false;

		private int m_NumOfBurstsFound = 0;
		private int m_NumOfBurstsFoundHold = 0;
		// Max number of regions in a burst (GSM EDGE Burst)
		private readonly int m_NumOfRegionsInBurst;
		private int[] m_NumOfRegions;

		// Time setting parameters
		private double m_FinalTriggerDelayTime;
		private double m_1stBurstTimeRefPoint;

		// Scope trace and result calculation
		private int[] m_BurstIndexOfEachPointArray;
		private int[] m_RegionOfEachPointArray;
		private int[] m_GsmSlotIndexOfEachPointArray;
		private double[] m_BurstStartTimeArray;
		private double[] m_BurstWidthTimeArray;

		private double[] m_BurstStartTimeSlotBaseArray;
		private double[] m_BurstWidthTimeSlotBaseArray;
		private double[] m_BurstStartTimeSlotBaseHoldArray;
		private double[] m_BurstWidthTimeSlotBaseHoldArray;

		private int[] m_GsmBurstUsefulStartPointArray;
		private int[] m_GsmBurstUsefulStopPointArray;

		private int[] m_GsmBurstMidambleStartPointArray;
		private int[] m_GsmBurstMidambleStopPointArray;

		private double m_TriggerToT0Time;
		private double m_Gsm1stBurstWidthTime;
		private int[] m_GsmDetectedModSchemeArray;
		private int[] m_GsmDetectedTscArray;
		private double[] m_BurstTimeRefTimeArray;
		private double[] m_BurstTimeRefTimeSlotBaseArray;
		private double[] m_BurstTimeRefTimeSlotBaseHoldArray;
		private double m_LatestDisplayStartTime = 0.0;
		private double m_TriggerInterpolation;
		private double[] m_BurstThresholdResultArray;
		/// <summary>
		/// Each region list has a set-only property and no initializer, so it is null until the
		/// caller installs one. The stored value is the caller's ArrayList reference, so later
		/// changes made to that list are visible here.
		/// </summary>
		private ArrayList m_RegionParameterList;
		private ArrayList m_RegionParameterListForGmsk;
		private ArrayList m_RegionParameterListForEdge;
		private ArrayList m_RegionParameterListForQpsk;
		private ArrayList m_RegionParameterListForCustom;

		private ArrayList m_RegionParameterListForQam16Normal;
		private ArrayList m_RegionParameterListForQam32Normal;
		private ArrayList m_RegionParameterListForAQpskNormal;
		private ArrayList m_RegionParameterListForQam16Hsr;
		private ArrayList m_RegionParameterListForQam32Hsr;
		// For unknow result, because of Arbitrary, we cannot know the regions before the burst profile is analyzed
		// but we have to initialize for default regions
		private ArrayList m_RegionParameterListForUnknown;

		private float[] m_UpperAbsLimitMaskArrayInDbm;
		private float[] m_UpperRelLimitMaskArrayInDb;
		private float[] m_LowerAbsLimitMaskArrayInDbm;
		private float[] m_LowerRelLimitMaskArrayInDb;

		/// <summary>
		/// The reference-region arrays form parallel sets: a validity flag, power values for the
		/// full, midamble, estimated-carrier and tail-bits cases, a matching average counter for
		/// each, and a point count. The SlotBase set below repeats the same layout.
		/// </summary>
		private bool[] m_AbsPwrInReferenceRegionValidArray;
		private double[] m_AbsPwrInReferenceRegionArray;
		private double[] m_AbsMidamblePwrInReferenceRegionArray;
		private double[] m_EstiCarrierPwrInReferenceRegionArray;
		private double[] m_AbsTailBitsPwrInReferenceRegionArray;
		private int[] m_AbsPwrInReferenceRegionAvgCountArray;
		private int[] m_AbsMidamblePwrInReferenceRegionAvgCountArray;
		private int[] m_EstiCarrierPwrInReferenceRegionAvgCountArray;
		private int[] m_AbsTailBitsPwrInReferenceRegionAvgCountArray;
		private int[] m_NumOfPointsInReferenceRegionArray;

		private bool[] m_AbsPwrInReferenceRegionValidSlotBaseArray;
		private double[] m_AbsPwrInReferenceRegionSlotBaseArray;
		private double[] m_AbsMidamblePwrInReferenceRegionSlotBaseArray;
		private double[] m_EstiCarrierPwrInReferenceRegionSlotBaseArray;
		private double[] m_AbsTailBitsPwrInReferenceRegionSlotBaseArray;
		private int[] m_AbsPwrInReferenceRegionAvgCountSlotBaseArray;
		private int[] m_AbsMidamblePwrInReferenceRegionAvgCountSlotBaseArray;
		private int[] m_EstiCarrierPwrInReferenceRegionAvgCountSlotBaseArray;
		private int[] m_AbsTailBitsPwrInReferenceRegionAvgCountSlotBaseArray;
		private int[] m_NumOfPointsInReferenceRegionSlotBaseArray;

		private double[] m_AbsRefPwrArray;
		private double[] m_AbsRefPwrSlotBaseArray;
		private double[] m_AvgPwrAbsArray;
		private double[] m_AvgPwrRelArray;
		private double[] m_MaxPkPwrAbsArray;
		private double[] m_MaxPkPwrRelArray;
		private double[] m_MinPkPwrAbsArray;
		private double[] m_MinPkPwrRelArray;
		private double[] m_RelToUpperLimitArray;
		private double[] m_RelToLowerLimitArray;
		private int[] m_BurstIndexArray;
		private int[] m_RegionIndexArray;
		private bool[] m_EnableStateArray;

		// for some GSM results
		private double[] m_BurstUsefulMagSqArray;
		private double[] m_BurstMidambleMagSqArray;
		private double[] m_BurstTailMagSqArray;

		private double[] m_BurstAveragePower;

		private double[] m_EstimatedMagSqArray;
		private double[] m_EstimatedMagSqAvgArray;

		private int[] m_BurstModeArray;
		private int[] m_BurstModeHoldArray;

		/// <summary>
		/// This Hashtable has no initializer, unlike m_BurstFoundIndexMap, and is null until
		/// something assigns it.
		/// </summary>
		private Hashtable m_BurstFoundHoldIndexMap;

		private int m_GsmSelectedSlotStartPoint = 0;
		private int m_GsmSelectedSlotStopPoint = 0;

		/// <summary>
		/// There are eight arrays of the nested AvgValue type, forming one Rms and one Log array
		/// for each of useful, midamble, tail and estimated power.
		/// </summary>
		private ResultsGenerator.AvgValue[] m_gsmSlotUsefulPowerRmsAvgArray;
		private ResultsGenerator.AvgValue[] m_gsmSlotUsefulPowerLogAvgArray;
		private ResultsGenerator.AvgValue[] m_gsmSlotMidamblePowerRmsAvgArray;
		private ResultsGenerator.AvgValue[] m_gsmSlotMidamblePowerLogAvgArray;
		private ResultsGenerator.AvgValue[] m_gsmSlotTailPowerRmsAvgArray;
		private ResultsGenerator.AvgValue[] m_gsmSlotTailPowerLogAvgArray;
		private ResultsGenerator.AvgValue[] m_gsmSlotEstimatedPowerRmsAvgArray;
		private ResultsGenerator.AvgValue[] m_gsmSlotEstimatedPowerLogAvgArray;

		/// <summary>
		/// These three are initialized to null explicitly, so they stay null until bound.
		/// </summary>
		private IEnumParameter m_gsmAvgRefPwrCalcMode = null;
		private IEnumParameter m_gsmTraceAverageMode = null;
		private IEnumParameter m_gsmPvtLimitMaskMode = null;

		// temporary variables used in calculation
		private int[] m_calc_numOfPointsInRegions;
		private double[] m_calc_sumMagSqr;
		private double[] m_calc_maxMagSqrLog;
		private double[] m_calc_minMagSqrLog;
		private double[] m_calc_relToUpperLimit;
		private double[] m_calc_relToLowerLimit;

		#region Region Parameter Definitions
		/// <summary>
		/// Set-only, so the class keeps whatever reference the caller passes, including null.
		/// </summary>
		public ArrayList RegionParameterList
		{
			set { m_RegionParameterList = value; }
		}

		public ArrayList RegionParameterListForGmsk
		{
			set { m_RegionParameterListForGmsk = value; }
		}

		public ArrayList RegionParameterListForEdge
		{
			set { m_RegionParameterListForEdge = value; }
		}

		public ArrayList RegionParameterListForQpsk
		{
			set { m_RegionParameterListForQpsk = value; }
		}

		public ArrayList RegionParameterListForCustom
		{
			set { m_RegionParameterListForCustom = value; }
		}

		public ArrayList RegionParameterListForQam16Normal
		{
			set { m_RegionParameterListForQam16Normal = value; }
		}

		public ArrayList RegionParameterListForQam32Normal
		{
			set { m_RegionParameterListForQam32Normal = value; }
		}

		public ArrayList RegionParameterListForAQpskNormal
		{
			set { m_RegionParameterListForAQpskNormal = value; }
		}

		public ArrayList RegionParameterListForQam16Hsr
		{
			set { m_RegionParameterListForQam16Hsr = value; }
		}

		public ArrayList RegionParameterListForQam32Hsr
		{
			set { m_RegionParameterListForQam32Hsr = value; }
		}

		public ArrayList RegionParameterListForUnknown
		{
			set { m_RegionParameterListForUnknown = value; }
		}
		#endregion

		/// <summary>
		/// Set-only, and nothing in the constructor touches it.
		/// </summary>
		public bool ContMode
		{
			set { m_ContMode = value; }
		}

		/// <summary>
		/// Read-only view of m_LastValidBurstFound, which the constructor sets to false.
		/// </summary>
		public bool LastValidBurstFound
		{
			get { return m_LastValidBurstFound; }
		}

		#region Choose Scpi Numeric Results depending on mode

		/// <summary>
		/// Unlike the GSM index properties, this one ignores m_MeasMode. Each read calls
		/// GetScpiIndex1Result again instead of returning a cached array.
		/// </summary>
		public double[] ScpiIndex1Results
		{
			get
			{
				return GetScpiIndex1Result();
			}
		}

		/// <summary>
		/// Returns null unless the mode is GsmGmsk or EDGE. For example, in Unknown mode no case
		/// matches, scpi7Result keeps its null, and that null is returned, so callers must check
		/// for it.
		/// </summary>
		public double[] ScpiGsmIndex7Results
		{
			get
			{
				double[] scpi7Result = null;

				switch(m_MeasMode)
				{
					case MeasMode.GsmGmsk:
					case MeasMode.EDGE:
					{
						scpi7Result = GetGsmScpiIndex7Result();
						break;
					}
				}

				return scpi7Result;
			}
		}

		/// <summary>
		/// Same routing as index 7: only GsmGmsk and EDGE call GetGsmScpiIndex17Result, and any
		/// other mode gives null.
		/// </summary>
		public double[] ScpiGsmIndex17Results
		{
			get
			{
				double[] scpi17Result = null;

				switch(m_MeasMode)
				{
					case MeasMode.GsmGmsk:
					case MeasMode.EDGE:
					{
						scpi17Result = GetGsmScpiIndex17Result();
						break;
					}
				}

				return scpi17Result;
			}
		}

		/// <summary>
		/// Only EDGE reaches GetGsmScpiIndex20Result. GsmGmsk, which index 7, 17 and 24 accept,
		/// falls through here and gets null.
		/// </summary>
		public double[] ScpiGsmIndex20Results
		{
			get
			{
				double[] scpi20Result = null;

				switch(m_MeasMode)
				{
						// 20PHS in EDGE mode does not change based on Cellular Burst Type
						// It must be always 0.0

					case MeasMode.EDGE:
					{
						scpi20Result = GetGsmScpiIndex20Result();
						break;
					}
				}

				return scpi20Result;
			}
		}

		/// <summary>
		/// EDGE-only like index 20, 22 and 23, so GsmGmsk and every other mode return null.
		/// </summary>
		public double[] ScpiGsmIndex21Results
		{
			get
			{
				double[] scpi21Result = null;

				switch(m_MeasMode)
				{
					case MeasMode.EDGE:
					{
						scpi21Result = GetGsmScpiIndex21Result();
						break;
					}
				}

				return scpi21Result;
			}
		}

		/// <summary>
		/// Another EDGE-only result, where the default null is what every non-EDGE mode sees.
		/// </summary>
		public double[] ScpiGsmIndex22Results
		{
			get
			{
				double[] scpi22Result = null;

				switch(m_MeasMode)
				{
					case MeasMode.EDGE:
					{
						scpi22Result = GetGsmScpiIndex22Result();
						break;
					}
				}

				return scpi22Result;
			}
		}

		public double[] ScpiGsmIndex23Results
		{
			get
			{
				double[] scpi23Result = null;

				switch(m_MeasMode)
				{
					case MeasMode.EDGE:
					{
						scpi23Result = GetGsmScpiIndex23Result();
						break;
					}
				}

				return scpi23Result;
			}
		}

		/// <summary>
		/// Routed like index 7 and 17: GsmGmsk or EDGE call GetGsmScpiIndex24Result, and every
		/// other mode returns null.
		/// </summary>
		public double[] ScpiGsmIndex24Results
		{
			get
			{
				double[] scpi24Result = null;

				switch(m_MeasMode)
				{
					case MeasMode.GsmGmsk:
					case MeasMode.EDGE:
					{
						scpi24Result = GetGsmScpiIndex24Result();
						break;
					}
				}

				return scpi24Result;
			}
		}

		/// <summary>
		/// There is no mode check here, so GetGsmScpiIndex10Result runs in every mode, including
		/// Unknown.
		/// </summary>
		public double[] ScpiGsmIndex10Results
		{
			get
			{
				return GetGsmScpiIndex10Result();
			}
		}

		#endregion  // Numeric GSM Results

		/// <summary>
		/// AcqPoints through StopTime return the parameter objects held in the fields, not
		/// snapshots of their values, so a caller reads whatever the parameter holds at the time of
		/// the read.
		/// </summary>
		public IIntParameter AcqPoints
		{
			get { return m_AcqPoints; }
		}

		public ITimeParameter ResultCaptureTime
		{
			get { return m_ResultCaptureTime; }
		}

		public IFrequencyParameter IFBW
		{
			get { return m_IFBW; }
		}

		public IIntParameter DisplayStartPoint
		{
			get { return m_DisplayStartPoint; }
		}

		public ITimeParameter SampleInterval
		{
			get { return m_SampleInterval; }
		}

		public ITimeParameter StartTime
		{
			get { return m_StartTime; }
		}

		public ITimeParameter StopTime
		{
			get { return m_StopTime; }
		}

		#region Expose IQ_Raw, IQ, & IQ Avg Array
		// For New Memory Manager conversion. Do not allocate arrays after acquire. This violates the new Array Management paradigm.
		public ArraySegmentEx<float> RawIQDataArray
		{
			// Hands out the _Copy segment rather than m_IQ_Volts or any other working IQ buffer.
			get { return m_IQRawData_Copy; }
		}

		public ArraySegmentEx<float> IQ_dBm_Avg
		{
			// Despite its name, this returns m_IQ_dBm_Avg_Copy, not the working m_IQ_dBm_Avg
			// buffer.
			get{return m_IQ_dBm_Avg_Copy;}
		}

		public ArraySegmentEx<float> MaxHoldTrace
		{
			// Returns the max-hold copy buffer, not m_MaxHold_IQ_dBm itself.
			get{return m_MaxHold_IQ_dBm_Copy;}
		}

		public ArraySegmentEx<float> MinHoldTrace
		{
			// Returns the min-hold copy buffer, not m_MinHold_IQ_dBm itself.
			get{return m_MinHold_IQ_dBm_Copy;}
		}
		#endregion

		#region Results of Max/Min Power & Ref power
		/// <summary>
		/// CurrentMaxPwr and CurrentMinPwr return m_MaxPwrInLastAcq and m_MinPwrInLastAcq, whose
		/// names differ from the property names.
		/// </summary>
		public IAmplitudeParameter CurrentMaxPwr
		{
			get { return m_MaxPwrInLastAcq; }
		}

		public IAmplitudeParameter CurrentMinPwr
		{
			get { return m_MinPwrInLastAcq; }
		}

		public IAmplitudeParameter CurrentRefPwr
		{
			get { return m_CurrentRefPwr; }
		}

		/// <summary>
		/// Read-only exposure of the m_ClimitsFail flag, which starts false.
		/// </summary>
		public bool ClimitsFail
		{
			get { return m_ClimitsFail; }
		}

		public IAmplitudeParameter AveragedPwr
		{
			get { return m_AveragedPwr; }
		}
		#endregion

		/// <summary>
		/// Created empty at declaration, so it exists before the constructor body runs.
		/// </summary>
		private Hashtable m_BurstFoundIndexMap = new Hashtable();

		/// <summary>
		/// Constructor for Scope
		/// </summary>
		public ResultsGenerator(MAC.PvT macMeas, IDataDictionary data, BriroDor.Application.IApplication parentApp, IMeasurementStatusBitsManager statusBitsMgr, int maxNumOfRegions, MeasMode measMode, int maxTracePoints, IArrayManagerMeas<double> arrayManagerDouble, IArrayManagerMeas<float> arrayManagerFloat)
		{
			// Field initializers have already run here. The assignments that follow put m_data,
			// the mode and the measurement in place before SafeBind and BindResultData are called.
			m_MacMeas = macMeas;
			m_MeasMode = measMode;

			m_data = data;

			// A null parentApp leaves m_appData null. A DataDictionary that is not an
			// IDataDictionary also yields null, because the as operator returns null on a failed
			// cast instead of throwing.
			if(parentApp != null) 
				m_appData = parentApp.DataDictionary as IDataDictionary;

			// Stored as given, with no null check, so a null status-bit manager stays null.
			m_statusBitsManager = statusBitsMgr;
			// The field is readonly, so the constructor is the only place it can be set, and it
			// takes maxNumOfRegions unchanged.
			m_NumOfRegionsInBurst = maxNumOfRegions;

			// ACP parameter
			m_CaptureNumFrames = BriroDor.Utils.DicUtil.SafeBind(m_data, "PvT_CaptureNumFrames", typeof(IIntParameter)) as IIntParameter;

			// The frame-count binding just before this uses an as cast, so m_CaptureNumFrames is
			// null if SafeBind yields something that is not an IIntParameter.
			BindResultData();

			// Both flags already start false from their declarations, and they are reset here
			// again after BindResultData returns.
			m_LastValidBurstFound = false;
			m_needToClearMsgLineOnNextNoError = false;

			// This is assigned only after BindResultData returns, so anything that call reads from
			// m_MaxTracePoints still sees 1048576.
			m_MaxTracePoints = maxTracePoints;

			// These are explicit casts, so a null argument stays null. A non-null
			// IArrayManagerMeas that is not the concrete ArrayManager type throws
			// InvalidCastException here, after every other field has been set. Both managers are
			// still null while BindResultData runs.
			m_ArrayManagerDouble = (ArrayManager<double>)arrayManagerDouble;
			m_ArrayManagerFloat = (ArrayManager<float>)arrayManagerFloat;
		}
	}
}
