/*
 * Creates the sweep time, sweep points, trace zoom, sweep time rule, annotation, dithering and
 * image protection parameters in one constructor, then binds them to SCPI paths. Defaults and
 * limits come from the platform table and the "MaxPoints" and "DefaultPoints" entries, which must
 * be in the state before construction. Zoom time and zoom center take their defaults and limits
 * from the sweep time value at that moment. SCPI binding runs last, after every field exists.
 * allScpi and two IoUtils availability flags decide which parameters get paths.
 */
namespace BriroDor.GPSA
{
    using BriroDor.AppCommon;
    using BriroDor.Application;
    using BriroDor.Application.ResourceCatalog.files.Common;
    using BriroDor.InstInterfaces;
    using BriroDor.Measurements;
    using BriroDor.Types;
    using BriroDor.Utils;
    using Keysight.SA.AppCommon;
    using Keysight.SA.Data;
    using System;
    using System.Collections;

    internal class SweepTimePtsParamFactory : StateFactoryBase
    {
        ITimeParameter _sweepTime;
        ITimeParameter _zoomTime;
        ITimeParameter _zoomCenterTime;
        ITimeParameter _sweepTimeFft;
        IBooleanParameter _sweepTimeAuto;
        IBooleanParameter _savedSweepTimeAuto;
        SweepTimeAutoRuleEnumParam _sweepTimeAutoRule;
        IBooleanParameter _sweepTimeAutoRuleAuto;
        IIntParameter _sweepPoints;
        IIntParameter _traceZoomPoints;
        IDoubleParameter _traceZoomRegionRatio;
        IDoubleParameter _traceZoomCenterPosition;
        ITimeParameter _sweepTimeEst;
        IEnumParameter _sweepTimeAnnot;
        IBooleanParameter _sweepTimeAnnotAuto;
        ITimeParameter _sweepTimeDisplayed;
        IIntParameter _savedSweepPoints;
        IBooleanParameter _recall;
        // Add Point Dithering
        IBooleanParameter m_ifDitheringState;
        // Add Image Protection
        IBooleanParameter m_imageProtectionState;

