/*
 * Builds the adjustable demodulation settings for a WLAN DSSS measurement and binds each one to a
 * remote command. The constructor creates every parameter object in turn. It gives each one a key
 * from NameStringWlanDsss, plus, where present, a display name and unit suffix from the class's
 * resources, limits, a default, a save/recall scope and step sizes. It then calls
 * SetupScpiCommand, which registers the parameters under the sense, calc and display subsystem
 * roots supplied by the base class. Some limits are copied from the measurement interval's
 * maximum, so the order of construction matters.
 */
using System;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

using BriroDor.Measurements.VSA;
using Agilent.Vsa.Measurement.Interop;

namespace BriroDor.Measurements.WlanDsss
{
    /// <summary>
    /// Factory for the DSSS demodulator's state; the base class receives the measurement and a name
    /// string, and this class holds the parameter objects it creates.
    /// </summary>
    [ System.ComponentModel.DesignerCategory("") ]
    class WlanDsssStateFactory : VsaStateFactoryBase
    {

        /// <summary>
        /// One field per setting; all are assigned in the constructor before SetupScpiCommand reads
        /// them, and none is reassigned afterwards in this class.
        /// </summary>
        private IFrequencyParameter _ChipRate;
        private IDoubleParameter _ClockAdjust;
        private IEnumParameter _ConfigDemod;
        private IBooleanParameter _DataModAuto;
        private IEnumParameter _DataModFormat;
        private IEnumParameter _Descramble;
        private IBooleanParameter _EqFilt;
        private IIntParameter _EqFiltLen;
        private IDoubleParameter _FilterBT;
        private IIntParameter _MeasInterval;
        private IIntParameter _MeasOffset;
        private IBooleanParameter _MirrorFreq;
        private IBooleanParameter _Normalize;
        private IEnumParameter _PresetToStandard;
        private IIntParameter _PreSyncSkip;
        private IEnumParameter _RefFilterType;
        private IIntParameter _ResultLen;
        private IBooleanParameter _ResultLenAuto;
        private IIntParameter _MaxResultLen;
        private ITimeParameter _SearchLen;
        private IBooleanParameter _TrackPhase;
        private IEnumParameter _PresetView;

