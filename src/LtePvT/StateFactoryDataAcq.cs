/*
 * Builds the PvT data-acquisition parameters in a single constructor, setting each one's key,
 * range, default and save/recall behavior. Reported values such as the point count and the power
 * figures are excluded from save/recall, while user settings persist. The preselector adjust
 * parameter is reused from the dictionary when it already exists and is created otherwise. The two
 * internal preamp parameters are linked to SCPI commands only when an internal preamp is reported
 * available.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LtePvT
{
    [DesignerCategory("")]
    public class StateFactoryDataAcq : StateFactoryBase
    {
        /// <summary>
        /// The constructor creates every one of these fields except the preselector adjust, which
        /// may instead come from the dictionary.
        /// </summary>
        private IIntParameter m_AcqPoints;
        private IBooleanParameter m_AdcDither;
        private IBooleanParameter m_AdcDitherAuto;
        private IAmplitudeParameter m_MeanPwr;
        private IAmplitudeParameter m_PeakToMean;
        private IFrequencyParameter m_PreselAdjust;
        private IBooleanParameter m_InternalPreampOnOff;
        private IEnumParameter m_InternalPreampBand;

        public StateFactoryDataAcq(IDataDictionary data, String measNode) :
            base("StateFactoryDataAcq")
        {
            // The point count is a reported value: it starts at zero, cannot be negative and is
            // excluded from save/recall.
            m_AcqPoints = new IntParameter();
            m_AcqPoints.Key = NameStringDataAcq.AcqPoints;
            m_AcqPoints.MinValue = 0;
            m_AcqPoints.DefaultValue = 0;
            m_AcqPoints.Value = 0;
            m_AcqPoints.SaveRecallType = SaveRecallType.None;
           
            m_AdcDither = new BooleanParameter();
            m_AdcDither.Key = NameStringDataAcq.AdcDither;
            m_AdcDither.DefaultValue = false;
            m_AdcDither.Value = false;
            m_AdcDither.SaveRecallType = SaveRecallType.UserPersistent;

            m_AdcDitherAuto = new BooleanParameter();
            m_AdcDitherAuto.Key = NameStringDataAcq.AdcDitherAuto;
            m_AdcDitherAuto.DefaultValue = false;
            m_AdcDitherAuto.Value = false;
            m_AdcDitherAuto.SaveRecallType = SaveRecallType.UserPersistent;

            // Mean power and peak-to-mean share the range 0 to 1e6, start at zero and are excluded
            // from save/recall.
            m_MeanPwr = new AmplitudeParameter();
            m_MeanPwr.Key = NameStringDataAcq.MeanPwr;
            m_MeanPwr.MinValue = 0.0;
            m_MeanPwr.MaxValue = 1e6;
            m_MeanPwr.DefaultValue = 0.0;
            m_MeanPwr.Value = 0.0;
            m_MeanPwr.SaveRecallType = SaveRecallType.None;

            m_PeakToMean = new AmplitudeParameter();
            m_PeakToMean.Key = NameStringDataAcq.PeakToMean;
            m_PeakToMean.MinValue = 0.0;
            m_PeakToMean.MaxValue = 1e6;
            m_PeakToMean.DefaultValue = 0.0;
            m_PeakToMean.Value = 0.0;
            m_PeakToMean.SaveRecallType = SaveRecallType.None;

            // The lookup does not require the parameter to exist. When it is already registered,
            // that instance is shared and its existing settings are kept.
            m_PreselAdjust = data.SafeGetIfExists<IFrequencyParameter>("Preselector Adjust");

            if (m_PreselAdjust == null)
            {
                // A new parameter is built only when none exists. Its range spans the full double
                // range and its default is -999.999, which also overwrites the formatted value set
                // just above.
                m_PreselAdjust = new FrequencyParameter();
                m_PreselAdjust.Key = "Preselector Adjust";
                m_PreselAdjust.DisplayName = "Presel Adjust";
                m_PreselAdjust.FormattedValue = "1.0000 MHz";
                m_PreselAdjust.MinValue = Double.MinValue;
                m_PreselAdjust.MaxValue = Double.MaxValue;
                m_PreselAdjust.DefaultValue = -999.999;
                m_PreselAdjust.Value = m_PreselAdjust.DefaultValue;
                m_PreselAdjust.SaveRecallType = SaveRecallType.UserPersistent;
            }
            // Enabled is set in both cases, for a shared parameter and for a newly created one.
            m_PreselAdjust.Enabled = true;

            m_InternalPreampOnOff = new BooleanParameter();
            m_InternalPreampOnOff.Key = "Internal Preamp";
            // disabledState error message override -- SCPI Fix
            m_InternalPreampOnOff.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.INTERNAL_PREAMP_DISABLED) ;
            m_InternalPreampOnOff.DefaultValue = false;
            m_InternalPreampOnOff.Value = m_InternalPreampOnOff.DefaultValue;
            m_InternalPreampOnOff.SaveRecallType = SaveRecallType.UserPersistent;
            //By calling SetScpiCommand to link this parameter with SCPI node before
            //querying SCPI option.
            if (BriroDor.Utils.IoUtils.InternalPreampAvailable)
            {
                // Without an internal preamp the parameter is still created and persisted, but no
                // SCPI command is linked to it.
                SetScpiCommand(m_InternalPreampOnOff, ScpiStrings.SensPowRfGainStat, true);
            }

            // The band starts at Full, persists like the on/off state and follows the same
            // availability check before its SCPI command is linked.
            m_InternalPreampBand = new EnumParameter<PreampBand>();
            m_InternalPreampBand.Key = "Internal Preamp Band";
            m_InternalPreampBand.DefaultValue = PreampBand.Full;
            m_InternalPreampBand.Value = m_InternalPreampBand.DefaultValue;
            m_InternalPreampBand.SaveRecallType = SaveRecallType.UserPersistent;
            //By calling SetScpiCommand to link this parameter with SCPI node before
            //querying SCPI option.
            if (BriroDor.Utils.IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(m_InternalPreampBand, ScpiStrings.SensPowRfGainBand, true);
            }

        }
    }
}
