using System;
using System.ComponentModel;

using BriroDor.Application;
using BriroDor.InstInterfaces;

using Keysight.SA.Data;


namespace BriroDor.Measurements.VSA
{
    #region AppStateFactory

    /// <summary>
    /// This Utility manages application parameters which are not specific to any one measurement. Settings which are
    /// VSA specific go in the VsaStateFactoryBase class since it is not directly derived from ApplicationBase.
    /// </summary>
    [DesignerCategory("")]
    public class AppStateFactory : VsaStateFactoryBase
    {
        #region Private Data

        // sweep info properties
        private IIntParameter _ExportTraceNum;
        private IBooleanParameter _IncludeTraceHdr;
        private IIntParameter _DataRegisterChanged;
        private IIntParameter _ImportRegNum;
        //// Playback
        private IBooleanParameter _PlaybackEnabled;
        private IBooleanParameter _BbiqEnabled;
        private IBooleanParameter _VxaAFPEnabled;
        private IBooleanParameter _VxaBFPEnabled;
        private IEnumParameter _LicenseLevel;

        private IBooleanParameter _DispInTrace;

        private VsaImmediateAction _FullSpan;
        private IBooleanParameter _CevmUlUncodedBerEnable;
        private IBooleanParameter _CevmUlCodedBerEnable;
        #endregion

        // This is a static name used as an ID by the VsaStateFactoryBase class. Give it a
        // different name and a different value for each new X-Series mode.
        private static readonly String MyNode = ":VSA";

        /// <summary>
        ///  constructor
        /// </summary>
        /// <param name="app"></param>
        public AppStateFactory(ApplicationBase app) : base(app, "AppStateFactory")
        {
            #region sweepInfo parameters

            _DataRegisterChanged = new IntParameter();
            _DataRegisterChanged.Key = NameStringApp.DataRegisterChanged;
            // The default of -1 differs from the register-number defaults of 1 set below. Every
            // reset and recall starts from -1.
            _DataRegisterChanged.DefaultValue = -1;
            _DataRegisterChanged.Value = _DataRegisterChanged.DefaultValue;
            // Application save/recall type: this value is saved and recalled with the application
            // state, not with a single measurement.
            _DataRegisterChanged.SaveRecallType = SaveRecallType.Application;

            _ExportTraceNum = new IntParameter();
            _ExportTraceNum.Key = NameStringApp.ExportTraceNum;
            // Trace numbers used for export start at 1 by default. No MinValue or MaxValue is set,
            // so the range check is left to the consumers of this key.
            _ExportTraceNum.DefaultValue = 1;
            _ExportTraceNum.Value = _ExportTraceNum.DefaultValue;
            _ExportTraceNum.SaveRecallType = SaveRecallType.Application;

            _IncludeTraceHdr = new BooleanParameter();
            _IncludeTraceHdr.Key = NameStringApp.IncludeTraceHdr;
            _IncludeTraceHdr.DefaultValue = true;
            _IncludeTraceHdr.Value = _IncludeTraceHdr.DefaultValue;
            _IncludeTraceHdr.SaveRecallType = SaveRecallType.Application;

            //SBAF
            _ImportRegNum = new IntParameter();
            _ImportRegNum.Key = NameStringApp.ImportRegNum;
            // The import register defaults to 1, the same as the export trace number.
            _ImportRegNum.DefaultValue = 1;
            _ImportRegNum.Value = _ImportRegNum.DefaultValue;
            _ImportRegNum.SaveRecallType = SaveRecallType.Application;

            // VSA Playback
            _PlaybackEnabled = new BooleanParameter();
            _PlaybackEnabled.Key = NameStringApp.PlaybackEnabled;
            // Playback is on by default. The BBIQ and VXA-AFP/BFP playback sources below default
            // to off.
            _PlaybackEnabled.DefaultValue = true;
            _PlaybackEnabled.Value = _PlaybackEnabled.DefaultValue;
            _PlaybackEnabled.SaveRecallType = SaveRecallType.Application;

            // vXA Bbiq Playback
            _BbiqEnabled = new BooleanParameter();
            _BbiqEnabled.Key = NameStringApp.BbiqEnabled;
            _BbiqEnabled.DefaultValue = false;
            _BbiqEnabled.Value = _BbiqEnabled.DefaultValue;
            _BbiqEnabled.SaveRecallType = SaveRecallType.Application;

            // vXA VXA-AFP Playback
            _VxaAFPEnabled = new BooleanParameter();
            _VxaAFPEnabled.Key = NameStringApp.VxaAFPEnabled;
            _VxaAFPEnabled.DefaultValue = false;
            _VxaAFPEnabled.Value = _VxaAFPEnabled.DefaultValue;
            _VxaAFPEnabled.SaveRecallType = SaveRecallType.Application;

            // vXA VXA-BFP Playback
            _VxaBFPEnabled = new BooleanParameter();
            _VxaBFPEnabled.Key = NameStringApp.VxaBFPEnabled;
            _VxaBFPEnabled.DefaultValue = false;
            _VxaBFPEnabled.Value = _VxaBFPEnabled.DefaultValue;
            _VxaBFPEnabled.SaveRecallType = SaveRecallType.Application;

            //Presently available License level
            _LicenseLevel = new EnumParameter<AppLicenseLevel>(false);
            _LicenseLevel.Key = NameStringApp.LicenseLevel;
            // Only Value is set here, to Lite, with no DefaultValue, unlike the other parameters
            // in this constructor. The false passed to the EnumParameter constructor is kept as
            // is.
            _LicenseLevel.Value = AppLicenseLevel.Lite;
            _LicenseLevel.SaveRecallType = SaveRecallType.Application;

            // Display in trace (Frequency/RF labeled trace vs IF labeled trace)
            _DispInTrace = new BooleanParameter();
            _DispInTrace.Key = NameStringApp.DispInTrace;
            // true selects the Frequency/RF-labelled trace, false the IF-labelled one.
            _DispInTrace.DefaultValue = true;
            _DispInTrace.Value = _DispInTrace.DefaultValue;
            _DispInTrace.SaveRecallType = SaveRecallType.Application;

            #endregion


            #region Immediate Action

            _FullSpan = new VsaImmediateAction();
            // The action is stored in _data under the FullSpan key by hand. SetupScpiCommand looks
            // it up there to attach ":FREQuency:SPAN:FULL".
            _data[NameStringNewMeas.FullSpan] = _FullSpan;

            // These two BER flags default to off and are saved with the application state.
            _CevmUlUncodedBerEnable = new BooleanParameter();
            _CevmUlUncodedBerEnable.Key = NameStringApp.CevmUlUncodedBerEnable;
            _CevmUlUncodedBerEnable.DefaultValue = false;
            _CevmUlUncodedBerEnable.Value = _CevmUlUncodedBerEnable.DefaultValue;
            _CevmUlUncodedBerEnable.SaveRecallType = SaveRecallType.Application;

            _CevmUlCodedBerEnable = new BooleanParameter();
            _CevmUlCodedBerEnable.Key = NameStringApp.CevmUlCodedBerEnable;
            _CevmUlCodedBerEnable.DefaultValue = false;
            _CevmUlCodedBerEnable.Value = _CevmUlCodedBerEnable.DefaultValue;
            _CevmUlCodedBerEnable.SaveRecallType = SaveRecallType.Application;

            #endregion

            // Runs after every parameter is created, because MyScpiCommand attaches SCPI to
            // parameters that already exist, and _FullSpan must already be in _data.
            SetupScpiCommand(MyNode);
        }

