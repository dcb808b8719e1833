/*
 * Builds the parameter set for a WLAN OFDM demodulation measurement on top of the VSA state
 * factory base, then binds most of those parameters to SCPI command paths. The constructor creates
 * each parameter object and gives it a key, a default, a starting value, any range, display text,
 * step and knob behavior, and a save/recall category. Only after every field is populated does it
 * call SetupScpiCommand, which passes the same objects to the base class's registration helpers
 * under the SENSE, CALC and DISP roots. The private interface-typed fields holding these
 * parameters are the state both methods share.
 */
using System.Resources;
using System.Windows.Forms;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;


namespace BriroDor.Measurements.WlanOfdm
{
    /// <summary>
    /// Derives from VsaStateFactoryBase, which receives the measurement and the resource-name
    /// string through the constructor and supplies the SENSE, CALC and DISP roots and the
    /// MyScpiCommand, MyScpiAlias and MyScpiCommandOnly helpers used below.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    internal class WlanOfdmStateFactory : BriroDor.Measurements.VSA.VsaStateFactoryBase
    {
        #region Constructor
        /// <summary>
        /// Every parameter follows the same sequence: Key, then DefaultValue, then Value copied
        /// from DefaultValue, so a newly built factory starts in its preset state. Where a
        /// parameter has range limits, they are set before Value is assigned.
        /// </summary>
        public WlanOfdmStateFactory(BriroDor.Measurements.VSA.VsaMeasurementBase meas) : base(meas, "NameStringWlanOfdm")
        {
            // The resource manager is keyed on this class's runtime type and supplies the display
            // names and unit suffixes for the numeric parameters. The boolean and enum parameters
            // take no text from it.
            ResourceManager rm = new System.Resources.ResourceManager(this.GetType());
            _ConfigDemod = new Keysight.SA.Data.EnumParameter<BriroDor.Measurements.VSA.ConfigDemodType>(true);
            _ConfigDemod.Key = BriroDor.Measurements.VSA.NameStringMeas.ConfigDemod;
            _ConfigDemod.DefaultValue = BriroDor.Measurements.VSA.ConfigDemodType.OFDM;
            _ConfigDemod.Value = _ConfigDemod.DefaultValue;
            // Unlike most parameters here, this one is marked HardwareSpecific rather than
            // Configuration | RecallSession. Its default is the OFDM demodulation type.
            _ConfigDemod.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.HardwareSpecific;
            
            this._DataModAuto = new Keysight.SA.Data.BooleanParameter();
            this._DataModAuto.Key = NameStringWlanOfdm.DataModAuto;
            this._DataModAuto.DefaultValue = true;
            this._DataModAuto.Value = this._DataModAuto.DefaultValue;
            // Configuration | RecallSession is a flags combination, so the parameter belongs to
            // both save/recall categories at once. Most parameters below repeat it.
            this._DataModAuto.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Configuration | Keysight.SA.Framework.Storage.SaveRecallType.RecallSession;

            this._DataModFormat = new EnumParameter<OfdmSubCarrierFormat>(true);
            this._DataModFormat.Key = NameStringWlanOfdm.DataModFormat;
            this._DataModFormat.DefaultValue = OfdmSubCarrierFormat.BPSK;
            this._DataModFormat.Value = this._DataModFormat.DefaultValue;
            this._DataModFormat.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Configuration | Keysight.SA.Framework.Storage.SaveRecallType.RecallSession;

            this._EqTraining = new EnumParameter<OfdmEqTraining>(true);
            this._EqTraining.Key = NameStringWlanOfdm.EqTraining;
            this._EqTraining.DefaultValue = OfdmEqTraining.ChanEst;
            this._EqTraining.Value = this._EqTraining.DefaultValue;
            this._EqTraining.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Configuration | Keysight.SA.Framework.Storage.SaveRecallType.RecallSession;

            // The guard interval is a plain double shown with four decimals ("{0:F4}"). Its range
            // is 0.0 to 1.0 and its default is 0.25.
            this._GuardInterval = new Keysight.SA.Data.DoubleParameter();
            this._GuardInterval.Key = NameStringWlanOfdm.GuardInterval;
            this._GuardInterval.DisplayName = rm.GetString("_GuardInterval_DisplayName");
            this._GuardInterval.FormatString = "{0:F4}";
            this._GuardInterval.DefaultValue = 0.25;
            this._GuardInterval.MinValue = 0.0;
            this._GuardInterval.MaxValue = 1.0;
            this._GuardInterval.Value = this._GuardInterval.DefaultValue;
            this._GuardInterval.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Configuration | Keysight.SA.Framework.Storage.SaveRecallType.RecallSession;
            // The guard interval is fully set up before _SymbolTimeAdjust, because the symbol-time
            // minimum below reads _GuardInterval.Value.
            this._GuardInterval.Accuracy = AccuracyFactory.Relative(10);
            // Two GuardIntervalStepProvider instances are used, differing only in the boolean:
            // true for the step keys and false for the knob. The knob uses 24 ticks per
            // revolution, where most numeric parameters here use 48.
            this._GuardInterval.StepProvider = new BriroDor.Measurements.WlanOfdm.GuardIntervalStepProvider(true);
            this._GuardInterval.RpgProvider = new BriroDor.Measurements.WlanOfdm.GuardIntervalStepProvider(false);
            this._GuardInterval.RpgTicksPerRevolution = 24;

            // The measurement interval must be at least 1, so zero is rejected. The upper limit is
            // int.MaxValue.
            this._MeasInterval = new Keysight.SA.Data.IntParameter();
            this._MeasInterval.Key = NameStringWlanOfdm.MeasInterval;
            this._MeasInterval.DisplayName = rm.GetString("_MeasInterval_DisplayName");
            this._MeasInterval.FormattedValueSuffix = rm.GetString("_MeasInterval_FormattedValueSuffix");
            this._MeasInterval.MinValue = 1;
            this._MeasInterval.MaxValue = int.MaxValue;
            this._MeasInterval.DefaultValue = 60;
            this._MeasInterval.Value = this._MeasInterval.DefaultValue;
            this._MeasInterval.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Configuration | Keysight.SA.Framework.Storage.SaveRecallType.RecallSession;
            // Step keys move the value by 10 and each knob tick moves it by 1, so one step up from
            // the default 60 gives 70. _MeasOffset, _ResultLen and _MaxResultLen use the same pair
            // of providers.
            this._MeasInterval.StepProvider = new BriroDor.Measurements.VSA.AdditiveStepProvider(10);
            this._MeasInterval.RpgProvider = new BriroDor.Measurements.VSA.AdditiveStepProvider(1);
            this._MeasInterval.RpgTicksPerRevolution = 48;

            this._MeasOffset = new Keysight.SA.Data.IntParameter();
            this._MeasOffset.Key = NameStringWlanOfdm.MeasOffset;
            this._MeasOffset.DisplayName = rm.GetString("_MeasOffset_DisplayName");
            this._MeasOffset.FormattedValueSuffix = rm.GetString("_MeasOffset_FormattedValueSuffix");
            // Unlike the interval, the offset may be 0, which is also its default.
            this._MeasOffset.MinValue = 0;
            this._MeasOffset.MaxValue = int.MaxValue;
            this._MeasOffset.DefaultValue = 0;
            this._MeasOffset.Value = this._MeasOffset.DefaultValue;
            this._MeasOffset.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Configuration | Keysight.SA.Framework.Storage.SaveRecallType.RecallSession;
            this._MeasOffset.StepProvider = new BriroDor.Measurements.VSA.AdditiveStepProvider(10);
            this._MeasOffset.RpgProvider = new BriroDor.Measurements.VSA.AdditiveStepProvider(1);
            this._MeasOffset.RpgTicksPerRevolution = 48;

            this._MirrorFreq = new Keysight.SA.Data.BooleanParameter();
            this._MirrorFreq.Key = NameStringWlanOfdm.MirrorFreq;
            this._MirrorFreq.DefaultValue = false;
            this._MirrorFreq.Value = this._MirrorFreq.DefaultValue;
            this._MirrorFreq.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Configuration | Keysight.SA.Framework.Storage.SaveRecallType.RecallSession;

            this._Normalize = new Keysight.SA.Data.BooleanParameter();
            this._Normalize.Key = NameStringWlanOfdm.Normalize;
            this._Normalize.DefaultValue = true;
            this._Normalize.Value = this._Normalize.DefaultValue;
            this._Normalize.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Configuration | Keysight.SA.Framework.Storage.SaveRecallType.RecallSession;

            // The result length and the maximum result length share the range 1 to 1367 and the
            // default 60.
            this._ResultLen = new Keysight.SA.Data.IntParameter();
            this._ResultLen.Key = NameStringWlanOfdm.ResultLen;
            this._ResultLen.DisplayName = rm.GetString("_ResultLen_DisplayName");
            this._ResultLen.FormattedValueSuffix = rm.GetString("_ResultLen_FormattedValueSuffix");
            this._ResultLen.MinValue = 1;
            this._ResultLen.MaxValue = 1367;
            this._ResultLen.DefaultValue = 60;
            this._ResultLen.Value = this._ResultLen.DefaultValue;
            this._ResultLen.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Configuration | Keysight.SA.Framework.Storage.SaveRecallType.RecallSession;
            this._ResultLen.StepProvider = new BriroDor.Measurements.VSA.AdditiveStepProvider(10);
            this._ResultLen.RpgProvider = new BriroDor.Measurements.VSA.AdditiveStepProvider(1);
            this._ResultLen.RpgTicksPerRevolution = 48;

            // The auto flag for result length defaults to true.
            this._ResultLenAuto = new Keysight.SA.Data.BooleanParameter();
            this._ResultLenAuto.Key = NameStringWlanOfdm.ResultLenAuto;
            this._ResultLenAuto.DefaultValue = true;
            this._ResultLenAuto.Value = this._ResultLenAuto.DefaultValue;
            this._ResultLenAuto.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Configuration | Keysight.SA.Framework.Storage.SaveRecallType.RecallSession;

            this._MaxResultLen = new Keysight.SA.Data.IntParameter();
            this._MaxResultLen.Key = NameStringWlanOfdm.MaxResultLen;
            this._MaxResultLen.DisplayName = rm.GetString("_MaxResultLen_DisplayName");
            this._MaxResultLen.FormattedValueSuffix = rm.GetString("_MaxResultLen_FormattedValueSuffix");
            this._MaxResultLen.MinValue = 1;
            this._MaxResultLen.MaxValue = 1367;
            this._MaxResultLen.DefaultValue = 60;
            this._MaxResultLen.Value = this._MaxResultLen.DefaultValue;
            this._MaxResultLen.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Configuration | Keysight.SA.Framework.Storage.SaveRecallType.RecallSession;
            this._MaxResultLen.StepProvider = new BriroDor.Measurements.VSA.AdditiveStepProvider(10);
            this._MaxResultLen.RpgProvider = new BriroDor.Measurements.VSA.AdditiveStepProvider(1);
            this._MaxResultLen.RpgTicksPerRevolution = 48;

            // The search length is a time parameter with a default of 0.001 s (1 ms), displayed
            // through the "{0:A7}s" format. No MinValue or MaxValue is set here.
            this._SearchLen = new Keysight.SA.Data.TimeParameter();
            this._SearchLen.Key = NameStringWlanOfdm.SearchLen;
            this._SearchLen.DisplayName = rm.GetString("_SearchLen_DisplayName");
            this._SearchLen.FormatString = "{0:A7}s";
            this._SearchLen.DefaultValue = 0.001;
            this._SearchLen.Value = this._SearchLen.DefaultValue;
            this._SearchLen.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Configuration | Keysight.SA.Framework.Storage.SaveRecallType.RecallSession;
            this._SearchLen.Accuracy = AccuracyFactory.Relative(10);
            // Both decade providers take 0.000001 as their second argument. Only the first
            // argument differs: 10.0 for the step keys and 100.0 for the knob.
            this._SearchLen.StepProvider = new BriroDor.Measurements.VSA.DecadeStepProvider(10.0, 0.000001);
            this._SearchLen.RpgProvider = new BriroDor.Measurements.VSA.DecadeStepProvider(100.0, 0.000001);
            this._SearchLen.RpgTicksPerRevolution = 48;
            
            this._PresetToStandard = new Keysight.SA.Data.EnumParameter<OfdmStandards>(true);
            this._PresetToStandard.Key = NameStringWlanOfdm.PresetToStandard;
            this._PresetToStandard.DefaultValue = OfdmStandards.Sta80211a;
            this._PresetToStandard.Value = this._PresetToStandard.DefaultValue;
            // The preset-standard selector is marked SaveRecallType.Nothing, so it is left out of
            // every save/recall category. SetupScpiCommand registers it through MyScpiCommandOnly
            // rather than MyScpiCommand.
            this._PresetToStandard.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Nothing;

            this._Standard = new Keysight.SA.Data.EnumParameter<OfdmStandards>(true);
            this._Standard.Key = NameStringWlanOfdm.Standard;
            this._Standard.DefaultValue = OfdmStandards.Sta80211a;
            // The starting Value comes from _PresetToStandard.DefaultValue rather than this
            // parameter's own default. Both defaults are Sta80211a, so the two start on the same
            // standard. Unlike the preset selector, this one is saved as HardwareSpecific.
            this._Standard.Value = this._PresetToStandard.DefaultValue;
            this._Standard.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.HardwareSpecific;
            
            this._SubCarrierNum = new Keysight.SA.Data.IntParameter();
            this._SubCarrierNum.Key = NameStringWlanOfdm.SubCarrierNum;
            this._SubCarrierNum.DisplayName = rm.GetString("_SubCarrierNum_DisplayName");
            // Subcarrier numbers run from -26 to 26 and default to 1.
            this._SubCarrierNum.MinValue = -26;
            this._SubCarrierNum.MaxValue = 26;
            this._SubCarrierNum.DefaultValue = 1;
            this._SubCarrierNum.Value = this._SubCarrierNum.DefaultValue;
            this._SubCarrierNum.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Configuration | Keysight.SA.Framework.Storage.SaveRecallType.RecallSession;
            // The same SubCarrierStepProvider type serves both the step keys and the knob, with 16
            // knob ticks per revolution.
            this._SubCarrierNum.StepProvider = new BriroDor.Measurements.WlanOfdm.SubCarrierStepProvider();
            this._SubCarrierNum.RpgProvider = new BriroDor.Measurements.WlanOfdm.SubCarrierStepProvider();
            this._SubCarrierNum.RpgTicksPerRevolution = 16;
     
            this._SubCarrierSet = new Keysight.SA.Data.EnumParameter<OfdmSubCarrierSet>(true);
            this._SubCarrierSet.Key = NameStringWlanOfdm.SubCarrierSet;
            this._SubCarrierSet.DefaultValue = OfdmSubCarrierSet.All;
            this._SubCarrierSet.Value = this._SubCarrierSet.DefaultValue;
            this._SubCarrierSet.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Configuration | Keysight.SA.Framework.Storage.SaveRecallType.RecallSession;

            this._SubCarrierSpacing = new Keysight.SA.Data.FrequencyParameter();
            this._SubCarrierSpacing.Key = NameStringWlanOfdm.SubCarrierSpacing;
            this._SubCarrierSpacing.DisplayName = rm.GetString("_SubCarrierSpacing_DisplayName");
            // The spacing is a frequency parameter with a default of 312500.0 Hz (312.5 kHz). No
            // range is set here.
            this._SubCarrierSpacing.DefaultValue = 312500.0;
            this._SubCarrierSpacing.Value = this._SubCarrierSpacing.DefaultValue;
            this._SubCarrierSpacing.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Configuration | Keysight.SA.Framework.Storage.SaveRecallType.RecallSession;
            this._SubCarrierSpacing.Accuracy = AccuracyFactory.Relative(10);
            // The step keys use a decade provider built with 100.0 and the knob one built with
            // 1000.0.
            this._SubCarrierSpacing.StepProvider = new BriroDor.Measurements.VSA.DecadeStepProvider(100.0);
            this._SubCarrierSpacing.RpgProvider = new BriroDor.Measurements.VSA.DecadeStepProvider(1000.0);
            this._SubCarrierSpacing.RpgTicksPerRevolution = 48;

            this._SymbolTimeAdjust = new Keysight.SA.Data.DoubleParameter();
            this._SymbolTimeAdjust.Key = NameStringWlanOfdm.SymbolTimeAdjust;
            this._SymbolTimeAdjust.DisplayName = rm.GetString("_SymbolTimeAdjust_DisplayName");
            this._SymbolTimeAdjust.FormatString = "{0:F4}";
            // The value is shown as a percentage with four decimals.
            this._SymbolTimeAdjust.FormattedValueSuffix = "%";
            this._SymbolTimeAdjust.DefaultValue = -3.125;
            this._SymbolTimeAdjust.MaxValue = 0.0;
            // The lower limit is derived once, at this point, from the guard interval's current
            // value. With the default 0.25 it is -100 × 0.25 = -25, so the range is -25 to 0 % and
            // the default -3.125 lies inside it. This line must follow the guard interval setup,
            // since _GuardInterval is read here.
            this._SymbolTimeAdjust.MinValue = -100.0 * _GuardInterval.Value;
            this._SymbolTimeAdjust.Value = this._SymbolTimeAdjust.DefaultValue;
            this._SymbolTimeAdjust.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Configuration | Keysight.SA.Framework.Storage.SaveRecallType.RecallSession;
            this._SymbolTimeAdjust.Accuracy = AccuracyFactory.Relative(10);
            // One key step is 3.90625 and one knob tick is 0.78125, so five knob ticks equal one
            // key step. Starting at the default -3.125, one step down gives -7.03125.
            this._SymbolTimeAdjust.StepProvider = new BriroDor.Measurements.VSA.AdditiveStepProvider(3.90625);
            this._SymbolTimeAdjust.RpgProvider = new BriroDor.Measurements.VSA.AdditiveStepProvider(0.78125);
            this._SymbolTimeAdjust.RpgTicksPerRevolution = 48;

            this._SyncType = new Keysight.SA.Data.EnumParameter<OfdmSyncType>(true);
            this._SyncType.Key = NameStringWlanOfdm.SyncType;
            // Synchronization defaults to the Short sequence type.
            this._SyncType.DefaultValue = OfdmSyncType.Short;
            this._SyncType.Value = this._SyncType.DefaultValue;
            this._SyncType.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Configuration | Keysight.SA.Framework.Storage.SaveRecallType.RecallSession;

            // The three pilot-tracking flags default differently: amplitude off, phase on, timing
            // off.
            this._PilotTrackAmpl = new Keysight.SA.Data.BooleanParameter();
            this._PilotTrackAmpl.Key = NameStringWlanOfdm.PilotTrackAmpl;
            this._PilotTrackAmpl.DefaultValue = false;
            this._PilotTrackAmpl.Value = this._PilotTrackAmpl.DefaultValue;
            this._PilotTrackAmpl.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Configuration | Keysight.SA.Framework.Storage.SaveRecallType.RecallSession;

            this._PilotTrackPhase = new Keysight.SA.Data.BooleanParameter();
            this._PilotTrackPhase.Key = NameStringWlanOfdm.PilotTrackPhase;
            this._PilotTrackPhase.DefaultValue = true;
            this._PilotTrackPhase.Value = this._PilotTrackPhase.DefaultValue;
            this._PilotTrackPhase.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Configuration | Keysight.SA.Framework.Storage.SaveRecallType.RecallSession;

            this._PilotTrackTiming = new Keysight.SA.Data.BooleanParameter();
            this._PilotTrackTiming.Key = NameStringWlanOfdm.PilotTrackTiming;
            this._PilotTrackTiming.DefaultValue = false;
            this._PilotTrackTiming.Value = this._PilotTrackTiming.DefaultValue;
            this._PilotTrackTiming.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Configuration | Keysight.SA.Framework.Storage.SaveRecallType.RecallSession;

            this._UndoEq = new Keysight.SA.Data.BooleanParameter();
            this._UndoEq.Key = NameStringWlanOfdm.UndoEq;           
            // Equalizer undo starts disabled and, like most parameters, is saved under both
            // Configuration and RecallSession.
            this._UndoEq.DefaultValue = false;
            this._UndoEq.Value = this._UndoEq.DefaultValue;
            
            this._UndoEq.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Configuration | Keysight.SA.Framework.Storage.SaveRecallType.RecallSession;
            
            this._PresetView = new Keysight.SA.Data.EnumParameter<ViewPresets>(true);
            this._PresetView.Key = NameStringWlanOfdm.PresetView;
            this._PresetView.DefaultValue = ViewPresets.Basic;
            this._PresetView.Value = this._PresetView.DefaultValue;
            // The view preset is marked SaveRecallType.Nothing, like _PresetToStandard. It is
            // registered command-only under the DISP root.
            this._PresetView.SaveRecallType = Keysight.SA.Framework.Storage.SaveRecallType.Nothing;
            
            // This call must come last in the constructor, because SetupScpiCommand passes the
            // parameter fields to the registration helpers. Calling it earlier would hand them
            // fields that are still null.
            SetupScpiCommand();
        }


        /// <summary>
        /// Registers each parameter with a SCPI path made of a root string plus a suffix. Most use
        /// the SENSE root, _Normalize uses CALC and _PresetView uses DISP.
        /// </summary>
        protected void SetupScpiCommand()
        {
            // The roots are read once from the base-class properties into locals and reused for
            // every registration.
            string SENSE = this.SENSE;
            string CALC = this.CALC;

            // _DataModAuto and _DataModFormat each get a primary path and a second path added
            // through MyScpiAlias, with the alias inserting ":SUBCarrier". Both paths refer to the
            // same parameter object.
            MyScpiCommand(_DataModAuto, SENSE, ":DEMod:AUTO");
            MyScpiAlias(_DataModAuto, SENSE, ":SUBCarrier:DEMod:AUTO");
            MyScpiCommand(_DataModFormat, SENSE, ":DEMod");
            MyScpiAlias(_DataModFormat, SENSE, ":SUBCarrier:DEMod");
            MyScpiCommand(_EqTraining, SENSE, ":EQUalizer:TRAining");
            MyScpiCommand(_GuardInterval, SENSE, ":GINTerval");
            MyScpiCommand(_MeasInterval, SENSE, ":TIME:INTerval");
            MyScpiCommand(_MeasOffset, SENSE, ":TIME:OFFSet");
            // Normalization is the only parameter here registered under the CALC root instead of
            // SENSE.
            MyScpiCommand(_Normalize, CALC, ":NORMalize");
            MyScpiCommand(_ResultLen, SENSE, ":TIME:RESult:LENGth");
            MyScpiCommand(_ResultLenAuto, SENSE, ":TIME:RESult:AUTO");
            MyScpiCommand(_MaxResultLen, SENSE, ":TIME:RESult:MAX");
            MyScpiCommand(_SearchLen, SENSE, ":SYNC:SLENgth");
            // The preset standard goes through MyScpiCommandOnly. The current standard, on the
            // next line, goes through MyScpiCommand on a shorter path.
            MyScpiCommandOnly(_PresetToStandard, SENSE, ":STANdard:PRESet");
            MyScpiCommand(_Standard, SENSE, ":STANdard");
            MyScpiCommand(_SubCarrierNum, SENSE, ":SUBCarrier:NUMBer");
            MyScpiCommand(_SubCarrierSet, SENSE, ":SUBCarrier:SELect");
            MyScpiCommand(_SubCarrierSpacing, SENSE, ":SUBCarrier:SPACing");
            MyScpiCommand(_SymbolTimeAdjust, SENSE, ":TADJust");
            MyScpiCommand(_SyncType, SENSE, ":SYNC:SEQuence");
            MyScpiCommand(_PilotTrackAmpl, SENSE, ":TRACk:AMPLitude");            
            MyScpiCommand(_PilotTrackPhase, SENSE, ":TRACk:PHASe");
            MyScpiCommand(_PilotTrackTiming, SENSE, ":TRACk:TIMing");
            
            // DISP is read only here, just before its single use for the view preset.
            string DISP = this.DISP;
            MyScpiCommandOnly(_PresetView, DISP, ":VIEW:PRESet");
        }

#endregion

        #region Private Variables
        /// <summary>
        /// These fields are typed by the framework parameter interfaces, though the constructor
        /// assigns concrete parameter objects. Each is created once in the constructor and is the
        /// object that SetupScpiCommand registers.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter _ConfigDemod;
        private Keysight.SA.Data.IBooleanParameter _DataModAuto;
        private Keysight.SA.Data.IEnumParameter _DataModFormat;
        private Keysight.SA.Data.IEnumParameter _EqTraining;
        private Keysight.SA.Data.IDoubleParameter _GuardInterval;
        private Keysight.SA.Data.IIntParameter _MeasInterval;
        private Keysight.SA.Data.IIntParameter _MeasOffset;
        private Keysight.SA.Data.IBooleanParameter _MirrorFreq;
        private Keysight.SA.Data.IBooleanParameter _Normalize;
        private Keysight.SA.Data.IIntParameter _ResultLen;
        private Keysight.SA.Data.IBooleanParameter _ResultLenAuto;
        private Keysight.SA.Data.IIntParameter _MaxResultLen;
        private Keysight.SA.Data.ITimeParameter _SearchLen;
        private Keysight.SA.Data.IEnumParameter _PresetToStandard;
        private Keysight.SA.Data.IEnumParameter _Standard;
        private Keysight.SA.Data.IIntParameter _SubCarrierNum;
        private Keysight.SA.Data.IEnumParameter _SubCarrierSet;
        private Keysight.SA.Data.IFrequencyParameter _SubCarrierSpacing;
        private Keysight.SA.Data.IDoubleParameter _SymbolTimeAdjust;
        private Keysight.SA.Data.IEnumParameter _SyncType;
        private Keysight.SA.Data.IBooleanParameter _PilotTrackAmpl;
        private Keysight.SA.Data.IBooleanParameter _PilotTrackPhase;
        private Keysight.SA.Data.IBooleanParameter _PilotTrackTiming;
        private Keysight.SA.Data.IBooleanParameter _UndoEq;
        private Keysight.SA.Data.IEnumParameter _PresetView;
        #endregion
    }
}