        //--------------------------------------------------------------
        public SweepTimePtsParamFactory(
            IDataDictionary state,
            string sweepNode = "SWEep",
            bool allScpi = true
        )
            : base("SweepTimePtsGroup")
        {
            //using state Platform table as Constructors
            Hashtable platform = state.SafeGet<Hashtable>("PlatformDatabase");
            // Unboxing cast; a null or non-int entry throws. The value becomes the upper limit of
            // Points and Zoom Points.
            int maxPoints = (int)state["MaxPoints"];
            // Kept as object so a null entry is allowed; the points default falls back to 1001
            // when it is null.
            object defaultPoints = state["DefaultPoints"];

            // Construct parameters
            _sweepTime = new TimeParameter();
            _sweepTime.Key = "Sweep Time";
            _sweepTime.DisplayName = "Sweep Time";
            // The platform entry must be a boxed double; unboxing a boxed int or float to double
            // throws.
            _sweepTime.DefaultValue = (double)platform["SweepTimeDefault"];
            _sweepTime.Value = _sweepTime.DefaultValue;
            _sweepTime.MinValue = Rules.SweepTimeRule.MIN_SWEEPTIME;
            _sweepTime.MaxValue = Rules.SweepTimeRule.MAX_SWEEPTIME;
            _sweepTime.FormatString = "{0:A3}s";
            _sweepTime.EntryQuantizer = new SweepTimeSetProvider(state);
            _sweepTime.StepProvider = new SweepTimeStepProvider(state);
            _sweepTime.RpgProvider = new SweepTimeRpgProvider(state);
            _sweepTime.RpgTicksPerRevolution = 48;

            // zoom time
            _zoomTime = new TimeParameter();
            _zoomTime.Key = "TraceZoomTime";
            _zoomTime.DisplayName = "Zoom Time";
            // Worked example: with a 1 s sweep time, Zoom Time defaults to 0.1 s and is capped at
            // 1 s. The cap is fixed from the value read at construction.
            _zoomTime.DefaultValue = _sweepTime.Value / 10;
            _zoomTime.Value = _zoomTime.DefaultValue;
            _zoomTime.MinValue = 0.0001;
            _zoomTime.MaxValue = _sweepTime.Value;
            _zoomTime.FormatString = "{0:A3}s";
            _zoomTime.DefaultEnableState = false;
            _zoomTime.DisabledErrorMessage =
                ApplicationResourceHelper.GetMessage(
                    CommonResources.AppCommon_SCPI_commandDenied
                );
            // Both providers are tied to the "Sweep Time" state entry, with factor 0.1 for steps
            // and 0.005 for the knob; Zoom Center uses the same pair.
            _zoomTime.StepProvider = new ParamStepProvider(state, "Sweep Time", 0.1);
            _zoomTime.RpgProvider = new ParamStepProvider(state, "Sweep Time", 0.005);
            _zoomTime.RpgTicksPerRevolution = 48;

            // zoom Center
            _zoomCenterTime = new TimeParameter();
            _zoomCenterTime.Key = "TraceZoomCenterTime";
            _zoomCenterTime.DisplayName = "Zoom Center";
            _zoomCenterTime.DefaultValue = _sweepTime.Value / 2;
            _zoomCenterTime.Value = _zoomCenterTime.DefaultValue;
            _zoomCenterTime.MinValue = 0.0001;
            // Zoom center default and cap follow from the values above: with a 1 s sweep time,
            // center defaults to 0.5 s and is capped at 1 - 0.1 / 2 = 0.95 s.
            _zoomCenterTime.MaxValue = _sweepTime.Value - _zoomTime.Value / 2;
            _zoomCenterTime.FormatString = "{0:A3}s";
            // Starts disabled, like Zoom Time and Zoom Points, with the command-denied resource as
            // its disabled message.
            _zoomCenterTime.DefaultEnableState = false;
            _zoomCenterTime.DisabledErrorMessage =
                ApplicationResourceHelper.GetMessage(
                    CommonResources.AppCommon_SCPI_commandDenied
                );
            _zoomCenterTime.StepProvider = new ParamStepProvider(state, "Sweep Time", 0.1);
            _zoomCenterTime.RpgProvider = new ParamStepProvider(state, "Sweep Time", 0.005);
            _zoomCenterTime.RpgTicksPerRevolution = 48;

            // Trick for recall of sweeptime,  sweeptime is changed by sweeppoints (later in seq) while recall
            _recall = new BooleanParameter();
            // Recall and SavedPoints are the only parameters here marked RecallType.General.
            _recall.Value = false;
            _recall.SaveRecallType = RecallType.General;
            _recall.Key = "Recall";

            _sweepTimeFft = new TimeParameter();
            _sweepTimeFft.Key = "SweepTimeFft";
            // Shares the display name, so the FFT sweep time shows as "Sweep Time". Unlike
            // _sweepTime it sets no Min/Max and no step or knob providers here.
            _sweepTimeFft.DisplayName = _sweepTime.DisplayName;
            _sweepTimeFft.DefaultValue = .0051;
            _sweepTimeFft.FormatString = "{0:A2}s";
            _sweepTimeFft.EntryQuantizer = new SweepTimeSetProvider(state);

            _sweepTimeAuto = new BooleanParameter();
            _sweepTimeAuto.Key = "Sweep Time Auto";
            _sweepTimeAuto.DefaultValue = true;
            // Disabled message is a literal string, while the rule parameter below takes its
            // message from a resource.
            _sweepTimeAuto.DisabledErrorMessage = "Can't Auto-Couple Sweep Time in Zero Span";

            _savedSweepTimeAuto = new BooleanParameter();
            _savedSweepTimeAuto.Key = "SavedSweepTimeAuto";
            // Default matches Sweep Time Auto, both true.
            _savedSweepTimeAuto.DefaultValue = true;

            _sweepTimeAutoRule = new SweepTimeAutoRuleEnumParam();
            _sweepTimeAutoRule.Key = "Sweep Time Auto Rule";
            _sweepTimeAutoRule.DefaultValue = SwpTimeAutoRule.Accuracy;
            _sweepTimeAutoRule.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.SpecAn_Display_TimeDomainRes_cantAutoSweeptime);

            _sweepTimeAutoRuleAuto = new BooleanParameter();
            _sweepTimeAutoRuleAuto.Key = "SwpTimeAutoRuleAuto";
            _sweepTimeAutoRuleAuto.DefaultValue = true;

            // Only Value is set from the sweep time default; DefaultValue is left unset here,
            // unlike _sweepTimeDisplayed below.
            _sweepTimeEst = new TimeParameter()
            {
                Key = "SweepTimeEstimated",
                Value = _sweepTime.DefaultValue,
                FormatString = "{0:A3}s"
            };

