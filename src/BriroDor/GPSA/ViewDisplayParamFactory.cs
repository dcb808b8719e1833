/*
 * Builds the view and display parameters for a GPSA measurement and binds them to SCPI. The
 * constructor creates each parameter with its key, default, range, formatting and step or knob
 * providers. The spectrogram and trace zoom switches depend on the advanced-display license read
 * from the shared state. It also places an empty view list into that state and registers a set of
 * named view entries on the measurement's ViewAdapter. Last, it calls ConnectScpi, which needs
 * every field it binds to exist already. The nested ring sequence provider lets hue stepping wrap
 * from one end of its range to the other.
 */
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.AppCommon;
using ViewDisplayCommon = BriroDor.GPSA.Deps.ViewDisplayCommon;

namespace BriroDor.GPSA
{
    /// <summary>
    /// The group name ViewDisplayGroup goes to the base, which also supplies the DataDictionary and
    /// the SCPI extender used below.
    /// </summary>
    public class ViewDisplayParamFactory : StateFactoryBase
    {
        private IAmplitudeParameter _displayLineVal;
        private IBooleanParameter _displayLineState;
        private IBooleanParameter _driState;

        private IEnumParameter _viewMenu;
        private IEnumParameter _viewType;

        private IBooleanParameter _sweptMeasViewOn;
        private IBooleanParameter _sweptMeasResult;
        private IBooleanParameter _spectrogramViewOn;
        private IBooleanParameter _pvtPowergram;

        private IBooleanParameter _spectrogramResultState;
        private IDoubleParameter _hue;
        private IIntParameter _refHuePosition;
        private IIntParameter _bottomHuePosition;
        private IBooleanParameter _coupleTraceMarker;
        private IEnumParameter _traceSelectionAxisType;
        private IBooleanParameter _xRelativeToTrig;

        private IBooleanParameter _xRelativeToTrigUi;

        private IBooleanParameter _traceZoomOn;
        private IBooleanParameter _traceZoomState;
        private IBooleanParameter _traceZoomWindowActive;

        private IBooleanParameter _sourceCalcViewState;
        private IBooleanParameter _histogramOn;
        private IBooleanParameter _frequencyAnnotationVisible;

        private List<IBooleanParameter> _viewList;
        private ImmediateAction _autoAdjustHuePosition;
        private IBooleanParameter _colorBarUpdate;

