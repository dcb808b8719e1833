/*
 * Holds the string keys for monitor-spectrum settings and arrays, and sets up the peak search
 * parameters that are bound to SCPI. PeakSearchStateFactory creates the excursion, threshold and
 * search-criteria parameters with their ranges and defaults. It then registers commands under
 * :CALCulate:<node>:MARKer<>:PEAK, and its one-argument constructor uses MONitor as the node. The
 * threshold takes its amplitude unit and impedance from the data dictionary, so those entries are
 * read when the factory is built.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
	/// <summary>
	/// Each key is the string value, not the field name; for example, ScalePerDivison stores "MS Y
	/// Scale Per Div", so any lookup by text must use the value.
	/// </summary>
	public class NameStrings
	{
	    #region Variables

		// Shorts
		public static readonly string ReferenceLevel         = "MS Reference Level";
		public static readonly string ScalePerDivison        = "MS Y Scale Per Div";
		
		/// <summary>
		/// These FS entries mirror the MS display settings above, each with its own key.
		/// </summary>
		public static readonly string TraceDisplayFS         = "FS Trace Display";
		public static readonly string ReferenceLevelFS       = "FS Reference Level";
		public static readonly string ScalePerDivisonFS      = "FS Y Scale Per Div";
		
		public static readonly string GridBottomLevel        = "Grid Bottom Level";
		public static readonly string GridTopLevel           = "Grid Top Level";
		
		public static readonly string MaxReferenceLevel      = "Max Reference Level";
		
		public static readonly string CurrentSegment         = "Current Segment";
		
		public static readonly string ExpandMetersFlag       = "Expand Meters Flag";
		public static readonly string FreqScanGraphOn        = "Freq Scan Graph On";
		public static readonly string MetersRBWLine          = "Meters RBW Line";
		public static readonly string DetecteorBarVisible    = "DetecteorBar Visible";
		public static readonly string LimitsTableEditorOn    = "LimitsTableEditor On";
		public static readonly string IFSpectrumViewOn       = "IFSpectrumView On";
		public static readonly string IFSpecFSViewOn         = "IFSpecFSView On";
		public static readonly string CaptureTime            = "Capture Time";
		public static readonly string TotalRangePoints		 = "Total Range Points";
		
		// Arrays
		public static readonly string DataTrace              = "Data Trace";
		public static readonly string CurrentDataTrace       = "Current Data Trace";
		public static readonly string DataTraceLength        = "Data Trace Length";
		public static readonly string TraceX                 = "Trace X";
		
		public static readonly string FSTraceX               = "Freq Scan Trace X";
		public static readonly string FSSpectrumTraceArray   = "Freq Scan Spectrum Trace Array";
		
		public static readonly string MarkerXRbwx             = "MarkerX Rbwx";
		public static readonly string MarkerZoomNum			  = "SCH Marker Zoom Number";
		
		public static readonly string MarkerYScpi			  = "MarkerY Scpi";
		public static readonly string MarkerIntTraceArray     = "Marker Int Trace Array";
		public static readonly string MetersRBW              = "Meters RBW";
		public static readonly string IFRBW                  = "IF RBW";
		public static readonly string IFRBW3dB				  = "IF RBW 3dB";
		public static readonly string Span					 = "Span";
		
		public static readonly string MetersToSignal = "Meters to Signal";
		public static readonly string MetersToList = "Meters to List";
		public static readonly string MeasAtCfReady = "Measure At CF Ready";
		public static readonly string MeasAtCfToList = "Measure At CF To List";
		#endregion
	}
	
	[DesignerCategory("")]
	public class PeakSearchStateFactory : StateFactoryBase{
		private IDataDictionary m_data;

		/// <summary>
		/// Chains to the two-argument constructor with MONitor; field initializers run before
		/// either body, so the excursion and on/off parameters already exist when
		/// InitializeDataObjects runs.
		/// </summary>
		public PeakSearchStateFactory(IDataDictionary data) : this(data, "MONitor"){}
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_excursion = new Keysight.SA.Data.RelativeAmplitudeParameter();
		private Keysight.SA.Data.IBooleanParameter m_excursionOn = new Keysight.SA.Data.BooleanParameter();
		private Keysight.SA.Data.IAmplitudeParameter m_threshold = new Keysight.SA.Data.AmplitudeParameter();
		private Keysight.SA.Data.IBooleanParameter m_thresholdOn = new Keysight.SA.Data.BooleanParameter();
		private Keysight.SA.Data.IBooleanParameter m_thresholdLineState = new Keysight.SA.Data.BooleanParameter();

		private Keysight.SA.Data.IEnumParameter m_peakSearchCriteria;
        /// <summary>
        /// The base name is PeakTable whatever measNode is; the node changes only the SCPI paths.
        /// </summary>
        public PeakSearchStateFactory(IDataDictionary data, string measNode) : base("PeakTable")
		{
			m_data = data;
			InitializeDataObjects();

			// Binding comes after initialization because SetScpis hands the configured parameters
			// to SetScpiCommand.
			SetScpis(measNode);
		}
		void InitializeDataObjects()
		{
			// m_peakSearchCriteria
			m_peakSearchCriteria = new Keysight.SA.Data.EnumParameter<PeakSearchCriteria>(true, null);
			m_peakSearchCriteria.Key = "PeakSearchCriteria";
			m_peakSearchCriteria.Value = m_peakSearchCriteria.DefaultValue = PeakSearchCriteria.HighestPeak;
			// Unlike the other parameters here, the search criteria gets a SaveRecallType of
			// AlwaysOff.
			m_peakSearchCriteria.SaveRecallType = Keysight.SA.Data.SettingSaveRecallType.AlwaysOff;			

			m_excursion.Key = "PeakExcursion";
			m_excursion.DisplayName = "Peak Excursion";
			// Two decimals are shown, so the default of 6.0 reads as 6.00 dB; excursion is held
			// between 0 and 100, with a linear step of 1.0 for both step and knob providers.
			m_excursion.FormatString = "{0:F2} dB";
			m_excursion.MaxValue = 100.0;
			m_excursion.MinValue = 0.0;
			m_excursion.StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1.0);
			m_excursion.RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1.0);
			m_excursion.RpgTicksPerRevolution = 24;
			m_excursion.DefaultValue = 6.0;

			m_excursionOn.Key = "PeakExcursionOn";
			m_excursionOn.DefaultValue = true;

			// threshold
			m_threshold = new Keysight.SA.Data.AmplitudeParameter();
			// m_data must already be assigned here, and the constructor does this before it calls
			// this method.
			m_threshold.AmplitudeUnit = m_data.SafeGet<Keysight.SA.Data.IAmplitudeUnitParameter>("Y Axis Unit");
			m_threshold.Impedance = m_data.SafeGet<Keysight.SA.Data.IImpedanceParameter>("Impedance");
			m_threshold.Key = "PeakThreshold";
			m_threshold.DisplayName = "Peak Threshold";
			m_threshold.FormatString = "{0:F2} dBm";
			m_threshold.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
			// Threshold is held between -200 and 0, with a default of -90 and two fixed decimal
			// places, so the default shows as -90.00 dBm.
			m_threshold.MaxValue = 0.0;
			m_threshold.MinValue = -200.0;
			m_threshold.StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1.0);
			m_threshold.RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1.0);
			m_threshold.RpgTicksPerRevolution = 24;
			m_threshold.DefaultValue = -90.0;

			m_thresholdOn.Key = "PeakThresholdOn";
			m_thresholdOn.DefaultValue = true;


			m_thresholdLineState.Key = "PeakThreshLineState";
			m_thresholdLineState.DefaultValue = false;
		}

		void SetScpis(string measNode)
		{
			// With a measNode of MONitor, this yields
			// :CALCulate:MONitor:MARKer<>:PEAK:SEARch:MODE; the MARKer<> text is passed exactly as
			// written.
			this.SetScpiCommand(m_peakSearchCriteria, ":CALCulate:" + measNode +":MARKer<>:PEAK:SEARch:MODE", true, true);
			this.SetScpiCommand(m_excursion, ":CALCulate:" + measNode +":MARKer<>:PEAK:EXCursion", true, true);
			this.SetScpiCommand(m_excursionOn, ":CALCulate:" + measNode +":MARKer<>:PEAK:EXCursion:STATe", true, true);

			this.SetScpiCommand(m_threshold, ":CALCulate:" + measNode +":MARKer<>:PEAK:THReshold", true, true);
			this.SetScpiCommand(m_thresholdOn, ":CALCulate:" + measNode +":MARKer<>:PEAK:THReshold:STATe", true, true);

		}
	}
}
