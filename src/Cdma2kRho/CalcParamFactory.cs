/*
 * Defines the key strings and two parameter factories for a CDMA2000 rho measurement, covering
 * limit settings under :CALCulate and signal settings mostly under [:SENSe]. Each factory
 * constructor first creates all its parameter objects and then calls Initialize. Initialize gives
 * each parameter its key from a NameString class, along with its range, default, current value,
 * display format and step sizes. CreateScpiCommands then binds each parameter to a SCPI path, most
 * of them built from the scpiName passed in. NameStringDisplay holds display-setting keys that
 * neither factory here uses.
 */
namespace BriroDor.Measurements.Cdma2kRho
{
    using System;
    using System.Collections;
    using System.ComponentModel;

    using Keysight.SA.Data;
    using Keysight.Ccl.Api.UI;
    using BriroDor.Application;

    //--------------------------------------------------------------
    [DesignerCategory("")]
    public class NameStringCalc
    {
        /// <summary>
        /// Each constant's text is assigned to a parameter's Key in CalcParamFactory.Initialize, so
        /// editing a value changes that parameter's key, not just a label.
        /// </summary>
        public const string RmsEvmLimit = "RMS EVM Limit";
        public const string PeakEvmLimit = "Peak EVM Limit";
        public const string RhoLimit = "Rho (Composite) Limit";
        public const string PeakCdeLimit = "Peak CDE Limit";
        public const string FreqErrorLimit = "Frequency Error Limit";
        public const string CpichReference = "CPICH Reference Power";
        public const string CpichTolerance = "CPICH Tolerance";
        public const string EvmResultIqOffset = "EVM Result I/Q Offset Limit";
        public const string ActiveSetThreshold = "Active Set Threshold";
        public const string ActiveSetThresholdAuto = "Active Set Threshold Auto";
        public const string DtxBurstDetect = "DTX/Burst Detect";

        //--------------------------------------------------------------
        public const string TimingErrorLimit = "Timing Error Limit";
        public const string PhaseErrorLimit = "Phase Error Limit";

        /// <summary>
        /// The class holds only constants, which callers read through the class name, so the empty
        /// constructor carries no state.
        /// </summary>
        public NameStringCalc()
        {
        }
    }

    //--------------------------------------------------------------
    [DesignerCategory("")]
    public class CalcParamFactory : StateFactoryBase
    {
        /// <summary>
        /// One field per limit or switch, each typed by the parameter interface that matches its
        /// unit: plain double, relative amplitude in dB, time, or boolean.
        /// </summary>
        IDoubleParameter m_RmsEvmLimit;
        IDoubleParameter m_PeakEvm;
        IDoubleParameter m_RhoLimit;
        IRelativeAmplitudeParameter m_PeakCde;
        IBooleanParameter m_EvmResultIqOffset;

        IRelativeAmplitudeParameter m_ActiveSetThreshold;
        IBooleanParameter m_ActiveSetThresholdAuto;
        IBooleanParameter m_DtxBurstDetect;

        ITimeParameter m_TimingErrorLimits;
        IDoubleParameter m_PhaseErrorLimits;

        public CalcParamFactory(Hashtable platform, string scpiName) :
            base("CalcParamFactory")
        {
            // Every field must be assigned before Initialize runs, because Initialize sets
            // properties on each one; calling it earlier would hit null references.
            m_RmsEvmLimit = new DoubleParameter();
            m_PeakEvm = new DoubleParameter();
            m_RhoLimit = new DoubleParameter();
            m_PeakCde = new RelativeAmplitudeParameter();
            m_EvmResultIqOffset = new BooleanParameter();

            m_ActiveSetThreshold = new RelativeAmplitudeParameter();
            m_ActiveSetThresholdAuto = new BooleanParameter();
            m_DtxBurstDetect = new BooleanParameter();

            m_TimingErrorLimits = new TimeParameter();
            m_PhaseErrorLimits = new DoubleParameter();

            Initialize();
            CreateScpiCommands(scpiName);
        }

