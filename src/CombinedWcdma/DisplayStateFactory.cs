/*
 * Builds the display-setting parameters for one measurement and binds each to a SCPI command path
 * under ":DISPlay:" plus the name passed in. The constructor first calls Initialize, which creates
 * every parameter with its range, default, format and step providers. It then attaches the SCPI
 * paths, partly itself and partly through SetScpiCommands. The parameters cover X and Y scaling
 * for three trace windows of VIEW2, Y scaling for the VIEW6 and VIEW3 windows, code span limits,
 * and I/Q trace options. All parameters live in fields, and derived classes can reach only the
 * protected ones.
 */
using BriroDor.Application;
using BriroDor.Measurements;
using BriroDor.Measurements.WcdmaEnums;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System.Collections;
using System.ComponentModel;

namespace BriroDor.Measurements.CombinedWcdma
{
    /// <summary>
    /// Holds one set of display parameters per instance; nothing is static except the window count,
    /// so each measurement name gets its own independent parameter objects.
    /// </summary>
    [DesignerCategory("")]
    public class DisplayStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Serves as the view selector's default, current value and upper bound, so the selector
        /// ranges 1 to 3 and starts at 3.
        /// </summary>
        protected const int WINDOW_NUMBER = 3;

        /// <summary>
        /// Bound to VIEW1:NSELect; Initialize keeps it within 1..WINDOW_NUMBER.
        /// </summary>
        protected IIntParameter m_ViewSwitchNum;
        protected IDoubleParameterArray m_yScaleDiv;
        protected IDoubleParameterArray m_yScaleRef;
        protected IEnumParameterArray m_yScaleRefPos;
        protected IBooleanParameterArray m_yScaleAuto;
        /// <summary>
        /// The Mag, Phase and Evm variants are separate objects for the three VIEW2 trace windows:
        /// SetScpiCommands binds Evm to WINDow1, Mag to WINDow2 and Phase to WINDow3, each under
        /// the same Y[:SCALe] subcommands.
        /// </summary>
        protected IDoubleParameter m_yScaleDivMag;
        protected IDoubleParameter m_yScaleDivPhase;
        protected IDoubleParameter m_yScaleDivEvm;
        protected IDoubleParameter m_yScaleRefMag;
        protected IDoubleParameter m_yScaleRefPhase;
        protected IDoubleParameter m_yScaleRefEvm;
        protected IEnumParameter m_yScaleRefPosMag;
        protected IEnumParameter m_yScaleRefPosPhase;
        protected IEnumParameter m_yScaleRefPosEvm;
        protected IBooleanParameter m_yScaleAutoMag;
        protected IBooleanParameter m_yScaleAutoPhase;
        protected IBooleanParameter m_yScaleAutoEvm;

        protected IDoubleParameterArray m_xScaleDiv;
        protected IDoubleParameterArray m_xScaleRef;
        protected IEnumParameterArray m_xScaleRefPos;
        protected IBooleanParameterArray m_xScaleAuto;
        /// <summary>
        /// Same three-window split as the Y fields; every X variant carries a chip unit suffix and
        /// shares one predefined step rule for its div and ref values.
        /// </summary>
        protected IDoubleParameter m_xScaleDivMag;
        protected IDoubleParameter m_xScaleDivPhase;
        protected IDoubleParameter m_xScaleDivEvm;
        protected IDoubleParameter m_xScaleRefMag;
        protected IDoubleParameter m_xScaleRefPhase;
        protected IDoubleParameter m_xScaleRefEvm;
        protected IEnumParameter m_xScaleRefPosMag;
        protected IEnumParameter m_xScaleRefPosPhase;
        protected IEnumParameter m_xScaleRefPosEvm;
        protected IBooleanParameter m_xScaleAutoMag;
        protected IBooleanParameter m_xScaleAutoPhase;
        protected IBooleanParameter m_xScaleAutoEvm;

        /// <summary>
        /// Private, so only this class reaches them; these are the code domain Y-scale settings
        /// bound to the VIEW6 windows and, for the Cdp pair, to VIEW3.
        /// </summary>
        private IRelativeAmplitudeParameter m_yScaleRefCdeCde;
        private IDoubleParameter m_yScaleRefCdeEvm;
        private IFrequencyParameter m_yScaleRefCdeFreq;
        private IRelativeAmplitudeParameter m_yScaleRefCdp;
        private IRelativeAmplitudeParameter m_yScaleDivCdeCde;
        private IDoubleParameter m_yScaleDivCdeEvm;
        private IFrequencyParameter m_yScaleDivCdeFreq;
        private IRelativeAmplitudeParameter m_yScaleDivCdp;
        private IEnumParameter m_yScaleRefPosCdeCde;
        private IEnumParameter m_yScaleRefPosCdeEvm;
        private IEnumParameter m_yScaleRefPosCdeFreq;
        private IBooleanParameter m_yScaleAutoCdeCde;
        private IBooleanParameter m_yScaleAutoCdeEvm;
        private IBooleanParameter m_yScaleAutoCdeFreq;
        /// <summary>
        /// Lower and upper code numbers of the code domain span, bound to CDOMain:SPAN:STARt and
        /// STOP.
        /// </summary>
        private IIntParameter m_StartCodeNumber;
        private IIntParameter m_StopCodeNumber;
        private IBooleanParameter m_Expand;

