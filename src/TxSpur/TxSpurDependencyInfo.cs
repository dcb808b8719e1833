/*
 * Keeps the Tx band spur setup consistent with the radio band, radio device, custom Tx band and
 * center frequency. Small wrapper classes expose single parameters (RadioBand, BmtFrequency, Radio
 * Device, SetupTxBandCustomize) as dependency nodes, and TxBandCustomRangeDepInfo clamps the
 * custom band pair to the platform's frequency limits. BandFreqDepInfo lists those wrapper types
 * as its superiors. Its Adjust takes the band edges from the GSM band table or from the custom
 * range, then runs a chain of short-circuited checks. When every check passes, it fills the region
 * lists and recomputes Span; the first check that fails resets the region lists instead.
 */
using System;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

#region [Naming Rules - Suppress for this file] // Suppress StyleCop 's4048 ,s1086,SA1300
#pragma warning disable 1591, 169, 108
#endregion [Naming Rules - Suppress for this file] // Suppress StyleCop 's4048 ,s1086,SA1300
namespace BriroDor.Measurements.TxSpur 
{
	/// <summary>
	/// Constants of the Tx band spur measurement.
	/// </summary>
	public class Constants 
	{
		/// <summary>
		/// Title of GMSK TxSpur.
		/// </summary>
        public const string TitleGmskTxSpur = "GMSK Tx Band Spur";

		/// <summary>
		/// Title of EDGE TxSpur.
		/// </summary>
        public const string TitleEdgeTxSpur = "EDGE Tx Band Spur";

		/// <summary>
		/// GMSK for soft key.
		/// </summary>
		public const string SoftKeyGmskTxSpur = "GMSK|Tx Band Spur";
		
		/// <summary>
		/// EDGE for soft key.
		/// </summary>
		public const string SoftKeyEdgeTxSpur = "EDGE|Tx Band Spur";

		/// <summary>
		/// GMSK for scpi commands.
		/// </summary>
		public const string ScpiGmskTxSpur = "TSPur";

		/// <summary>
		/// EDGE for scpi commands.
		/// </summary>
		public const string ScpiEdgeTxSpur = "ETSPur";

		/// <summary>
		/// Number of spur regions.
		/// </summary>
		public const int NumOfSpurRegions = 4;

		/// <summary>
		/// Number of measurements traces.
		/// </summary>
		public const int NumOfMeasTraces = 13;

		/// <summary>
		/// Number of sweep points.
		/// </summary>
		public const int NumOfSweepPoints = 1001;

		/// <summary>
		/// Number of markers.
		/// </summary>
		public const int NumOfMarkers = 12;

		/// <summary>
		/// RGSM special channel.
		/// </summary>
		public const double RgsmSpecialChannel = 925.0E+6;
    }

    #region NameStrings
    ///<summary>
    ///Contains string reference for State Variables.
    ///</summary>
    public class NameStrings
    {
        public const string SetupAverageType = "SetupAverageType";
        public const string SetupTraceAvgType = "SetupTraceAvgType";
        public const string SetupMeasType = "SetupMeasType";
        public const string SetupLimitValue = "SetupLimitValue";
        public const string SetupLimitValueType = "SetupLimitValueType";

        public const string SetupTxBandCustomize = "SetupTxBandCustomize";
        public const string SetupTxBandCustomFreq = "SetupTxBandCustomFreq";
        public const string SetupTxBandCustomLowerFreq = "SetupTxBandCustomLowerFreq";
        public const string SetupTxBandCustomUpperFreq = "SetupTxBandCustomUpperFreq";

        public const string ResMeanPower = "ResMeanPower";
        public const string ResWorstSpurFreqOffset = "ResWorstSpurFreqOffset";
        public const string ResWorstSpurAmpl = "ResWorstSpurAmpl";
        public const string ResWorstSpurDeltaLimit = "ResWorstSpurDeltaLimit";
        public const string ResWorstSpurDeltaCarrier = "ResWorstSpurDeltaCarrier";

        public const string ResWorstRegionIndex = "ResWorstRegionIndex";
        public const string ResPassFail = "ResPassFail";

