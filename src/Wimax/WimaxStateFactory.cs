using System;
using System.ComponentModel;
using System.Text;
using System.Resources;

using BriroDor.MacUtilities;
using BriroDor.PlatformDatabase;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Vsa.Assets;
using Agilent.SAPhysics.Interfaces17;
using Agilent.Vsa.Measurement.Interop;
using Agilent.Vsa.Steps.Interop;
using Agilent.Vsa.Trace.Interop;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using BriroDor.Measurements.VSA;
using Keysight.SA.InstConfInterfaces;
using BriroDor.InstConfInterfaces;
using Keysight.NativeMemory.Arrays;
using BriroDor.Data;



namespace BriroDor.Measurements.Wimax
{
    /// <summary>
    /// Builds every WiMAX OFDM demodulation parameter with its default, limits, formatting, step
    /// behaviour and save/recall scope, then binds each one to its remote command.
    /// </summary>
    [DesignerCategory("")]
    internal class WimaxStateFactory : VsaStateFactoryBase
    {
        #region private variable declarations

        private IFrequencyParameter _BW;
        private IDoubleParameter _BWRatio;
        private IBooleanParameter _BWRatioAuto;
        private IEnumParameter _ConfigDemod;
        private IEnumParameter _DataModFmt;
        private IEnumParameter _DataModSel;
        private IEnumParameter _EqTraining;
        private IDoubleParameter _GuardInt;
        private IIntParameter _MeasInt;
        private IIntParameter _MeasOffset;
        private IBooleanParameter _Normalize;
        private IBooleanParameter _PulseSrch;
        private IIntParameter _ResLen;
        private IIntParameter _ResLenMax;
        private IEnumParameter _ResLenSel;
        private ITimeParameter _SrchLen;
        private IEnumParameter _Std;
        private IIntParameter _SubcarNum;
        private IEnumParameter _SubcarSel;
        private IIntParameter _SubchanIdx;
        private IDoubleParameter _SymTimeAdjust;
        private IBooleanParameter _TrkAmp;
        private IBooleanParameter _TrkPhase;
        private IBooleanParameter _TrkTiming;
        private IEnumParameter _PresetView;
        private IEnumParameter _PresetToStandard;
        private IEnumParameter _StandardBw;

        #endregion