        private void Initialize()
        {
            m_RmsEvmLimit.Key = NameStringCalc.RmsEvmLimit;
            // The RMS EVM limit runs from 0 to 100, and both the default and the starting value
            // sit at the top of that range. With "{0:F1}" and Fixed(1), 100 shows as "100.0", and
            // both the step and the knob (RPG) move by 0.1.
            m_RmsEvmLimit.MaxValue = 100;
            m_RmsEvmLimit.MinValue = 0;
            m_RmsEvmLimit.DefaultValue = 100;
            m_RmsEvmLimit.Value = 100;
            m_RmsEvmLimit.FormatString = "{0:F1}";
            m_RmsEvmLimit.DisplayName = "RMS EVM";
            m_RmsEvmLimit.Accuracy = AccuracyFactory.Fixed(1);
            m_RmsEvmLimit.StepProvider = new ConstantStepProvider(0.1);
            m_RmsEvmLimit.RpgProvider = new ConstantStepProvider(0.1);

            m_PeakEvm.Key = NameStringCalc.PeakEvmLimit;
            // Peak EVM allows up to 200, twice the RMS range, again starting at the maximum.
            // Unlike RMS EVM, it sets no DisplayName.
            m_PeakEvm.MaxValue = 200;
            m_PeakEvm.MinValue = 0;
            m_PeakEvm.DefaultValue = 200;
            m_PeakEvm.Value = 200;
            m_PeakEvm.FormatString = "{0:F1}";
            m_PeakEvm.Accuracy = AccuracyFactory.Fixed(1);
            m_PeakEvm.StepProvider = new ConstantStepProvider(0.1);
            m_PeakEvm.RpgProvider = new ConstantStepProvider(0.1);

            m_RhoLimit.Key = NameStringCalc.RhoLimit;
            // Rho is bounded to 0 through 1 and starts at 0.912. Five decimals in the format, the
            // accuracy and the 0.00001 step agree, so 0.912 shows as "0.91200" and one step gives
            // 0.91201.
            m_RhoLimit.MaxValue = 1;
            m_RhoLimit.MinValue = 0;
            m_RhoLimit.DefaultValue = 0.912;
            m_RhoLimit.Value = 0.912;
            m_RhoLimit.FormatString = "{0:F5}";
            m_RhoLimit.Accuracy = AccuracyFactory.Fixed(5);
            m_RhoLimit.StepProvider = new ConstantStepProvider(0.00001);
            m_RhoLimit.RpgProvider = new ConstantStepProvider(0.00001);

            m_PeakCde.Key = NameStringCalc.PeakCdeLimit;
            // The peak CDE limit is a relative amplitude in dB from -100 to 0, starting at 0. The
            // unit is written into the format string itself, so 0 shows as "0.0dB".
            m_PeakCde.MaxValue = 0;
            m_PeakCde.MinValue = -100;
            m_PeakCde.DefaultValue = 0;
            m_PeakCde.Value = 0;
            m_PeakCde.FormatString = "{0:F1}dB";
            m_PeakCde.Accuracy = AccuracyFactory.Fixed(1);
            m_PeakCde.StepProvider = new ConstantStepProvider(0.1);
            m_PeakCde.RpgProvider = new ConstantStepProvider(0.1);

            // EvmResultIqOffset starts true. It is bound to an INCLude command rather than a LIMit
            // one.
            m_EvmResultIqOffset.Key = NameStringCalc.EvmResultIqOffset;
            m_EvmResultIqOffset.DefaultValue = true;
            m_EvmResultIqOffset.Value = true;

            m_ActiveSetThreshold.Key = NameStringCalc.ActiveSetThreshold;
            m_ActiveSetThreshold.MaxValue = 0;
            m_ActiveSetThreshold.MinValue = -100;
            m_ActiveSetThreshold.DefaultValue = 0;
            m_ActiveSetThreshold.Value = 0;
            m_ActiveSetThreshold.FormatString = "{0:F1}dB";
            m_ActiveSetThreshold.Accuracy = AccuracyFactory.Fixed(1);
            // Here the step size (10) differs from the knob step (0.1). From -30, one step reaches
            // -20 or -40, while one knob detent gives -29.9 or -30.1, all within -100 to 0.
            m_ActiveSetThreshold.StepProvider = new ConstantStepProvider(10);
            m_ActiveSetThreshold.RpgProvider = new ConstantStepProvider(0.1);

            m_ActiveSetThresholdAuto.Key = NameStringCalc.ActiveSetThresholdAuto;
            m_ActiveSetThresholdAuto.DefaultValue = true;
            m_ActiveSetThresholdAuto.Value = true;
            // This is the only boolean in the file that sets WrapAround.
            m_ActiveSetThresholdAuto.WrapAround = true;

            m_DtxBurstDetect.Key = NameStringCalc.DtxBurstDetect;
            m_DtxBurstDetect.DefaultValue = false;
            m_DtxBurstDetect.Value = false;

            m_TimingErrorLimits.Key = NameStringCalc.TimingErrorLimit;
            // Leading zeros do not make a C# real literal octal, so 0500e-9 is 500 ns and 050e-9
            // is 50 ns. With a 1 ns step, the range from 0 to 500 ns holds 501 settable values.
            m_TimingErrorLimits.MaxValue = 0500e-9;
            m_TimingErrorLimits.MinValue = 0;
            m_TimingErrorLimits.DefaultValue = 050e-9;                        
            m_TimingErrorLimits.Value = 050e-9;
            m_TimingErrorLimits.FormatString = "{0:A9} s";
            m_TimingErrorLimits.DisplayName = "Timing Error";
            m_TimingErrorLimits.Accuracy = AccuracyFactory.Fixed(9);
            m_TimingErrorLimits.StepProvider = new ConstantStepProvider(1e-9);
            m_TimingErrorLimits.RpgProvider = new ConstantStepProvider(1e-9);

            m_PhaseErrorLimits.Key = NameStringCalc.PhaseErrorLimit;
            // The phase error limit runs from 0 to 3 and starts at 0.05. Two decimals in the
            // format, the accuracy and the 0.01 step agree, and the "rad" suffix is added through
            // FormattedValueSuffix rather than in the format string.
            m_PhaseErrorLimits.MaxValue = 3;
            m_PhaseErrorLimits.MinValue = 0;
            m_PhaseErrorLimits.DefaultValue = 0.05;                       
            m_PhaseErrorLimits.Value = 0.05;                         
            m_PhaseErrorLimits.FormatString = "{0:F2}";
            m_PhaseErrorLimits.DisplayName = "Phase Error";
            m_PhaseErrorLimits.FormattedValueSuffix = "rad";
            m_PhaseErrorLimits.Accuracy = AccuracyFactory.Fixed(2);
            m_PhaseErrorLimits.StepProvider = new ConstantStepProvider(0.01);
            m_PhaseErrorLimits.RpgProvider = new ConstantStepProvider(0.01);
        }