        /// <summary>
        /// The start, stop, state, RBW, VBW and sweep time lists are read per region by index, so
        /// UpdateSpan pairs the start and stop entries with the state entry at the same index.
        /// </summary>
        public const string SetupSpurStartFreqList = "SetupSpurStartFreqList";
        public const string SetupSpurStopFreqList = "SetupSpurStopFreqList";
        /// <summary>
        /// The constant is named with a List suffix but its value is "SetupSpurRegionState", which
        /// is the key SpurParameters.StateList looks up; the two must stay in step.
        /// </summary>
        public const string SetupSpurRegionStateList = "SetupSpurRegionState";
        public const string SetupSpurRbwList = "SetupSpurRbwList";
        public const string SetupSpurVbwList = "SetupSpurVbwList";
        public const string SetupSpurSweepTimeList = "SetupSpurSweepTimeList";

        public const string DiagSpurUserDataFileSelect = "DiagSpurUserDataFileSelect";
        public const string DiagSpurUserDataFileList = "DiagSpurUserDataFileList";
    }

    ///<summary>
    ///Contains string reference for display State Variables.
    ///</summary>
    public class NameStringsDisplay
    {
        public const string ViewSelection = "ViewSelection";
        public const string ViewSwitch = "ViewSwitch";
        public const string ViewSwitchNum = "ViewSwitchNum";
        public const string YRefLevel = "YRefLevel";
        public const string YScalePerDiv = "YScalePerDiv";
        public const string YRefPosition = "YRefPosition";
        public const string YAutoScale = "YAutoScale";
        public const string RestartAutoScale = "RestartAutoScale";
    }
    #endregion // NameStrings
	
	/// <summary>
	/// Contains string reference for dependency infos.
	/// </summary>
	public class NameStringDepInfo
	{
		public const string PreselAdjustDepInfo    = "PreselAdjustDepInfo";
		public const string SignalInputDepInfo     = "SignalInputDepInfo";
		public const string InputCouplingDepInfo   = "InputCouplingDepInfo";
		public const string AverageStateDepInfo    = "AverageStateDepInfo";
		public const string AverageNumberDepInfo   = "AverageNumberDepInfo";
		public const string AverageModeDepInfo     = "AverageModeDepInfo";
		public const string AverageTypeDepInfo     = "AverageTypeDepInfo";
		public const string MeasTypeDepInfo        = "MeasTypeDepInfo";
		public const string LimitDepInfo           = "LimitDepInfo";
		public const string LimitTypeDepInfo       = "LimitTypeDepInfo";
	}

	/// <summary>
	///  Dependency class of "RadioBand"
	/// </summary>
	public class RadioBandDepInfo : DataObjDepInfo
	{
		#region public method
		/// <summary>
		/// Wraps the "RadioBand" enum parameter so BandFreqDepInfo can name this type as a
		/// superior; the explicit cast throws InvalidCastException if the stored object is not an
		/// IEnumParameter.
		/// </summary>
		public RadioBandDepInfo(IDataDictionary dic)
			: base((IEnumParameter)dic.SafeGet("RadioBand")) 
		{
		}
		#endregion public method
	}

	/// <summary>
	///  Dependency class of "BmtFrequency"
	/// </summary>
	public class FreqBMTchDepInfo : ParameterArrayDepInfo
	{
		#region public method
		/// <summary>
		/// Wraps the "BmtFrequency" array; BandFreqDepInfo.IsCorrectChannel reads its elements 0, 1
		/// and 2, so the array needs at least three entries.
		/// </summary>
		public FreqBMTchDepInfo(IDataDictionary dic)
            : base((IDoubleParameterArray)dic.SafeGet("BmtFrequency"))
		{
		}
		#endregion public method
	}

	/// <summary>
	///  Dependency class of "Radio Device"
	/// </summary>
	public class RadioDeviceDepInfo : DataObjDepInfo
	{
		#region public method
		/// <summary>
		/// Wraps "Radio Device"; RadioDeviceIsBts treats any value other than Mobile as a base
		/// station.
		/// </summary>
		public RadioDeviceDepInfo(IDataDictionary dic)
            : base((IEnumParameter<RadioDevice>)dic.SafeGet("Radio Device"))
		{
		}
		#endregion public method
	}