            _sweepTimeAnnot = new EnumParameter(typeof(NormalEstimated))
            {
                Key = "SweepTimeAnnot",
                DefaultValue = NormalEstimated.Normal
            };

            _sweepTimeAnnotAuto = new BooleanParameter()
            {
                Key = "SweepTimeAnnotAuto",
                DefaultValue = true,
            };

            _sweepTimeDisplayed = new TimeParameter()
            {
                Key = "SweepTimeDisplayed",
                DefaultValue = _sweepTime.DefaultValue,
            };

            // Stored in the state as a plain bool rather than a parameter object, starting false.
            state["SweepTimeEstimatedUseful"] = false;

            _sweepPoints = new IntParameter();
            _sweepPoints.Key = "Sweep Points";
            _sweepPoints.DisplayName = "Points";
            _sweepPoints.FormatString = "{0:G}";
            // A non-null entry must be a boxed int or the cast throws; e.g. null gives 1001.
            _sweepPoints.DefaultValue = (defaultPoints != null) ? (int)defaultPoints : 1001;
            _sweepPoints.MinValue = 1;
            // Points range is 1 to MaxPoints.
            _sweepPoints.MaxValue = maxPoints;
            // Points uses denied step and knob providers instead of the step providers the time
            // parameters use.
            _sweepPoints.StepProvider = new DeniedStepProvider();
            _sweepPoints.RpgProvider = new DeniedRpgProvider();
            _sweepPoints.Value = _sweepPoints.DefaultValue;

            // TraceZoom points
            _traceZoomPoints = new IntParameter();
            _traceZoomPoints.Key = "TraceZoomPoints";
            // Integer division: 1001 points give 1001 / 10 + 1 = 101 zoom points, and 1 point
            // gives 0 + 1 = 1, which still meets the minimum of 1.
            _traceZoomPoints.Value = _traceZoomPoints.DefaultValue = _sweepPoints.Value / 10 + 1;
            // Limits and format are copied from Points after Points is fully set up, so this order
            // matters.
            _traceZoomPoints.MinValue = _sweepPoints.MinValue;
            _traceZoomPoints.MaxValue = _sweepPoints.MaxValue;
            _traceZoomPoints.FormatString = _sweepPoints.FormatString;
            _traceZoomPoints.DisplayName = "Zoom Points";
            _traceZoomPoints.StepProvider = new PercentStepProvider(10);
            _traceZoomPoints.DefaultEnableState = false;
            _traceZoomPoints.DisabledErrorMessage =
                ApplicationResourceHelper.GetMessage(
                    CommonResources.AppCommon_SCPI_commandDenied
                );

            // TraceZoom region ratio
            _traceZoomRegionRatio = new DoubleParameter();
            _traceZoomRegionRatio.Key = "TraceZoomRegionRatio";
            // 0.1 and 0.5 match the Zoom Time default of sweep time / 10 and the Zoom Center
            // default of sweep time / 2.
            _traceZoomRegionRatio.DefaultValue = 0.1;
            _traceZoomRegionRatio.Value = _traceZoomRegionRatio.DefaultValue;

            _traceZoomCenterPosition = new DoubleParameter();
            _traceZoomCenterPosition.Key = "TraceZoomCenterPosition";
            _traceZoomCenterPosition.DefaultValue = 0.5;
            _traceZoomCenterPosition.Value = _traceZoomCenterPosition.DefaultValue;

            _savedSweepPoints = new IntParameter();
            _savedSweepPoints.Key = "SavedPoints";
            // No default or value is set here, only key and recall type.
            _savedSweepPoints.SaveRecallType = RecallType.General;

            // Add Point Dithering
            m_ifDitheringState = new BooleanParameter();
            m_ifDitheringState.Key = "IF Dithering";
            m_ifDitheringState.DefaultValue = true;
            // Both default and current value start true; image protection below is set up the same
            // way.
            m_ifDitheringState.Value = true;

            // Add Image Protection
            m_imageProtectionState = new BooleanParameter();
            m_imageProtectionState.Key = "Image Protection";
            m_imageProtectionState.DefaultValue = true;
            m_imageProtectionState.Value = true;

            // Runs after every field is assigned, so each parameter exists when it is bound.
            ConnectScpi(allScpi, sweepNode);
        }