        private void CreateScpiCommands(string scpiName)
        {
            // For example, a scpiName of "RHO" makes the first command ":CALCulate:RHO:LIMit:RMS".
            // Every command in this method shares that prefix.
            string s = ":CALCulate:" + scpiName;
            SetScpiCommand(m_RmsEvmLimit, s + ":LIMit:RMS");
            SetScpiCommand(m_PeakEvm, s + ":LIMit:PEAK");
            SetScpiCommand(m_RhoLimit, s + ":LIMit:RHO");
            SetScpiCommand(m_PeakCde, s + ":LIMit:CDERror");
            SetScpiCommand(m_EvmResultIqOffset, s + ":IQOFfset:INCLude");

            SetScpiCommand(m_ActiveSetThreshold, s + ":ASET:THReshold");
            // The AUTO switch sits one node below the threshold's own path, so the threshold value
            // and its auto mode are addressed separately.
            SetScpiCommand(m_ActiveSetThresholdAuto, s + ":ASET:THReshold:AUTO");
            SetScpiCommand(m_DtxBurstDetect, s + ":DTXBurst");

            // The timing and phase limits are grouped under :LIMit with the other numeric limits.
            SetScpiCommand(m_TimingErrorLimits, s + ":LIMit:TIMing");
            SetScpiCommand(m_PhaseErrorLimits, s + ":LIMit:PHASe");
        }
    }

