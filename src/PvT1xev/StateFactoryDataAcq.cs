/*
 * Builds the data-acquisition parameters for this measurement: actual acquisition points, ADC
 * dither flags, mean power and peak-to-mean values, preselector adjust, and the internal preamp
 * switch and band. The constructor creates each parameter in turn and sets its key, limits,
 * default, starting value and save/recall type. Preselector adjust is taken from the shared data
 * dictionary when an entry exists and is only built here as a fallback. The two preamp parameters
 * get SCPI commands only when IoUtils reports an internal preamp. NameStringDataAcq holds key
 * strings that match the literals the constructor uses.
 */
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements.PvT1xev
{
    [DesignerCategory("Do not Create Designer")]
    public class StateFactoryDataAcq : StateFactoryBase
    {
        private IIntParameter m_AcqPoints;
        private IBooleanParameter m_AdcDither;
        private IBooleanParameter m_AdcDitherAuto;

        private IAmplitudeParameter m_MeanPwr;
        private IAmplitudeParameter m_PeakToMean;

        private IFrequencyParameter m_PreselAdjust;

        private IBooleanParameter 	m_InternalPreampOnOff;		// Internal Preamplifier on/off
        private IEnumParameter		m_InternalPreampBand;		// Preamplifier Band

        public StateFactoryDataAcq(IDataDictionary data) : base("StateFactoryDataAcq")
        {
            // Its Value is set to the default after the limits, so it starts at 0. NoSave leaves
            // it out of saved state, as with the mean-power and peak-to-mean values.
            m_AcqPoints = new IntParameter();
            m_AcqPoints.Key = "PVT_ActualAcqPoints";
            m_AcqPoints.MinValue = 0;
            m_AcqPoints.DefaultValue = 0;
            m_AcqPoints.Value = 0;
            m_AcqPoints.SaveRecallType = SaveRecallType.NoSave;

            m_AdcDither = new BooleanParameter();
            m_AdcDither.Key = "PVT_AdcDither";
            m_AdcDither.DefaultValue = false;
            m_AdcDither.Value = false;
            // Dependent save type is used for both dither flags, the preamp parameters and the
            // fallback preselector adjust.
            m_AdcDither.SaveRecallType = SaveRecallType.Dependent;

            m_AdcDitherAuto = new BooleanParameter();
            m_AdcDitherAuto.Key = "PVT_AdcDitherAuto";
            m_AdcDitherAuto.DefaultValue = false;
            m_AdcDitherAuto.Value = false;
            m_AdcDitherAuto.SaveRecallType = SaveRecallType.Dependent;

            m_MeanPwr = new AmplitudeParameter();
            m_MeanPwr.Key = "PVT_MeanPwr";
            m_MeanPwr.MinValue = 0;
            // Mean power and peak-to-mean share the same 0 to 1000000 range and a start value of
            // 0.
            m_MeanPwr.MaxValue = 1000000;
            m_MeanPwr.DefaultValue = 0;
            m_MeanPwr.Value = 0;
            m_MeanPwr.SaveRecallType = SaveRecallType.NoSave;

            m_PeakToMean = new AmplitudeParameter();
            m_PeakToMean.Key = "PVT_PeakToMean";
            m_PeakToMean.MinValue = 0;
            m_PeakToMean.MaxValue = 1000000;
            m_PeakToMean.DefaultValue = 0;
            m_PeakToMean.Value = 0;
            m_PeakToMean.SaveRecallType = SaveRecallType.NoSave;

            // The as cast gives null when the lookup returns nothing or an entry that is not a
            // frequency parameter. Either case leads to the local fallback below.
            m_PreselAdjust = data["Preselector Adjust"] as IFrequencyParameter;
            if (m_PreselAdjust == null)
            {
                m_PreselAdjust = new FrequencyParameter();
                m_PreselAdjust.Key = "Preselector Adjust";
                m_PreselAdjust.DisplayName = "Presel Adjust";
                m_PreselAdjust.FormattedValue = "1.0000 MHz";
                // The full double range places no bound on the value. Value is then set from
                // DefaultValue so the two agree.
                m_PreselAdjust.MinValue = double.MinValue;
                m_PreselAdjust.MaxValue = double.MaxValue;
                m_PreselAdjust.DefaultValue = -999.999;
                m_PreselAdjust.Value = m_PreselAdjust.DefaultValue;
                m_PreselAdjust.SaveRecallType = SaveRecallType.Dependent;
            }
            // This runs on both paths, so a preselector adjust taken from the dictionary is turned
            // on here even if it was disabled before.
            m_PreselAdjust.Enabled = true;

			//----------------------------
			// Internal Preamplifier On/Off
			//----------------------------
			m_InternalPreampOnOff				= new BooleanParameter();
			m_InternalPreampOnOff.Key			= "Internal Preamp";
			// DisabledErrorMessage uses the common ModeError resource text, which the parameter
			// holds for when it is disabled.
			m_InternalPreampOnOff.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.ModeError);
			m_InternalPreampOnOff.DefaultValue	= false;
			m_InternalPreampOnOff.Value			= m_InternalPreampOnOff.DefaultValue;
			m_InternalPreampOnOff.SaveRecallType = SaveRecallType.Dependent;
			// Without an internal preamp the parameter still exists with its false default but
			// gets no SCPI command.
			if (IoUtils.InternalPreampAvailable)
			{
				SetScpiCommand(m_InternalPreampOnOff, ScpiStrings.SensPowRfGainStat, true, true);
			}

			//----------------------------
			// Preamplifier Band
			//----------------------------
			m_InternalPreampBand				= new EnumParameter<PreampBand>(true, null);
			m_InternalPreampBand.Key			= "Internal Preamp Band";
			m_InternalPreampBand.DefaultValue	= PreampBand.Full;
			m_InternalPreampBand.Value			= m_InternalPreampBand.DefaultValue;
			m_InternalPreampBand.SaveRecallType = SaveRecallType.Dependent;
			// This uses the same hardware check as the on/off switch, so band and switch either
			// both get SCPI commands or neither does.
			if (IoUtils.InternalPreampAvailable)
			{
				SetScpiCommand(m_InternalPreampBand, ScpiStrings.SensPowRfGainBand, true, true);
			}
        }
    }

    /// <summary>
    /// These constants must stay identical to the key literals in StateFactoryDataAcq. Changing one
    /// side alone breaks lookups by name.
    /// </summary>
    [DesignerCategory("Do not Create Designer")]
    public class NameStringDataAcq
    {
        public const string AcqPoints = "PVT_ActualAcqPoints";
        public const string AdcDither = "PVT_AdcDither";
        public const string AdcDitherAuto = "PVT_AdcDitherAuto";
        public const string MeanPwr = "PVT_MeanPwr";
        public const string PeakToMean = "PVT_PeakToMean";
        public const string MaxCurrentPwr = "PVT_MaxCurrentPwr";
    }

}