        /// <summary>
        /// Parameters managed by the state factory
        /// </summary>
        /// <param name="meas">the current measurement manager for WiMax</param>
        public WimaxStateFactory(VsaMeasurementBase meas)
            : base(meas, "NameStringDemodWimaxOfdm")
        {
            // Display names and suffixes are looked up by resource key from the resources tied to
            // this class's type. ResourceManager.GetString returns null when a key is absent.
            ResourceManager rm = new ResourceManager(this.GetType());
            double maxIFBW = (double)_platform["MaxIFBW"];

            // Bandwidth in Hz, from 0.2 Hz to 28 MHz, with a default of 7 MHz. Front-panel steps
            // follow a 1-2-5 sequence, and the knob changes the third significant digit.
            _BW = new FrequencyParameter();
            _BW.Key = NameStringDemodWMAN.BW;
            _BW.DisplayName = rm.GetString("_BW_DisplayName");
            _BW.FormatString = "{0:A11}Hz";
            _BW.MinValue = 0.2;
            _BW.MaxValue = 28000000;
            _BW.DefaultValue = 7.0e+6;
            _BW.Value = _BW.DefaultValue;
            _BW.SaveRecallType = SaveRecallTypes.Measurement;
            _BW.Accuracy = AccuracyFactory.Relative(10);
            _BW.StepProvider = new OneTwoFiveStepProvider(false);
            _BW.RpgProvider = new DigitStepProvider(3);
            _BW.RpgTicksPerRevolution = 24;

            _BWRatio = new DoubleParameter();
            _BWRatio.Key = NameStringDemodWMAN.BWRatio;
            _BWRatio.DisplayName = rm.GetString("_BWRatio_DisplayName");
            _BWRatio.FormatString = "{0:F4}";
            // The default ratio is 8/7 (1.142857...), so the default 7 MHz bandwidth times this
            // ratio gives 8 MHz.
            _BWRatio.DefaultValue = 1.142857142857140;
            _BWRatio.MinValue = .5;
            _BWRatio.MaxValue = 2.0;
            _BWRatio.Value = _BWRatio.DefaultValue;
            _BWRatio.SaveRecallType = SaveRecallTypes.Measurement;
            _BWRatio.Accuracy = AccuracyFactory.Relative(10);
            // Up/down steps snap between these fixed ratios, matched within 1e-05, instead of
            // adding a fixed increment. The 8/7 default is the second entry.
            _BWRatio.StepProvider = new TableStepProvider(new double[] { 1.1400, 1.1428571428571428, 1.1466666666666667, 1.1490909090909092,
                1.152000000 }, 1e-05);
            _BWRatio.RpgProvider = new DigitStepProvider(3);
            _BWRatio.RpgTicksPerRevolution = 24;

            _BWRatioAuto = new BooleanParameter();
            _BWRatioAuto.Key = NameStringDemodWMAN.BWRatioAuto;
            //display name not used
            _BWRatioAuto.DefaultValue = true;
            _BWRatioAuto.Value = _BWRatioAuto.DefaultValue;
            _BWRatioAuto.SaveRecallType = SaveRecallTypes.Measurement;

            // The constructor argument is passed identically to every enum parameter in this
            // class.
            _ConfigDemod = new EnumParameter<ConfigDemodType>(true);
            _ConfigDemod.Key = NameStringMeas.ConfigDemod;
            _ConfigDemod.DefaultValue = ConfigDemodType.WMAN;
            _ConfigDemod.Value = _ConfigDemod.DefaultValue;
            // Unlike the other demodulation settings, this one uses the MeasDefineOnly save/recall
            // scope.
            _ConfigDemod.SaveRecallType = SaveRecallTypes.MeasDefineOnly;

            _DataModFmt = new EnumParameter<WimaxSubCarrierFormat>(true);
            _DataModFmt.Key = NameStringDemodWMAN.DataModFmt;
            // display name not used
            // default value is BPSK
            _DataModFmt.DefaultValue = WimaxSubCarrierFormat.BPSK;
            // Created disabled, so the format is not user-adjustable until something enables it.
            _DataModFmt.Enabled = false;
            _DataModFmt.Value = _DataModFmt.DefaultValue;
            _DataModFmt.SaveRecallType = SaveRecallTypes.Measurement;

            _DataModSel = new EnumParameter<WimaxSubCarrierModType>(true);
            _DataModSel.Key = NameStringDemodWMAN.DataModSel;
            // display name not used
            // default value is Auto
            _DataModSel.DefaultValue = WimaxSubCarrierModType.Auto;
            _DataModSel.Value = _DataModSel.DefaultValue;
            _DataModSel.SaveRecallType = SaveRecallTypes.Measurement;

            _EqTraining = new EnumParameter<WimaxEqTraining>(true);
            _EqTraining.Key = NameStringDemodWMAN.EqTraining;
            // display name not used
            _EqTraining.DefaultValue = WimaxEqTraining.ChanEstData;
            _EqTraining.Value = _EqTraining.DefaultValue;
            _EqTraining.SaveRecallType = SaveRecallTypes.Measurement;

            _GuardInt = new DoubleParameter();
            _GuardInt.Key = NameStringDemodWMAN.GuardInt;
            _GuardInt.DisplayName = rm.GetString("_GuardInterval_DisplayName");
            _GuardInt.FormatString = "{0:F5}";
            // The guard interval is stored as a fraction of the symbol, from 0 to 1, with a
            // default of 1/4.
            _GuardInt.DefaultValue = .25;
            _GuardInt.Value = _GuardInt.DefaultValue;
            _GuardInt.MinValue = 0.0;
            _GuardInt.MaxValue = 1.0;
            _GuardInt.Value = _GuardInt.DefaultValue;
            _GuardInt.SaveRecallType = SaveRecallTypes.Measurement;
            _GuardInt.Accuracy = AccuracyFactory.Relative(10);
            // Steps move through 1/32, 1/16, 1/8 and 1/4. The knob uses an additive provider
            // constructed with 0.0.
            _GuardInt.StepProvider = new TableStepProvider(new double[] { 0.03125, 0.0625, 0.125, 0.25 });
            _GuardInt.RpgProvider = new AdditiveStepProvider(0.0);
            _GuardInt.RpgTicksPerRevolution = 24;

            // Interval counts have a lower limit of 1 and no practical upper limit. Steps add 10,
            // and the knob adds 1 at 48 ticks per revolution.
            _MeasInt = new IntParameter();
            _MeasInt.Key = NameStringDemodWMAN.MeasInterval;
            _MeasInt.DisplayName = rm.GetString("_MeasInterval_DisplayName");
            _MeasInt.FormattedValueSuffix = rm.GetString("_MeasInterval_FormattedValueSuffix");
            _MeasInt.MinValue = 1;
            _MeasInt.MaxValue = Int32.MaxValue;
            _MeasInt.DefaultValue = 60;
            _MeasInt.Value = _MeasInt.DefaultValue;
            _MeasInt.SaveRecallType = SaveRecallTypes.Measurement;
            _MeasInt.StepProvider = new AdditiveStepProvider(10);
            _MeasInt.RpgProvider = new AdditiveStepProvider(1);
            _MeasInt.RpgTicksPerRevolution = 48;

            // The offset may be zero, unlike the interval, which must be at least 1.
            _MeasOffset = new IntParameter();
            _MeasOffset.Key = NameStringDemodWMAN.MeasOffset;
            _MeasOffset.DisplayName = rm.GetString("_MeasOffset_DisplayName");
            _MeasOffset.FormattedValueSuffix = rm.GetString("_MeasOffset_FormattedValueSuffix");
            _MeasOffset.MinValue = 0;
            _MeasOffset.MaxValue = Int32.MaxValue;
            _MeasOffset.DefaultValue = 0;
            _MeasOffset.Value = _MeasOffset.DefaultValue;
            _MeasOffset.SaveRecallType = SaveRecallTypes.Measurement;
            _MeasOffset.StepProvider = new AdditiveStepProvider(10);
            _MeasOffset.RpgProvider = new AdditiveStepProvider(1);
            _MeasOffset.RpgTicksPerRevolution = 48;

            _Normalize = new BooleanParameter();
            _Normalize.Key = NameStringDemodWMAN.Normalize;
            //display name not used
            _Normalize.DefaultValue = true;
            _Normalize.Value = _Normalize.DefaultValue;
            _Normalize.SaveRecallType = SaveRecallTypes.Measurement;


            // The Permanent save/recall scope sets this apart from the Measurement-scoped
            // settings.
            _PresetToStandard = new EnumParameter<WimaxStandards>(true);
            _PresetToStandard.Key = NameStringDemodWMAN.PresetToStandard;
            //display name not used
            _PresetToStandard.DefaultValue = WimaxStandards.Sta80216d;
            _PresetToStandard.Value = _PresetToStandard.DefaultValue;
            _PresetToStandard.SaveRecallType = SaveRecallTypes.Permanent;

            // Also uses the Permanent scope. It is bound below with MyScpiCommandOnly rather than
            // MyScpiCommand.
            _PresetView = new EnumParameter<ViewPresets>(true);
            _PresetView.Key = NameStringDemodWMAN.PresetView;
            //display name not used
            _PresetView.DefaultValue = ViewPresets.Basic;
            _PresetView.Value = _PresetView.DefaultValue;
            _PresetView.SaveRecallType = SaveRecallTypes.Permanent;

            _PulseSrch = new BooleanParameter();
            _PulseSrch.Key = NameStringDemodWMAN.PulseSrch;
            //display name not used
            _PulseSrch.DefaultValue = true;
            _PulseSrch.Value = _PulseSrch.DefaultValue;
            _PulseSrch.SaveRecallType = SaveRecallTypes.Measurement;

            // Created disabled. Its range of 1 to 1680 and default of 60 match _ResLenMax.
            _ResLen = new IntParameter();
            _ResLen.Key = NameStringDemodWMAN.ResLen;
            _ResLen.DisplayName = rm.GetString("_ResultLen_DisplayName");
            _ResLen.FormattedValueSuffix = rm.GetString("_ResultLen_FormattedValueSuffix");
            _ResLen.Enabled = false;
            _ResLen.MinValue = 1;
            _ResLen.MaxValue = 1680;
            _ResLen.DefaultValue = 60;
            _ResLen.Value = _ResLen.DefaultValue;
            _ResLen.SaveRecallType = SaveRecallTypes.Measurement;
            _ResLen.StepProvider = new AdditiveStepProvider(10);
            _ResLen.RpgProvider = new AdditiveStepProvider(1);
            _ResLen.RpgTicksPerRevolution = 48;

            // Shares the 1 to 1680 range and default of 60 with _ResLen, so the two agree at
            // startup.
            _ResLenMax = new IntParameter();
            _ResLenMax.Key = NameStringDemodWMAN.ResLenMax;
            _ResLenMax.DisplayName = rm.GetString("_MaxResultLen_DisplayName");
            _ResLenMax.FormattedValueSuffix = rm.GetString("_MaxResultLen_FormattedValueSuffix");
            _ResLenMax.MinValue = 1;
            _ResLenMax.MaxValue = 1680;
            _ResLenMax.DefaultValue = 60;
            _ResLenMax.Value = _ResLenMax.DefaultValue;
            _ResLenMax.SaveRecallType = SaveRecallTypes.Measurement;
            _ResLenMax.StepProvider = new AdditiveStepProvider(10);
            _ResLenMax.RpgProvider = new AdditiveStepProvider(1);
            _ResLenMax.RpgTicksPerRevolution = 48;

            _ResLenSel = new EnumParameter<WimaxResLenSel>(true);
            _ResLenSel.Key = NameStringDemodWMAN.ResLenSel;
            //display name not used
            _ResLenSel.DefaultValue = WimaxResLenSel.Auto;
            _ResLenSel.Value = _ResLenSel.DefaultValue;
            _ResLenSel.SaveRecallType = SaveRecallTypes.Measurement;

            _SrchLen = new TimeParameter();
            _SrchLen.Key = NameStringDemodWMAN.SearchLen;
            _SrchLen.DisplayName = rm.GetString("_SearchLen_DisplayName");
            _SrchLen.FormatString = "{0:A7}s";
            // The minimum search length is derived once from the default guard interval, bandwidth
            // and ratio, never from their current values. Example: 7e6 * 8/7 / 256 = 31250, and (1
            // + 0.25) / 31250 = 40 µs. Changing any of those three defaults moves this limit.
            _SrchLen.MinValue = (1.0 + _GuardInt.DefaultValue) / (_BW.DefaultValue * _BWRatio.DefaultValue / 256.0);
            // The default of 4.8 ms is far above the derived 40 µs minimum.
            _SrchLen.DefaultValue = 4.8e-3;
            _SrchLen.Value = _SrchLen.DefaultValue;
            _SrchLen.SaveRecallType = SaveRecallTypes.Measurement;
            _SrchLen.Accuracy = AccuracyFactory.Relative(10);
            // Decade-based steps use factors of 10 for the keys and 100 for the knob, each
            // constructed with a 1e-06 second argument.
            _SrchLen.StepProvider = new DecadeStepProvider(10.0, 1e-06);
            _SrchLen.RpgProvider = new DecadeStepProvider(100.0, 1e-06);
            _SrchLen.RpgTicksPerRevolution = 48;

            // The default Bw7 enum member corresponds to the 7 MHz default of _BW. Both are set
            // independently here, so keep them consistent when changing either.
            _StandardBw = new EnumParameter<WimaxStdBWs>(true);
            _StandardBw.Key = NameStringDemodWMAN.StandardBw;
            //display name not used
            _StandardBw.DefaultValue = WimaxStdBWs.Bw7;
            _StandardBw.Value = _StandardBw.DefaultValue;
            _StandardBw.SaveRecallType = SaveRecallTypes.Measurement;

            _Std = new EnumParameter<WimaxStandards>(true);
            _Std.Key = NameStringDemodWMAN.Std;
            //display name not used
            _Std.DefaultValue = WimaxStandards.Sta80216d;
            _Std.Value = _Std.DefaultValue;
            _Std.SaveRecallType = SaveRecallTypes.Measurement;

            _SubcarNum = new IntParameter();
            _SubcarNum.Key = NameStringDemodWMAN.SubCarrierNum;
            _SubcarNum.DisplayName = rm.GetString("_SubCarrierNum_DisplayName");
            // Subcarrier numbers run from -100 to 100, and 0 lies inside that range. Stepping for
            // both keys and knob is left to SubCarrierStepProvider.
            _SubcarNum.MinValue = -100;
            _SubcarNum.MaxValue = 100;
            _SubcarNum.DefaultValue = 1;
            _SubcarNum.Value = _SubcarNum.DefaultValue;
            _SubcarNum.SaveRecallType = SaveRecallTypes.Measurement;
            _SubcarNum.StepProvider = new SubCarrierStepProvider();
            _SubcarNum.RpgProvider = new SubCarrierStepProvider();
            _SubcarNum.RpgTicksPerRevolution = 16;

            _SubcarSel = new EnumParameter<WimaxSubCarrierSet>(true);
            _SubcarSel.Key = NameStringDemodWMAN.SubCarrierSet;
            //display name not used
            _SubcarSel.DefaultValue = WimaxSubCarrierSet.All;
            _SubcarSel.Value = _SubcarSel.DefaultValue;
            _SubcarSel.SaveRecallType = SaveRecallTypes.Measurement;

            _SubchanIdx = new IntParameter();
            _SubchanIdx.Key = NameStringDemodWMAN.SubchanIdx;
            _SubchanIdx.DisplayName = rm.GetString("_SubchanIdx_DisplayName");
            // Index from 1 to 31 with a default of 16. A step of 10 from 16 reaches 26, and a
            // further full step would exceed the maximum of 31.
            _SubchanIdx.MinValue = 1;
            _SubchanIdx.MaxValue = 31;
            _SubchanIdx.DefaultValue = 16;
            _SubchanIdx.Value = _SubchanIdx.DefaultValue;
            _SubchanIdx.SaveRecallType = SaveRecallTypes.Measurement;
            _SubchanIdx.StepProvider = new AdditiveStepProvider(10);
            _SubchanIdx.RpgProvider = new AdditiveStepProvider(1);
            _SubchanIdx.RpgTicksPerRevolution = 48;

            _SymTimeAdjust = new DoubleParameter();
            _SymTimeAdjust.Key = NameStringDemodWMAN.SymbolTimeAdjust;
            _SymTimeAdjust.DisplayName = rm.GetString("_SymbolTimeAdjust_DisplayName");
            // Percentage of the symbol time from -25 to 0. The default is -3.125.
            _SymTimeAdjust.MinValue = -25;
            _SymTimeAdjust.MaxValue = 0.0;
            _SymTimeAdjust.FormatString = "{0:F4}";
            _SymTimeAdjust.FormattedValueSuffix = "%";
            _SymTimeAdjust.DefaultValue = -3.125;
            _SymTimeAdjust.Value = _SymTimeAdjust.DefaultValue;
            _SymTimeAdjust.SaveRecallType = SaveRecallTypes.Measurement;
            _SymTimeAdjust.Accuracy = AccuracyFactory.Relative(10);
            // Each key step is 3.90625 percent, which is five knob steps of 0.78125 percent. The
            // default of -3.125 equals four knob steps below zero.
            _SymTimeAdjust.StepProvider = new AdditiveStepProvider(3.906250);
            _SymTimeAdjust.RpgProvider = new AdditiveStepProvider(.78125);
            _SymTimeAdjust.RpgTicksPerRevolution = 48;

            _TrkAmp = new BooleanParameter();
            _TrkAmp.Key = NameStringDemodWMAN.PilotTrackAmpl;
            //display name not used
            _TrkAmp.DefaultValue = false;
            _TrkAmp.Value = _TrkAmp.DefaultValue;
            _TrkAmp.SaveRecallType = SaveRecallTypes.Measurement;

            _TrkPhase = new BooleanParameter();
            _TrkPhase.Key = NameStringDemodWMAN.PilotTrackPhase;
            //display name not used
            _TrkPhase.DefaultValue = true;
            _TrkPhase.Value = _TrkPhase.DefaultValue;
            _TrkPhase.SaveRecallType = SaveRecallTypes.Measurement;

            _TrkTiming = new BooleanParameter();
            _TrkTiming.Key = NameStringDemodWMAN.PilotTrackTiming;
            //display name not used
            _TrkTiming.DefaultValue = true;
            _TrkTiming.Value = _TrkTiming.DefaultValue;
            _TrkTiming.SaveRecallType = SaveRecallTypes.Measurement;

            // Runs last, after every parameter field has been assigned.
            SetupScpiCommand();
        }

