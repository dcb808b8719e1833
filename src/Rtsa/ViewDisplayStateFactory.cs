/*
 * Builds the parameter set for the real-time spectrum analyzer's view and display settings. This
 * covers the view menu, virtual measurement, view types, layout, result-state flags, the density
 * (histogram) color and persistence controls, the powergram hue controls and trace-position
 * coupling. All the work happens in the constructor, which gives each parameter a key, a default
 * and current value, and where relevant limits, accuracy, step and knob increments and a display
 * format. Two result enums and two immediate actions go into DataDictionary under string keys. The
 * constructor then binds parameters to SCPI command and query paths, so those bindings need the
 * parameter objects built first.
 */
using System;
using System.Collections.Generic;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using System.Diagnostics;
using System.Windows.Forms;
using Agilent.SAPhysics;
using SA.Application;
using Agilent.SAPhysics.RealTimeSA;
using BriroDor.Physics;
using BriroDor.Data;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// Holds the view and display parameters for the Rtsa measurement; the shown members are the
    /// constructor that builds them and one property that exposes the color palette.
    /// </summary>
    public class ViewDisplayStateFactory :StateFactoryBase
    {
        #region Private Fields
        /// <summary>
        /// Selected RTSA view; the constructor drops one member from its list when the POWERGRAM
        /// feature is off, and it is bound to DISPlay:VIEW1.
        /// </summary>
        private IEnumParameter m_viewMenu;
        private IEnumParameter m_pvtViewType;
        private IEnumParameter m_spectrumViewType;
        private IEnumParameter m_virtualMeas;
        private IEnumParameter m_displayLayout;
        private IBooleanParameter m_pvtOn;
        private IBooleanParameter m_pvtResultState;
        private IBooleanParameter m_densityResultState;
        /// <summary>
        /// Result-state flags for the real-time PVT trace, powergram and spectrogram; all three
        /// start false.
        /// </summary>
        private IBooleanParameter _rtPvtTraceResultState;
        private IBooleanParameter _rtPowergramResultState;
        private IBooleanParameter _rtSpectrogramResultState;
        /// <summary>
        /// The values assigned to these two fields in the constructor are added to DataDictionary
        /// under the keys ActiveResults and RtsaActiveResults.
        /// </summary>
        private ActiveResults m_activeResults;
        private RtsaActiveResults m_rtsaActiveResults;
        private IBooleanParameter m_pvtRTSOn;       // PVT with RealTime Frame Spectrogram (not breakout view)
        private IBooleanParameter m_pvtRTSSpectOn;    //PVT with RTS and Spectrum (spectrum is frame based) - in Breakout view
        private IBooleanParameter m_pvtRTSSpectPowOn; //PVT with RTS and Spectrum and power vs time (Spu is frame based) - in breakout view

        /// <summary>
        /// Density persistence pair: m_persistence holds a time from 0 to 10, and m_maxPersistence
        /// is bound to the INFinite SCPI node under the same persistence path.
        /// </summary>
        private IBooleanParameter m_maxPersistence;
        private ITimeParameter m_persistence;
        /// <summary>
        /// Density color mapping for the VIEW1 histogram: hue, the upper and lower hue positions as
        /// percentages, and a weight from -100 to 100.
        /// </summary>
        private IDoubleParameter m_hue;
        private IDoubleParameter m_refHuePosition;
        private IDoubleParameter m_bottomHuePosition;
        private IDoubleParameter m_histWeight;
        /// <summary>
        /// Powergram (WINDow9) color controls; unlike the density pair, the positions here are
        /// whole-number percentages.
        /// </summary>
        private IDoubleParameter _powergramHue;
        private IIntParameter _powergramRefHuePosition;
        private IIntParameter _powergramBottomHuePosition;
        private IBooleanParameter _powergramColorBarUpdate;
        private IEnumParameter m_colorPalette;
        /// <summary>
        /// Immediate actions with no value of their own; each is stored in DataDictionary and bound
        /// to an AADJust SCPI node.
        /// </summary>
        private ImmediateAction m_autoDensityLevels;
        private IBooleanParameter m_noSpectrogramMarkers;
        private IIntParameter m_densityYBuckets;
        private ImmediateAction _autoAdjustHue;

        //If True, Trace Marker Position is coupled on Spectrogram and Spectrum, Power&Spectrum
        private IBooleanParameter _coupleTracePosition;

        /// <summary>
        /// Stored under the key TraceMarkerPositionCoupleSource; no range is set on it here.
        /// </summary>
        private IIntParameter _lastSelected;

        #endregion

        /// <summary>
        /// Builds every parameter in turn and registers the SCPI bindings last, because those calls
        /// take the parameter objects created above.
        /// </summary>
        public ViewDisplayStateFactory()
            : base("ViewDisplayStateFactory")
        {
            // Most parameters below follow the same order: key, then DefaultValue, then Value
            // copied from DefaultValue, so the current value starts equal to the default.
            m_viewMenu = new EnumParameter<RtsaViewMenu>(true, null);
            m_viewMenu.Key = "RtsaViewMenu";
            m_viewMenu.DefaultValue = RtsaViewMenu.RtsaSpectrum;
            m_viewMenu.Value = m_viewMenu.DefaultValue;
            // The enable state follows the same rule: default first, then Enabled copied from it.
            m_viewMenu.DefaultEnableState = true;
            m_viewMenu.Enabled = m_viewMenu.DefaultEnableState;

            // When the POWERGRAM feature is not enabled, RtsaWindow8 is removed from the menu
            // members, so that view cannot be chosen; the default RtsaSpectrum is unaffected.
            if (!UnsupportedFeature.Enabled("POWERGRAM"))
            {
                m_viewMenu.Members.Remove(RtsaViewMenu.RtsaWindow8);
            }

            m_virtualMeas = new EnumParameter<RtsaVirtualMeas>(true, null);
            m_virtualMeas.Key = "RtsaVirtualMeas";
            m_virtualMeas.DefaultValue = RtsaVirtualMeas.RealTimeSpectrum;
            m_virtualMeas.Value = m_virtualMeas.DefaultValue;

            //m_viewType does not live in the display extender, so mimic that and set all this up anyway.
            m_spectrumViewType = new EnumParameter<GpsaViewType>(true, null);
            m_spectrumViewType.Key = "SpectrumViewType";
            // The chained assignment sets DefaultValue first and then Value to the same
            // BreakoutNormal in one statement.
            m_spectrumViewType.Value = m_spectrumViewType.DefaultValue = GpsaViewType.BreakoutNormal;
            m_spectrumViewType.DefaultEnableState = true;
            m_spectrumViewType.Enabled = m_spectrumViewType.DefaultEnableState;

            m_pvtViewType = new EnumParameter<GpsaViewType>(true, null);
            m_pvtViewType.Key = "PvtViewType";
            // Uses the same enum type as the spectrum view type but starts on
            // BreakoutBasebandTime.
            m_pvtViewType.Value = m_pvtViewType.DefaultValue = GpsaViewType.BreakoutBasebandTime;
            m_pvtViewType.DefaultEnableState = true;
            m_pvtViewType.Enabled = m_pvtViewType.DefaultEnableState;

            m_displayLayout = new EnumParameter<RtsaDisplayLayoutType>(true, null);
            m_displayLayout.Key = "RtsaDisplayLayout";
            m_displayLayout.DefaultValue = RtsaDisplayLayoutType.PvtOnly;
            m_displayLayout.Value = m_displayLayout.DefaultValue;
            // AlwaysSave puts the layout in saved state; compare the NeverSave parameters further
            // down.
            m_displayLayout.SaveRecallType = SaveRecall.AlwaysSave;

            // The value assigned here is what goes into DataDictionary under the key
            // ActiveResults.
            m_activeResults = ActiveResults.RealTime;
            DataDictionary.Add("ActiveResults", m_activeResults);

            m_rtsaActiveResults = RtsaActiveResults.RtsaPvtTrace;
            this.DataDictionary.Add("RtsaActiveResults", m_rtsaActiveResults);

            // The density result state is the only result flag in this constructor that starts
            // true; the PVT and real-time result flags all start false.
            m_densityResultState = new BooleanParameter();
            m_densityResultState.Key = "DensityResultState";
            m_densityResultState.DefaultValue = true;
            m_densityResultState.Value = m_densityResultState.DefaultValue;

            m_pvtOn = new BooleanParameter();
            m_pvtOn.Key = "PvtOn";
            m_pvtOn.DefaultValue = false;
            m_pvtOn.Value = m_pvtOn.DefaultValue;

            m_pvtResultState = new BooleanParameter();
            m_pvtResultState.Key = "PvtResultState";
            m_pvtResultState.DefaultValue = false;
            m_pvtResultState.Value = m_pvtResultState.DefaultValue;

            m_pvtRTSOn = new BooleanParameter();
            m_pvtRTSOn.Key = "PvtRTSOn";
            m_pvtRTSOn.DefaultValue = false;
            m_pvtRTSOn.Value = m_pvtOn.DefaultValue;

            m_pvtRTSSpectOn = new BooleanParameter();
            m_pvtRTSSpectOn.Key = "PvtRTSSpecOn";
            m_pvtRTSSpectOn.DefaultValue = false;
            m_pvtRTSSpectOn.Value = m_pvtRTSSpectOn.DefaultValue;

            m_pvtRTSSpectPowOn = new BooleanParameter();
            m_pvtRTSSpectPowOn.Key = "PvtRTSSpecPowOn";
            m_pvtRTSSpectPowOn.DefaultValue = false;
            m_pvtRTSSpectPowOn.Value = m_pvtRTSSpectPowOn.DefaultValue;

            _rtPowergramResultState = new BooleanParameter();
            _rtPowergramResultState.Key = "RtPowergramResultState";
            _rtPowergramResultState.DefaultValue = false;
            _rtPowergramResultState.Value = _rtPowergramResultState.DefaultValue;

            _rtSpectrogramResultState = new BooleanParameter();
            _rtSpectrogramResultState.Key = "RtSpectrogramResultState";
            _rtSpectrogramResultState.DefaultValue = false;
            _rtSpectrogramResultState.Value = _rtSpectrogramResultState.DefaultValue;

            _rtPvtTraceResultState = new BooleanParameter();
            _rtPvtTraceResultState.Key = "RtPvtTraceResultState";
            _rtPvtTraceResultState.DefaultValue = false;
            _rtPvtTraceResultState.Value = _rtPvtTraceResultState.DefaultValue;

            // These bounds limit both the density hue and the powergram hue below.
            double hueMinimum = 0, hueMaximum = 359.9;
            m_hue = new DoubleParameter();
            m_hue.Key = "HistogramHue";
            m_hue.DefaultValue = 0.0;
            m_hue.Value = m_hue.DefaultValue;
            m_hue.MinValue = hueMinimum;
            m_hue.MaxValue = hueMaximum;
            // One fixed decimal matches the F1 format, so a hue of 123.45 is shown as 123.5 (or
            // 123.4, depending on the rounding rules).
            m_hue.Accuracy = AccuracyFactory.Fixed(1);
            m_hue.RpgTicksPerRevolution = 160;
            m_hue.FormatString = "{0:F1}";

            // Upper hue position as a percentage with three decimals: 50 is shown as 50.000
            // followed by the % suffix.
            m_refHuePosition = new DoubleParameter();
            m_refHuePosition.Key = "HistogramHuePosition";
            m_refHuePosition.DefaultValue = 100.0;
            m_refHuePosition.Value = m_refHuePosition.DefaultValue;
            // The lower bound of 0.001 keeps this position above zero, while the bottom position
            // below stops at 99.999.
            m_refHuePosition.MinValue = 0.001;
            m_refHuePosition.MaxValue = 100.0;
            m_refHuePosition.Accuracy = AccuracyFactory.Fixed(3);
            // Steps move by 0.01 and the knob by the finer 0.001, both matching the three-decimal
            // accuracy.
            m_refHuePosition.StepProvider = new LinearSequenceProvider(0.01);
            m_refHuePosition.RpgProvider = new LinearSequenceProvider(0.001);
            m_refHuePosition.RpgTicksPerRevolution = 48;
            m_refHuePosition.FormatString = "{0:F3}";
            m_refHuePosition.FormattedValueSuffix = "%";

            m_bottomHuePosition = new DoubleParameter();
            m_bottomHuePosition.Key = "HistogramBottomHuePosition";
            m_bottomHuePosition.DefaultValue = 0.0;
            m_bottomHuePosition.Value = m_bottomHuePosition.DefaultValue;
            m_bottomHuePosition.MinValue = 0.0;
            // Ranges from 0 to 99.999, the mirror of the upper position's 0.001 to 100.
            m_bottomHuePosition.MaxValue = 99.999;
            m_bottomHuePosition.Accuracy = AccuracyFactory.Fixed(3);
            m_bottomHuePosition.StepProvider = new LinearSequenceProvider(0.01);
            m_bottomHuePosition.RpgProvider = new LinearSequenceProvider(0.001);
            m_bottomHuePosition.RpgTicksPerRevolution = 48;
            m_bottomHuePosition.FormatString = "{0:F3}";
            m_bottomHuePosition.FormattedValueSuffix = "%";

            // Persistence defaults to 0.3 within 0 to 10. It steps by 0.01 and moves by 0.001 on
            // the knob, so three knob ticks from 0.3 give 0.303.
            m_persistence = new TimeParameter();
            m_persistence.Key = "Persistence";
            m_persistence.DefaultValue = 0.3;
            m_persistence.Value = m_persistence.DefaultValue;
            m_persistence.MaxValue = 10.0;
            m_persistence.MinValue = 0.0;
            m_persistence.DisplayName = "Persistence";
            m_persistence.FormatString = "{0:A3}s";
            m_persistence.Accuracy = AccuracyFactory.Fixed(3); //SCPI 3 significant digits
            m_persistence.StepProvider = new LinearSequenceProvider(0.01);
            m_persistence.RpgProvider = new LinearSequenceProvider(0.001);
            m_persistence.RpgTicksPerRevolution = 48;

            m_maxPersistence = new BooleanParameter();
            m_maxPersistence.Key = "MaxPersistence";
            m_maxPersistence.DefaultValue = false;
            m_maxPersistence.Value = m_maxPersistence.DefaultValue;

            // Weight runs from -100 to 100 around a default of 0; steps move by 10 and the knob by
            // 1, so one step from 0 reaches 10.
            m_histWeight = new DoubleParameter();
            m_histWeight.Key = "HistogramWeight";
            m_histWeight.DefaultValue = 0.0;
            m_histWeight.MinValue = -100.0;
            m_histWeight.MaxValue = 100.0;
            m_histWeight.RpgProvider = new LinearSequenceProvider(1);
            m_histWeight.StepProvider = new LinearSequenceProvider(10.0);
            m_histWeight.FormatString = "{0:D}";
            m_histWeight.FormattedValueSuffix = "%";

            double hueMin = 0, hueMax = 359.9;
            _powergramHue = new DoubleParameter();
            _powergramHue.Key = "PowergramHue";
            _powergramHue.DefaultValue = 0.0;
            _powergramHue.Value = _powergramHue.DefaultValue;
            _powergramHue.MinValue = hueMinimum;
            _powergramHue.MaxValue = hueMaximum;
            _powergramHue.Accuracy = AccuracyFactory.Fixed(1);
            // Steps use whole numbers from Math.Ceiling(0)=0 to Math.Floor(359.9)=359 in
            // increments of 1. The knob moves by 0.1 across the full 0 to 359.9 range, using ring
            // sequence providers built on hueMin and hueMax.
            _powergramHue.StepProvider = new LinearRingSequenceProvider(Math.Ceiling(hueMin), Math.Floor(hueMax), 1);
            _powergramHue.RpgProvider = new LinearRingSequenceProvider(hueMin, hueMax, 0.1);
            _powergramHue.RpgTicksPerRevolution = 160;
            _powergramHue.FormatString = "{0:F1}";

            // Integer percentage from 10 to 100, default 100, moving by 1 for both step and knob.
            _powergramRefHuePosition = new IntParameter();
            _powergramRefHuePosition.Key = "PowergramRefHuePosition";
            _powergramRefHuePosition.DefaultValue = 100;
            _powergramRefHuePosition.Value = _powergramRefHuePosition.DefaultValue;
            _powergramRefHuePosition.MinValue = 10;
            _powergramRefHuePosition.MaxValue = 100;
            _powergramRefHuePosition.StepProvider = new LinearSequenceProvider(1);
            _powergramRefHuePosition.RpgProvider = new LinearSequenceProvider(1);
            _powergramRefHuePosition.RpgTicksPerRevolution = 160;
            _powergramRefHuePosition.FormatString = "{0:D}";
            _powergramRefHuePosition.FormattedValueSuffix = "%";

            // Integer percentage from 0 to 90, default 0. With the reference limited to at least
            // 10, the two bounds never overlap at their extremes.
            _powergramBottomHuePosition = new IntParameter();
            _powergramBottomHuePosition.Key = "PowergramBottomHuePosition";
            _powergramBottomHuePosition.DefaultValue = 0;
            _powergramBottomHuePosition.Value = _powergramBottomHuePosition.DefaultValue;
            _powergramBottomHuePosition.MinValue = 0;
            _powergramBottomHuePosition.MaxValue = 90;
            _powergramBottomHuePosition.StepProvider = new LinearSequenceProvider(1);
            _powergramBottomHuePosition.RpgProvider = new LinearSequenceProvider(1);
            _powergramBottomHuePosition.RpgTicksPerRevolution = 160;
            _powergramBottomHuePosition.FormatString = "{0:D}";
            _powergramBottomHuePosition.FormattedValueSuffix = "%";

            _powergramColorBarUpdate = new BooleanParameter();
            _powergramColorBarUpdate.Key = "PowergramColorBarUpdate";
            _powergramColorBarUpdate.DefaultValue = false;
            _powergramColorBarUpdate.Value = _powergramColorBarUpdate.DefaultValue;
            // NeverSave keeps this flag out of saved state, so it does not come back on recall.
            _powergramColorBarUpdate.SaveRecallType = SaveRecall.NeverSave;

            // Off by default. It is bound to DISPlay:TRACe:COUPle at the end of the constructor.
            _coupleTracePosition = new BooleanParameter { Key = "CoupleTracePosition", DefaultValue = false, Value = false };
            _lastSelected = new IntParameter { Key = "TraceMarkerPositionCoupleSource", DefaultValue = 0, Value = 1 };

            // Palette for the density display, starting from Rainbow1 and exposed through the
            // ColorPalette property.
            m_colorPalette = new EnumParameter<RtsaColorPalette>(true, null);
            m_colorPalette.Key = "RtsaColorPalette";
            m_colorPalette.DefaultValue = RtsaColorPalette.Rainbow1;
            m_colorPalette.DisplayName = "Rtsa Color";

            m_noSpectrogramMarkers = new BooleanParameter();
            m_noSpectrogramMarkers.Key = "NoSpectrogramMarkers";
            m_noSpectrogramMarkers.DefaultValue = false;
            m_noSpectrogramMarkers.DisplayName = "NoSpectrogramMarkers";

            // Fixed at 225 points. It is excluded from save/recall, starts with its default enable
            // state false, and only gets a SCPI query binding.
            m_densityYBuckets = new IntParameter();
            m_densityYBuckets.Key = "HistogramYPoints";
            m_densityYBuckets.DefaultValue = 225;
            m_densityYBuckets.Value = 225;
            m_densityYBuckets.SaveRecallType = SaveRecall.NeverSave;
            m_densityYBuckets.DefaultEnableState = false;

            // Stored under PowergramAutoAdjustHuePosition and bound to WINDow9:AADJust.
            _autoAdjustHue = new ImmediateAction();
            DataDictionary.Add("PowergramAutoAdjustHuePosition", _autoAdjustHue);

            // Stored under AutoDensityLevels and bound to the VIEW1 density AADJust path.
            m_autoDensityLevels = new ImmediateAction();
            DataDictionary.Add("AutoDensityLevels", m_autoDensityLevels);

            //SCPI
            //Density
            _scpiExtender.SetScpiCommand(m_viewMenu, "DISPlay:VIEW1");
            // Each settable parameter gets a matching command and query on the same path, so a
            // value written over SCPI can be read back from that path.
            _scpiExtender.SetScpiQuery(m_viewMenu, "DISPlay:VIEW1");
            _scpiExtender.SetScpiCommand(m_persistence, "DISPlay:VIEW1:DENSity:PERSistence");
            _scpiExtender.SetScpiQuery(m_persistence, "DISPlay:VIEW1:DENSity:PERSistence");
            _scpiExtender.SetScpiCommand(m_maxPersistence, "DISPlay:VIEW1:DENSity:PERSistence:INFinite");
            _scpiExtender.SetScpiQuery(m_maxPersistence, "DISPlay:VIEW1:DENSity:PERSistence:INFinite");
            // HDHue and LDHue carry the upper and lower density hue positions in percent.
            _scpiExtender.SetScpiCommand(m_refHuePosition, "DISPlay:VIEW1:DENSity:HDHue");
            _scpiExtender.SetScpiQuery(m_refHuePosition, "DISPlay:VIEW1:DENSity:HDHue");
            _scpiExtender.SetScpiCommand(m_bottomHuePosition, "DISPlay:VIEW1:DENSity:LDHue");
            _scpiExtender.SetScpiQuery(m_bottomHuePosition, "DISPlay:VIEW1:DENSity:LDHue");
            // Immediate actions get only a command binding, since they hold no value to query.
            _scpiExtender.SetImmediateActionCommand(m_autoDensityLevels, ":DISPlay:VIEW1:DENSity:AADJust");
            _scpiExtender.SetScpiCommand(m_colorPalette, "DISPlay:VIEW1:DENSity:CPALettes");
            _scpiExtender.SetScpiQuery(m_colorPalette, "DISPlay:VIEW1:DENSity:CPALettes");
            // The histogram weight is bound to the CNONlinear node.
            _scpiExtender.SetScpiCommand(m_histWeight, "DISPlay:VIEW1:DENSity:CNONlinear");
            _scpiExtender.SetScpiQuery(m_histWeight, "DISPlay:VIEW1:DENSity:CNONlinear");

            //not documented. For testing.
            _scpiExtender.SetScpiQuery(m_densityYBuckets, ":DISPlay:VIEW1:DENSity:Y:POINts");
            //DISPlay:WINDow9
            _scpiExtender.SetScpiAlias(_powergramHue, ":DISPlay:WINDow9:HUE", true, true);
            // The powergram hue settings are registered as SCPI aliases under WINDow9 instead of
            // separate command and query paths.
            _scpiExtender.SetScpiAlias(_powergramRefHuePosition, ":DISPlay:WINDow9:REFerence", true, true);
            _scpiExtender.SetScpiAlias(_powergramBottomHuePosition, ":DISPlay:WINDow9:BOTTom", true, true);
            // Powergram auto-adjust, bound the same way as the density auto-adjust but under
            // WINDow9.
            _scpiExtender.SetImmediateActionCommand(_autoAdjustHue, ":DISPlay:WINDow9:AADJust");
            // In SCPI syntax the bracketed STATe node is optional, so the command is accepted with
            // or without it.
            _scpiExtender.SetScpiCommand(_coupleTracePosition, "DISPlay:TRACe:COUPle[:STATe]");
            _scpiExtender.SetScpiQuery(_coupleTracePosition, "DISPlay:TRACe:COUPle[:STATe]");
        }

        /// <summary>
        /// Returns the palette parameter object itself, not its value, so callers work on the same
        /// instance bound to DISPlay:VIEW1:DENSity:CPALettes.
        /// </summary>
        public IEnumParameter ColorPalette
        {
            get
            {
                return m_colorPalette;
            }
        }
    }
}
