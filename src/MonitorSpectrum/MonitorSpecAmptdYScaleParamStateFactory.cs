/*
 * Builds the Y-axis amplitude settings for the monitor spectrum view: reference level, scale per
 * division, internal preamp on/off and band, reference position, and auto-scaling. The constructor
 * runs InitializeComponent, which creates four of these parameters and sets their display formats,
 * ranges and starting values. It then runs ConfigureComponent, which replaces their keys, adds
 * step and knob providers, creates the preamp band and reference position parameters, and binds
 * SCPI commands. Most parameters get two SCPI paths, one with VIEW1 and one without.
 */
using BriroDor.Application.ResourceCatalog;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.Measurements;

namespace BriroDor.Measurements.MonitorSpectrum
{
    /// <summary>
    /// This class defines the Amptd Y Scale softkey state.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class MonitorSpecAmptdYScaleParamStateFactory : StateFactoryBase
    {
		#region constructors
        /// <summary>
        /// constructor
        /// </summary>
        public MonitorSpecAmptdYScaleParamStateFactory()
            : base("MonitorSpecAmptdYScaleParamStateFactory")
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it sets properties on m_yRefValue,
            // m_yScalePerDiv, m_internalPreampOnOff and m_autoScaling, which are null until that
            // method creates them.
            ConfigureComponent();
        }
		#endregion
        #region Private data
        /// <summary>
        /// Reference level in dBm, limited to -250..250 and starting at 10.
        /// </summary>
        private Keysight.SA.Data.IAmplitudeParameter m_yRefValue;
        /// <summary>
        /// Scale per division in dB, limited to 0.10..20 and starting at 10.
        /// </summary>
        private Keysight.SA.Data.IRelativeAmplitudeParameter m_yScalePerDiv;
        private Keysight.SA.Data.IBooleanParameter m_internalPreampOnOff;
        private Keysight.SA.Data.IEnumParameter m_internalPreampBand;
        /// <summary>
        /// Unlike the four parameters above, this one and m_internalPreampBand are created in
        /// ConfigureComponent.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_yRefPosition;
        private Keysight.SA.Data.IBooleanParameter m_autoScaling;
        #endregion

		#region Initialize component
        private void InitializeComponent()
        {



            #region Instantiation

            //Instantiate owned data
            m_yRefValue = new AmplitudeParameter();
            m_yScalePerDiv = new RelativeAmplitudeParameter();
            m_internalPreampOnOff = new BooleanParameter();
            m_autoScaling = new BooleanParameter();

            #endregion

            #region Property initialization

            // Initializing the m_yRefValue dataobject
            m_yRefValue.CustomerVisible = true; // owned
            m_yRefValue.DefaultValue = 10;
            m_yRefValue.DisabledErrorMessage = "";
            m_yRefValue.DisplayName = SoftpanelResources.RefValue;
            m_yRefValue.DynamicMax = null;
            m_yRefValue.DynamicMin = null;
            m_yRefValue.EntryQuantizer = null;
            m_yRefValue.FormatString = "{0:A4}dBm";
            m_yRefValue.FormattedValue = "10.00 dBm";
            m_yRefValue.InternalUnit = Keysight.SA.Data.AntennaAmplitudeUnit.DBM;
            m_yRefValue.Key = "m_yRefValue";
            m_yRefValue.MaxValue = 250;
            m_yRefValue.MinValue = -250;
            m_yRefValue.NanAllowed = false;
            m_yRefValue.SaveRecallType = Keysight.SA.Data.SettingType.Immediate;
            _scpiExtender.SetScpiCommand(m_yRefValue, null);
            _scpiExtender.SetScpiQuery(m_yRefValue, null);
            m_yRefValue.Value = 10;

            // Initializing the m_yScalePerDiv dataobject
            m_yScalePerDiv.CustomerVisible = true; // owned
            m_yScalePerDiv.DefaultValue = 10;
            m_yScalePerDiv.DisabledErrorMessage = "";
            m_yScalePerDiv.DisplayName = SoftpanelResources.ScalePerDiv;
            m_yScalePerDiv.DynamicMax = null;
            m_yScalePerDiv.DynamicMin = null;
            m_yScalePerDiv.EntryQuantizer = null;
            m_yScalePerDiv.FormatString = "{0:A5}dB";
            m_yScalePerDiv.FormattedValue = "10.000 dB";
            m_yScalePerDiv.Key = "m_yScalePerDiv";
            m_yScalePerDiv.MaxValue = 20;
            m_yScalePerDiv.MinValue = 0.10;
            m_yScalePerDiv.NanAllowed = false;
            m_yScalePerDiv.SaveRecallType = Keysight.SA.Data.SettingType.Immediate;
            _scpiExtender.SetScpiCommand(m_yScalePerDiv, null);
            _scpiExtender.SetScpiQuery(m_yScalePerDiv, null);
            m_yScalePerDiv.Value = 10;

            // Initializing the m_internalPreampOnOff dataobject
            m_internalPreampOnOff.CustomerVisible = true; // owned
            m_internalPreampOnOff.DisabledErrorMessage = "";
            m_internalPreampOnOff.DisplayName = "";
            m_internalPreampOnOff.FormatProvider = null;
            m_internalPreampOnOff.FormattedValue = "Off";
            m_internalPreampOnOff.Key = "m_internalPreampOnOff";
            m_internalPreampOnOff.SaveRecallType = Keysight.SA.Data.SettingType.Immediate;
            _scpiExtender.SetScpiCommand(m_internalPreampOnOff, null);
            _scpiExtender.SetScpiQuery(m_internalPreampOnOff, null);
            m_internalPreampOnOff.Value = false;
            m_internalPreampOnOff.WrapAround = true;

            // Initializing the m_autoScaling dataobject
            m_autoScaling.CustomerVisible = true; // owned
            m_autoScaling.DefaultValue = true;
            m_autoScaling.DisabledErrorMessage = "";
            m_autoScaling.DisplayName = "";
            m_autoScaling.FormatProvider = null;
            m_autoScaling.FormattedValue = "On";
            m_autoScaling.Key = "m_autoScaling";
            m_autoScaling.SaveRecallType = SettingType.Immediate;
            _scpiExtender.SetScpiCommand(m_autoScaling, null);
            _scpiExtender.SetScpiQuery(m_autoScaling, null);
            m_autoScaling.Value = true;
            m_autoScaling.WrapAround = true;


            #endregion

            #region Registering Subfactories

            #endregion



        }