        /// <summary>
        /// Every parameter is fully configured before SetupScpiCommand runs as the last step;
        /// calling it earlier would hand it fields that are still null.
        /// </summary>
        public WlanDsssStateFactory( VsaMeasurementBase meas )
            : base( meas, "NameStringWlanDsss" )
        {
            // ResourceManager(Type) looks up resources by the runtime type's full name in that
            // type's assembly, so display names and suffixes come from resources tied to this
            // class.
            System.Resources.ResourceManager resMan = new System.Resources.ResourceManager( this.GetType() );
            this._ChipRate = new FrequencyParameter();
            this._ChipRate.Key = NameStringWlanDsss.ChipRate;
            this._ChipRate.DisplayName = resMan.GetString( "_ChipRate_DisplayName" );
            // Only a lower bound is set for the chip rate; no MaxValue is assigned here.
            this._ChipRate.DefaultValue = 11000000.0;
            this._ChipRate.MinValue = 0.0;
            // Value is seeded from DefaultValue after the default is set, the same pattern used
            // for every parameter below.
            this._ChipRate.Value = this._ChipRate.DefaultValue;
            this._ChipRate.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllStates;
            this._ChipRate.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(10);
            // Key steps and knob steps use separate providers; for this parameter the knob
            // provider's argument is a tenth of the key provider's, 88 against 880.
            this._ChipRate.StepProvider = new DecadeStepProvider(880.0);
            this._ChipRate.RpgProvider = new DecadeStepProvider(88.0);
            this._ChipRate.RpgTicksPerRevolution = 48;

            this._ClockAdjust = new DoubleParameter();
            this._ClockAdjust.Key = NameStringWlanDsss.ClockAdjust;
            this._ClockAdjust.DisplayName = resMan.GetString( "_ClockAdjust_DisplayName" );
            // Two decimals are displayed, so an adjustment of 0.123 shows as "0.12" followed by
            // the resource suffix.
            this._ClockAdjust.FormatString = "{0:F2}";
            this._ClockAdjust.FormattedValueSuffix = resMan.GetString( "_ClockAdjust_FormattedValueSuffix" );
            this._ClockAdjust.DefaultValue = 0.0;
            // The adjustment is held within ±0.50; with a key step of 0.20, two presses from the
            // default of 0 reach 0.40.
            this._ClockAdjust.MinValue = -0.50;
            this._ClockAdjust.MaxValue = 0.50;
            this._ClockAdjust.Value = this._ClockAdjust.DefaultValue;
            this._ClockAdjust.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllStates;
            this._ClockAdjust.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(10);
            this._ClockAdjust.StepProvider = new AdditiveStepProvider(0.20);
            this._ClockAdjust.RpgProvider = new AdditiveStepProvider(0.02);
            this._ClockAdjust.RpgTicksPerRevolution = 48;

            // The key comes from the shared VSA.NameStringMeas table rather than
            // NameStringWlanDsss. This parameter has no display name and is saved only with
            // sequences. It is also the one field that SetupScpiCommand does not register.
            this._ConfigDemod = new EnumParameter<ConfigDemodType>();
            this._ConfigDemod.Key = VSA.NameStringMeas.ConfigDemod;
            this._ConfigDemod.DefaultValue = ConfigDemodType.DSSS;
            this._ConfigDemod.Value = this._ConfigDemod.DefaultValue;
            this._ConfigDemod.SaveRecallType = Keysight.SA.Data.SaveRecallType.SequenceOnly;

            this._DataModAuto = new BooleanParameter();
            this._DataModAuto.Key = NameStringWlanDsss.DataModAuto;
            this._DataModAuto.DefaultValue = true;
            this._DataModAuto.Value = this._DataModAuto.DefaultValue;
            this._DataModAuto.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllStates;

            // Both the format and its auto flag are stored and registered separately; nothing in
            // this class links their values.
            this._DataModFormat = new EnumParameter<DsssDataModFmt>();
            this._DataModFormat.Key = NameStringWlanDsss.DataModFormat;
            this._DataModFormat.DefaultValue = DsssDataModFmt.Barker1;
            this._DataModFormat.Value = this._DataModFormat.DefaultValue;
            this._DataModFormat.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllStates;

            this._Descramble = new EnumParameter<DsssDescrambleMode>();
            this._Descramble.Key = NameStringWlanDsss.Descramble;
            this._Descramble.DefaultValue = DsssDescrambleMode.On;
            this._Descramble.Value = this._Descramble.DefaultValue;
            this._Descramble.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllStates;

            this._EqFilt = new BooleanParameter();
            this._EqFilt.Key = NameStringWlanDsss.EqFilt;
            this._EqFilt.DefaultValue = false;
            this._EqFilt.Value = this._EqFilt.DefaultValue;
            this._EqFilt.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllStates;

            this._EqFiltLen = new IntParameter();
            this._EqFiltLen.Key = NameStringWlanDsss.EqFiltLen;
            this._EqFiltLen.DisplayName = resMan.GetString( "_EqFiltLen_DisplayName" );
            this._EqFiltLen.FormattedValueSuffix = resMan.GetString( "_EqFiltLen_FormattedValueSuffix" );
            // Lengths run from 3 to 99 with a default of 21; one key step moves 21 to 33, and one
            // knob step moves it to 24.
            this._EqFiltLen.MinValue = 3;
            this._EqFiltLen.MaxValue = 99;
            this._EqFiltLen.DefaultValue = 21;
            this._EqFiltLen.Value = this._EqFiltLen.DefaultValue;
            this._EqFiltLen.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllStates;
            this._EqFiltLen.StepProvider = new AdditiveStepProvider(12.0);
            this._EqFiltLen.RpgProvider = new AdditiveStepProvider(3.0);
            this._EqFiltLen.RpgTicksPerRevolution = 48;

            this._FilterBT = new DoubleParameter();
            this._FilterBT.Key = NameStringWlanDsss.FilterBT;
            this._FilterBT.DisplayName = resMan.GetString( "_FilterBT_DisplayName" );
            this._FilterBT.FormatString = "{0:F2}";
            // Range is 0.05 to 100 with a default of 0.5; key steps are 0.5 and knob steps 0.05,
            // so ten knob ticks equal one key press.
            this._FilterBT.MinValue = 0.05;
            this._FilterBT.MaxValue = 100.0;
            this._FilterBT.DefaultValue = 0.5;
            this._FilterBT.Value = this._FilterBT.DefaultValue;
            this._FilterBT.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllStates;
            this._FilterBT.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(10);
            this._FilterBT.StepProvider = new AdditiveStepProvider(0.5);
            this._FilterBT.RpgProvider = new AdditiveStepProvider(0.05);
            this._FilterBT.RpgTicksPerRevolution = 48;

            // This must be built before the offset and both result-length parameters, because
            // their upper limits are read from this parameter's MaxValue.
            this._MeasInterval = new IntParameter();
            this._MeasInterval.Key = NameStringWlanDsss.MeasInterval;
            this._MeasInterval.DisplayName = resMan.GetString( "_MeasInterval_DisplayName" );
            this._MeasInterval.FormattedValueSuffix = resMan.GetString( "_MeasInterval_FormattedValueSuffix" );
            this._MeasInterval.MinValue = 1;
            // The maximum of 723052 is the source for three other limits below.
            this._MeasInterval.MaxValue = 723052;
            this._MeasInterval.DefaultValue = 2794;
            this._MeasInterval.Value = this._MeasInterval.DefaultValue;
            this._MeasInterval.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllStates;
            this._MeasInterval.StepProvider = new AdditiveStepProvider(880);
            this._MeasInterval.RpgProvider = new AdditiveStepProvider(88);
            this._MeasInterval.RpgTicksPerRevolution = 48;

            this._MeasOffset = new IntParameter();
            this._MeasOffset.Key = NameStringWlanDsss.MeasOffset;
            this._MeasOffset.DisplayName = resMan.GetString( "_MeasOffset_DisplayName" );
            this._MeasOffset.FormattedValueSuffix = resMan.GetString( "_MeasOffset_FormattedValueSuffix" );
            this._MeasOffset.MinValue = 0;
            // The offset may go up to one less than the interval maximum, 723052 - 1 = 723051. The
            // limit is copied once at construction, so a later change to the interval's MaxValue
            // does not move it.
            this._MeasOffset.MaxValue = (int)( this._MeasInterval.MaxValue - 1 );
            // The default offset of 22 lies well inside 0..723051.
            this._MeasOffset.DefaultValue = 22;
            this._MeasOffset.Value = this._MeasOffset.DefaultValue;
            this._MeasOffset.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllStates;
            this._MeasOffset.StepProvider = new AdditiveStepProvider(880);
            this._MeasOffset.RpgProvider = new AdditiveStepProvider(88);
            this._MeasOffset.RpgTicksPerRevolution = 48;

            this._MirrorFreq = new BooleanParameter();
            this._MirrorFreq.Key = NameStringWlanDsss.MirrorFreq;
            this._MirrorFreq.DefaultValue = false;
            this._MirrorFreq.Value = this._MirrorFreq.DefaultValue;
            this._MirrorFreq.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllStates;

            this._Normalize = new BooleanParameter();
            this._Normalize.Key = NameStringWlanDsss.Normalize;
            this._Normalize.DefaultValue = true;
            this._Normalize.Value = this._Normalize.DefaultValue;
            this._Normalize.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllStates;

            this._PresetToStandard = new EnumParameter<DsssStandards>();
            this._PresetToStandard.Key = NameStringWlanDsss.PresetToStandard;
            this._PresetToStandard.DefaultValue = DsssStandards.Sta80211b;
            this._PresetToStandard.Value = this._PresetToStandard.DefaultValue;
            // Excluded from save/recall and registered through MyScpiCommandOnly rather than
            // MyScpiCommand, the same treatment PresetView gets.
            this._PresetToStandard.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            this._PreSyncSkip = new IntParameter();
            this._PreSyncSkip.Key = NameStringWlanDsss.PreSyncSkip;
            // This is the one integer parameter spanning the whole Int32 range. Unlike the other
            // integers, it has no display name, suffix or step providers.
            this._PreSyncSkip.MinValue = Int32.MinValue;
            this._PreSyncSkip.MaxValue = Int32.MaxValue;
            this._PreSyncSkip.DefaultValue = 55;
            this._PreSyncSkip.Value = this._PreSyncSkip.DefaultValue;
            this._PreSyncSkip.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllStates;

            this._RefFilterType = new EnumParameter<DsssRefFilter>();
            this._RefFilterType.Key = NameStringWlanDsss.RefFilterType;
            this._RefFilterType.DefaultValue = DsssRefFilter.Rect;
            this._RefFilterType.Value = this._RefFilterType.DefaultValue;
            this._RefFilterType.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllStates;

            this._ResultLen = new IntParameter();
            this._ResultLen.Key = NameStringWlanDsss.ResultLen;
            this._ResultLen.DisplayName = resMan.GetString( "_ResultLen_DisplayName" );
            this._ResultLen.FormattedValueSuffix = resMan.GetString( "_ResultLen_FormattedValueSuffix" );
            // The result length must be at least 1, while MaxResultLen below allows 0. Both share
            // the interval's upper limit of 723052.
            this._ResultLen.MinValue = 1;
            this._ResultLen.MaxValue = (int)this._MeasInterval.MaxValue;
            this._ResultLen.DefaultValue = 2816;
            this._ResultLen.Value = this._ResultLen.DefaultValue;
            this._ResultLen.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllStates;
            this._ResultLen.StepProvider = new AdditiveStepProvider(880);
            this._ResultLen.RpgProvider = new AdditiveStepProvider(88);
            this._ResultLen.RpgTicksPerRevolution = 48;

            this._ResultLenAuto = new BooleanParameter();
            this._ResultLenAuto.Key = NameStringWlanDsss.ResultLenAuto;
            this._ResultLenAuto.DefaultValue = true;
            this._ResultLenAuto.Value = this._ResultLenAuto.DefaultValue;
            this._ResultLenAuto.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllStates;

            this._MaxResultLen = new IntParameter();
            this._MaxResultLen.Key = NameStringWlanDsss.MaxResultLen;
            this._MaxResultLen.DisplayName = resMan.GetString( "_MaxResultLen_DisplayName" );
            this._MaxResultLen.FormattedValueSuffix = resMan.GetString( "_MaxResultLen_FormattedValueSuffix" );
            this._MaxResultLen.MinValue = 0;
            // Like ResultLen, this limit is copied from the interval's maximum at construction
            // time and does not track later changes.
            this._MaxResultLen.MaxValue = (int)this._MeasInterval.MaxValue;
            this._MaxResultLen.DefaultValue = 2816;
            this._MaxResultLen.Value = this._MaxResultLen.DefaultValue;
            this._MaxResultLen.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllStates;
            this._MaxResultLen.StepProvider = new AdditiveStepProvider( 880 );
            this._MaxResultLen.RpgProvider = new AdditiveStepProvider( 88 );
            this._MaxResultLen.RpgTicksPerRevolution = 48;


            this._SearchLen = new TimeParameter();
            this._SearchLen.Key = NameStringWlanDsss.SearchLen;
            this._SearchLen.DisplayName = resMan.GetString( "_SearchLen_DisplayName" );
            // The "A7" format specifier is interpreted by the framework's formatter, and the
            // literal "s" is appended after the formatted number.
            this._SearchLen.FormatString = "{0:A7}s";
            // No MinValue or MaxValue is set for the search length; the default is 0.001 seconds.
            this._SearchLen.DefaultValue = 0.001;
            this._SearchLen.Value = this._SearchLen.DefaultValue;
            this._SearchLen.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllStates;
            this._SearchLen.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Relative(10);
            // Key and knob steps use decade providers with different first arguments, 10.0 against
            // 100, and the same second argument.
            this._SearchLen.StepProvider = new DecadeStepProvider(10.0, 1.0E-06);
            this._SearchLen.RpgProvider = new DecadeStepProvider(100, 1.0E-06);
            this._SearchLen.RpgTicksPerRevolution = 48;

            this._TrackPhase = new BooleanParameter();
            this._TrackPhase.Key = NameStringWlanDsss.TrackPhase;
            this._TrackPhase.DefaultValue = false;
            this._TrackPhase.Value = this._TrackPhase.DefaultValue;
            this._TrackPhase.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllStates;

            this._PresetView = new EnumParameter<ViewPresets>();
            this._PresetView.Key = NameStringWlanDsss.PresetView;
            this._PresetView.DefaultValue = ViewPresets.Basic;
            this._PresetView.Value = this._PresetView.DefaultValue;
            // Like PresetToStandard, this parameter is left out of save/recall and later
            // registered with MyScpiCommandOnly.
            this._PresetView.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            SetupScpiCommand();
        }

