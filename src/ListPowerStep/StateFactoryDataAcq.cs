/*
 * Builds the settings and result parameters for list power step data acquisition and binds the
 * settable ones to SCPI commands. The constructor creates ADC dither, acquisition mode, detector
 * and power result parameters locally. It takes the preselector adjust and internal preamp
 * parameters from the supplied data dictionary when present, so they are shared with whatever else
 * holds them. After every field is assigned, Initialize registers the commands under the
 * "[:SENSe]:LPSTep" node. The preamp commands are registered only when the instrument reports an
 * internal preamp.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.Types;
using System.ComponentModel;

namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>
    /// An empty designer category keeps design-time tooling from opening this class in a designer
    /// view.
    /// </summary>
    [DesignerCategory("")]
    public class StateFactoryDataAcq : StateFactoryBase
    {
        private IEnumParameter m_DataAcqMode;
        private IIntParameter m_AcqPoints;
        private IBooleanParameter m_AdcDither;
        private IBooleanParameter m_AdcDitherAuto;
        private IEnumParameter m_DetectorMode;
        private IAmplitudeParameter m_MaxPwr;
        private IAmplitudeParameter m_MinPwr;
        private IAmplitudeParameter m_MeanPwr;
        private IAmplitudeParameter m_MeanCurrentPwr;
        private IRelativeAmplitudeParameter m_PeakToMean;
        private IAmplitudeParameter m_MaxCurrentRfEnvPwr;
        private IFrequencyParameter m_PreselAdjust;
        private IBooleanParameter m_InternalPreampOnOff;
        private IEnumParameter m_InternalPreampBand;

        /// <summary>
        /// The data dictionary is read only to look up the three shared parameters; all the others
        /// are created fresh for each instance.
        /// </summary>
        public StateFactoryDataAcq(IDataDictionary data) : base("StateFactoryDataAcq")
        {
            //AcqPoints
            m_AcqPoints = new IntParameter();
            // Acquisition points cannot go below zero and start at zero.
            m_AcqPoints.Key = "LPS_ActualAcqPoints";
            m_AcqPoints.MinValue = 0;
            m_AcqPoints.DefaultValue = 0;
            m_AcqPoints.Value = 0;
            m_AcqPoints.SaveRecallType = SaveRecallType.AdvancedModeSetting;

            //AdcDither[:STATe] ADC:DITHER
            m_AdcDither = new BooleanParameter();
            m_AdcDither.Key = "LPS_AdcDither";
            m_AdcDither.DefaultValue = false;
            m_AdcDither.Value = false;
            m_AdcDither.SaveRecallType = SaveRecallType.AdvancedModeSetting;

            //AdcDitherAuto[:STATe] ADC:DITHER:AUTO
            m_AdcDitherAuto = new BooleanParameter();
            m_AdcDitherAuto.Key = "LPS_AdcDitherAuto";
            m_AdcDitherAuto.DefaultValue = false;
            m_AdcDitherAuto.Value = false;
            m_AdcDitherAuto.SaveRecallType = SaveRecallType.AdvancedModeSetting;

            //Acquisition Mode
            m_DataAcqMode = new EnumParameter<DataAcqMode>(false, null);
            m_DataAcqMode.Key = "DataAcqMode";
            // Only IqCapture and SweptBucket are added as members, so these are the only two modes
            // this parameter offers.
            m_DataAcqMode.Members.Add(new EnumMemberInfo(DataAcqMode.IqCapture, "IQ", "IQ", 0, true, true));
            m_DataAcqMode.Members.Add(new EnumMemberInfo(DataAcqMode.SweptBucket, "Swept", "SWEPt", 1, true, true));
            m_DataAcqMode.DefaultValue = DataAcqMode.SweptBucket;
            m_DataAcqMode.Value = DataAcqMode.SweptBucket;
            m_DataAcqMode.SaveRecallType = SaveRecallType.AdvancedModeSetting;
            // The mode is hidden from the customer but still saved and recalled, and it still gets
            // a SCPI command below.
            m_DataAcqMode.CustomerVisible = false;

            //Detector Mode
            m_DetectorMode = new EnumParameter<Detector>(true, null);
            m_DetectorMode.Key = "Detector";
            m_DetectorMode.DefaultValue = Detector.Average;
            m_DetectorMode.Value = m_DetectorMode.DefaultValue;
            m_DetectorMode.SaveRecallType = SaveRecallType.AdvancedModeSetting;

            // The max, min, mean and mean current powers share the same bounds of -1000000 to
            // 1000000 and a zero default, and they display in dBm.
            m_MaxPwr = new AmplitudeParameter();
            m_MaxPwr.Key = "LPS_MaxPwr";
            m_MaxPwr.MinValue = -1000000;
            m_MaxPwr.MaxValue = 1000000;
            m_MaxPwr.DefaultValue = 0;
            m_MaxPwr.Value = 0;
            m_MaxPwr.FormatString = "{0:A5}dBm";
            m_MaxPwr.SaveRecallType = SaveRecallType.AdvancedModeSetting;

            m_MinPwr = new AmplitudeParameter();
            m_MinPwr.Key = "LPS_MinPwr";
            m_MinPwr.MinValue = -1000000;
            m_MinPwr.MaxValue = 1000000;
            m_MinPwr.DefaultValue = 0;
            m_MinPwr.Value = 0;
            m_MinPwr.FormatString = "{0:A5}dBm";
            m_MinPwr.SaveRecallType = SaveRecallType.AdvancedModeSetting;

            m_MeanPwr = new AmplitudeParameter();
            m_MeanPwr.Key = "LPS_MeanPwr";
            m_MeanPwr.MinValue = -1000000;
            m_MeanPwr.MaxValue = 1000000;
            m_MeanPwr.DefaultValue = 0;
            m_MeanPwr.Value = 0;
            m_MeanPwr.FormatString = "{0:A5}dBm";
            m_MeanPwr.SaveRecallType = SaveRecallType.AdvancedModeSetting;

            m_MeanCurrentPwr = new AmplitudeParameter();
            m_MeanCurrentPwr.Key = "LPS_MeanCurrentPwr";
            m_MeanCurrentPwr.MinValue = -1000000;
            m_MeanCurrentPwr.MaxValue = 1000000;
            m_MeanCurrentPwr.DefaultValue = 0;
            m_MeanCurrentPwr.Value = 0;
            m_MeanCurrentPwr.FormatString = "{0:A5}dBm";
            m_MeanCurrentPwr.SaveRecallType = SaveRecallType.AdvancedModeSetting;

            m_PeakToMean = new RelativeAmplitudeParameter();
            m_PeakToMean.Key = "LPS_PeakToMean";
            // The floor of 0 dB fits a peak-to-mean ratio, because a peak is never below its mean.
            m_PeakToMean.MinValue = 0;
            m_PeakToMean.MaxValue = 1000000;
            m_PeakToMean.DefaultValue = 0;
            m_PeakToMean.Value = 0;
            m_PeakToMean.FormatString = "{0:A5}dB";
            m_PeakToMean.SaveRecallType = SaveRecallType.AdvancedModeSetting;

            m_MaxCurrentRfEnvPwr = new AmplitudeParameter();
            m_MaxCurrentRfEnvPwr.Key = "LPS_MaxCurrentRfEnvPwr";
            // Unlike the other power results, this value has no practical bounds, and its default
            // is negative instead of zero.
            m_MaxCurrentRfEnvPwr.MinValue = double.MinValue;
            m_MaxCurrentRfEnvPwr.MaxValue = double.MaxValue;
            m_MaxCurrentRfEnvPwr.DefaultValue = -999.999;
            m_MaxCurrentRfEnvPwr.Value = m_MaxCurrentRfEnvPwr.DefaultValue;
            m_MaxCurrentRfEnvPwr.FormatString = "{0:A5}dBm";
            m_MaxCurrentRfEnvPwr.SaveRecallType = SaveRecallType.AdvancedModeSetting;

            // If the dictionary yields null, a local parameter with the same key and an unlimited
            // range is built instead.
            m_PreselAdjust = data.SafeGetIfExists<IFrequencyParameter>("Preselector Adjust");
            if (m_PreselAdjust == null)
            {
                m_PreselAdjust = new FrequencyParameter();
                m_PreselAdjust.Key = "Preselector Adjust";
                m_PreselAdjust.DisplayName = Application.ResourceCatalog.SoftpanelResources.PreselAdjust;
                m_PreselAdjust.FormattedValue = "1.0000 MHz";
                m_PreselAdjust.MinValue = double.MinValue;
                m_PreselAdjust.MaxValue = double.MaxValue;
                m_PreselAdjust.DefaultValue = 0;
                m_PreselAdjust.Value = m_PreselAdjust.DefaultValue;
                m_PreselAdjust.SaveRecallType = SaveRecallType.AdvancedModeSetting;
            }
            // This is set after the null check, so it disables the parameter whether it came from
            // the dictionary or was created here.
            m_PreselAdjust.Enabled = false;

            m_InternalPreampOnOff = data.SafeGetIfExists<IBooleanParameter>("Internal Preamp");
            if (m_InternalPreampOnOff == null)
            {
                m_InternalPreampOnOff = new BooleanParameter();
                m_InternalPreampOnOff.DefaultValue = false;
                m_InternalPreampOnOff.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.Available);
                m_InternalPreampOnOff.Value = m_InternalPreampOnOff.DefaultValue;
                m_InternalPreampOnOff.SaveRecallType = SaveRecallType.AdvancedModeSetting;
            }
            // The key is assigned outside the null branch, so a newly built parameter also gets
            // it. A parameter from the dictionary is given the same key it was looked up by.
            m_InternalPreampOnOff.Key = "Internal Preamp";

            m_InternalPreampBand = data.SafeGetIfExists<IEnumParameter>("Internal Preamp Band");
            if (m_InternalPreampBand == null)
            {
                // A new band parameter defaults to PreampBand1 when the dictionary has none.
                m_InternalPreampBand = new EnumParameter<PreampBand>(true, null);
                m_InternalPreampBand.DefaultValue = PreampBand.PreampBand1;
                m_InternalPreampBand.Value = m_InternalPreampBand.DefaultValue;
                m_InternalPreampBand.SaveRecallType = SaveRecallType.AdvancedModeSetting;
            }
            m_InternalPreampBand.Key = "Internal Preamp Band";

            // This must run last because SetupScpiCommand reads the fields. Calling it earlier
            // would pass unassigned parameters to SetScpiCommand.
            Initialize();
        }       

        private void Initialize()
        {
            // Every command below is built by appending to this root, for example
            // "[:SENSe]:LPSTep:ADC:DITHer[:STATe]".
            string node = "[:SENSe]:LPSTep";
            SetupScpiCommand(node);            
        }

        /// <summary>
        /// The root node is taken as an argument, so the same set of bindings can be built under
        /// any node passed in. Acquisition points and the power result parameters get no command
        /// here.
        /// </summary>
        protected void SetupScpiCommand(string node)
        {
            SetScpiCommand(m_AdcDither, node + ":ADC:DITHer[:STATe]", true, true);
            SetScpiCommand(m_AdcDitherAuto, node + ":ADC:DITHer:AUTO[:STATe]", true, true);
            // When no internal preamp is available, both preamp parameters still exist but are
            // reachable by no SCPI command from this class.
            if (IoUtils.InternalPreampAvailable)
            {
                // The suffix comes from a shared string constant, so the full command depends on
                // ScpiStrings and not on this file.
                SetScpiCommand(m_InternalPreampOnOff, node + ScpiStrings.SensPowRfGainStat, true, true);
                SetScpiCommand(m_InternalPreampBand, node + ScpiStrings.SensPowRfGainBand, true, true);
            }
            SetScpiCommand(m_DetectorMode, node + ":DETector[:FUNCtion]", true, true);
            // The acquisition mode is bound last, to node + ":ACQuisition:MODE", even though the
            // mode is hidden from the customer.
            SetScpiCommand(m_DataAcqMode, node + ":ACQuisition:MODE", true, true);
        }
    }
}