        /// <summary>
        /// gpsaMeas supplies the exact runtime type check and the ViewAdapter. state supplies the
        /// license flag, Y Axis Unit and Impedance, and it receives the view list. allScpi only
        /// decides whether the view menu gets its SCPI command and query.
        /// </summary>
        public ViewDisplayParamFactory(GPSAMeasurement gpsaMeas, IDataDictionary state, bool allScpi = true)
            : base("ViewDisplayGroup")
        {
            // Read once and reused for the spectrogram view, spectrogram result and both trace
            // zoom parameters, which start disabled when the advanced display isn't licensed.
            bool advancedDisplayIsLicensed = ViewDisplayCommon.IsAdvancedDisplayLicensed(state);

            _displayLineVal = new AmplitudeParameter();
            // Links the display line amplitude to the Y Axis Unit and Impedance parameters already
            // held in state, fetched by those exact keys.
            _displayLineVal.AmplitudeUnit = state.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            _displayLineVal.Impedance = state.SafeGet<IImpedanceParameter>("Impedance");
            _displayLineVal.Key = @"DisplayLineValue";
            _displayLineVal.DisplayName = "Display Line";
            // The range is open in both directions, so these limits never clamp the display line
            // value.
            _displayLineVal.MinValue = double.NegativeInfinity;
            _displayLineVal.MaxValue = double.PositiveInfinity;
            _displayLineVal.DefaultValue = -25;
            _displayLineVal.Value = _displayLineVal.DefaultValue;
            _displayLineVal.FormatString = "{0:F2} dBm";  //FB.99173: this must be '{0:F2}' to avoid RPG rounding error
            // Both providers are built from the shared state. The knob gets 160 ticks per
            // revolution, the same count used by the hue and both hue position parameters.
            _displayLineVal.StepProvider = new DisplayLineStepProvider(state);
            _displayLineVal.RpgProvider = new DisplayLineRpgProvider(state);
            _displayLineVal.RpgTicksPerRevolution = 160;
            // Two fixed decimals match the F2 format string above.
            _displayLineVal.Accuracy = AccuracyFactory.Fixed(2);

            _displayLineState = new BooleanParameter();
            _displayLineState.Key = @"DisplayLineState";
            _displayLineState.DefaultValue = false;
            _displayLineState.Value = _displayLineState.DefaultValue;

            _driState = new BooleanParameter();
            _driState.Key = @"DRIState";
            _driState.DefaultValue = false;
            _driState.Value = _driState.DefaultValue;
            // Of the parameters built here, only DRI state and the frequency annotation switch set
            // SaveRecallType.State.
            _driState.SaveRecallType = SaveRecallType.State;

            _viewMenu = new EnumParameter<GpsaViewMenu>();
            _viewMenu.Key = @"ViewMenu";
            // The chained assignment sets DefaultValue first and copies it into Value, so both
            // start at Normal.
            _viewMenu.Value = _viewMenu.DefaultValue = GpsaViewMenu.Normal;
            _viewMenu.DefaultEnableState = true;
            _viewMenu.Enabled = _viewMenu.DefaultEnableState;

            _viewType = new EnumParameter<GpsaViewType>();
            _viewType.Key = @"ViewType";
            _viewType.Value = _viewType.DefaultValue = GpsaViewType.SweptAnalyzer;
            _viewType.DefaultEnableState = true;
            _viewType.Enabled = _viewType.DefaultEnableState;

            _sweptMeasViewOn = new BooleanParameter();
            _sweptMeasViewOn.Key = @"SweptMeasViewOn";
            _sweptMeasViewOn.Value = _sweptMeasViewOn.DefaultValue = true;
            
            _sweptMeasResult = new BooleanParameter();
            _sweptMeasResult.Key = @"SweptMeasResult";
            _sweptMeasResult.Value = _sweptMeasResult.DefaultValue = true;
            
            _spectrogramViewOn = new BooleanParameter();
            _spectrogramViewOn.Key = @"SpectrogramViewOn";
            _spectrogramViewOn.DefaultValue = false;
            _spectrogramViewOn.Value = _spectrogramViewOn.DefaultValue;
            // DefaultEnableState and Enabled both take the license flag, so without the license
            // the spectrogram switch starts disabled.
            _spectrogramViewOn.DefaultEnableState = advancedDisplayIsLicensed;
            _spectrogramViewOn.Enabled = _spectrogramViewOn.DefaultEnableState;

            _spectrogramResultState = new BooleanParameter();
            _spectrogramResultState.Key = @"SpectrogramResultState";
            _spectrogramResultState.DefaultValue = false;
            _spectrogramResultState.Value = _spectrogramResultState.DefaultValue;
            _spectrogramResultState.DefaultEnableState = advancedDisplayIsLicensed;
            _spectrogramResultState.Enabled = _spectrogramResultState.DefaultEnableState;

            _pvtPowergram = new BooleanParameter();
            _pvtPowergram.Key = @"PvtPowergram";
            _pvtPowergram.DefaultValue = false;
            _pvtPowergram.Value = _pvtPowergram.DefaultValue;

            #region Hue
            var minHue = 0.0;
            var maxHue = 359.9;
            _hue = new DoubleParameter();
            _hue.Key = @"SpectrogramHue";
            _hue.DefaultValue = 0;
            _hue.Value = _hue.DefaultValue;
            _hue.MinValue = minHue;
            _hue.MaxValue = maxHue;
            _hue.Accuracy = AccuracyFactory.Fixed(1);
            // Key steps move through whole degrees from Ceiling(0.0)=0 to Floor(359.9)=359 and
            // wrap at either end. The knob provider moves in 0.1 steps over the full 0 to 359.9
            // range and also wraps.
            _hue.StepProvider = new LinearRingSequenceProvider(System.Math.Ceiling(minHue), System.Math.Floor(maxHue), 1);
            _hue.RpgProvider = new LinearRingSequenceProvider(minHue, maxHue, 0.1);
            _hue.RpgTicksPerRevolution = 160;
            _hue.FormatString = "{0:F1}";

            _refHuePosition = new IntParameter();
            _refHuePosition.Key = @"SpectrogramRefHuePosition";
            _refHuePosition.DefaultValue = 100;
            _refHuePosition.Value = _refHuePosition.DefaultValue;
            // The reference position runs from 10 to 100 percent and the bottom position from 0 to
            // 90. The two ranges are set independently here.
            _refHuePosition.MinValue = 10;
            _refHuePosition.MaxValue = 100;
            _refHuePosition.StepProvider = new LinearSequenceProvider(1.0);
            _refHuePosition.RpgProvider = new LinearSequenceProvider(1.0);
            _refHuePosition.RpgTicksPerRevolution = 160;
            _refHuePosition.FormatString = "{0:D}";
            _refHuePosition.FormattedValueSuffix = "%";

            _bottomHuePosition = new IntParameter();
            _bottomHuePosition.Key = @"SpectrogramBottomHuePosition";
            _bottomHuePosition.DefaultValue = 0;
            _bottomHuePosition.Value = _bottomHuePosition.DefaultValue;
            _bottomHuePosition.MinValue = 0;
            _bottomHuePosition.MaxValue = 90;
            _bottomHuePosition.StepProvider = new LinearSequenceProvider(1.0);
            _bottomHuePosition.RpgProvider = new LinearSequenceProvider(1.0);
            _bottomHuePosition.RpgTicksPerRevolution = 160;
            _bottomHuePosition.FormatString = "{0:D}";
            _bottomHuePosition.FormattedValueSuffix = "%";

            // This is the only item the constructor adds to DataDictionary itself. ConnectScpi
            // binds it to two SCPI commands.
            _autoAdjustHuePosition = new ImmediateAction();
            DataDictionary.Add(@"SpectrogramAutoAdjustHuePosition", _autoAdjustHuePosition);

            #endregion

            _traceSelectionAxisType = new EnumParameter<TraceSelectionAxisType>();
            _traceSelectionAxisType.Key = @"TraceSelectionAxisType";
            _traceSelectionAxisType.DefaultValue = TraceSelectionAxisType.FixedRelativeTime;
            _traceSelectionAxisType.Value = _traceSelectionAxisType.DefaultValue;

            _coupleTraceMarker = new BooleanParameter();
            _coupleTraceMarker.Key = @"CoupleTraceMarker";
            _coupleTraceMarker.DefaultValue = false;
            _coupleTraceMarker.Value = _coupleTraceMarker.DefaultValue;

            _traceZoomOn = new BooleanParameter();
            _traceZoomOn.Key = @"TraceZoom";
            _traceZoomOn.Value = _traceZoomOn.DefaultValue = false;
            _traceZoomOn.DefaultEnableState = advancedDisplayIsLicensed;
            _traceZoomOn.Enabled = _traceZoomOn.DefaultEnableState;
            _traceZoomState = new BooleanParameter();
            _traceZoomState.Key = @"TraceZoomState";
            _traceZoomState.Value = _traceZoomState.DefaultValue = false;
            _traceZoomState.DefaultEnableState = advancedDisplayIsLicensed;
            _traceZoomState.Enabled = _traceZoomState.DefaultEnableState;
            _traceZoomWindowActive = new BooleanParameter();
            _traceZoomWindowActive.Key = @"TraceZoomWindowActive";
            _traceZoomWindowActive.Value = _traceZoomOn.DefaultValue = false;

            _sourceCalcViewState = new BooleanParameter();
            _sourceCalcViewState.Key = @"SourceCalcViewState";
            _sourceCalcViewState.DefaultValue = false;
            _sourceCalcViewState.Value = false;

            _histogramOn = new BooleanParameter();
            _histogramOn.Key = @"HistogramOn";
            _histogramOn.DefaultValue = false;
            _histogramOn.Value = _histogramOn.DefaultValue;

            // The exact type comparison excludes subclasses of GPSAMeasurement. For them
            // _frequencyAnnotationVisible stays null and no frequency annotation command is set.
            if(gpsaMeas.GetType() == typeof(GPSAMeasurement))
            {
                _frequencyAnnotationVisible = new BooleanParameter();
                _frequencyAnnotationVisible.Key = @"FrequencyAnnotationVisible";
                _frequencyAnnotationVisible.Value = true;
                _frequencyAnnotationVisible.DefaultValue = true;
                _frequencyAnnotationVisible.SaveRecallType = SaveRecallType.State;
                SetScpiCommand(_frequencyAnnotationVisible, ":DISPlay:ANNotation:FREQuency[:STATe]");
            }
            _colorBarUpdate = new BooleanParameter();
            _colorBarUpdate.Key = @"SpectrogramColorBarUpdate";
            _colorBarUpdate.DefaultValue = false;
            _colorBarUpdate.Value = _colorBarUpdate.DefaultValue;
            _colorBarUpdate.SaveRecallType = 0;

            // These are two separate flags with the same defaults, and ConnectScpi binds SCPI only
            // to XAxisRelativeToTrigger, not to the Ui one.
            _xRelativeToTrig = new BooleanParameter() { Key = "XAxisRelativeToTrigger", DefaultValue = false, Value = false };
            _xRelativeToTrigUi = new BooleanParameter() { Key = "XAxisRelativeToTriggerUi", DefaultValue = false, Value = false };

            // The same list object is stored in state under ViewList, so later additions made
            // through the field or through state are seen by both.
            _viewList = new List<IBooleanParameter>();
            state["ViewList"] = _viewList;

            // Each view name gets an IntParameter. Normal and Gate are pinned to 1 by equal
            // MinValue and MaxValue, and the rest allow 1 or 2.
            gpsaMeas.ViewAdapter.Add("Normal", new IntParameter() { Key = "Normal", MinValue = 1, MaxValue = 1, Value = 1, DefaultValue = 1, SaveRecallType = 0 });
            gpsaMeas.ViewAdapter.Add("Spectrogram", new IntParameter() { Key = "Spectrogram", MinValue = 1, MaxValue = 2, Value = 1, DefaultValue = 1, SaveRecallType = 0 });
            gpsaMeas.ViewAdapter.Add("Trace Zoom", new IntParameter() { Key = "Trace Zoom", MinValue = 1, MaxValue = 2, Value = 2, DefaultValue = 2, SaveRecallType = 0 });
            gpsaMeas.ViewAdapter.Add("Zone Span", new IntParameter() { Key = "Zone Span", MinValue = 1, MaxValue = 2, Value = 1, DefaultValue = 2, SaveRecallType = 0 });
            gpsaMeas.ViewAdapter.Add("Gate", new IntParameter() { Key = "Gate", MinValue = 1, MaxValue = 1, Value = 1, DefaultValue = 1, SaveRecallType = 0 });
            gpsaMeas.ViewAdapter.Add("Peak Table", new IntParameter() { Key = "Peak Table", MinValue = 1, MaxValue = 2, Value = 2, DefaultValue = 2, SaveRecallType = 0 });
            gpsaMeas.ViewAdapter.Add("Marker Table", new IntParameter() { Key = "Marker Table", MinValue = 1, MaxValue = 2, Value = 2, DefaultValue = 2, SaveRecallType = 0 });
            gpsaMeas.ViewAdapter.Add("Measure At Marker", new IntParameter() { Key = "Measure At Marker", MinValue = 1, MaxValue = 2, Value = 2, DefaultValue = 2, SaveRecallType = 0 });

            // Must run after every parameter it binds has been assigned; an earlier call would
            // hand null fields to the extender.
            ConnectScpi(allScpi);
        }
    /// <summary>
    /// Binds commands and queries through the inherited SCPI extender; when that extender is null,
    /// nothing here is bound.
    /// </summary>
    private void ConnectScpi(bool allScpi)
    {
        var scpiEx = base._scpiExtender;
        if (scpiEx != null)
        {
            // DRI SCPI is only exposed while the GPSA:DRI unsupported-feature switch is enabled.
            if (UnsupportedFeature.Enabled("GPSA:DRI"))
            {
                scpiEx.SetScpiCommand(_driState, "DISPlay:WINDow:TRACe:Y:DRI[:STATe]");
                scpiEx.SetScpiQuery(_driState, "DISPlay:WINDow:TRACe:Y:DRI[:STATe]");
            }

            // The view menu command and query are skipped when the constructor was called with
            // allScpi false. The spectrogram bindings below don't depend on allScpi.
            if (allScpi)
            {
                scpiEx.SetScpiCommand(_viewMenu, ":DISPlay:VIEW1[:SELect]");
                scpiEx.SetScpiQuery(_viewMenu, ":DISPlay:VIEW1[:SELect]");
            }

            // spectrogram
            scpiEx.SetScpiCommand(_hue, @":DISPlay:VIEW1:SPECtrogram:HUE");
            scpiEx.SetScpiQuery(_hue, @":DISPlay:VIEW1:SPECtrogram:HUE");
            scpiEx.SetScpiCommand(_refHuePosition, @":DISPlay:VIEW1:SPECtrogram:REFerence");
            scpiEx.SetScpiQuery(_refHuePosition, @":DISPlay:VIEW1:SPECtrogram:REFerence");
            scpiEx.SetScpiCommand(_bottomHuePosition, @":DISPlay:VIEW1:SPECtrogram:BOTTom");
            scpiEx.SetScpiQuery(_bottomHuePosition, @":DISPlay:VIEW1:SPECtrogram:BOTTom");
            // The auto adjust action gets a command only, with no query.
            scpiEx.SetImmediateActionCommand(_autoAdjustHuePosition, @":DISPlay:VIEW1:SPECtrogram:AADJust");
            scpiEx.SetScpiCommand(_coupleTraceMarker, @":DISPlay:VIEW1:SPECtrogram:TRACe:COUPle");
            scpiEx.SetScpiQuery(_coupleTraceMarker, @":DISPlay:VIEW1:SPECtrogram:TRACe:COUPle");
            scpiEx.SetScpiCommand(_traceSelectionAxisType, @":DISPlay:VIEW1:SPECtrogram:TRACe:SELection");
            scpiEx.SetScpiQuery(_traceSelectionAxisType, @":DISPlay:VIEW1:SPECtrogram:TRACe:SELection");
            scpiEx.SetScpiCommand(_xRelativeToTrig, @":TRIGger[:SEQuence]:XRELative");
            scpiEx.SetScpiQuery(_xRelativeToTrig, @":TRIGger[:SEQuence]:XRELative");

            // set up aliases that this parameter responds to
            scpiEx.SetScpiAlias(_hue, @":DISPlay:WINDow4:HUE", true, true);
            // Like hue above, the reference and bottom positions also answer to their WINDow4
            // forms, so either path reaches the same parameter.
            scpiEx.SetScpiAlias(_refHuePosition, @":DISPlay:WINDow4:REFerence", true, true);
            scpiEx.SetScpiAlias(_bottomHuePosition, @":DISPlay:WINDow4:BOTTom", true, true);
            // The auto adjust action is bound a second time under its WINDow4 form, as a plain
            // command rather than an alias.
            scpiEx.SetImmediateActionCommand(_autoAdjustHuePosition, @":DISPlay:WINDow4:AADJust");
        }
    }