        /// <summary>
        /// Pairs each parameter with a subsystem root inherited from the base class and a command
        /// suffix. Normalize goes under the CALC root and PresetView under the DISP root; every
        /// other registered parameter goes under the SENSE root. It is protected and non-virtual,
        /// and it is called once from the constructor.
        /// </summary>
        protected void SetupScpiCommand()
        {
            string subsystemCmd = SENSE;
            string subsystemCalc = CALC;

            // Suffixes follow SCPI notation, where the uppercase letters form the short form, so
            // ":CRATe" can also be sent as ":CRAT".
            MyScpiCommand( this._ChipRate, subsystemCmd, ":CRATe" );
            MyScpiCommand( this._ClockAdjust, subsystemCmd, ":CADJust" );
            MyScpiCommand( this._DataModAuto, subsystemCmd, ":DEMod:AUTO" );
            MyScpiCommand( this._DataModFormat, subsystemCmd, ":DEMod" );
            MyScpiCommand( this._Descramble, subsystemCmd, ":DESCramble" );
            // Square brackets mark an optional SCPI node, so both ":EQUalization" and
            // ":EQUalization:STATe" address the equalizer on/off setting. The short forms ":EQU"
            // and ":EQU:STAT" address it as well.
            MyScpiCommand( this._EqFilt, subsystemCmd, ":EQUalization[:STATe]" );
            MyScpiCommand( this._EqFiltLen, subsystemCmd, ":EQUalization:FLENgth" );
            MyScpiCommand( this._FilterBT, subsystemCmd, ":ALPHa" );
            // The interval, offset and result-length commands all share the ":TIME" branch,
            // matching the limits those parameters share in the constructor.
            MyScpiCommand( this._MeasInterval, subsystemCmd, ":TIME:INTerval" );
            MyScpiCommand( this._MeasOffset, subsystemCmd, ":TIME:OFFSet" );
            MyScpiCommand( this._MirrorFreq, subsystemCmd, "" );
            // Normalize is the one parameter placed under the calculate root instead of the sense
            // root.
            MyScpiCommand( this._Normalize, subsystemCalc, ":NORMalize" );
            // Exactly the two parameters whose save/recall type is None are registered here with
            // MyScpiCommandOnly; all other registrations use MyScpiCommand.
            MyScpiCommandOnly( this._PresetToStandard, subsystemCmd, ":STANdard:PRESet" );
            MyScpiCommand( this._PreSyncSkip, subsystemCmd, "" );
            MyScpiCommand( this._RefFilterType, subsystemCmd, ":FILTer:REFerence" );
            MyScpiCommand( this._ResultLen, subsystemCmd, ":TIME:RESult:LENGth" );
            MyScpiCommand( this._ResultLenAuto, subsystemCmd, ":TIME:RESult:AUTO" );
            // The maximum result length gets its own ":MAX" node beside ":LENGth" and ":AUTO", so
            // the three result-length settings can each be set remotely.
            MyScpiCommand( this._MaxResultLen, subsystemCmd, ":TIME:RESult:MAX" );
            MyScpiCommand( this._SearchLen, subsystemCmd, ":SYNC:SLENgth" );
            MyScpiCommand( this._TrackPhase, subsystemCmd, ":TRACk:PHASe" );

            // The display root is fetched separately because only the view preset is registered
            // under it.
            string subsystemDisp = DISP;
            MyScpiCommandOnly( this._PresetView, subsystemDisp, ":VIEW:PRESet" );
        }
    }