        /// <summary>
        /// sweepNode feeds only the TIME and TIME:AUTO paths; every other path uses the fixed SWEep
        /// node.
        /// </summary>
        private void ConnectScpi(bool allScpi, string sweepNode)
        {
            // _scpiExtender comes from StateFactoryBase; this local is a shorter handle.
            ScpiExtender scpiExtender = _scpiExtender;

            // With the default node the path is "[:SENSe]:SWEep:TIME"; another node replaces only
            // the middle element.
            scpiExtender.SetScpiCommand(_sweepTime, "[:SENSe]:" + sweepNode + ":TIME");
            scpiExtender.SetScpiQuery(_sweepTime, "[:SENSe]:" + sweepNode + ":TIME");

            scpiExtender.SetScpiCommand(_sweepTimeAuto, "[:SENSe]:" + sweepNode + ":TIME:AUTO");
            scpiExtender.SetScpiQuery(_sweepTimeAuto, "[:SENSe]:" + sweepNode + ":TIME:AUTO");

            //sweep time Zoom

            SetScpiCommand(_traceZoomPoints, "[:SENSe]:SWEep:TZOom:POINts", true, true);
            SetScpiCommand(_zoomTime, "[:SENSe]:SWEep:TZOom:TIME", true, true);

            // Zoom Points and Zoom Time are bound above this check through the base class's
            // SetScpiCommand, so they get paths even when allScpi is false; everything inside is
            // bound only when it is true.
            if (allScpi)
            {

                // Rule and rule-auto paths use the fixed SWEep node regardless of sweepNode.
                scpiExtender.SetScpiCommand(_sweepTimeAutoRule, "[:SENSe]:SWEep:TIME:AUTO:RULes");
                scpiExtender.SetScpiQuery(_sweepTimeAutoRule, "[:SENSe]:SWEep:TIME:AUTO:RULes");

                scpiExtender.SetScpiCommand(_sweepTimeAutoRuleAuto, "[:SENSe]:SWEep:TIME:AUTO:RULes:AUTO[:STATe]");
                scpiExtender.SetScpiQuery(_sweepTimeAutoRuleAuto, "[:SENSe]:SWEep:TIME:AUTO:RULes:AUTO[:STATe]");

                scpiExtender.SetScpiCommand(_sweepPoints, "[:SENSe]:SWEep:POINts");
                scpiExtender.SetScpiQuery(_sweepPoints, "[:SENSe]:SWEep:POINts");

                //sweep time Zoom center
                SetScpiCommand(_zoomCenterTime, "[:SENSe]:SWEep:TZOom:TIME:CENTer", true, true);

                // Estimated sweep time is bound as a query only, with no command.
                scpiExtender.SetScpiQuery(_sweepTimeEst, "[:SENSe]:SWEep:ETIMe");
                scpiExtender.SetScpiCommand(_sweepTimeAnnot, "[:SENSe]:SWEep:TIME:ANNotation");
                scpiExtender.SetScpiQuery(_sweepTimeAnnot, "[:SENSe]:SWEep:TIME:ANNotation");
                scpiExtender.SetScpiCommand(_sweepTimeAnnotAuto, "[:SENSe]:SWEep:TIME:ANNotation:AUTO");
                scpiExtender.SetScpiQuery(_sweepTimeAnnotAuto, "[:SENSe]:SWEep:TIME:ANNotation:AUTO");
                // Displayed sweep time is query-only and sits under the DIAGnostic root rather
                // than SENSe.
                scpiExtender.SetScpiQuery(_sweepTimeDisplayed, ":DIAGnostic:SWEep:DISPlayed");

            }

            // Add Point Dithering
            if (IoUtils.IsIfDitheringAvailable)
            {
                // The dithering parameter is always created, but it gets SCPI paths only when
                // IoUtils reports dithering as available.
                scpiExtender.SetScpiCommand(m_ifDitheringState, "[:SENSe]:SWEep:IF:DITHer");
                scpiExtender.SetScpiQuery(m_ifDitheringState, "[:SENSe]:SWEep:IF:DITHer");
            }

            // Add Image Protection
            if (IoUtils.IsImageProtectionAvailable)
            {
                // Same pattern as dithering: always created, bound only when image protection is
                // available.
                scpiExtender.SetScpiCommand(m_imageProtectionState, "[:SENSe]:SWEep:IMAGeprot");
                scpiExtender.SetScpiQuery(m_imageProtectionState, "[:SENSe]:SWEep:IMAGeprot");
            }
        }
    }
}