        /// <summary>
        /// Protected I/Q trace options; most are bound under VIEW1:WINDow2:TRACe.
        /// </summary>
        protected IIntParameter m_ChipOffset;
        protected IIntParameter m_IqChips;
        protected IBooleanParameter m_Interpolation;
        protected IBooleanParameter m_FortyfiveDegRot;
        protected IBooleanParameter m_FullVector;
        protected IEnumParameter m_VecConstln;
        protected IDoubleParameter m_XDelta;
        /// <summary>
        /// Private extras: the offset unit is bound to VIEW1:WINDow:TEXT:TFUNit, and the frequency
        /// index to VIEW1:FREQuency in the constructor.
        /// </summary>
        private IEnumParameter m_TimeOffsetUnit;
        private IIntParameter m_PointsPerChip;
        private IIntParameter m_FrequencyIndex;

        /// <summary>
        /// scpiName becomes the node after ":DISPlay:" in every command path, so one class can
        /// serve several measurements that differ only in that node.
        /// </summary>
        public DisplayStateFactory(Hashtable platform, string scpiName)
            : base("DisplayStateFactory")
        {
            // Must run before any SetScpiCommand call, since every binding below reads a field
            // that Initialize assigns; reversing the order would pass null parameters.
            Initialize();
            SetScpiCommand(m_ViewSwitchNum, ":DISPlay:" + scpiName + ":VIEW1:NSELect");
            // The frequency index is bound only here and not in SetScpiCommands, so this line is
            // its sole SCPI path.
            SetScpiCommand(m_FrequencyIndex, ":DISPlay:" + scpiName + ":VIEW1:FREQuency");
            // Binds the remaining parameters; these bindings go onto objects that Initialize has
            // already created.
            SetScpiCommands(scpiName);
        }