    /// <summary>
    /// Holds the string keys assigned to each parameter's Key property in the factory above. They
    /// are static readonly fields, not constants, so other assemblies read the current strings at
    /// run time instead of embedding copies.
    /// </summary>
    [ System.ComponentModel.DesignerCategory("") ]
    public class NameStringWlanDsss
    {
        /// <summary>
        /// Every key except PresetToStandard begins with "DemodDSSS"; that one begins with
        /// "DemodPreset".
        /// </summary>
        public static readonly string ChipRate = "DemodDSSSChipRate";
        public static readonly string ClockAdjust = "DemodDSSSClkAdjust";
        public static readonly string DataModAuto = "DemodDSSSDataModAuto";
        public static readonly string DataModFormat = "DemodDSSSDataModFmt";
        public static readonly string Descramble = "DemodDSSSDescr";
        public static readonly string EqFilt = "DemodDSSSEqFilt";
        public static readonly string EqFiltLen = "DemodDSSSEqFiltLen";
        public static readonly string FilterBT = "DemodDSSSFilterBT";
        public static readonly string MeasInterval = "DemodDSSSMeasInt";
        public static readonly string MeasOffset = "DemodDSSSMeasOffset";
        public static readonly string MirrorFreq = "DemodDSSSMirrorFreq";
        public static readonly string Normalize = "DemodDSSSNormalize";
        public static readonly string PresetToStandard = "DemodPresetToStandard";
        public static readonly string PreSyncSkip = "DemodDSSSPreSyncSkip";
        public static readonly string RefFilterType = "DemodDSSSRefFilterType";
        public static readonly string ResultLen = "DemodDSSSResLen";
        public static readonly string ResultLenAuto = "DemodDSSSResLenAuto";
        public static readonly string MaxResultLen = "DemodDSSSResLenMax";
        public static readonly string SearchLen = "DemodDSSSSrchLen";
        public static readonly string TrackPhase = "DemodDSSSTrkPhase";
        /// <summary>
        /// PresetView is the last key; ConfigDemod's key is not defined here and comes from the
        /// VSA.NameStringMeas table instead.
        /// </summary>
        public static readonly string PresetView = "DemodDSSSPresetView";
    }
}