	/// <summary>
	///  Dependency class of "SetupTxBandCustomize"
	/// </summary>
	public class TxBandCustomDepInfo : DataObjDepInfo
	{
		#region public method
		/// <summary>
		/// Wraps the Default/Custom selector that decides whether BandFreqDepInfo.Adjust takes band
		/// edges from the band table or from the custom range list.
		/// </summary>
		public TxBandCustomDepInfo(IDataDictionary dic)
            : base(dic.SafeGet<IEnumParameter>("SetupTxBandCustomize"))
		{
		}
		#endregion public method
	}

	/// <summary>
	/// Dependency node for the two-element custom Tx band list that pulls both edges into the
	/// platform frequency range when the list is first changed.
	/// </summary>
	public class TxBandCustomRangeDepInfo : DataObjDepInfo
	{
        /// <summary>
        /// The "FreqMin" and "FreqMax" entries are unboxed directly to double, so they must be
        /// stored as boxed doubles or FirstChange throws InvalidCastException.
        /// </summary>
        private System.Collections.Hashtable _platformDb = null;

		#region public method	
		public TxBandCustomRangeDepInfo(IDataDictionary dic)
            : base(dic.SafeGet<IListParameter>("SetupTxBandCustomFreq"))
		{
            // Fetched once at construction, so a later replacement of the "PlatformDatabase" entry
            // in the dictionary is not seen here.
            _platformDb = dic.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
		}
		#endregion public method

		public override void FirstChange()
		{
			// ExternalObject is the "SetupTxBandCustomFreq" list given to the base constructor, so
			// this cast yields that same list.
			IListParameter customBandRange = this.ExternalObject as IListParameter;
            double freqMin = (double)_platformDb["FreqMin"];
            double freqMax = (double)_platformDb["FreqMax"];

			double[] rangeArray = new double[2];
                rangeArray[0] = (double)customBandRange.Value[0];
         
			// A one-element assignment changes only the lower edge, and the upper edge is kept
			// from PreviousValue; for example, previous {880e6, 915e6} and new {890e6} become
			// {890e6, 915e6}.
			if (customBandRange.Value.Length == 1)
			{
				rangeArray[1] = (double)customBandRange.PreviousValue[1];
			}
			else
			{
				rangeArray[1] = (double)customBandRange.Value[1]; 
			}

            // Each edge is clamped on its own and the pair is not reordered; with limits 100 and
            // 200, {50, 250} becomes {100, 200}, while {150, 120} stays unchanged.
            if (rangeArray[0] < freqMin)
            {
                rangeArray[0] = freqMin;
            }
            if (rangeArray[1] < freqMin)
            {
                rangeArray[1] = freqMin;
            }

            if (rangeArray[1] > freqMax)
            {
                rangeArray[1] = freqMax;
            }
            if (rangeArray[0] > freqMax)
            {
                rangeArray[0] = freqMax;
            }

			// Writes a fresh two-element ListValue, so a one-element input always leaves the list
			// with two entries again.
			customBandRange.Value = new ListValue(rangeArray);
		}
	}

	/// <summary>
	///  Dependency class of "RadioBand", "RadioDevice", "TxBandCustom", 
	///  "CF", "BmtFrequency" and "DUT Transmitted Power".
	/// </summary>
	public class BandFreqDepInfo : DependencyInfo
	{
		#region public method
        /// <summary>
        /// The superiors are given as types rather than names, so a change to any of the seven
        /// listed nodes triggers Adjust; message may be null, and every error post checks for that.
        /// </summary>
        public BandFreqDepInfo(IDataDictionary dic, TxSpurMeasurement meas, IMessageService message) :
            base(new Type[] { typeof(RadioBandDepInfo), typeof(FreqBMTchDepInfo), typeof(GsmCenterFrequencyDepInfo),
                typeof(RadioDeviceDepInfo), typeof(TxBandCustomDepInfo), typeof(TxBandCustomRangeDepInfo), typeof(DetectorDepInfo) })
		{
            // SpurParameters keeps only the dictionary, so each property access below performs a
            // new SafeGet lookup.
            _spurParameters = new SpurParameters(dic);
            m_measurement = meas;
            m_message = message;
			m_gsmBandParamTable = new GsmBandParamTable();
		}
		#endregion public method