    //------------------------------------------------------------------
    [DesignerCategory("")]
    public class NameStringCdma
    {
        /// <summary>
        /// These key strings are assigned to the Key of each parameter in
        /// Cdma2kParamFactory.Initialize.
        /// </summary>
        public const string PnOffset = "PN Offset";
        public const string RadioConfig = "Radio Config";
        public const string SyncType = "Sync Type";

        public NameStringCdma()
        {
        }
    }

    //--------------------------------------------------------------
    [DesignerCategory("")]
    public class Cdma2kParamFactory : StateFactoryBase
    {
        /// <summary>
        /// Sync type and radio configuration are enum-backed, and the PN offset is an integer.
        /// </summary>
        IEnumParameter m_SyncType;
        IEnumParameter m_Rc1andRc2;
        IIntParameter m_PnOffset;        

        public Cdma2kParamFactory(Hashtable platform, string scpiName) :
            base("Cdma2kParamFactory")
        {
            m_SyncType = new EnumParameter<SyncType>(true, null);
            m_Rc1andRc2 = new EnumParameter<RadioConfig>(true, null);
            m_PnOffset = new IntParameter();

            Initialize();
            CreateScpiCommands(scpiName);
        }

        private void Initialize()
        {
            m_SyncType.Key = NameStringCdma.SyncType;
            // Sync starts at F_PICH as both its default and current value.
            m_SyncType.DefaultValue = SyncType.F_PICH;
            m_SyncType.Value = SyncType.F_PICH;

            m_PnOffset.Key = NameStringCdma.PnOffset;
            // The PN offset is a whole number from 0 to 511 moved in steps of 1. Its suffix reads
            // " X 64 chips", and because the format is "{0:F1}", an offset of 3 formats as "3.0".
            m_PnOffset.MaxValue = 511;
            m_PnOffset.MinValue = 0;
            m_PnOffset.DefaultValue = 0;
            m_PnOffset.Value = 0;
            m_PnOffset.FormatString = "{0:F1}";
            m_PnOffset.DisplayName = "PN Offset";
            m_PnOffset.FormattedValueSuffix = " X 64 chips";
            m_PnOffset.StepProvider = new ConstantStepProvider(1);
            m_PnOffset.RpgProvider = new ConstantStepProvider(1);

            m_Rc1andRc2.Key = NameStringCdma.RadioConfig;
            // The radio configuration starts at CDMA2000 as both its default and current value.
            m_Rc1andRc2.DefaultValue = RadioConfig.CDMA2000;
            m_Rc1andRc2.Value = RadioConfig.CDMA2000;
        }

        private void CreateScpiCommands(string scpiName)
        {
            // In SCPI notation the brackets mark [:SENSe] as an optional node, as :BTS is in the
            // sync command below.
            string s = "[:SENSe]:" + scpiName;

            SetScpiCommand(m_SyncType, s + ":SYNC[:BTS]");
            // This path is fixed rather than built from s, so the PN offset keeps the same command
            // whatever scpiName the factory receives.
            SetScpiCommand(m_PnOffset, ":CALCulate:RHO:PNOFfset");
            SetScpiCommand(m_Rc1andRc2, s + ":RCONfig");
        }
    }

    //------------------------------------------------------------------
    [DesignerCategory("")]
    public class NameStringDisplay
    {
        /// <summary>
        /// The display keys come in groups, one per axis (Y, X) and per setting (Div, Ref, RefPos,
        /// Auto). Each group has a plain variant plus Mag, Phase and Evm variants. None of the
        /// factories in this file reads them.
        /// </summary>
        public const string ViewSwitch = "ViewSwitch";
        public const string ViewSwitchNum = "ViewSwitchNum";
        public const string YScaleDiv = "YScaleDiv";
        public const string YScaleRef = "YScaleRef";
        public const string YScaleRefPos = "YScaleRefPos";
        public const string YScaleAuto = "YScaleAuto";

        public const string YScaleDivMag = "YScaleDivMag";
        public const string YScaleRefMag = "YScaleRefMag";
        public const string YScaleRefPosMag = "YScaleRefPosMag";
        public const string YScaleAutoMag = "YScaleAutoMag";

