/*
 * Variant of the detector whose acquisition setup also gives the engine an RF input power range
 * for a single acquisition. The range is built fresh on each call from CentFreq and from the data
 * dictionary's range, peak-to-mean, mixer offset and external gain entries.
 */
using Keysight.SA.Data;
using BriroDor.DataManipulation;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements.WlanEvm
{
	public class RadioStdAutoDetectionPowerRanging : RadioStdAutoDetectionBase
	{
		private IRFInputPowerRange m_RFInputPowerRange;

		public RadioStdAutoDetectionPowerRanging( IMacSyncEngine theAcqEngine, IDataDictionary data ) : base( theAcqEngine, data ) { }

		protected override void SetupParameterIQAcquisition()
		{
			m_RFInputPowerRange = new RFInputPowerRange();
			m_RFInputPowerRange.NumAcquistions = 1;
			m_RFInputPowerRange.CenterFrequency[0] = CentFreq;
			m_RFInputPowerRange.PeakPower[0] = DDUtil.ExtractDoubleVal( m_data, NameStrings.RangeInDbm );
			m_RFInputPowerRange.PeakToAveragePowerRatio[0] = DDUtil.ExtractDoubleVal( m_data, "Peak To Mean Ratio For Standard" );
			m_RFInputPowerRange.MixerLevelOffset[0] = DDUtil.ExtractDoubleVal( m_data, "Mixer Level Offset" );
			m_RFInputPowerRange.RangingMode[0] = PowerRangingMode.SingleSegmentMode;

			// External gain is negated into attenuation, as SetupAttenParameters also does.
			m_RFInputPowerRange.ExternalAtten[0] = -1 * m_data.SafeGetValue<double>( NameStrings.ExtGainDb );

			m_acqEngine.Variables[IoStrings.PlatformDatabase].Value = PlatformDataBase;
			m_acqEngine.Variables[IoStrings.CenterFrequency].Value = CentFreq;
			m_acqEngine.Variables[IoStrings.RFInputPowerRange].Value = m_RFInputPowerRange;

			// Repeats the base setup's writes and helper order, with the power range added before
			// them.
			SetupIFBwParameters();
			SetAcqHandlerParameters();
			SetupAttenParameters();
		}
	}
}
