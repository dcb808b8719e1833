/*
 * Builds the display-scaling parameters for the ORFS measurement and binds them to SCPI paths
 * under ":DISPlay:" plus the measurement node. There are two views: the RfEnv copies hold time X
 * values, and the Spectrum copies hold frequency X values. The constructor composes the main
 * prefix and the optional alias prefix. CreateDataObjects then creates every parameter with its
 * defaults, ranges and step/knob providers, registers SCPI paths for each prefix, and finally
 * assigns save/recall categories. Nested providers compute increments: one walks a 1-1.5-2-3-5-7.5
 * table per decade, and two move a reference value by the current scale/div, read from the shared
 * data dictionary by key.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Orfs
{
    /// <summary>
    /// This class handles the scpi commands for the Display
    /// </summary>
    [DesignerCategory("")]
    public class OrfsDisplayStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Holds ":DISPlay:" + measNode, the prefix of every primary path registered here; the
        /// constructor sets it before CreateDataObjects reads it.
        /// </summary>
        private string _dispMeasNode;
        /// <summary>
        /// Holds ":DISPlay:" + measAliasNode, or null, in which case no second set of SCPI paths is
        /// registered.
        /// </summary>
        private string _dispMeasAliasNode;
        /// <summary>
        /// RfEnv parameters get ":VIEW1:WINDow" as their primary window prefix and ":WINDow2" as
        /// their alias; Spectrum parameters pair ":VIEW2:WINDow" with ":WINDow4".
        /// </summary>
        private const string ViewWindowScpiNode = ":VIEW1:WINDow";
        private const string View2WindowScpiNode = ":VIEW2:WINDow";
        private const string Window2ScpiNode = ":WINDow2";
        private const string Window4ScpiNode = ":WINDow4";
        /// <summary>
        /// Axis suffixes are appended after a window prefix, giving for example ":DISPlay:" +
        /// measNode + ":VIEW2:WINDow:TRACe:X[:SCALe]:PDIVision"; bracketed keywords are optional in
        /// SCPI syntax.
        /// </summary>
        private const string XRefScpiNode = ":TRACe:X[:SCALe]:RLEVel";
        private const string XPDivScpiNode = ":TRACe:X[:SCALe]:PDIVision";
        private const string XRPosScpiNode = ":TRACe:X[:SCALe]:RPOSition";
        private const string XAutoScpiNode = ":TRACe:X[:SCALe]:COUPle";
        private const string YRefScpiNode = ":TRACe:Y[:SCALe]:RLEVel";
        private const string YPDivScpiNode = ":TRACe:Y[:SCALe]:PDIVision";
        private const string YRPosScpiNode = ":TRACe:Y[:SCALe]:RPOSition";
        private const string YAutoScpiNode = ":TRACe:Y[:SCALe]:COUPle";
        private const string TraceTypeNode = ":TRACe:TYPE";

        private IEnumParameter m_viewSelection;
        private IIntParameter m_viewNumSelection;

        /// <summary>
        /// Each X setting exists twice: the RfEnv copy is in seconds and the Spectrum copy is in
        /// hertz. SetDisplayScpiCommands routes each copy to its own window.
        /// </summary>
        private ITimeParameter m_xRefValueRfEnv;
        private IFrequencyParameter m_xRefValueSpectrum;

        private ITimeParameter m_xScalePerDivRfEnv;
        private IFrequencyParameter m_xScalePerDivSpectrum;

        // Reference State
        private IEnumParameter m_xRefPosRfEnv;
        private IEnumParameter m_xRefPosSpectrum;

        // Auto State
        private IBooleanParameter m_xAutoScaleRfEnv;
        private IBooleanParameter m_xAutoScaleSpectrum;

        /// <summary>
        /// These two are saved in the Application category rather than InstrumentState (see
        /// SetSaveRecallType).
        /// </summary>
        private IFrequencyParameter _viewCenterFreq;
        private IFrequencyParameter _viewSpan;

        private IAmplitudeParameter m_yRefValueRfEnv;
        private IAmplitudeParameter m_yRefValueSpectrum;

        private IRelativeAmplitudeParameter m_yScalePerDivRfEnv;
        private IRelativeAmplitudeParameter m_yScalePerDivSpectrum;

        private IEnumParameter m_yRefPosRfEnv;
        private IEnumParameter m_yRefPosSpectrum;

        private IBooleanParameter m_yAutoScaleRfEnv;
        private IBooleanParameter m_yAutoScaleSpectrum;

        private IEnumParameter m_traceType;

        /// <summary>
        /// Shared dictionary handed to the ref-value providers and the marker knob provider, which
        /// find parameters in it by key string.
        /// </summary>
        private IDataDictionary m_data;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public OrfsDisplayStateFactory(string measNode, string measAliasNode, IDataDictionary dic)
            : base("OrfsDisplayStateFactory")
        {
            // Store access to the data dictionary
            m_data = dic;

            // All the commands start with the ":DISPlay:" node
            string dispNode = ":DISPlay:";

            // Then we append the measurement node
            _dispMeasNode = dispNode + measNode;
            // A null alias stays null, which CreateDataObjects checks to skip the alias
            // registration.
            _dispMeasAliasNode =  measAliasNode == null ? null : dispNode + measAliasNode;

            // Runs after both prefixes are set, because the SCPI paths are built from them.
            CreateDataObjects();
        }
        #endregion

        #region NewSetup Objects
        /// <summary>
        /// Create all the data objects for New Setup
        /// </summary>
        private void CreateDataObjects()
        {

            // Parameters that store the ViewSelection and ViewNumSelection state
            m_viewSelection = new EnumParameter<OrfsMeasurement.ViewSelection>(true)
            {
                Key = "ViewSelection",
                DefaultValue = IsMultiTouchUi() ? OrfsMeasurement.ViewSelection.ORFSR2 : OrfsMeasurement.ViewSelection.ORFSR1,
                Value = IsMultiTouchUi() ? OrfsMeasurement.ViewSelection.ORFSR2 : OrfsMeasurement.ViewSelection.ORFSR1,
                DisabledErrorMessage = "",
                FormatProvider = null,
                WrapAround = true,
                SaveRecallType = SaveRecallKey.InstrumentState
            };

            // On a multi-touch UI the default is 7 and the range is 1..12; otherwise the default
            // is 5 and the range is 1..6. The UI type is read once at creation, so a later UI
            // change does not alter these limits.
            m_viewNumSelection = new IntParameter()
            {
                Key = "ViewNumSelection",
                CustomerVisible = true,
                DisabledErrorMessage = "",
                DefaultValue = IsMultiTouchUi() ? 7 : 5,
                MaxValue = IsMultiTouchUi() ? 12 : 6,
                MinValue = 1,
                EntryQuantizer = null,
                FormatString = "{0:A1}",
                FormattedValue = "0",
                SaveRecallType = SaveRecallKey.InstrumentState
            };

            // Limited to -1..10 s. A knob tick moves it by a tenth of XScalePerDivRfEnv and a step
            // key by a full division; at the default 57.6923076923077e-6 s/div, one tick moves
            // about 5.769e-6 s.
            m_xRefValueRfEnv = new TimeParameter()
            {
                Key = "XRefValueRfEnv",
                DefaultValue = 0,
                Value = 0,
                DisabledErrorMessage = "",
                DisplayName = "X Ref",
                FormatString = "{0:A6}s",
                FormattedValue = "0.000",
                MaxValue = 10,
                MinValue = -1,
                EntryQuantizer = null,
                Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(9),
                RpgProvider = new OrfsRefValueRpgProvider(m_data, "XScalePerDivRfEnv"),
                StepProvider = new OrfsRefValueStepProvider(m_data, "XScalePerDivRfEnv"),
            };

            // No min or max is set here. At the default 360 kHz/div, a knob tick moves it by 36
            // kHz and a step key by 360 kHz, because the providers read XScalePerDivSpectrum.
            m_xRefValueSpectrum = new FrequencyParameter()
            {
                Key = "XRefValueSpectrum",
                DefaultValue = 9.352e8,
                Value = 9.352e8,
                DisabledErrorMessage = "",
                DisplayName = "X Ref",
                FormatString = "{0:A11}Hz",
                FormattedValue = "1.000",
                EntryQuantizer = null,
                Accuracy = new Keysight.Ccl.Api.UI.ComplexAccuracy(11, 0),
                RpgProvider = new OrfsRefValueRpgProvider(m_data, "XScalePerDivSpectrum"),
                StepProvider = new OrfsRefValueStepProvider(m_data, "XScalePerDivSpectrum"),
            };
            
            // Limited to 1 ns..1 s. Step keys walk the 1-1.5-2-3-5-7.5 table, while the knob uses
            // the marker time-domain provider from OrfsMarkerParamStateFactory.
            m_xScalePerDivRfEnv = new TimeParameter()
            {
                Key = "XScalePerDivRfEnv",
                DefaultValue = 57.6923076923077e-6,
                Value = 57.6923076923077e-6,
                DisabledErrorMessage = "",
                DisplayName = "X Scale/Div",
                FormatString = "{0:A6}s",
                FormattedValue = "1.000",
                MinValue = 1e-9,
                MaxValue = 1.0,
                EntryQuantizer = null,
                Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(9),
                RpgProvider = new OrfsMarkerParamStateFactory.OrfsMarkerXTimeDomainRpgProvider(m_data),
                StepProvider = new OrfsScalePerDivStepProvider()
            };

            // Limited to 100 kHz..10 MHz. The knob uses a fixed 3600 Hz provider; step keys use
            // the table, so 360000 steps up to 500000 or down to 300000.
            m_xScalePerDivSpectrum = new FrequencyParameter()
            {
                Key = "XScalePerDivSpectrum",
                DefaultValue = 360000,
                Value = 360000,
                DisabledErrorMessage = "",
                DisplayName = "X Scale/Div",
                FormatString = "{0:A6}Hz",
                FormattedValue = "1.000",
                MaxValue = 1e7,
                MinValue = 100000,
                EntryQuantizer = null,
                Accuracy = new FixedAccuracy(4),
                RpgProvider = new ConstantStepProvider(3600),
                StepProvider = new OrfsScalePerDivStepProvider()
            };

            // The RfEnv X reference sits at the left edge by default, while the Spectrum one
            // (next) defaults to the center.
            m_xRefPosRfEnv = new EnumParameter<XRefPositionIQ>(true)
            {
                Key = "XRefPosRfEnv",
                DefaultValue = XRefPositionIQ.Left,
                Value = XRefPositionIQ.Left,
                DisabledErrorMessage = "",
                WrapAround = true,
                FormatProvider = null
            };

            m_xRefPosSpectrum = new EnumParameter<XRefPositionIQ>(true)
            {
                Key = "XRefPosSpectrum",
                DefaultValue = XRefPositionIQ.Center,
                Value = XRefPositionIQ.Center,
                DisabledErrorMessage = "",
                WrapAround = true,
                FormatProvider = null
            };

            // Auto scaling defaults to on for both X axes and both Y axes.
            m_xAutoScaleRfEnv = new BooleanParameter()
            {
                Key = "XAutoScaleRfEnv",
                DefaultValue = true,
                Value = true,
                DisabledErrorMessage = "",
                FormattedValue = "Off",
                FormatProvider = null,
                WrapAround = true
            };

            m_xAutoScaleSpectrum = new BooleanParameter()
            {
                Key = "XAutoScaleSpectrum",
                DefaultValue = true,
                Value = true,
                DisabledErrorMessage = "",
                FormattedValue = "Off",
                FormatProvider = null,
                WrapAround = true
            };
            
            _viewCenterFreq = new FrequencyParameter()
            {
                Key = "ViewCenterFreq",
                DefaultValue = 9.352e8,
                Value = 9.352e8,
                DisabledErrorMessage = "",
                DisplayName = "View Center Freq",
                FormatString = "{0:A11}Hz",
                FormattedValue = "1.000",
                EntryQuantizer = null,
                Accuracy = new Keysight.Ccl.Api.UI.ComplexAccuracy(11, 0),
            };

            // The default of 3.6 MHz is ten times the 360 kHz default of XScalePerDivSpectrum.
            _viewSpan = new FrequencyParameter()
            {
                Key = "ViewSpan",
                DefaultValue = 3600*1e3,
                Value = 3600*1e3,
                DisabledErrorMessage = "",
                DisplayName = "View Span",
                FormatString = "{0:A11}Hz",
                FormattedValue = "1.000",
                EntryQuantizer = null,
                Accuracy = new Keysight.Ccl.Api.UI.ComplexAccuracy(11, 0),
            };

            // Limited to ±250 dBm. A step key moves it by 10 through ConstantStepProvider, and a
            // knob tick by 1.
            m_yRefValueRfEnv = new AmplitudeParameter()
            {
                Key = "YRefValueRfEnv",
                DefaultValue = 0.0,
                Value = 0.0,
                DisabledErrorMessage = "",
                DisplayName = "Y Ref",
                FormatString = "{0:F2}dBm",
                FormattedValue = "0.00",
                MaxValue = 250.0,
                MinValue = -250.0,
                RpgTicksPerRevolution = 1,
                EntryQuantizer = null,
                Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(2),
                StepProvider = new ConstantStepProvider(10),
                RpgProvider = new ConstantStepProvider(1),
            };

            // Its key is "YRefValue" with no Spectrum suffix, so any lookup by key must use that
            // exact string.
            m_yRefValueSpectrum = new AmplitudeParameter()
            {
                Key = "YRefValue",
                DefaultValue = 0.0,
                Value = 0.0,
                DisabledErrorMessage = "",
                DisplayName = "Y Ref",
                FormatString = "{0:F2}dBm",
                FormattedValue = "1.000 ",
                MaxValue = 250.0,
                MinValue = -250.0,
                RpgTicksPerRevolution = 1,
                EntryQuantizer = null,
                Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(2),
                StepProvider = new ConstantStepProvider(10),
                RpgProvider = new ConstantStepProvider(1),
            };

            // Limited to 0.1..20 dB. Step keys use the table, so 10 goes up to 15 or down to 7.5;
            // the knob uses a constant 0.1 provider.
            m_yScalePerDivRfEnv = new RelativeAmplitudeParameter()
            {
                Key = "YScalePerDivRfEnv",
                DefaultValue = 10.0,
                Value = 10.0,
                DisabledErrorMessage = "",
                DisplayName = "Y Scale/Div",
                FormatString = "{0:F2}dB",
                FormattedValue = "1.50 ",
                MaxValue = 20.0,
                MinValue = 0.1,
                RpgTicksPerRevolution = 1,
                EntryQuantizer = null,
                Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(6),
                StepProvider = new OrfsScalePerDivStepProvider(),
                RpgProvider = new ConstantStepProvider(0.1),
            };

            // Keyed "YScalePerDiv" without a Spectrum suffix; the range and providers match the
            // RfEnv copy.
            m_yScalePerDivSpectrum = new RelativeAmplitudeParameter()
            {
                Key = "YScalePerDiv",
                DefaultValue = 10.0,
                Value = 10.0,
                DisabledErrorMessage = "",
                DisplayName = "Y Scale/Div",
                FormatString = "{0:F2}dB",
                FormattedValue = "1.000 ",
                MaxValue = 20.0,
                MinValue = 0.1,
                RpgTicksPerRevolution = 1,
                EntryQuantizer = null,
                Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(6),
                StepProvider = new OrfsScalePerDivStepProvider(),
                RpgProvider = new ConstantStepProvider(0.1),
            };

            m_yRefPosRfEnv = new EnumParameter<YRefPosition>(true)
            {
                Key = "YRefPosRfEnv",
                DefaultValue = YRefPosition.Center,
                Value = YRefPosition.Center,
                DisabledErrorMessage = "",
                WrapAround = true,
                FormatProvider = null
            };

            // Keyed "YRefPosition", unlike the RfEnv copy's "YRefPosRfEnv".
            m_yRefPosSpectrum = new EnumParameter<YRefPosition>(true)
            {
                Key = "YRefPosition",
                DefaultValue = YRefPosition.Center,
                Value = YRefPosition.Center,
                DisabledErrorMessage = "",
                WrapAround = true,
                FormatProvider = null
            };

            m_yAutoScaleRfEnv = new BooleanParameter()
            {
                Key = "YAutoScaleRfEnv",
                DefaultValue = true,
                Value = true,
                DisabledErrorMessage = "",
                FormattedValue = "Off",
                FormatProvider = null,
                WrapAround = true
            };

            m_yAutoScaleSpectrum = new BooleanParameter()
            {
                Key = "YAutoScaleSpectrum",
                DefaultValue = true,
                Value = true,
                DisabledErrorMessage = "",
                FormattedValue = "Off",
                FormatProvider = null,
                WrapAround = true
            };

            // Only the Clear Write member, with SCPI form "WRITe", is listed for this parameter.
            m_traceType = new EnumParameter<TraceType>(false)
            {
                Key = "Trace Type",
                Members = { new EnumMemberInfo(TraceType.Write, "Clear Write", "WRITe", 0, true, true) },
                DefaultValue = TraceType.Write,
                Value = TraceType.Write,
                DisabledErrorMessage = "",
                FormatProvider = null,
                WrapAround = true,
                SaveRecallType = SaveRecallKey.InstrumentState
            };

            // Must come after every parameter above is created, because the registration receives
            // the field values and would otherwise get nulls.
            SetDisplayScpiCommands(_dispMeasNode);
            if (_dispMeasAliasNode != null)
            {
                SetDisplayScpiCommands(_dispMeasAliasNode);
            }

            // Runs last because it writes into parameters that must already exist.
            SetSaveRecallType();
        }

        /// <summary>
        /// Binds the view selection and the sixteen axis parameters under one prefix;
        /// CreateDataObjects calls it once for the main prefix and once for the alias prefix, so
        /// both carry identical sets.
        /// </summary>
        private void SetDisplayScpiCommands(string dispMeasNode)
        {
            // View selection paths hang directly off the prefix with no window node, e.g. prefix +
            // ":VIEW1[:SELect]".
            SetScpiCommand(m_viewSelection, dispMeasNode + ":VIEW1[:SELect]");
            SetScpiCommand(m_viewNumSelection, dispMeasNode + ":VIEW1:NSELect");
            SetScpiCommand(m_yScalePerDivRfEnv, dispMeasNode, ViewWindowScpiNode, Window2ScpiNode, YPDivScpiNode);
            SetScpiCommand(m_yScalePerDivSpectrum, dispMeasNode, View2WindowScpiNode, Window4ScpiNode, YPDivScpiNode);
            SetScpiCommand(m_yRefValueRfEnv, dispMeasNode, ViewWindowScpiNode, Window2ScpiNode, YRefScpiNode);
            SetScpiCommand(m_yRefValueSpectrum, dispMeasNode, View2WindowScpiNode, Window4ScpiNode, YRefScpiNode);
            SetScpiCommand(m_yRefPosRfEnv, dispMeasNode, ViewWindowScpiNode, Window2ScpiNode, YRPosScpiNode);
            SetScpiCommand(m_yRefPosSpectrum, dispMeasNode, View2WindowScpiNode, Window4ScpiNode, YRPosScpiNode);
            SetScpiCommand(m_yAutoScaleRfEnv, dispMeasNode, ViewWindowScpiNode, Window2ScpiNode, YAutoScpiNode);
            SetScpiCommand(m_yAutoScaleSpectrum, dispMeasNode, View2WindowScpiNode, Window4ScpiNode, YAutoScpiNode);

            SetScpiCommand(m_xScalePerDivRfEnv, dispMeasNode, ViewWindowScpiNode, Window2ScpiNode, XPDivScpiNode);
            SetScpiCommand(m_xScalePerDivSpectrum, dispMeasNode, View2WindowScpiNode, Window4ScpiNode, XPDivScpiNode);
            SetScpiCommand(m_xRefValueRfEnv, dispMeasNode, ViewWindowScpiNode, Window2ScpiNode, XRefScpiNode);
            SetScpiCommand(m_xRefValueSpectrum, dispMeasNode, View2WindowScpiNode, Window4ScpiNode, XRefScpiNode);
            SetScpiCommand(m_xRefPosRfEnv, dispMeasNode, ViewWindowScpiNode, Window2ScpiNode, XRPosScpiNode);
            SetScpiCommand(m_xRefPosSpectrum, dispMeasNode, View2WindowScpiNode, Window4ScpiNode, XRPosScpiNode);
            SetScpiCommand(m_xAutoScaleRfEnv, dispMeasNode, ViewWindowScpiNode, Window2ScpiNode, XAutoScpiNode);
            SetScpiCommand(m_xAutoScaleSpectrum, dispMeasNode, View2WindowScpiNode, Window4ScpiNode, XAutoScpiNode);
        }

        /// <summary>
        /// Registers one primary path and one alias for the same parameter. For m_yScalePerDivRfEnv
        /// these are prefix + ":VIEW1:WINDow:TRACe:Y[:SCALe]:PDIVision" and prefix +
        /// ":WINDow2:TRACe:Y[:SCALe]:PDIVision".
        /// </summary>
        private void SetScpiCommand(IParameter parameter, string dispMeasNode, string windowNode, string newWindowNode, string targetScpiNode)
        {
            SetScpiCommand(parameter, dispMeasNode + windowNode + targetScpiNode);
            // The same setting is also reachable through the alternate window node
            SetScpiCommandAlias(parameter, dispMeasNode + newWindowNode + targetScpiNode);
        }

        /// <summary>
        /// Puts all sixteen axis settings in the instrument state. The view center frequency and
        /// span go under Application; the remaining parameters had their category set where they
        /// were created.
        /// </summary>
        private void SetSaveRecallType()
        {
            m_yScalePerDivRfEnv.SaveRecallType = SaveRecallKey.InstrumentState;
            m_yScalePerDivSpectrum.SaveRecallType = SaveRecallKey.InstrumentState;

            m_yRefValueRfEnv.SaveRecallType = SaveRecallKey.InstrumentState;
            m_yRefValueSpectrum.SaveRecallType = SaveRecallKey.InstrumentState;

            m_yRefPosRfEnv.SaveRecallType = SaveRecallKey.InstrumentState;
            m_yRefPosSpectrum.SaveRecallType = SaveRecallKey.InstrumentState;

            m_yAutoScaleRfEnv.SaveRecallType = SaveRecallKey.InstrumentState;
            m_yAutoScaleSpectrum.SaveRecallType = SaveRecallKey.InstrumentState;

            m_xScalePerDivRfEnv.SaveRecallType = SaveRecallKey.InstrumentState;
            m_xScalePerDivSpectrum.SaveRecallType = SaveRecallKey.InstrumentState;

            m_xRefValueRfEnv.SaveRecallType = SaveRecallKey.InstrumentState;
            m_xRefValueSpectrum.SaveRecallType = SaveRecallKey.InstrumentState;

            m_xRefPosRfEnv.SaveRecallType = SaveRecallKey.InstrumentState;
            m_xRefPosSpectrum.SaveRecallType = SaveRecallKey.InstrumentState;

            m_xAutoScaleRfEnv.SaveRecallType = SaveRecallKey.InstrumentState;
            m_xAutoScaleSpectrum.SaveRecallType = SaveRecallKey.InstrumentState;

            _viewCenterFreq.SaveRecallType = SaveRecallKey.Application;
            _viewSpan.SaveRecallType = SaveRecallKey.Application;
        }

        /// <summary>
        /// Compares the current UI type on every call; CreateDataObjects calls it while building
        /// defaults and limits.
        /// </summary>
        private static bool IsMultiTouchUi()
        {
            return EnumUtils.CurrentUiType.Equals(UiType.MultiTouchDisplay);
        }

        #endregion

        #region Providers

        /// <summary>
        /// Provides stepping through a fixed table of scale per division values.
        /// </summary>
        [DesignerCategory("")]
        public class OrfsScalePerDivStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            /// <summary>
            /// Mantissas for one decade, giving the sequence 1, 1.5, 2, 3, 5, 7.5 and then 10.
            /// LENGTH_OF_TABLE and the literal indexes 5 and 6 in GetNextValue assume exactly these
            /// six entries.
            /// </summary>
            private static readonly double[] StepTable = new[] { 0.1, 0.15, 0.2, 0.3, 0.5, 0.75 };
            private const int LENGTH_OF_TABLE = 6;

            /// <summary>
            /// INumericStepProvider.GetNextValue() implementation for double.
            /// </summary>
            /// <param name="currentValue">Current entry value.</param>
            /// <param name="stepCount">Step count.</param>
            /// <returns>Next value</returns>
            public double GetNextValue(double currentValue, int stepCount)
            {
                // Splits the value into a mantissa in [0.1, 1) times 10^exponent. For example, 10
                // becomes 1e10, which is divided eleven times to 0.1 with exponent 2. Values below
                // 1e-9 skip the loop and keep exponent -9, so anything below 1e-10 leaves a
                // mantissa under 0.1.
                int exponent = -9;
                currentValue *= 1E9;
                while (currentValue >= 1)
                {
                    currentValue /= 10.0;
                    exponent++;
                }

                // Finds the first entry that the mantissa is below or within 0.1% of; the
                // tolerance absorbs rounding from the repeated division. Index 6 means the
                // mantissa is above 0.75, e.g. 0.8.
                int currentIndex = 0;
                for (; currentIndex < LENGTH_OF_TABLE; currentIndex++)
                {
                    if ((currentValue < StepTable[currentIndex]) || (Math.Abs(currentValue - StepTable[currentIndex]) < currentValue * 0.001))
                        break;

                    if (currentIndex == LENGTH_OF_TABLE - 1)
                    {
                        currentIndex = 6;
                        break;
                    }
                }

                // Stepping up from an exact match takes the next entry, so 15 (mantissa 0.15,
                // index 1) becomes 0.2 × 10^2 = 20. A mantissa between entries rises to the larger
                // entry, so 0.36 × 10^6 becomes 500000.
                if (stepCount > 0)
                {
                    if (((currentIndex < LENGTH_OF_TABLE - 1)) && (Math.Abs(currentValue - StepTable[currentIndex]) < currentValue * 0.001))
                        currentValue = StepTable[currentIndex + 1] * Math.Pow(10, exponent);
                    else
                    {
                        // Past the end of the table, or exactly on 0.75, the value wraps to 0.1 of
                        // the next decade: 7.5 and 8 both become 0.1 × 10^2 = 10.
                        if ((currentIndex == 6) || ((currentIndex == LENGTH_OF_TABLE - 1) && (Math.Abs(currentValue - StepTable[currentIndex]) < currentValue * 0.001)))
                            currentValue = StepTable[0] * Math.Pow(10, exponent + 1);
                        else
                            currentValue = StepTable[currentIndex] * Math.Pow(10, exponent);
                    }
                }
                else
                {
                    // Any stepCount that is not positive, zero included, moves down by exactly one
                    // entry; the size of stepCount is not used. Index 0 drops to 0.75 of the
                    // previous decade (10 becomes 7.5). Otherwise index-1 is the next lower entry,
                    // so 0.36 × 10^6 becomes 300000 and an index-6 mantissa goes down to 0.75.
                    if (currentIndex == 0)
                        currentValue = StepTable[5] * Math.Pow(10, exponent - 1);
                    else
                        currentValue = StepTable[currentIndex - 1] * Math.Pow(10, exponent);
                }

                return (currentValue);
            }
        }

        #endregion

        [DesignerCategory("")]
        #region "RefValue Providers"
        public class OrfsRefValueRpgProvider : INumericStepProvider, INumericStepProvider<double>
        {
            /// <summary>
            /// After the first lookup, m_scalePerDiv holds the parameter found under m_scaleDivKey;
            /// the same object is reused, so later changes to its Value are still seen.
            /// </summary>
            IDataDictionary m_data;

            string m_scaleDivKey;
            IDoubleParameter m_scalePerDiv;

            /// <summary>
            /// Only stores the key; the parameter it names does not have to exist in the dictionary
            /// until the first step.
            /// </summary>
            public OrfsRefValueRpgProvider(IDataDictionary dic, string scaleDivKey)
            {
                m_data = dic;
                m_scaleDivKey = scaleDivKey;
            }

            /// <summary>
            /// Each knob tick moves by a tenth of a division, so with XScalePerDivSpectrum at
            /// 360000 Hz a two-tick turn adds 72000 Hz.
            /// </summary>
            public double GetNextValue(double currentValue, int stepCount)
            {
                // Look up the scale/div parameter the first time it is needed
                if (m_scalePerDiv == null)
                {
                    m_scalePerDiv = DDUtil.NullCheck(m_data, m_scaleDivKey) as IDoubleParameter;
                }

                // The step size follows the current scale/div
                return currentValue + stepCount * m_scalePerDiv.Value / 10;
            }
        }

        /// <summary>
        /// Same lazy lookup as OrfsRefValueRpgProvider, but each step moves by a whole division.
        /// </summary>
        [DesignerCategory("")]
        public class OrfsRefValueStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            IDataDictionary m_data;

            string m_scaleDivKey;
            IDoubleParameter m_scalePerDiv;

            public OrfsRefValueStepProvider(IDataDictionary dic, string scaleDivKey)
            {
                m_data = dic;
                m_scaleDivKey = scaleDivKey;
            }

            /// <summary>
            /// With XScalePerDivRfEnv at 57.6923076923077e-6 s, one step of -1 subtracts exactly
            /// that amount from the current value.
            /// </summary>
            public double GetNextValue(double currentValue, int stepCount)
            {
                // Look up the scale/div parameter the first time it is needed
                if (m_scalePerDiv == null)
                {
                    m_scalePerDiv = DDUtil.NullCheck(m_data, m_scaleDivKey) as IDoubleParameter;
                }

                // The step size follows the current scale/div
                return currentValue + stepCount * m_scalePerDiv.Value;
            }
        }
        #endregion

    }
}