        /// <summary>
        /// Every parameter gets DefaultValue equal to Value, so a new instance starts at its
        /// defaults; Min/Max bound what entry accepts, and StepProvider and RpgProvider give the
        /// two separate increments.
        /// </summary>
        private void Initialize()
        {
            // Range 1..3 with default 3, all taken from WINDOW_NUMBER, so changing that constant
            // moves the default and the upper limit together.
            m_ViewSwitchNum = new IntParameter() { 
                DefaultValue = WINDOW_NUMBER, 
                DisplayName = "View Selection Number", 
                Key = "ViewSwitchNum", 
                MaxValue = WINDOW_NUMBER, 
                MinValue = 1, 
                Value = WINDOW_NUMBER
            };

            // EVM per-division scale in percent, 0.1 to 50, default 0.5; one step moves 0.5 (0.5
            // to 1.0) while the RPG provider moves 0.01 (0.5 to 0.51).
            m_yScaleDivEvm = new DoubleParameter() { 
                DefaultValue = 0.5, 
                DisabledErrorMessage = string.Empty, 
                EntryQuantizer = null, 
                FormatString = "{0:A4}", 
                MaxValue = 50, 
                MinValue = 0.1, 
                Key = "YScaleDivEvm", 
                RpgTicksPerRevolution = 1, 
                Value = 0.5, 
                Accuracy = AccuracyFactory.Fixed(2), 
                DisplayName = "Y Scale/Div", 
                StepProvider = new ConstantStepProvider(0.5), 
                RpgProvider = new ConstantStepProvider(0.01), 
                FormattedValueSuffix="%" 
            };

            // Magnitude per-division scale: same 0.1..50 range and percent suffix as EVM, but it
            // defaults to 1.0 and uses the A3 format instead of A4.
            m_yScaleDivMag = new DoubleParameter() { 
                DefaultValue = 1.0, 
                DisabledErrorMessage = string.Empty, 
                EntryQuantizer = null, 
                FormatString = "{0:A3}", 
                MaxValue = 50.0, 
                MinValue = 0.1, 
                Key = "YScaleDivMag", 
                RpgTicksPerRevolution = 1, 
                Value = 1.0, 
                Accuracy = AccuracyFactory.Fixed(2), 
                DisplayName = "Y Scale/Div", 
                StepProvider = new ConstantStepProvider(0.5), 
                RpgProvider = new ConstantStepProvider(0.01), 
                FormattedValueSuffix = "%" 
            };

            // Phase per-division scale in degrees, 0.01 to 360, default 0.5; its minimum is ten
            // times finer than the EVM and magnitude minimums.
            m_yScaleDivPhase = new DoubleParameter() { 
                DefaultValue = 0.5, 
                DisabledErrorMessage = string.Empty, 
                EntryQuantizer = null, 
                FormatString = "{0:A4}", 
                MaxValue = 360, 
                MinValue = 0.01, 
                Key = "YScaleDivPhase", 
                RpgTicksPerRevolution = 1, 
                Value = 0.5, 
                Accuracy = AccuracyFactory.Fixed(2), 
                DisplayName = "Y Scale/Div", 
                StepProvider = new ConstantStepProvider(0.5),
                RpgProvider = new ConstantStepProvider(0.01),
                FormattedValueSuffix = "°"
            };

            // EVM reference level in percent, symmetric at ±500, default 0; steps are 1, RPG steps
            // 0.1.
            m_yScaleRefEvm = new DoubleParameter() { 
                DefaultValue = 0.0, 
                DisabledErrorMessage = string.Empty, 
                EntryQuantizer = null, 
                FormatString = "{0:A4}", 
                MaxValue = 500, 
                MinValue = -500, 
                Key = "YScaleRefEvm", 
                RpgTicksPerRevolution = 1, 
                Value = 0.0, 
                Accuracy = AccuracyFactory.Fixed(2),
                DisplayName = "Y Ref", 
                StepProvider = new ConstantStepProvider(1), 
                RpgProvider = new ConstantStepProvider(0.1), 
                FormattedValueSuffix = "%" 
            };

            // Magnitude reference level: same ±500 percent range and steps as the EVM one, but
            // formatted with A3.
            m_yScaleRefMag = new DoubleParameter() { 
                DefaultValue = 0.0, 
                DisabledErrorMessage = string.Empty, 
                EntryQuantizer = null, 
                FormatString = "{0:A3}", 
                MaxValue = 500, 
                MinValue = -500, 
                Key = "YScaleRefMag", 
                RpgTicksPerRevolution = 1, 
                Value = 0.0, 
                Accuracy = AccuracyFactory.Fixed(2), 
                DisplayName = "Y Ref", 
                StepProvider = new ConstantStepProvider(1), 
                RpgProvider = new ConstantStepProvider(0.1), 
                FormattedValueSuffix = "%" 
            };

            // Phase reference in degrees, ±36000, which is 100 times the 360 maximum of the phase
            // scale/div; the RPG step is 0.01 rather than 0.1.
            m_yScaleRefPhase = new DoubleParameter() { 
                DefaultValue = 0.0, 
                DisabledErrorMessage = string.Empty, 
                EntryQuantizer = null, 
                FormatString = "{0:A6}", 
                MaxValue = 36000, 
                MinValue = -36000, 
                Key = "YScaleRefPhase", 
                RpgTicksPerRevolution = 1, 
                Value = 0.0, 
                Accuracy = AccuracyFactory.Fixed(2), 
                DisplayName = "Y Ref", 
                StepProvider = new ConstantStepProvider(1), 
                RpgProvider = new ConstantStepProvider(0.01), 
                FormattedValueSuffix = "°" 
            };

            // The EVM window puts its Y reference at the bottom, while magnitude and phase below
            // use the center; unlike the X positions, these three set no WrapAround.
            m_yScaleRefPosEvm = new EnumParameter<YRefPosition>(true) {
                DefaultValue = YRefPosition.Bottom, 
                DisabledErrorMessage = string.Empty, 
                FormatProvider = null, 
                Key = "YScaleRefPosEvm", 
                Value = YRefPosition.Bottom 
            };

            m_yScaleRefPosMag = new EnumParameter<YRefPosition>(true) {
                DefaultValue = YRefPosition.Center, 
                DisabledErrorMessage = string.Empty, 
                FormatProvider = null, 
                Key = "YScaleRefPosMag", 
                Value = YRefPosition.Center 
            };

            m_yScaleRefPosPhase = new EnumParameter<YRefPosition>(true) {
                DefaultValue = YRefPosition.Center,
                DisabledErrorMessage = string.Empty, 
                FormatProvider = null, 
                Key = "YScaleRefPosPhase", 
                Value = YRefPosition.Center 
            };

            // Auto-coupling starts on for all three Y axes; each is bound to a Y[:SCALe]:COUPle
            // path.
            m_yScaleAutoEvm = new BooleanParameter() { 
                DefaultValue = true, 
                DisabledErrorMessage = string.Empty, 
                FormatProvider = null, 
                FormattedValue = "Off", 
                Key = "YScaleAutoEvm", 
                Value = true, 
                WrapAround = true 
            };
            
            m_yScaleAutoMag = new BooleanParameter() { 
                DefaultValue = true, 
                DisabledErrorMessage = string.Empty, 
                FormatProvider = null, 
                FormattedValue = "Off", 
                Key = "YScaleAutoMag", 
                Value = true, 
                WrapAround = true 
            };

            m_yScaleAutoPhase = new BooleanParameter() { 
                DefaultValue = true, 
                DisabledErrorMessage = string.Empty, 
                FormatProvider = null, 
                FormattedValue = "Off", 
                Key = "YScaleAutoPhase", 
                Value = true, 
                WrapAround = true 
            };

            // X scale per division in chips, 64 to 38400, default 3840 (a tenth of the maximum);
            // step keys follow the shared XScaleStepRule table from WcdmaRho.DisplayStateFactory,
            // and the RPG moves 10 chips.
            m_xScaleDivEvm = new DoubleParameter() { 
                DefaultValue = 3840,
                DisabledErrorMessage = string.Empty, 
                EntryQuantizer = null, 
                FormatString = "{0:F5}", 
                MaxValue = 38400, 
                MinValue = 64, 
                Key = "XScaleDivEvm", 
                Value = 3840, 
                Accuracy = AccuracyFactory.Fixed(0), 
                StepProvider = new PredefinedStepProvider(WcdmaRho.DisplayStateFactory.XScaleStepRule), 
                RpgProvider = new ConstantStepProvider(10), 
                DisplayName = "X Scale/Div", 
                FormattedValueSuffix = "chips" 
            };

            // Magnitude X scale/div, identical in range, default and step rule to the EVM one.
            m_xScaleDivMag = new DoubleParameter() { 
                DefaultValue = 3840, 
                DisabledErrorMessage = string.Empty, 
                EntryQuantizer = null, 
                FormatString = "{0:F5}", 
                MaxValue = 38400, 
                MinValue = 64, 
                Key = "XScaleDivMag", 
                Value = 3840, 
                Accuracy = AccuracyFactory.Fixed(0), 
                StepProvider = new PredefinedStepProvider(WcdmaRho.DisplayStateFactory.XScaleStepRule), 
                RpgProvider = new ConstantStepProvider(10), 
                DisplayName = "X Scale/Div", 
                FormattedValueSuffix = "chips" 
            };

            // Phase X scale/div, again identical to the EVM and magnitude settings.
            m_xScaleDivPhase = new DoubleParameter() { 
                DefaultValue = 3840, 
                DisabledErrorMessage = string.Empty, 
                EntryQuantizer = null, 
                FormatString = "{0:F5}", 
                MaxValue = 38400, 
                MinValue = 64, 
                Key = "XScaleDivPhase", 
                Value = 3840, 
                Accuracy = AccuracyFactory.Fixed(0), 
                StepProvider = new PredefinedStepProvider(WcdmaRho.DisplayStateFactory.XScaleStepRule), 
                RpgProvider = new ConstantStepProvider(10), 
                DisplayName = "X Scale/Div", 
                FormattedValueSuffix = "chips" 
            };

            // X reference in chips, 0 to 5000000, default 0; negatives are out of range, so the
            // reference never sits before chip 0.
            m_xScaleRefEvm = new DoubleParameter() { 
                DisabledErrorMessage = string.Empty, 
                EntryQuantizer = null,
                FormatString = "{0:F5}", 
                MaxValue = 5000000, 
                MinValue = 0, 
                Key = "XScaleRefEvm", 
                DefaultValue = 0, 
                Value = 0, 
                Accuracy = AccuracyFactory.Fixed(0), 
                StepProvider = new PredefinedStepProvider(WcdmaRho.DisplayStateFactory.XScaleStepRule), 
                RpgProvider = new ConstantStepProvider(10), 
                DisplayName = "X Ref", 
                FormattedValueSuffix = "chips" 
            };

            // Magnitude X reference with the same range, default and steps as the EVM one; it also
            // sets RpgTicksPerRevolution to 1.
            m_xScaleRefMag = new DoubleParameter() { 
                DisabledErrorMessage = string.Empty, 
                EntryQuantizer = null, 
                FormatString = "{0:F5}", 
                MaxValue = 5000000, 
                MinValue = 0, 
                Key = "XScaleRefMag", 
                RpgTicksPerRevolution = 1, 
                DefaultValue = 0,
                Value = 0, 
                Accuracy = AccuracyFactory.Fixed(0),
                StepProvider = new PredefinedStepProvider(WcdmaRho.DisplayStateFactory.XScaleStepRule), 
                RpgProvider = new ConstantStepProvider(10), 
                DisplayName = "X Ref", 
                FormattedValueSuffix = "chips"  
            };

            // Phase X reference, same range and steps as the other two windows.
            m_xScaleRefPhase = new DoubleParameter() { 
                DisabledErrorMessage = string.Empty, 
                EntryQuantizer = null, 
                FormatString = "{0:F5}", 
                MaxValue = 5000000, 
                MinValue = 0, 
                DefaultValue = 0, 
                Value = 0,
                Key = "XScaleRefPhase", 
                Accuracy = AccuracyFactory.Fixed(0), 
                StepProvider = new PredefinedStepProvider(WcdmaRho.DisplayStateFactory.XScaleStepRule), 
                RpgProvider = new ConstantStepProvider(10), 
                DisplayName = "X Ref", 
                FormattedValueSuffix = "chips" 
            };

            // X reference position defaults to Left for every window, with WrapAround set on each.
            m_xScaleRefPosEvm = new EnumParameter<XRefPosition>(true) { 
                DefaultValue = XRefPosition.Left,
                DisabledErrorMessage = string.Empty, 
                FormatProvider = null, 
                Key = "XScaleRefPosEvm", 
                Value = XRefPosition.Left, 
                WrapAround = true 
            };

            // Magnitude X reference position, Left by default.
            m_xScaleRefPosMag = new EnumParameter<XRefPosition>(true) { 
                DefaultValue = XRefPosition.Left,
                DisabledErrorMessage = string.Empty, 
                FormatProvider = null, 
                Key = "XScaleRefPosMag", 
                Value = XRefPosition.Left, 
                WrapAround = true 
            };

            // Phase X reference position, Left by default.
            m_xScaleRefPosPhase = new EnumParameter<XRefPosition>(true) { 
                DefaultValue = XRefPosition.Left,
                DisabledErrorMessage = string.Empty, 
                FormatProvider = null, 
                Key = "XScaleRefPosPhase", 
                Value = XRefPosition.Left, 
                WrapAround = true 
            };


            // X auto-coupling starts on for each window and is bound to an X[:SCALe]:COUPle path.
            m_xScaleAutoEvm = new BooleanParameter() { 
                DefaultValue = true,
                DisabledErrorMessage = string.Empty, 
                FormatProvider = null, 
                FormattedValue = "Off", 
                Key = "XScaleAutoEvm", 
                Value = true, 
                WrapAround = true 
            };

            // Magnitude X auto-coupling, on by default.
            m_xScaleAutoMag = new BooleanParameter() { 
                DefaultValue = true,
                DisabledErrorMessage = string.Empty, 
                FormatProvider = null, 
                FormattedValue = "Off", 
                Key = "XScaleAutoMag", 
                Value = true, 
                WrapAround = true 
            };

            // Phase X auto-coupling, on by default.
            m_xScaleAutoPhase = new BooleanParameter() { 
                DefaultValue = true,
                DisabledErrorMessage = string.Empty, 
                FormatProvider = null, 
                FormattedValue = "Off", 
                Key = "XScaleAutoPhase", 
                Value = true, 
                WrapAround = true 
            };

            // Start code ranges 0..448 and steps by 1; at its maximum with the stop at 511, the
            // span covers 64 codes (448 through 511).
            m_StartCodeNumber = new IntParameter() { 
                Key = "Code Span Start Code Number", 
                MaxValue = 448, 
                MinValue = 0, 
                DefaultValue = 0, 
                Value = 0, 
                FormatString = "{0:D}", 
                StepProvider = new ConstantStepProvider(1), 
                RpgProvider = new ConstantStepProvider(1), 
                DisplayName = "Code Span Start Code Number", 
            };

            // Stop code ranges 63..511 and defaults to 511; with the start at 0 the default span
            // runs 0 through 511, which is 512 codes.
            m_StopCodeNumber = new IntParameter() { 
                Key = "Code Span Stop Code Number", 
                MaxValue = 511, 
                MinValue = 63, 
                DefaultValue = 511, 
                Value = 511,
                FormatString = "{0:D}", 
                StepProvider = new ConstantStepProvider(1), 
                RpgProvider = new ConstantStepProvider(1), 
                DisplayName = "Code Span Stop Code Number", 
            };

            // Off by default; only Key, DefaultValue and Value are set, so range and format come
            // from BooleanParameter itself.
            m_Expand = new BooleanParameter() { 
                Key = "Code Domain Expand", 
                DefaultValue = false, 
                Value = false 
            };

            // CDE/EVM reference in percent, ±500, default 0; both step providers move by 1.
            m_yScaleRefCdeEvm = new DoubleParameter() { 
                Key = "Y Scale Ref CDE/EVM", 
                MaxValue = 500.0, 
                MinValue = -500.0, 
                DefaultValue = 0.0, 
                Value = 0.0, 
                FormatString = "{0:F2}", 
                FormattedValueSuffix = "%", 
                Accuracy = AccuracyFactory.Fixed(2), 
                StepProvider = new ConstantStepProvider(1), 
                RpgProvider = new ConstantStepProvider(1) 
            };

            // CDE reference, ±250 and shown with a dB suffix through its format string; steps are
            // 0.15, and the RPG moves 0.01.
            m_yScaleRefCdeCde = new RelativeAmplitudeParameter() { 
                Key = "Y Scale Ref CDE/CDE", 
                MaxValue = 250.0, 
                MinValue = -250.0, 
                DefaultValue = 0.0, 
                Value = 0.0, 
                FormatString = "{0:F2}dB", 
                Accuracy = AccuracyFactory.Fixed(2), 
                StepProvider = new ConstantStepProvider(0.15), 
                RpgProvider = new ConstantStepProvider(0.01) 
            };

            // Frequency error reference in Hz, symmetric around 0; steps are 1 Hz, and the RPG
            // moves 10 Hz.
            m_yScaleRefCdeFreq = new FrequencyParameter() { 
                Key = "Y Scale Ref CDE/FreqError", 
                MaxValue = 4321400000.0, 
                MinValue = -4321400000.0, 
                DefaultValue = 0.0, 
                Value = 0.0, 
                FormatString = "{0:A2}Hz", 
                Accuracy = AccuracyFactory.Fixed(0), 
                StepProvider = new ConstantStepProvider(1), 
                RpgProvider = new ConstantStepProvider(10) 
            };

            // CDP reference, ±250 with a dB format; steps are 0.5, and the RPG moves 0.01.
            m_yScaleRefCdp = new RelativeAmplitudeParameter() { 
                Key = "Y Scale Ref CDP", 
                MaxValue = 250.0, 
                MinValue = -250.0, 
                DefaultValue = 0.0, 
                Value = 0.0, 
                FormatString = "{0:F2}dB", 
                Accuracy = AccuracyFactory.Fixed(2), 
                StepProvider = new ConstantStepProvider(0.5), 
                RpgProvider = new ConstantStepProvider(0.01),
                DisplayName = "Y Ref" 
            };

            // CDE/EVM per-division scale, 0.1 to 50 percent, default 0.5; step keys use the
            // predefined YScaleCdeEvm table.
            m_yScaleDivCdeEvm = new DoubleParameter() { 
                Key = "Y Scale Div CDE/EVM", 
                MaxValue = 50.0, 
                MinValue = 0.1, 
                DefaultValue = 0.5, 
                Value = 0.5, 
                FormatString = "{0:F2}", 
                FormattedValueSuffix = "%", 
                Accuracy = AccuracyFactory.Fixed(2), 
                RpgProvider = new ConstantStepProvider(0.01), 
                StepProvider = new PredefinedStepProvider(WcdmaRho.DisplayStateFactory.YScaleCdeEvm), 
                DisplayName = "Y Scale/Div" 
            };

            // CDE per-division scale, 0.1 to 20, starting at its minimum of 0.1; its step keys use
            // the same YScaleCdeEvm table as the CDE/EVM scale.
            m_yScaleDivCdeCde = new RelativeAmplitudeParameter() { 
                Key = "Y Scale/Div CDE", 
                MaxValue = 20.0, 
                MinValue = 0.1, 
                DefaultValue = 0.1, 
                Value = 0.1, 
                FormatString = "{0:F2}dB", 
                Accuracy = AccuracyFactory.Fixed(2), 
                RpgProvider = new ConstantStepProvider(0.01), 
                StepProvider = new PredefinedStepProvider(WcdmaRho.DisplayStateFactory.YScaleCdeEvm)
            };

            // Frequency error per-division scale, 1 Hz to 1e9 Hz, starting at its 1 Hz minimum;
            // step keys use XScaleDoubleStepRule.
            m_yScaleDivCdeFreq = new FrequencyParameter() { 
                Key = "Y Scale Div CDE/FreqError", 
                MaxValue = 1000000000.0, 
                MinValue = 1.0, 
                DefaultValue = 1, 
                Value = 1, 
                FormatString = "{0:A4}Hz", 
                Accuracy = AccuracyFactory.Fixed(2), 
                RpgProvider = new ConstantStepProvider(1), 
                StepProvider = new PredefinedStepProvider(WcdmaRho.DisplayStateFactory.XScaleDoubleStepRule)
            };

            // CDP per-division scale, 0.1 to 20, default 10; this is the only scale here with
            // one-decimal format and accuracy, so 10 shows as "10.0dB".
            m_yScaleDivCdp = new RelativeAmplitudeParameter() { 
                Key = "Y Scale Div CDP", 
                MaxValue = 20.0, 
                MinValue = 0.1, 
                DefaultValue = 10.0, 
                Value = 10.0, 
                FormatString = "{0:F1}dB", 
                Accuracy = AccuracyFactory.Fixed(1), 
                StepProvider = new ConstantStepProvider(0.1), 
                RpgProvider = new ConstantStepProvider(0.1),
                DisplayName = "Y Scale/Div" 
            };

            // The three VIEW6 reference positions differ: CDE/EVM Bottom, CDE Top, frequency error
            // Center.
            m_yScaleRefPosCdeEvm = new EnumParameter<YRefPosition>(true) { 
                Key = "Y Scale RefPos CDE/EVM",
                 DefaultValue = YRefPosition.Bottom, 
                 Value = YRefPosition.Bottom 
            };

            // CDE reference position, Top by default.
            m_yScaleRefPosCdeCde = new EnumParameter<YRefPosition>(true) { 
                Key = "Y Scale RefPos CDE",
                DefaultValue = YRefPosition.Top, 
                Value = YRefPosition.Top 
            };

            // Frequency error reference position, Center by default.
            m_yScaleRefPosCdeFreq = new EnumParameter<YRefPosition>(true) { 
                Key = "Y Scale RefPos CDE/FreqError",
                DefaultValue = YRefPosition.Center, 
                Value = YRefPosition.Center 
            };

            // Auto-coupling for the three VIEW6 windows starts on; the CDP window has no auto or
            // position parameter here.
            m_yScaleAutoCdeEvm = new BooleanParameter() { 
                Key = "Y Scale Auto CDE/EVM", 
                DefaultValue = true, 
                Value = true 
            };

            // CDE auto-coupling, on by default.
            m_yScaleAutoCdeCde = new BooleanParameter() { 
                Key = "Y Scale Auto CDE",
                DefaultValue = true, 
                Value = true 
            };

            // Frequency error auto-coupling, on by default.
            m_yScaleAutoCdeFreq = new BooleanParameter() { 
                Key = "Y Scale Auto CDE/FreqError",
                DefaultValue = true, 
                Value = true 
            };

            // Time offset unit starts at Chip and is bound to VIEW1:WINDow:TEXT:TFUNit.
            m_TimeOffsetUnit = new EnumParameter<TimeOffsetUnit>(true) { 
                Key = "Time Offset Unit", 
                DefaultValue = TimeOffsetUnit.Chip, 
                Value = TimeOffsetUnit.Chip 
            };
            
            // Default of 8 with no Min/Max set here, so its limits come from IntParameter.
            m_PointsPerChip = new IntParameter() { 
                Key = "Points/Chip", 
                DefaultValue = 8, 
                Value = 8 
            };
                        
            // Chip offset, 0 to 5120 chips; a step moves 10 (0 to 10) and the RPG moves 1; bound
            // to VIEW1:WINDow2:TRACe:COFFset.
            m_ChipOffset = new IntParameter() { 
                DefaultValue = 0, 
                Value = 0, 
                MaxValue = 5120, 
                MinValue = 0, 
                Key = "ChipOffset", 
                FormatString = "{0:D}", 
                DisplayName = "Chip Offset", 
                FormattedValueSuffix = "chips", 
                StepProvider = new ConstantStepProvider(10), 
                RpgProvider = new ConstantStepProvider(1) 
            };

            // Number of I/Q chips shown, 1 to 5120, default 2560 (half the maximum); it uses the
            // same 10 and 1 increments as the chip offset.
            m_IqChips = new IntParameter() { 
                DefaultValue = 2560, 
                Value = 2560, 
                MaxValue = 5120, 
                MinValue = 1, 
                FormatString = "{0:D}", 
                Key = "IqChips", 
                DisplayName = "I/Q Chips", 
                FormattedValueSuffix = "chips", 
                StepProvider = new ConstantStepProvider(10),
                RpgProvider = new ConstantStepProvider(1)
            };

            // Interpolation starts off; it gets a SCPI path only when scpiName is not "RHO".
            m_Interpolation = new BooleanParameter() { 
                DisabledErrorMessage = string.Empty, 
                FormatProvider = null, 
                FormattedValue = "Off", 
                Key = "Interpolation", 
                SaveRecallType = 22, 
                Value = false, 
                WrapAround = true 
            };

            // 45-degree rotation flag, off by default, bound to TRACe:ROTQpi[:STATe].
            m_FortyfiveDegRot = new BooleanParameter() { 
                DisabledErrorMessage = string.Empty, 
                FormatProvider = null, 
                FormattedValue = "Off", 
                Key = "45DegRot", 
                SaveRecallType = 22, 
                Value = false, 
                WrapAround = true 
            };

            // Full-vector flag, off by default, bound to TRACe:FVECtor[:STATe].
            m_FullVector = new BooleanParameter() { 
                DisabledErrorMessage = string.Empty, 
                FormatProvider = null, 
                FormattedValue = "Off", 
                Key = "FullVector",
                SaveRecallType = 22, 
                Value = false, 
                WrapAround = true 
            };

            // Starts at VecAndConstln and is bound to the POLar node of VIEW1:WINDow2.
            m_VecConstln = new EnumParameter<VecConstlnEnum>(true) { 
                DefaultValue = VecConstlnEnum.VecAndConstln, 
                Key = "VecAndConstln", 
                Value = VecConstlnEnum.VecAndConstln 
            };
            
            // Default and value 1, with no range or format set here.
            m_XDelta = new DoubleParameter() { 
                Key = "X Delta", 
                DefaultValue = 1, 
                Value = 1 
            };

            // Hidden from the customer, range 0..11, default 0; its only SCPI path is the
            // VIEW1:FREQuency binding made in the constructor.
            m_FrequencyIndex = new IntParameter() { 
                CustomerVisible = false, 
                DefaultValue = 0, 
                Key = "FrequencyIndex", 
                MaxValue = 11, 
                MinValue = 0, 
                SaveRecallType = 22, 
                Value = 0 
            };
        }