    // special copy of the LinearSequenceProvider which wraps around, allowing you to
    // move down from the bottom of the color bar and go back up to the top
    private class LinearRingSequenceProvider : Keysight.Ccl.Api.UI.LinearSequenceProvider
    {
        /// <summary>
        /// The base class receives only the step, so the wrap limits are kept here.
        /// </summary>
        private double m_maxValue;
        private double m_minValue;

        /// <summary>
        /// minimumValue and maximumValue are inclusive wrap limits, since only values beyond them
        /// trigger a wrap; stepValue goes to the base.
        /// </summary>
        public LinearRingSequenceProvider(double minimumValue, double maximumValue, double stepValue) : base(stepValue)
        {
            m_minValue = minimumValue;
            m_maxValue = maximumValue;
        }

        /// <summary>
        /// Only the proposed target decides whether to wrap. When it passes a limit, the base
        /// starts from one step beyond the opposite limit with the full stepCount. Example with min
        /// 0, max 359, step 1: +1 from 359 proposes 360, so -1 is handed to the base, and -1 from 0
        /// proposes -1, so 360 is handed over. In range, currentValue is passed on unchanged.
        /// </summary>
        public override double GetNextValue(double currentValue, int stepCount)
        {
            double base_val = currentValue;
            double proposed_val = currentValue + StepValue * stepCount;
            if (proposed_val > m_maxValue)
            {
                base_val = m_minValue - StepValue;
            }
            else if (proposed_val < m_minValue)
            {
                base_val = m_maxValue + StepValue;
            }
            return base.GetNextValue(base_val, stepCount);
        }
    }
}
}
