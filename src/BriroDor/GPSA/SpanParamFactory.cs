namespace BriroDor.GPSA
{
    using System;
    using Keysight.SA.Data;
    using BriroDor.Application;
    using Keysight.Ccl.Api.UI;
    using BriroDor.Types;
    using BriroDor.Application.ResourceCatalog;
    using BriroDor.Application.ResourceCatalog.files.Common;


    /// <summary>
    /// A factory for creating the span params.
    /// </summary>
    class SpanParamFactory : StateFactoryBase
    {
        private IFrequencyParameter _span;
        private IFrequencyParameter _traceZoomSpan;
        private IDoubleParameter _spanRequested;
        private IDoubleParameter _spanZoomRatio;
        private IBooleanParameter _zeroSpan;
        private ImmediateAction _lastSpanSCPI;
        private IFrequencyParameter _lastSpan;
        private ImmediateAction _fullSpan;
        private IBooleanParameter _fullSpanBoolean;
        private IDoubleParameter _spanRbwRatio;
        private IBooleanParameter _spanRbwRatioMode;
        private System.Collections.Hashtable _platform;
        private BriroDor.InstInterfaces.IDataDictionary _state;
        private BriroDor.Measurements.GPSAMeasurement _gpsaMeas;
        private IFrequencyParameter _gateViewSaved;
        private IBooleanParameter _forceTimeDomain;
        private IEnumParameter _xAxisUnits;
        private DoubleParameter _spanRbwRatioSavedWbw;
        private BooleanParameter _spanRbwRatioModeSavedWbw;


        /// <summary>
        /// Create the span factory.
        /// </summary>
        /// <param name="gpsaMeas">The GPSA measurement to use when updating the displayed span.</param>
        /// <param name="state">The state data dictionary</param>
        /// <param name="allScpi">Use this constructor when ConnectScpi will be called later in derived type.</param>
        public SpanParamFactory(BriroDor.Measurements.GPSAMeasurement gpsaMeas,
            BriroDor.InstInterfaces.IDataDictionary state, bool allScpi = true)
            : base("SpanGroup")
        {
            _state = state;
            _platform = state.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            _gpsaMeas = gpsaMeas;
            double spanMax = (double)_platform["SpanMax"];
            double spanMin = (double)_platform["SpanMin"];
            double spanDef = (double)_platform["SpanDefault"];
            int stepticks = 24;

            // Create the span parameter and initialize it. It is limited by the platform.
            _span = new FrequencyParameter();
            // The A9 format displays frequencies such as the span; the zoom span copies it below.
            _span.FormatString = "{0:A9}Hz";
            _span.DisplayNameGetMethod = delegate()
            {
                return
                    SoftpanelResources.Span;
            };

            _span.Key = "Span";
            _span.MaxValue = spanMax;
            _span.MinValue = spanMin;
            _span.DefaultValue = spanDef;
            _span.StepProvider = new SpanGroup.SpanStepProvider(state);
            _span.RpgProvider = new SpanGroup.SpanRpgProvider(state);
            _span.RpgTicksPerRevolution = 160;
            // Typed entries are rounded up to an even whole number of hertz.
            _span.EntryQuantizer = new SpanEvenQuantizer(_span);
            // Call setter to internally inform PropertyControl of a default value
            // This is useful for the mode reset apps to get the default values.
            _span.Value = _span.DefaultValue - 10;
            _span.Value = _span.DefaultValue;

            // Create the gated view span and initialize it. It is limited by the platform.
            _traceZoomSpan = new FrequencyParameter();
            _traceZoomSpan.Key = "TraceZoomSpan";
            // The zoom span defaults to one tenth of the default span and is limited to between 10
            // Hz and the span maximum.
            _traceZoomSpan.Value = _traceZoomSpan.DefaultValue = _span.DefaultValue / 10;
            _traceZoomSpan.MinValue = 10D;
            _traceZoomSpan.MaxValue = _span.MaxValue;
            _traceZoomSpan.FormatString = _span.FormatString;
            _traceZoomSpan.DisplayName = "Zoom Span";
            _traceZoomSpan.StepProvider = new SpanGroup.SpanStepProvider(state);
            _traceZoomSpan.RpgProvider = new SpanGroup.SpanRpgProvider(state);
            _traceZoomSpan.RpgTicksPerRevolution = 160;
            _traceZoomSpan.EntryQuantizer = new SpanEvenQuantizer(_traceZoomSpan);
            // Disabled at start; while disabled, this message is shown instead of accepting
            // entries.
            _traceZoomSpan.DefaultEnableState = false; // Low fidelity option so this is disabled by default.
            _traceZoomSpan.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.TraceZoomOn);

            // Need to convert the saved gate view span to a non-control frequency parameter
            // so that it can be a different type than the control used for the CCL window.
            // This also breaks the current instance of connecting the saved span to the
            // InstrumentProperty so that it will not be persisted in the instrument control info.
            _gateViewSaved = new FrequencyParameter();
            _gateViewSaved.Key = "GateViewMainSpan";

            // Create the Span requested. The purpose of this is to inform the apps 
            // code what span was requested when the instrument may have limited the 
            // actual span.
            // this should be saved and recalled, something that we can't 
            // do with a param.  the value recalled will have an upper limit restriction that
            // may not apply to the new state.
            _spanRequested = new DoubleParameter();
            _spanRequested.Key = "SpanRequested";
            // Not saved or recalled, so a recall cannot restore a requested value that is outside
            // the new limits.
            _spanRequested.SaveRecallType = DataObjectSaveRecallType.None;
            _spanRequested.DefaultValue = spanDef;
            _spanRequested.Value = spanDef;
            
            _spanZoomRatio = new DoubleParameter();
            _spanZoomRatio.Key = "SpanZoomRatio";
            _spanZoomRatio.SaveRecallType = DataObjectSaveRecallType.None;
            // Zero is both the value and the default, so a reset leaves it unchanged.
            _spanZoomRatio.Value = 0.0;
            _spanZoomRatio.DefaultValue = 0.0;

            _zeroSpan = new BooleanParameter();
            _zeroSpan.Key = "ZeroSpanBoolean";
            _zeroSpan.DefaultValue = false;

            // Create and connect the previous span action
            _lastSpanSCPI = new ImmediateAction();
            // Added to the dictionary under the key that SpanGroup looks up; the same holds for
            // FullSpanAction.
            _state.Add("m_lastSpanSCPI", _lastSpanSCPI);

            // Create the last parameter to hold the state of the Last used span.
            _lastSpan = new FrequencyParameter();
            _lastSpan.FormatString = "{0:A9}Hz";
            _lastSpan.Key = "LastSpan";
            _lastSpan.MaxValue = spanMax;
            _lastSpan.MinValue = spanMin;
            _lastSpan.DefaultValue = spanDef;

            // Create the variable to hold the state of the full span boolean.
            _fullSpanBoolean = new BooleanParameter();
            _fullSpanBoolean.DefaultValue = false;
            _fullSpanBoolean.Key = "FullSpan";

            // Create the full span parameter.
            _fullSpan = new ImmediateAction();
            _state.Add("FullSpanAction", _fullSpan);

            // Create the Span RBW ratio parameter.
            _spanRbwRatio = new DoubleParameter();
            _spanRbwRatio.DisplayName = "Span:3dB RBW";
            _spanRbwRatio.FormatString = "{0:A3}";
            // The default of 106 is not one of the knob's table values; the first knob turn moves
            // it onto the 1-2-5 table.
            _spanRbwRatio.DefaultValue = 106;
            _spanRbwRatio.Value = _spanRbwRatio.DefaultValue;
            _spanRbwRatio.MaxValue = 10000;
            _spanRbwRatio.MinValue = 2;
            _spanRbwRatio.StepProvider = new SpanGroup.SpanRbwRatioStepProvider(_state);
            _spanRbwRatio.RpgProvider = new SpanGroup.SpanRbwRatioRpgProvider(_state);
            // 24 ticks per revolution, compared with 160 for the span knobs.
            _spanRbwRatio.RpgTicksPerRevolution = stepticks;
            _spanRbwRatio.Key = "Span Rbw Ratio";

            // Create the Span RBW ratio mode.
            _spanRbwRatioMode = new BooleanParameter();
            _spanRbwRatioMode.DefaultValue = true;
            _spanRbwRatioMode.Key = "SpanRbwRatioMode";

            // Create the modes to save the RBW ratio mode and values to be used when changing between a WBW option
            // and a non WBW option.  These params are not visible to the user at all.1754.
            _spanRbwRatioSavedWbw = new DoubleParameter();
            _spanRbwRatioSavedWbw.Key = "SpanRbwRatioSavedWbw";
            _spanRbwRatioSavedWbw.SaveRecallType = DataObjectSaveRecallType.None;

            _spanRbwRatioModeSavedWbw = new BooleanParameter();
            _spanRbwRatioModeSavedWbw.Key = "SpanRbwRatioModeSavedWbw";
            // Starts equal to the ratio mode so that switching WBW state before any save restores
            // the current mode.
            _spanRbwRatioModeSavedWbw.Value = _spanRbwRatioModeSavedWbw.DefaultValue = _spanRbwRatioMode.Value;
            _spanRbwRatioModeSavedWbw.SaveRecallType = DataObjectSaveRecallType.None;
		   
            // Create the variable to hold the state of AXIS units.
            _xAxisUnits = new EnumParameter<XAxisUnits>(true, null);
            _xAxisUnits.Key = "X Axis Unit";
            _xAxisUnits.DefaultValue = XAxisUnits.Frequency;
            _xAxisUnits.Value = _xAxisUnits.DefaultValue;

            // Create the forced time domain boolean to determine if we are in a mode that must
            // be forced into time domain. This includes Zero span and Chirp.
            _forceTimeDomain = new BooleanParameter();
            _forceTimeDomain.Key = "ForceTimeDomain";
            _forceTimeDomain.Value = _forceTimeDomain.DefaultValue = false;
            // Set internally only; it is disabled for users.
            _forceTimeDomain.Enabled = false;

            // Runs last, because it registers parameters that are all created above.
            ConnectScpi(allScpi);

        }

        /// <summary>
        /// Connect the SCPI commands.
        /// </summary>
        private void ConnectScpi(bool allScpi)
        {
            Keysight.SA.AppCommon.ScpiExtender scpi = _scpiExtender;
            scpi.SetScpiCommand(_span, "[:SENSe]:FREQuency:SPAN");
            scpi.SetScpiQuery(_span, "[:SENSe]:FREQuency:SPAN");

            // May already have been connected.
            this.SetScpiCommand(_traceZoomSpan, "[:SENSe]:FREQuency:TZOom:SPAN", true, true);

            DataDictionary.Add("m_lastSpanSCPI", _lastSpanSCPI);
            scpi.SetImmediateActionCommand(_lastSpanSCPI, "[:SENSe]:FREQuency:SPAN:PREVious");

            DataDictionary.Add("FullSpanAction", _fullSpan);
            scpi.SetImmediateActionCommand(_fullSpan, "[:SENSe]:FREQuency:SPAN:FULL");
	   
	    	// The ratio commands and their BWIDth aliases are registered only when allScpi is
	    	// true.
	    	if (allScpi)
	    	{
                scpi.SetScpiCommand(_spanRbwRatio, "[:SENSe]:FREQuency:SPAN:BANDwidth[:RESolution]:RATio");
                scpi.SetScpiQuery(_spanRbwRatio, "[:SENSe]:FREQuency:SPAN:BANDwidth[:RESolution]:RATio");
                scpi.SetScpiAlias(_spanRbwRatio, "[:SENSe]:FREQuency:SPAN:BWIDth[:RESolution]:RATio", true, true);
                scpi.SetScpiCommand(_spanRbwRatioMode, "[:SENSe]:FREQuency:SPAN:BANDwidth[:RESolution]:RATio:AUTO");
                scpi.SetScpiQuery(_spanRbwRatioMode, "[:SENSe]:FREQuency:SPAN:BANDwidth[:RESolution]:RATio:AUTO");
                scpi.SetScpiAlias(_spanRbwRatioMode, "[:SENSe]:FREQuency:SPAN:BWIDth[:RESolution]:RATio:AUTO", true, true);
		    }
        }
    }
}