        #region nestedType
        /// <summary>
        /// Read-only view over the data dictionary; because every getter looks up its key on each
        /// access, values are always the dictionary's current entries, and copying the struct
        /// copies only the dictionary reference.
        /// </summary>
        public struct SpurParameters
        {
            private IDataDictionary _dic;
            public SpurParameters(IDataDictionary dic)
            {
                _dic = dic;
            }
            public IFrequencyParameter CenterFrequency
            {
                get
                {
                    return _dic.SafeGet<IFrequencyParameter>("Center Frequency");
                }
            }
            public IDoubleParameterArray BMTFrequency
            {
                get
                {
                    return _dic.SafeGet<IDoubleParameterArray>("BmtFrequency");
                }
            }
            public IEnumParameter RadioBand
            {
                get
                {
                    return _dic.SafeGet<IEnumParameter>("RadioBand");
                }
            }
            public IEnumParameter<RadioDevice> RadioDevice 
            {
                get
                {
                    return _dic.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
                }
            }
            public IListParameter StartFrequencyList
            {
                get
                {
                    return _dic.SafeGet<IListParameter>("SetupSpurStartFreqList");
                }
            }
            public IListParameter StopFrequencyList
            {
                get
                {
                    return _dic.SafeGet<IListParameter>("SetupSpurStopFreqList");
                }
            }
            public IListParameter StateList
            {
                get
                {
                    return _dic.SafeGet<IListParameter>("SetupSpurRegionState");
                }
            }
            public IListParameter SweepTimeList
            {
                get
                {
                    return _dic.SafeGet<IListParameter>("SetupSpurSweepTimeList");
                }
            }
            public IListParameter RbwList
            {
                get
                {
                    return _dic.SafeGet<IListParameter>("SetupSpurRbwList");
                }
            }
            public IListParameter VbwList
            {
                get
                {
                    return _dic.SafeGet<IListParameter>("SetupSpurVbwList");
                }
            }
            public IFrequencyParameter Span
            {
                get
                {
                    return _dic.SafeGet<IFrequencyParameter>("Span");
                }
            }
            public IEnumParameter Detector
            {
                get
                {
                    return _dic.SafeGet<IEnumParameter>("Detector");
                }
            }
            public IEnumParameter CustomBand
            {
                get
                {
                    return _dic.SafeGet<IEnumParameter>("SetupTxBandCustomize");
                }
            }
            public IListParameter CustomBandRange
            {
                get
                {
                    return _dic.SafeGet<IListParameter>("SetupTxBandCustomFreq");
                }
            }
        }
        #endregion // nested

