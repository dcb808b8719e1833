/*
 * Provides sweep time stepping and quantization for the MSR monitor spectrum measurement, along
 * with its data parameters, view-switch dependencies and span-adjust action. SweepTimeStepProvider
 * asks CommonPPDSequence for the next candidate value and passes it through SweepTimeRule.
 * SweepTimeRule rounds sweep times up to a multiple of a quantum that depends on the sweep point
 * count. Two state factories create the trace, detector, view and carrier parameters under string
 * keys, and the two view-switch dependency infos read those same keys to keep the enum view
 * selection and its integer form in step. MsrMonitorSpectrum adds these factories and dependencies
 * to its base measurement and exposes an immediate action that sets the span and center frequency
 * offset from the carrier configuration.
 */
using System;
using System.Linq;
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements.MonitorSpectrum
{
	[System.ComponentModel.DesignerCategory("")]
	public class SweepTimeStepProvider : Keysight.Ccl.Api.UI.INumericStepProvider<double>
	{
        /// <summary>
        /// Sweep point count, read on every step, because the quantum in SweepTimeRule depends on
        /// it.
        /// </summary>
        Keysight.SA.Data.IIntParameter m_sweepPoints;

        public SweepTimeStepProvider(Keysight.SA.Data.IIntParameter sweepPoints)
        {
            m_sweepPoints = sweepPoints;
        }

        public double GetNextValue(double currentVal, int stepCount)
        {       
           //If m_sweepPoints is null , it can only caused by a programming error, in that case, we just show the step button not working
           if (m_sweepPoints == null)
            {
                return currentVal;
            }
           // Only the sign of stepCount is used, and zero counts as up, so a count of 3 moves one
           // step just like a count of 1.
           StepDirection direction = (stepCount >= 0) ? StepDirection.StepUp : StepDirection.StepDown;
           double nextVal = CommonPPDSequence.NextVal(currentVal,1e-3, CommonPPDSequence.sixPPD, direction);
           if (direction == StepDirection.StepDown) //if use down arrow it should make sure step down , fix roundoff error in some cases
           {
               // A down step is taken once more when nextVal plus one quantum still reaches
               // currentVal. CalcQuantizedSweepTime can round nextVal up by almost a quantum,
               // which could land on currentVal or above and leave the value unchanged.
               double sweepTimeQuantization = SweepTimeRule.GetSTQM(m_sweepPoints.Value);
               double testcalc = nextVal + sweepTimeQuantization;
               // Rounding through a 12-decimal string drops floating-point noise, so an exact tie
               // with currentVal compares as equal.
               string ttestcalc = testcalc.ToString("F12");
               testcalc = double.Parse(ttestcalc);
               if (testcalc >= currentVal)
               {
                   nextVal = CommonPPDSequence.NextVal(nextVal, 1e-3, CommonPPDSequence.sixPPD, direction);
               }
           }
           // The final value is rounded up onto the quantum grid for the current point count.
           return SweepTimeRule.CalcQuantizedSweepTime(nextVal, m_sweepPoints.Value);
        }
	}
   [System.ComponentModel.DesignerCategory("")]
    public class SweepTimeRule
    {
        /// <summary>
        /// Returns candidate unchanged when it already sits on a multiple of the quantum, within a
        /// tolerance, and otherwise returns the next multiple above it. The result is rounded to 12
        /// decimals in both cases.
        /// </summary>
        public static double CalcQuantizedSweepTime(double candidate, int pts)
        {
            double nextSTQ = 0;
            double stQuantizationMin = GetSTQM(pts);

            double div = candidate / stQuantizationMin;
            int trunc = (int)div;
            double remain = div - trunc;
            // The tolerance is about one ten-millionth of the quotient. Example with 1001 points,
            // quantum 1000/15e6 ≈ 6.6667e-5 s: candidate 0.0101 gives div 151.5, and remainder 0.5
            // exceeds 1.51e-5, so the result is 152 quanta ≈ 0.010133 s.
            double remainGuardBand = trunc / 10000000.0;

            if (remain < remainGuardBand)
            {
                nextSTQ = candidate;
            }
            else
            {
                long lTrunc = (long)(candidate / stQuantizationMin);
                ++lTrunc;//Round up cast to ensure its round up
                nextSTQ = lTrunc * stQuantizationMin;               
            }
            string s = nextSTQ.ToString("F12");
            nextSTQ = double.Parse(s);
            return nextSTQ;
        }
        /// <summary>
        /// The quantum is (pts - 1) / 15e6 seconds, with the gap count clamped to at least 1.
        /// Counts of 0 or 1 therefore never give a zero or negative quantum, which
        /// CalcQuantizedSweepTime divides by.
        /// </summary>
        public static double GetSTQM(int pts)
        {
            return Math.Max(1, (pts - 1)) / 15e6;
        }
    }
	[System.ComponentModel.DesignerCategory("")]
	public class MonitorSpecTraceDetectorParamStateFactory : StateFactoryBase
	{
		/// <summary>
		/// This constructor creates a state factory for the data states that are measurement specific and not attached to a specific action like center frequency.  
		/// </summary>
		public MonitorSpecTraceDetectorParamStateFactory()
			: base(nameof(MonitorSpecTraceDetectorParamStateFactory))
		{
			// Set up all the data objects.
			InitializeComponent();

			// Configure all the data objects.
			ConfigureComponent();
		}

		/// <summary>
		/// Creates the selected-trace parameter and the three boolean arrays with six elements and
		/// temporary keys. ConfigureComponent runs next, dereferences these objects and replaces
		/// the keys with NameStrings values.
		/// </summary>
		private void InitializeComponent()
		{
            int traceNum = 6;
            m_selectedTrace = new IntParameter();
			m_traceUpdateArray = new BooleanParameterArray();
			m_traceVisibleArray = new BooleanParameterArray();
			m_detectorAutoArray = new BooleanParameterArray();

            
			// 
			// m_selectedTrace
			// 
            m_selectedTrace.CustomerVisible = true;
            m_selectedTrace.DefaultValue = 1;
            m_selectedTrace.DisabledErrorMessage = "";
            m_selectedTrace.DisplayName = "";
            m_selectedTrace.EntryQuantizer = null;
            m_selectedTrace.FormatString = "{0:D}";
            m_selectedTrace.FormattedValue = "1";
            m_selectedTrace.MinValue = 1;
            m_selectedTrace.SaveRecallType = 22;
            m_selectedTrace.Value = 1;
			// 
			// m_traceUpdateArray
			// 
            _scpiExtender.SetArrayScpiCommand(this.m_traceUpdateArray, null, false);
            _scpiExtender.SetArrayScpiQuery(this.m_traceUpdateArray, null, false);
            this.m_traceUpdateArray.CustomerVisible = true;
            this.m_traceUpdateArray.DefaultValue = true;
            this.m_traceUpdateArray.DisabledErrorMessage = "";
            this.m_traceUpdateArray.Key = "m_traceUpdateArray";
            this.m_traceUpdateArray.SaveRecallType = 22;
            this.m_traceUpdateArray.Size = traceNum;
			// 
			// m_traceVisibleArray
			// 
            _scpiExtender.SetArrayScpiCommand(this.m_traceVisibleArray, null, false);
            _scpiExtender.SetArrayScpiQuery(this.m_traceVisibleArray, null, false);
            this.m_traceVisibleArray.CustomerVisible = true;
            this.m_traceVisibleArray.DefaultValue = false;
            this.m_traceVisibleArray.DisabledErrorMessage = "";
            this.m_traceVisibleArray.Key = "m_traceVisibleArray";
            this.m_traceVisibleArray.SaveRecallType = 22;
            this.m_traceVisibleArray.Size = traceNum;
			// 
			// m_detectorAutoArray
			// 
            _scpiExtender.SetArrayScpiCommand(this.m_detectorAutoArray, null, false);
            _scpiExtender.SetArrayScpiQuery(this.m_detectorAutoArray, null, false);
            this.m_detectorAutoArray.CustomerVisible = true;
            this.m_detectorAutoArray.DefaultValue = true;
            this.m_detectorAutoArray.DisabledErrorMessage = "";
            this.m_detectorAutoArray.Key = "m_detectorAutoArray";
            this.m_detectorAutoArray.SaveRecallType = 22;
            this.m_detectorAutoArray.Size = traceNum;
		}

		/// <summary>
		/// Sets the final keys and SCPI commands and creates the trace type and detector arrays.
		/// Every element gets its zero-based index as text for a key.
		/// </summary>
		private void ConfigureComponent()
		{
            m_selectedTrace.Key = NameStrings.SelectedTrace;
            // The upper bound comes from the measurement's trace count; the lower bound of 1 was
            // set in InitializeComponent.
            m_selectedTrace.MaxValue = MonitorSpecMeasurement.TRACE_NUM;
            int traceNum = 6;

			this.m_traceTypeArray = Keysight.SA.Data.EnumParameterArray<BriroDor.Measurements.TraceType>.EasyCreateEnumParameterArray(TraceType.Write, true);
			this.m_traceTypeArray.Key = NameStrings.TraceTypeArray;
			this.m_traceTypeArray.Size = traceNum;
			this.m_traceTypeArray.SaveRecallType = 22;

            // The scpi alias is set to the measurement's native scpi command while the 
			// the standard command is remapped to the new standardized command.		
            this.SetScpiCommand(this.m_traceTypeArray, string.Format(":TRACe<{0}>:MONitor:TYPE", traceNum.ToString()),
				true, true, false);
            this.SetScpiCommandAlias(this.m_traceTypeArray, string.Format(":DISPlay:MONitor:VIEW1:WINDow1:TRACe<{0}>:TYPE", traceNum.ToString()), 
                true, true, false);     
		
			for (int i = 0; i < MonitorSpecMeasurement.TRACE_NUM; ++i)
			{
				this.m_traceTypeArray[i].Key = i.ToString();
			}

			this.m_traceUpdateArray.Key = NameStrings.TraceUpdateArray;
			this.m_traceUpdateArray.SaveRecallType = 22;

			this.SetScpiCommand(this.m_traceUpdateArray, string.Format(":TRACe<{0}>:MONitor:UPDate[:STATe]", traceNum.ToString()), 
				true, true, false);
		
			for (int i = 0; i < MonitorSpecMeasurement.TRACE_NUM; ++i)
			{
				this.m_traceUpdateArray[i].Key = i.ToString();
				this.m_traceUpdateArray[i].DefaultValue = true;
			}

			this.m_traceVisibleArray.Key = NameStrings.TraceVisibleArray;
			this.m_traceVisibleArray.SaveRecallType = 22;

			this.SetScpiCommand(this.m_traceVisibleArray, string.Format(":TRACe<{0}>:MONitor:DISPlay[:STATe]", traceNum.ToString()), 
				true, true, false);
		
			for (int i = 0; i < MonitorSpecMeasurement.TRACE_NUM; ++i)
			{
				this.m_traceVisibleArray[i].Key = i.ToString();

				// Only the first trace (index 0) is visible by default; all others start hidden.
				if (i == 0)
				{
					this.m_traceVisibleArray[i].DefaultValue = true;
				}
				else
				{
					this.m_traceVisibleArray[i].DefaultValue = false;
				}
			}

			// Detector elements start at the default value of the Detector enum.
			this.m_detectorArray = Keysight.SA.Data.EnumParameterArray<BriroDor.Types.Detector>.EasyCreateEnumParameterArray(default(BriroDor.Types.Detector), true);
			this.m_detectorArray.Key = NameStrings.DetectorArray;
			this.m_detectorArray.Size = traceNum;
			this.m_detectorArray.SaveRecallType = 22;

            this.SetScpiCommand(this.m_detectorArray, string.Format("[:SENSe]:MONitor:DETector:TRACe<{0}>", traceNum),
				true, true, false);
		
			for (int i = 0; i < MonitorSpecMeasurement.TRACE_NUM; ++i)
			{
				this.m_detectorArray[i].Key = i.ToString();
			}

			this.m_detectorAutoArray.Key = NameStrings.DetectorAutoArray;
			this.m_detectorAutoArray.SaveRecallType = 22;

			this.SetScpiCommand(this.m_detectorAutoArray, string.Format("[:SENSe]:MONitor:DETector:TRACe<{0}>:AUTO", traceNum), 
				true, true, false);
		
			for (int i = 0; i < MonitorSpecMeasurement.TRACE_NUM; ++i)
			{
				this.m_detectorAutoArray[i].Key = i.ToString();
				this.m_detectorAutoArray[i].DefaultValue = true;
			}
		}
	  
        private Keysight.SA.Data.IIntParameter m_selectedTrace;
        private Keysight.SA.Data.IEnumParameterArray<TraceType> m_traceTypeArray;
		private Keysight.SA.Data.IBooleanParameterArray m_traceUpdateArray;
		private Keysight.SA.Data.IBooleanParameterArray m_traceVisibleArray;
		/// <summary>
		/// These two arrays are protected, so derived factories can reach them.
		/// </summary>
		protected Keysight.SA.Data.IEnumParameterArray<BriroDor.Types.Detector> m_detectorArray;
		protected Keysight.SA.Data.IBooleanParameterArray m_detectorAutoArray;
	}
	


	/// <summary>
	/// Sets the enum view selection from its integer counterpart. It names ViewSwitchNselDepInfo in
	/// its base constructor and that class names this one, so the two are linked in both
	/// directions.
	/// </summary>
	internal class ViewSwitchDepInfo : global::Common.DR.DataObjDepInfo
	{
		public ViewSwitchDepInfo(BriroDor.InstInterfaces.IDataDictionary dic)
			: base(dic.SafeGet<Keysight.SA.Data.IEnumParameter>("MsrMonitorSpecViewSelection"), dic, new Type[] { typeof(ViewSwitchNselDepInfo) })
		{
		}

		public override void Adjust()
		{
			Keysight.SA.Data.IEnumParameter viewSelection = _data.SafeGet<Keysight.SA.Data.IEnumParameter>("MsrMonitorSpecViewSelection");
			Keysight.SA.Data.IIntParameter viewNSelection = _data.SafeGet<Keysight.SA.Data.IIntParameter>("MsrMonitorSpecViewNumSelection");
			var intValue = viewNSelection.Value;

			// MsrMonitorSpecStateFactory limits the integer to 1..2, so 2 picks CarrierInformation
			// and any other value picks ResultTrace.
			if (intValue == 2)
			{
				viewSelection.Value = ViewSelection.CarrierInformation;
			}
			else
			{
				viewSelection.Value = ViewSelection.ResultTrace;
			}
		}
	}

    /// <summary>
    /// Works in the reverse direction, copying the enum selection into the integer selection.
    /// </summary>
    internal class ViewSwitchNselDepInfo : global::Common.DR.DataObjDepInfo
	{
		public ViewSwitchNselDepInfo(BriroDor.InstInterfaces.IDataDictionary dic)
			: base(dic.SafeGet<Keysight.SA.Data.IIntParameter>("MsrMonitorSpecViewNumSelection"), dic, new Type[] { typeof(ViewSwitchDepInfo) })
		{
		}

		public override void Adjust()
		{
            Keysight.SA.Data.IEnumParameter viewSelection = _data.SafeGet<Keysight.SA.Data.IEnumParameter>("MsrMonitorSpecViewSelection");
			Keysight.SA.Data.IIntParameter viewNSelection = _data.SafeGet<Keysight.SA.Data.IIntParameter>("MsrMonitorSpecViewNumSelection");

			// The cast takes the enum's numeric value directly, so the result depends on how
			// ViewSelection numbers its members.
			viewNSelection.Value = (int) viewSelection.Value;
		}
	}

	/// <summary>
	/// Registers the view and carrier display parameters. The two view key strings must match the
	/// ones the view-switch dependency infos look up.
	/// </summary>
	internal class MsrMonitorSpecStateFactory : StateFactoryBase
	{
		public MsrMonitorSpecStateFactory() : base(nameof(MsrMonitorSpecStateFactory))
		{
            _viewSelection = new EnumParameter<ViewSelection>(true);
            _viewSelection.Key = "MsrMonitorSpecViewSelection";
			_viewSelection.DefaultValue = ViewSelection.ResultTrace;
			_viewSelection.SaveRecallType = 22;
			SetScpiCommand(_viewSelection, ":DISPlay:MONitor:VIEW1[:SELect]");

			_viewNumSelection = new IntParameter();
			_viewNumSelection.Key = "MsrMonitorSpecViewNumSelection";
			// This range matches the two cases that ViewSwitchDepInfo distinguishes.
			_viewNumSelection.MinValue = 1;
			_viewNumSelection.MaxValue = 2;
			_viewNumSelection.DefaultValue = 1;
			_viewNumSelection.SaveRecallType = 22;
			SetScpiCommand(_viewNumSelection, ":DISPlay:MONitor:VIEW1:NSELect");

			_carrierAttribute = new BooleanParameter();
			_carrierAttribute.Key = "MsrMonitorSpecCarrierAttribute";
			_carrierAttribute.DefaultValue = true;
			_carrierAttribute.SaveRecallType = 22;
			SetScpiCommand(_carrierAttribute, ":DISPlay:MONitor:VIEW1:WINDow1:CATTribute");

			_carrierFreqType = new EnumParameter<Msr.CarrierFreqType>(true);
			_carrierFreqType.Key = "MsrCarrierFreqType";
			_carrierFreqType.DefaultValue = Msr.CarrierFreqType.Offset;
			_carrierFreqType.SaveRecallType = 22;
			SetScpiCommand(_carrierFreqType, ":DISPlay:MONitor:VIEW1:WINDow1:CINFormation:FREQuency");

			_subBlockAttribute = new BooleanParameter();
			_subBlockAttribute.Key = "MsrMonitorSpecSubBlockAttribute";
			_subBlockAttribute.DefaultValue = false;
			_subBlockAttribute.SaveRecallType = 22;
			SetScpiCommand(_subBlockAttribute, ":DISPlay:MONitor:VIEW1:WINDow1:SATTribute[:STATe]");
		}

		Keysight.SA.Data.IEnumParameter _viewSelection;
		Keysight.SA.Data.IIntParameter _viewNumSelection;
		Keysight.SA.Data.IBooleanParameter _carrierAttribute;
		Keysight.SA.Data.IEnumParameter _carrierFreqType;
		Keysight.SA.Data.IBooleanParameter _subBlockAttribute;
	}

	public class MsrMonitorSpectrum : MonitorSpecMeasurement
	{
		/// <summary>
		/// MSR Monitor Spectrum constructor.
		/// </summary>
		/// <param name="parent">The parent application.</param>
		/// <param name="measConfig">The measurement configuration.</param>
		/// <param name="measMode">The measurement mode.</param>
		public MsrMonitorSpectrum(IApplication parent,
		                          Xsa.Measurement.Core.IMeasConfig measConfig,
		                          BriroDor.Measurements.MeasMode measMode)
			: base(parent, measConfig, measMode)
		{
		}

		/// <summary>
		/// After the base components, adds an immediate action that runs AdjustSpanToCarrierConfig
		/// and stores it in the data dictionary under "AdjustSpan".
		/// </summary>
		protected override void InitializeComponent()
		{
			base.InitializeComponent();

			_adjustSpanToCarrierConfig = new ImmediateAction();
			_adjustSpanToCarrierConfig.CallbackDelegate = new System.Action(AdjustSpanToCarrierConfig);
			_adjustSpanToCarrierConfig.CustomerVisible = true;
			_adjustSpanToCarrierConfig.DisabledErrorMessage = "";
			_adjustSpanToCarrierConfig.IsArray = false;
			_adjustSpanToCarrierConfig.MethodParameters = null;
			_adjustSpanToCarrierConfig.ScpiParameters = null;
			ScpiExtender.SetImmediateActionCommand(_adjustSpanToCarrierConfig, "[:SENSe]:MONitor:FREQuency:SPAN:ADJust");
			DataDictionary.Add("AdjustSpan", _adjustSpanToCarrierConfig);
		}

		private ImmediateAction _adjustSpanToCarrierConfig;

		/// <summary>
		/// The base factories are added first, and the span default is changed only after all
		/// factories are added, so "Span" is looked up after every factory has been registered.
		/// </summary>
		protected override void AddStateFactories(StateFactoryManager manager)
		{
			base.AddStateFactories(manager);

			manager.Add(new MsrMonitorSpecStateFactory(), true);
			manager.Add(new BriroDor.Msr.MsrSharedCarrierParamsStateFactory(this), true);

			// Set the default span to 20 MHz.
			DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Span").DefaultValue = 2e7;
		}

		protected override void CreateTriggerParams(StateFactoryManager manager)
		{
			// The trigger source array holds one element with the enum's default value.
			manager.Add(new TriggerParamFactory(true, DataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ,
				new BriroDor.Types.TriggerSource[1], default(BriroDor.Types.PeriodTrigSyncSource), false, true, false), true);
			_triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
		}

		/// <summary>
		/// Both view-switch dependencies are added after the base ones, so either view parameter
		/// can update the other.
		/// </summary>
		protected override void AddDependencyInfos()
		{
			base.AddDependencyInfos();

			DependencyResolver.Add(new ViewSwitchDepInfo(DataDictionary));
            DependencyResolver.Add(new ViewSwitchNselDepInfo(DataDictionary));
		}

		protected override void AddTriggerDependencyInfo()
		{
			TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary,
				true,
				true,
				true,
				true);
		}

		/// <summary>
		/// Example: a carrier span of 50 MHz, carrier center of 2.14 GHz and reference of 2.1 GHz
		/// give a span of 60 MHz and a center offset of 40 MHz. The span is written before the
		/// offset.
		/// </summary>
		public void AdjustSpanToCarrierConfig()
		{
			// Set up the span from the CHP span
			double span = BriroDor.Measurements.Msr.MsrEntireCarrierInfo.ChpSpan;

			span = AdjustSpan(span);
      
			var span0 = DataDictionary.SafeGet<IFrequencyParameter>("Span");
			span0.Value = span;

			// Set Center freq Offset
			var cenf = BriroDor.Measurements.Msr.MsrEntireCarrierInfo.ChpCenterFrequency;

			var ref0 = DataDictionary.SafeGet<IFrequencyParameter>("CarrierRefFreq");
		    var cenfreqOffset = AdjustCenterFreqOffset(cenf, ref0.Value);

			var fofs0 = DataDictionary.SafeGet<IFrequencyParameter>("CenterFreqOffset");
			fofs0.Value = cenfreqOffset;
		
		}

	    /// <summary>
	    /// This function adjusts span. It widens the carriers span by 20 percent.
	    /// </summary>
	    public static double AdjustSpan(double carriersSpan)
	    {
	        // Example: 20 MHz becomes 24 MHz; a zero span stays zero.
	        return carriersSpan*1.2;
	    }

	    /// <summary>
	    /// This function calculates Center Frequency Offset relative to the carrier reference frequency.
	    /// </summary>
	    public static double AdjustCenterFreqOffset(double chpCenterFreq, double carrierRefFreq)
	    {
	        // The result is negative when the carrier center lies below the reference; for
	        // example, 1.9 GHz minus 2.0 GHz gives -100 MHz.
	        return chpCenterFreq - carrierRefFreq ;
	    }
	}
}