        /// <summary>
        /// Composes every path from one prefix; for scpiName "RHO" the chip offset becomes
        /// ":DISPlay:RHO:VIEW1:WINDow2:TRACe:COFFset". Bracketed nodes such as [:SCALe] and
        /// [:STATe] follow the SCPI convention for optional keywords.
        /// </summary>
        private void SetScpiCommands(string scpiName)
        {
            string displayPrefix = ":DISPlay:" + scpiName;     
            // VIEW1 trace options all share the WINDow2:TRACe node.
            SetScpiCommand(m_ChipOffset, displayPrefix + ":VIEW1:WINDow2:TRACe:COFFset");
            SetScpiCommand(m_FortyfiveDegRot, displayPrefix + ":VIEW1:WINDow2:TRACe:ROTQpi[:STATe]");
            // Uses ordinal, case-sensitive string comparison, so only the exact text "RHO" leaves
            // interpolation unbound; "rho" would still bind it.
            if (scpiName != "RHO")
            {
                SetScpiCommand(m_Interpolation, displayPrefix + ":VIEW1:WINDow2:TRACe:INTPolation[:STATe]");
            }
            SetScpiCommand(m_IqChips, displayPrefix + ":VIEW1:WINDow2:TRACe:IQCHips");
            SetScpiCommand(m_FullVector, displayPrefix + ":VIEW1:WINDow2:TRACe:FVECtor[:STATe]");
            SetScpiCommand(m_VecConstln, displayPrefix + ":VIEW1:WINDow2:TRACe:POLar");
            SetScpiCommand(m_ViewSwitchNum, displayPrefix + ":VIEW1:NSELect");
            // VIEW2 window 1 takes the EVM set; each window gets the same eight leaves: COUPle,
            // RPOSition, RLEVel and PDIVision, for both the X and Y axes.
            string tracePrefix = displayPrefix + ":VIEW2:WINDow1:TRACe";
            SetScpiCommand(m_xScaleAutoEvm, tracePrefix + ":X[:SCALe]:COUPle");
            SetScpiCommand(m_xScaleRefPosEvm, tracePrefix + ":X[:SCALe]:RPOSition");
            SetScpiCommand(m_xScaleRefEvm, tracePrefix + ":X[:SCALe]:RLEVel");
            SetScpiCommand(m_xScaleDivEvm, tracePrefix + ":X[:SCALe]:PDIVision");
            SetScpiCommand(m_yScaleAutoEvm, tracePrefix + ":Y[:SCALe]:COUPle");
            SetScpiCommand(m_yScaleRefPosEvm, tracePrefix + ":Y[:SCALe]:RPOSition");
            SetScpiCommand(m_yScaleRefEvm, tracePrefix + ":Y[:SCALe]:RLEVel");
            SetScpiCommand(m_yScaleDivEvm, tracePrefix + ":Y[:SCALe]:PDIVision");
            // Rebinding tracePrefix moves the same eight leaves to window 2, which takes the
            // magnitude set.
            tracePrefix = displayPrefix + ":VIEW2:WINDow2:TRACe";
            SetScpiCommand(m_xScaleAutoMag, tracePrefix + ":X[:SCALe]:COUPle");
            SetScpiCommand(m_xScaleRefPosMag, tracePrefix + ":X[:SCALe]:RPOSition");
            SetScpiCommand(m_xScaleRefMag, tracePrefix + ":X[:SCALe]:RLEVel");
            SetScpiCommand(m_xScaleDivMag, tracePrefix + ":X[:SCALe]:PDIVision");
            SetScpiCommand(m_yScaleAutoMag, tracePrefix + ":Y[:SCALe]:COUPle");
            SetScpiCommand(m_yScaleRefPosMag, tracePrefix + ":Y[:SCALe]:RPOSition");
            SetScpiCommand(m_yScaleRefMag, tracePrefix + ":Y[:SCALe]:RLEVel");
            SetScpiCommand(m_yScaleDivMag, tracePrefix + ":Y[:SCALe]:PDIVision");
            // Window 3 takes the phase set.
            tracePrefix = displayPrefix + ":VIEW2:WINDow3:TRACe";
            SetScpiCommand(m_xScaleAutoPhase, tracePrefix + ":X[:SCALe]:COUPle");
            SetScpiCommand(m_xScaleRefPosPhase, tracePrefix + ":X[:SCALe]:RPOSition");
            SetScpiCommand(m_xScaleRefPhase, tracePrefix + ":X[:SCALe]:RLEVel");
            SetScpiCommand(m_xScaleDivPhase, tracePrefix + ":X[:SCALe]:PDIVision");
            SetScpiCommand(m_yScaleAutoPhase, tracePrefix + ":Y[:SCALe]:COUPle");
            SetScpiCommand(m_yScaleRefPosPhase, tracePrefix + ":Y[:SCALe]:RPOSition");
            SetScpiCommand(m_yScaleRefPhase, tracePrefix + ":Y[:SCALe]:RLEVel");
            SetScpiCommand(m_yScaleDivPhase, tracePrefix + ":Y[:SCALe]:PDIVision");
            // The VIEW6 CDE/EVM window uses a bare WINDow node, while CDE and frequency error use
            // WINDow2 and WINDow3; CDP lives in VIEW3.
            SetScpiCommand(m_yScaleRefCdeEvm, displayPrefix + ":VIEW6:WINDow:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_yScaleRefCdeCde, displayPrefix + ":VIEW6:WINDow2:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_yScaleRefCdeFreq, displayPrefix + ":VIEW6:WINDow3:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_yScaleRefCdp, displayPrefix + ":VIEW3:WINDow:TRACe:Y[:SCALe]:RLEVel");
            // Per-division bindings mirror the reference-level bindings above window for window.
            SetScpiCommand(m_yScaleDivCdeEvm, displayPrefix + ":VIEW6:WINDow:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_yScaleDivCdeCde, displayPrefix + ":VIEW6:WINDow2:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_yScaleDivCdeFreq, displayPrefix + ":VIEW6:WINDow3:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommand(m_yScaleDivCdp, displayPrefix + ":VIEW3:WINDow:TRACe:Y[:SCALe]:PDIVision");
            // Reference positions exist only for the three VIEW6 windows; CDP has no position
            // binding.
            SetScpiCommand(m_yScaleRefPosCdeEvm, displayPrefix + ":VIEW6:WINDow:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_yScaleRefPosCdeCde, displayPrefix + ":VIEW6:WINDow2:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommand(m_yScaleRefPosCdeFreq, displayPrefix + ":VIEW6:WINDow3:TRACe:Y[:SCALe]:RPOSition");
            // Auto-coupling bindings also cover only the three VIEW6 windows.
            SetScpiCommand(m_yScaleAutoCdeEvm, displayPrefix + ":VIEW6:WINDow:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(m_yScaleAutoCdeCde, displayPrefix + ":VIEW6:WINDow2:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(m_yScaleAutoCdeFreq, displayPrefix + ":VIEW6:WINDow3:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommand(m_ViewSwitchNum, displayPrefix + ":VIEW1:NSELect");
            // The code span limits are bound directly under the display prefix, with no VIEW node.
            SetScpiCommand(m_StartCodeNumber, displayPrefix + ":CDOMain:SPAN:STARt");
            SetScpiCommand(m_StopCodeNumber, displayPrefix + ":CDOMain:SPAN:STOP");
            // The time offset unit goes to the VIEW1 text window, separate from the WINDow2 trace
            // options.
            SetScpiCommand(m_TimeOffsetUnit, displayPrefix + ":VIEW1:WINDow:TEXT:TFUNit");
        }
    }
}