		#region public methods
		/// <summary>
		/// If the RadioBand, RadioDevice, TxBandCustom, CF, BmtFrequency or Power changes
		/// then this appropriate sets region params if CF is within one of the bands.
		/// </summary>
		public override void Adjust()
		{
            double freqMin;
            double freqMax;

            // Default takes the edges from the table entry for the current radio band, and any
            // other selector value takes elements 0 and 1 of the custom range list.
            if ((TxBandType)_spurParameters.CustomBand.Value == TxBandType.Default)
            {
                // The band table lookup runs before IsSupportedRadioBand, so it is evaluated for
                // whatever band is currently selected.
                GsmBandParamTable.BandParams gsmParams = m_gsmBandParamTable.GetBandParam((GsmRadioBand)_spurParameters.RadioBand.Value);
                freqMin = gsmParams.TxBand[0];
                freqMax = gsmParams.TxBand[1];
            }
            else
            {
                freqMin = (double)_spurParameters.CustomBandRange.Value[0];
                freqMax = (double)_spurParameters.CustomBandRange.Value[1];
            }

			// The && chain stops at the first false check, so only that check posts its message
			// and resets the lists, and the later checks are skipped; the checks run in the order
			// device, band, center frequency in band, channel.
			if (this.RadioDeviceIsBts() && 
                this.IsSupportedRadioBand() &&
                this.CfIsInsideBand(freqMin, freqMax) &&
                this.IsCorrectChannel())
			{
                // Must run before UpdateSpan, because the span is computed from the start, stop
                // and state lists this call writes.
                this.SetupRegionParams(freqMin, freqMax);
                this.UpdateSpan();
			}
		}
        ///<summary>
        /// Updates the default span based on the Setup parameters
        ///</summary>
		private void UpdateSpan()
		{
            // Sentinels that the first enabled region replaces; only regions whose state entry is
            // true take part in the extremes.
            double maxStopFreq = Double.MinValue;
            double minStartFreq = Double.MaxValue;
            double spanToMax;
            double spanToMin;

            // Iterates over the state list's length, so the start and stop lists need at least as
            // many entries as the state list.
            for (int index = 0; index < _spurParameters.StateList.Value.Length; index++)
            {
                if ((bool)_spurParameters.StateList.Value[index] == true)
                {
                    if (maxStopFreq < (double)_spurParameters.StopFrequencyList.Value[index])
                    {
                        maxStopFreq = (double)_spurParameters.StopFrequencyList.Value[index];
                    }

                    if (minStartFreq > (double)_spurParameters.StartFrequencyList.Value[index])
                    {
                        minStartFreq = (double)_spurParameters.StartFrequencyList.Value[index];
                    }
                }
            }

            spanToMax = maxStopFreq - _spurParameters.CenterFrequency.Value;
            spanToMin = _spurParameters.CenterFrequency.Value - minStartFreq;

            // Span is twice the larger distance from CF, keeping CF at the center; for example, CF
            // 900 MHz with enabled regions 880–890 and 905–915 MHz gives spanToMax 15 MHz and
            // spanToMin 20 MHz, so Span is 40 MHz (880–920 MHz).
            if (spanToMax >= spanToMin)
            {
                _spurParameters.Span.Value = spanToMax * 2;
            }
            else
            {
                _spurParameters.Span.Value = spanToMin * 2;
            }
        }
		private bool RadioDeviceIsBts()
		{
			bool isBts = false;

			if ((RadioDevice)_spurParameters.RadioDevice.Value != RadioDevice.Mobile)
			{
				isBts = true;
			}
			else
			{
                // The message is posted only when a message service exists and TxSpur is the
                // current measurement, but the region lists are reset in both cases.
                if (m_message != null && this.IsTxBandSpurMeas())
				{
					m_message.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
						ApplicationResourceHelper.GetResourceManager(CommonResources.RadioDeviceNeedsBTS),
						CommonResources.RadioDeviceNeedsBTS);
				}
				InitializeParams();
			}
			return isBts;
		}
		private bool IsSupportedRadioBand()
		{
            GsmRadioBand eRadioBand = (GsmRadioBand)_spurParameters.RadioBand.Value;
			bool isSupportedRadioBand = false;

			// Nine band values are accepted; any other GsmRadioBand fails the check.
			if ((eRadioBand == GsmRadioBand.Radio850) || (eRadioBand == GsmRadioBand.Radio900E) || (eRadioBand == GsmRadioBand.Radio900P) ||
				(eRadioBand == GsmRadioBand.Radio1800) || (eRadioBand == GsmRadioBand.Radio1900) || (eRadioBand == GsmRadioBand.Radio800) ||
				(eRadioBand == GsmRadioBand.Radio750) || (eRadioBand == GsmRadioBand.Radio700) || (eRadioBand == GsmRadioBand.Custom))
			{
				isSupportedRadioBand = true;
			}
			else
			{
				if (m_message != null && this.IsTxBandSpurMeas())
				{
					m_message.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
						ApplicationResourceHelper.GetResourceManager(CommonResources.UnsupportedRadioBand),
						CommonResources.UnsupportedRadioBand);
				}
				InitializeParams();
			}
			return isSupportedRadioBand;
		}
		private bool CfIsInsideBand(double minFreq, double maxFreq)
		{
			bool isInsideBand = true;

            // Both band edges are inclusive, so a CF equal to freqMin or freqMax still counts as
            // inside.
            if ((_spurParameters.CenterFrequency.Value > maxFreq) || (_spurParameters.CenterFrequency.Value < minFreq))
			{
				if (m_message != null && this.IsTxBandSpurMeas())
				{
					m_message.PostErrorMsg(ScpiStatusNumber.ExecutionError,
						ApplicationResourceHelper.GetResourceManager(CommonResources.CenterFreqOutsideTxBand),
						CommonResources.CenterFreqOutsideTxBand);
				}
				InitializeParams();
				isInsideBand = false;
			}
			return isInsideBand;
		}
		private bool IsCorrectChannel()
		{
            // A custom Tx band skips the channel rule entirely.
            if ((TxBandType)_spurParameters.CustomBand.Value == TxBandType.Custom)
            {
                return true;
            }

            // CF must equal BMT element 0 or 2 exactly, compared as doubles, or lie within 100 kHz
            // of element 1; for example, element 1 at 902.4 MHz accepts a CF of 902.45 MHz (50 kHz
            // away).
            if ((_spurParameters.CenterFrequency.Value == (double)_spurParameters.BMTFrequency[0].Value) ||
                (_spurParameters.CenterFrequency.Value == (double)_spurParameters.BMTFrequency[2].Value) ||
                (Math.Abs(_spurParameters.CenterFrequency.Value - (double)_spurParameters.BMTFrequency[1].Value) <= 100E+3))
            {
                return true;
            }

            // The 900E band also accepts a CF within 50 kHz of Constants.RgsmSpecialChannel (925
            // MHz).
            if (((GsmRadioBand)_spurParameters.RadioBand.Value == GsmRadioBand.Radio900E) &&
                (Math.Abs(_spurParameters.CenterFrequency.Value - Constants.RgsmSpecialChannel) <= 50E+3))
            {
                return true;
            }

            if (m_message != null && this.IsTxBandSpurMeas())
            {
                m_message.PostErrorMsg(ScpiStatusNumber.SettingsConflict, 
                    ApplicationResourceHelper.GetResourceManager(CommonResources.InvalidBmt),
			        CommonResources.InvalidBmt);
            }
            InitializeParams();
            return false;
		}
        public void SetupRegionParams(double minBand, double maxBand)
        {
            // The region-filling work is delegated to the object returned by the virtual factory,
            // so the band edges reach whichever setter it supplies.
            ISetupRegionParams paramSetter = this.CreateSetupRegionParams();
            paramSetter.Setup(minBand, maxBand);
        }
        /// <summary>
        /// A derived class can override this to substitute its own ISetupRegionParams; the default
        /// setter shares the same dictionary view.
        /// </summary>
        protected virtual ISetupRegionParams CreateSetupRegionParams()
        {
            SetupRegionParams paramSetter = new SetupRegionParams(_spurParameters);
            return paramSetter;
        }
		/// <summary>
		/// Resets four regions to start 0, stop 0, disabled and sweep time 0.01; the RBW and VBW
		/// lists are left as they are.
		/// </summary>
		private void InitializeParams()
		{
			double[] startFreq = { 0, 0, 0, 0 };
			double[] stopFreq = { 0, 0, 0, 0 };
			bool[] state = { false, false, false, false };
			double[]  sweepTime = { 0.01, 0.01, 0.01, 0.01 };

			_spurParameters.StartFrequencyList.Value = new ListValue(startFreq);
			_spurParameters.StopFrequencyList.Value = new ListValue(stopFreq);
			_spurParameters.StateList.Value = new ListValue(state);
			_spurParameters.SweepTimeList.Value = new ListValue(sweepTime);
		}
        protected virtual bool  IsTxBandSpurMeas()
        {
            bool isTxBandSpur = false;

            // The comparison is by Name against the parent application's current measurement, so
            // errors are posted only while this measurement is the one selected.
            if (m_measurement.ParentApplication.CurrentMeasurement.Name == m_measurement.Name)
            {
                isTxBandSpur = true;
            }
            return isTxBandSpur;
        }
		#endregion public methods

		#region private data members
		private TxSpurMeasurement m_measurement;

        private SpurParameters _spurParameters;
		private GsmBandParamTable m_gsmBandParamTable;
		private IMessageService m_message;
		#endregion private data members
	}
}
#pragma warning restore 1591