        /// <summary>
        /// This method sets up the scpi command tree. You can call MyScpiCommand as many times as you want. Feel free to
        /// change scpi commands to match the commands we are using.
        /// </summary>
        protected void SetupScpiCommand(String node)
        {
            // The way this works is that we simply attach an SCPI command to an already existing
            // Parameter. the VsaStateFactoryBase has an internal list of the Parameter, so all you
            // need to do is call this command with:
            // 1: the Parameter
            // 2: the Shared ScpiNode (VsaStateFactoryBase.SENSEshared)
            // 3: the command
            //
            // This will find the existing object and attach the scpi code to the already existing
            // command node
            //
            MyScpiCommand(_FullSpan, VsaStateFactoryBase.SENSEshared, ":FREQuency:SPAN:FULL");
        }
    }
    #endregion

    #region NameString
    
    /// <summary>
    /// Key strings for the application-level parameters. Changing a value changes the key, so saved
    /// state written under the old name is not matched.
    /// </summary>
    [DesignerCategory("")]
    public class NameStringApp
    {
        #region private Data
        //VSA sweepInfo properties
        public static readonly string ExportTraceNum = "ExportTraceNum";
        public static readonly string DataRegisterChanged = "DataRegisterChanged";
        public static readonly string IncludeTraceHdr = "IncludeTraceHeader";
        public static readonly string ImportRegNum = "ImportRegNum";
        public static readonly string DispInTrace = "DispInTrace";
        public static readonly string PlaybackEnabled = "PlaybackEnabled";
        public static readonly string BbiqEnabled = "BbiqEnabled";
        public static readonly string LicenseLevel = "LicenseLevel";
        public static readonly string CevmUlUncodedBerEnable = "CevmUlUncodedBerEnable";
        public static readonly string CevmUlCodedBerEnable = "CevmUlCodedBerEnable";
        public static readonly string VxaAFPEnabled = "VxaAFPEnabled";
        public static readonly string VxaBFPEnabled = "VxaBFPEnabled";
        /// <summary>
        /// MassMemory, NumDataRegisters and StepDataRegisters are declared as keys but get no
        /// parameter in AppStateFactory.
        /// </summary>
        public static readonly string MassMemory = "MassMemory";

        public static readonly string NumDataRegisters = "NumDataRegisters";
        public static readonly string StepDataRegisters = "StepDataRegisters";

        // demodulation settings of the LTE carriers
        public static readonly string DemodLTECellId = "DemodLTECellId";
        public static readonly string DemodLTECellIdMode = "DemodLTECellIdMode";
        public static readonly string DemodLTEHOMEnabled = "DemodLTEHOMEnabled";
        public static readonly string DemodLTELinkType = "DemodLTELinkType";
        public static readonly string DemodLTEPilotPRS = "DemodLTEPilotPRS";
        public static readonly string DemodLTEUseMulticarrierFilter = "DemodLTEUseMulticarrierFilter";
        public static readonly string DemodNBIoTAnalysisBoundary = "DemodNBIoTAnalysisBoundary";
        public static readonly string DemodNBIoTChanTypePerSubframe = "DemodNBIoTChanTypePerSubframe";
        public static readonly string DemodNBIoT_UL_U_Pusch_SubCarrier_Offset_Array = "DemodNBIoT_UL_U_Pusch_SubCarrier_Offset_Array";
        public static readonly string DemodNBIoT_UL_U_RUTones_Type_Array = "DemodNBIoT_UL_U_RUTones_Type_Array";
        public static readonly string DemodNBIoT_UL_U_SubCar_Spacing_Array = "DemodNBIoT_UL_U_SubCar_Spacing_Array";

        #endregion
    }
    #endregion

}