        private void ConfigureComponent()
        {
            #region Property Configuration

            // Initializing the YRefValue configuration
            m_yRefValue.Accuracy = AccuracyFactory.Fixed(2);
            // Overwrites the key "m_yRefValue" set in InitializeComponent, so lookups must use
            // "YRefValue".
            m_yRefValue.Key = "YRefValue";
            m_yRefValue.SaveRecallType = Keysight.SA.Data.SettingType.Immediate;
            m_yRefValue.StepProvider = new LinearSequenceProvider(10);
            m_yRefValue.RpgProvider = new LinearSequenceProvider(1);

            SetScpiCommand(m_yRefValue,
                            ":DISPlay:MONitor:VIEW1:WINDow1:TRACe<>:Y[:SCALe]:RLEVel", true, true);

            // Registers a second command path without VIEW1 for the same parameter, so both paths
            // read and write one value.
            SetScpiCommand(m_yRefValue,
                            ":DISPlay:MONitor:WINDow1:TRACe<>:Y[:SCALe]:RLEVel", true, true);

            // Initializing the YScalePerDiv configuration
            m_yScalePerDiv.Accuracy = AccuracyFactory.Fixed(1);
            m_yScalePerDiv.Key = "YScalePerDiv";
            m_yScalePerDiv.SaveRecallType = Keysight.SA.Data.SettingType.Immediate;
            m_yScalePerDiv.StepProvider = new LinearSequenceProvider(10);
            m_yScalePerDiv.RpgProvider = new LinearSequenceProvider(1);

            SetScpiCommand(m_yScalePerDiv,
                            ":DISPlay:MONitor:VIEW1:WINDow1:TRACe<>:Y[:SCALe]:PDIVision", true, true);

            SetScpiCommand(m_yScalePerDiv,
                            ":DISPlay:MONitor:WINDow1:TRACe<>:Y[:SCALe]:PDIVision", true, true);

            // Initializing the Internal Preamp configuration
            // scpi

            m_internalPreampOnOff.Key = "Internal Preamp";
            // Replaces the empty message from InitializeComponent with the not-available text
            // shown when the key is disabled.
            m_internalPreampOnOff.DisabledErrorMessage = ApplicationResourceHelper.
                GetMessage(ResourceCatalog.files.Common.CommonResources.MsgKeyNotAvailableInst);
            m_internalPreampOnOff.SaveRecallType = Keysight.SA.Data.SettingType.Immediate;

            // The preamp parameters always exist, but they get SCPI commands only when the
            // instrument reports an internal preamp.
            if (IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(m_internalPreampOnOff,
                    ScpiStrings.SensPowRfGainStat, true, true);
            }

            //Band
            m_internalPreampBand = new Keysight.SA.Data.EnumParameter<BriroDor.Types.PreampBand>(true);
            m_internalPreampBand.DefaultValue = PreampBand.Low;
            m_internalPreampBand.Key = "Internal Preamp Band";
            // Copies the default so the band starts at Low.
            m_internalPreampBand.Value = m_internalPreampBand.DefaultValue;
            m_internalPreampBand.SaveRecallType = Keysight.SA.Data.SettingType.Immediate;
            if (IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(m_internalPreampBand, ScpiStrings.SensPowRfGainBand, true, true);
            }
            // Initializing the Y Reference Position
            m_yRefPosition = new Keysight.SA.Data.EnumParameter<BriroDor.Types.YRefPosition>(true);
            m_yRefPosition.DefaultValue = YRefPosition.Top;
            m_yRefPosition.Key = "YRefPosition";
            m_yRefPosition.SaveRecallType = Keysight.SA.Data.SettingType.Immediate;
            m_yRefPosition.Value = YRefPosition.Top;
            SetScpiCommand(m_yRefPosition,
                            ":DISPlay:MONitor:VIEW1:WINDow1:TRACe<>:Y[:SCALe]:RPOSition", true, true);

            SetScpiCommand(m_yRefPosition,
                            ":DISPlay:MONitor:WINDow1:TRACe<>:Y[:SCALe]:RPOSition", true, true);

            //auto
            m_autoScaling.DefaultValue = true;
            // Replaces the key "m_autoScaling" from InitializeComponent.
            m_autoScaling.Key = NameStrings.AutoScale;
            m_autoScaling.Value = true;
            m_autoScaling.SaveRecallType = Keysight.SA.Data.SettingType.Immediate;
            SetScpiCommand(m_autoScaling,
                            ":DISPlay:MONitor:VIEW1:WINDow1:TRACe<>:Y[:SCALe]:COUPle", true, true);

            SetScpiCommand(m_autoScaling,
                            ":DISPlay:MONitor:WINDow1:TRACe<>:Y[:SCALe]:COUPle", true, true);


            #endregion
        }


        #endregion
    }
}