        /// <summary>
        /// Binds each parameter to its command under a subsystem root. Most use the measurement's
        /// SENSE root. The standard and standard bandwidth use the shared sense root, normalize
        /// uses CALC, and the view preset uses DISP.
        /// </summary>
        protected void SetupScpiCommand()
        {
            string sense = SENSE;
            string disp = base.DISP;
            string calc = base.CALC;

            MyScpiCommand(_BW, sense, ":BANDwidth[:CONFigure]:VALue");
            MyScpiCommand(_BWRatio, sense, ":BANDwidth[:CONFigure]:BWRatio");
            MyScpiCommand(_BWRatioAuto, sense, ":BANDwidth[:CONFigure]:BWRatio:AUTO");

            // The alias accepts a second command spelling for the same parameter, so both
            // spellings read and write one value.
            MyScpiCommand(_DataModFmt, sense, ":DEMod");
            MyScpiAlias(_DataModFmt, sense, ":SUBCarrier:DEMod");

            MyScpiCommand(_DataModSel, sense, ":DEMod:DETect");
            MyScpiAlias(_DataModSel, sense, ":SUBCarrier:DEMod:DETect");

            MyScpiCommand(_EqTraining, sense, ":EQUalizer:TRAining");
            MyScpiCommand(_GuardInt, sense, ":GINTerval");
            MyScpiCommand(_MeasInt, sense, ":TIME:INTerval");
            MyScpiCommand(_MeasOffset, sense, ":TIME:OFFSet");
            MyScpiCommand(_Normalize, calc, ":NORMalize");
            MyScpiCommand(_PulseSrch, sense, ":SYNC:BURSt:STATe");

            // Bound with MyScpiCommandOnly rather than MyScpiCommand, unlike the others in this
            // method.
            MyScpiCommandOnly(_PresetView, disp, ":VIEW:PRESet");
            // Uses the shared sense root instead of the measurement-specific one. BWIDth is
            // registered as an alias of BANDwidth.
            MyScpiCommand(_StandardBw, BriroDor.Measurements.VSA.VsaStateFactoryBase.SENSEshared, ":RADio:STANdard:BANDwidth");
            MyScpiAlias(_StandardBw, BriroDor.Measurements.VSA.VsaStateFactoryBase.SENSEshared, ":RADio:STANdard:BWIDth");

            MyScpiCommand(_ResLen, sense, ":TIME:RESult:LENGth");
            MyScpiCommand(_ResLenMax, sense, ":TIME:RESult:MAX");
            MyScpiCommand(_ResLenSel, sense, ":TIME:RESult:SELect");
            MyScpiCommand(_SrchLen, sense, ":SYNC:SLENgth");
            // The standard also uses the shared sense root, like the standard bandwidth.
            MyScpiCommand(_Std, BriroDor.Measurements.VSA.VsaStateFactoryBase.SENSEshared, ":RADio:STANdard");
            MyScpiCommand(_SubcarNum, sense, ":SUBCarrier:NUMBer");
            MyScpiCommand(_SubcarSel, sense, ":SUBCarrier:SELect");
            MyScpiCommand(_SubchanIdx, sense, ":SCHannel:INDex");
            MyScpiCommand(_SymTimeAdjust, sense, ":TADJust");
            MyScpiCommand(_TrkAmp, sense, ":TRACk:AMPLitude");
            MyScpiCommand(_TrkPhase, sense, ":TRACk:PHASe");
            MyScpiCommand(_TrkTiming, sense, ":TRACk:TIMing");
        }

    }


}