        public const string YScaleDivPhase = "YScaleDivPhase";
        public const string YScaleRefPhase = "YScaleRefPhase";
        public const string YScaleRefPosPhase = "YScaleRefPosPhase";
        public const string YScaleAutoPhase = "YScaleAutoPhase";

        public const string YScaleDivEvm = "YScaleDivEvm";
        public const string YScaleRefEvm = "YScaleRefEvm";
        public const string YScaleRefPosEvm = "YScaleRefPosEvm";
        public const string YScaleAutoEvm = "YScaleAutoEvm";

        public const string XScaleDiv = "XScaleDiv";
        public const string XScaleRef = "XScaleRef";
        public const string XScaleRefPos = "XScaleRefPos";
        public const string XScaleAuto = "XScaleAuto";

        public const string XScaleDivMag = "XScaleDivMag";
        public const string XScaleRefMag = "XScaleRefMag";
        public const string XScaleRefPosMag = "XScaleRefPosMag";
        public const string XScaleAutoMag = "XScaleAutoMag";

        public const string XScaleDivPhase = "XScaleDivPhase";
        public const string XScaleRefPhase = "XScaleRefPhase";
        public const string XScaleRefPosPhase = "XScaleRefPosPhase";
        public const string XScaleAutoPhase = "XScaleAutoPhase";

        public const string XScaleDivEvm = "XScaleDivEvm";
        public const string XScaleRefEvm = "XScaleRefEvm";
        public const string XScaleRefPosEvm = "XScaleRefPosEvm";
        public const string XScaleAutoEvm = "XScaleAutoEvm";

        public const string ChipOffset = "ChipOffset";
        public const string IqChips = "IqChips";
        /// <summary>
        /// The constant's value is "45DegRot", not a spelled-out form of its name, and it is the
        /// value that serves as the key.
        /// </summary>
        public const string FortyfiveDegRot = "45DegRot";

        public const string FullVector = "FullVector";
        public const string VecConstln = "VecAndConstln";

        public const string XDelta = "X Delta";

        /// <summary>
        /// The CDE and CDP keys use spaced, readable text, unlike the compact identifiers above.
        /// Callers must match the exact string, including the slashes.
        /// </summary>
        public const string YScaleRefCdeCde = "Y Scale Ref CDE/CDE";
        public const string YScaleRefCdeEvm = "Y Scale Ref CDE/EVM";
        public const string YScaleRefCdeFreq = "Y Scale Ref CDE/FreqError";
        public const string YScaleRefCdp = "Y Scale Ref CDP";

        public const string YScaleDivCdeCde = "Y Scale/Div CDE";
        public const string YScaleDivCdeEvm = "Y Scale Div CDE/EVM";
        public const string YScaleDivCdeFreq = "Y Scale Div CDE/FreqError";
        public const string YScaleDivCdp = "Y Scale Div CDP";

        public const string YScaleRefPosCdeCde = "Y Scale RefPos CDE";
        public const string YScaleRefPosCdeEvm = "Y Scale RefPos CDE/EVM";
        public const string YScaleRefPosCdeFreq = "Y Scale RefPos CDE/FreqError";

        public const string YScaleAutoCdeCde = "Y Scale Auto CDE";
        public const string YScaleAutoCdeEvm = "Y Scale Auto CDE/EVM";
        public const string YScaleAutoCdeFreq = "Y Scale Auto CDE/FreqError";

        /// <summary>
        /// The code-span start and stop numbers and the expand switch share the "Code" wording in
        /// their key text.
        /// </summary>
        public const string StartCodeNumber = "Code Span Start Code Number";
        public const string StopCodeNumber = "Code Span Stop Code Number";
        public const string Expand = "Code Domain Expand";

        /// <summary>
        /// Time offset unit and points per chip are display keys as well. Like the rest of this
        /// class, they are plain strings with no parameter bound to them in this file.
        /// </summary>
        public const string TimeOffsetUnit = "Time Offset Unit";
        public const string PointsPerChip = "Points/Chip";

        public NameStringDisplay()
        {
        }
    }
}
