/*
 * Supplies the per-trace x-axis scaling and complex flags used by peak searches, and runs three
 * automatic front-end setups: attenuation, RF power ranging and front-end gain. Each setup copies
 * current parameter values into its measurement operation object under the shared
 * DataObject.SyncRoot lock, calls Operate, then writes the results back into parameters. All three
 * setups can write a peak power into m_peakPowerHolder. The attenuation and ranging paths clear
 * m_enforceAutoAtten after running, so a forced run happens only once.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.Orfs
{
	public partial class OrfsMeasurement : MeasurementBase
	{
		/// <summary>
		/// Returns the x spacing per point for a trace index. Index 2 depends on the measurement
		/// type, and indexes 4 and 5 spread the span over the limit mask points. For example, a
		/// span of 1e6 over 101 points gives 1e4. Unlisted indexes get 1.0.
		/// </summary>
		protected virtual double GetXMagnifierOfTrace(int index)
		{
			return index switch
			{
				0 => m_macMeas.SampleRate, 
				2 => (m_measType.Value == BriroDor.MAC.Orfs.MeasType.Modulation) ? (0.000576923076923077 / (m_macMeas.SingleOffsetModulationTrace.Length - 1)) : (0.004615384615384616 / (m_macMeas.SingleOffsetSwitchingTrace.Length - 1)), 
				3 => 0.004615384615384616 / (m_macMeas.SingleOffsetSwitchingTrace.Length - 1), 
				4 => m_span.Value / (double)(m_limitMaskTrace.Length - 1), 
				5 => m_span.Value / (double)(m_limitMaskTrace.Length - 1), 
				_ => 1.0, 
			};
		}

		/// <summary>
		/// Only trace 0 is treated as complex, and it is also the only trace scaled by the sample
		/// rate.
		/// </summary>
		protected virtual bool IsComplexTrace(int index)
		{
			if (index == 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Copies the trace into a reusable buffer and runs the shared peak search on it. For
		/// traces 4 and 5 it then adds the swept start frequency to every element whose position
		/// satisfies i % 3 == 2. A result shorter than three values is returned unshifted.
		/// </summary>
		protected override ListValue CalcDataPeak(int index, double threshold, double excursion, CalcDataPeakType peakType, CalcDataPeakLineType lineType, ListValue trace, double xMagnifier, bool isComplex)
		{
			CopyToArrayForCalcData(trace, ref _traceCalcDataPeak);
			double[] array = CalcCompPeakMethod.ExecPeaks(threshold, excursion, peakType, _traceCalcDataPeak, _traceCalcDataPeak.Length, xMagnifier, isComplex);
			if (index == 4 || 5 == index)
			{
				if (array.Length < 3)
				{
					return new ListValue(array);
				}
				for (int i = 0; i < array.Length; i++)
				{
					if (i % 3 == 2)
					{
						array[i] = m_sweptStartFrequency.Value + array[i];
					}
				}
			}
			return new ListValue(array);
		}

		/// <summary>
		/// Decides from the platform and attenuation settings whether auto attenuation runs. When
		/// it does not, m_peakPowerHolder gets -999.0 instead of a measured peak.
		/// </summary>
		private void AutoAtten()
		{
			bool autoAttenRequired = AttenParamFactory.AutoAttenRequired(m_platformDatabase, m_elecAttenAvailable.Value, m_elecAttenOn.Value, m_enforceAutoAtten.Value, (PreAdjustAttenMethod)(object)m_preAdjustAtten.Value, m_internalPreamp.Value, m_isAutoRangingEnabled.Value);
			if (autoAttenRequired)
			{
				AttenCombinationType type = AttenParamFactory.GetAttenCombinationType(m_elecAttenAvailable.Value, m_elecAttenOn.Value, m_enforceAutoAtten.Value, (PreAdjustAttenMethod)(object)m_preAdjustAtten.Value);
				DoAutoAttenation(type);
				m_enforceAutoAtten.Value = false;
				m_peakPowerHolder.Value = m_attenAndMaxPower.PeakPower;
			}
			else
			{
				m_peakPowerHolder.Value = -999.0;
			}
		}

		private void DoAutoAttenation(AttenCombinationType attCombType)
		{
			// Current parameter values are read under the shared data lock. The fixed settings
			// below and the Operate call sit outside it.
			lock (Keysight.SA.Data.DataObject.SyncRoot)
			{
				m_autoAttenMop.CentFreq = m_centerFreq.Value;
				m_autoAttenMop.MAttenInitValue = m_mechAtten.Value;
				m_autoAttenMop.IfGainHigh = m_ifGainState.Value;
				m_autoAttenMop.InfoBw = 1.5e+06;
				m_autoAttenMop.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(_dataDictionary, true);
			}
			m_autoAttenMop.AcqDataType = AcquisitionDataType.SweptBuckets;
			m_autoAttenMop.PowerSearchMode = PowerSearchModeType.modePEAK;
			m_autoAttenMop.MixerInputLevel = BEST_MIXER_INPUT_LEVEL;
			m_autoAttenMop.RangeType = AttenRangeType.TOI;
			m_autoAttenMop.SweepTime = 0.004615384615384616;
			m_autoAttenMop.Rbw = 8000000.0;
			m_autoAttenMop.Span = 0.0;
			m_autoAttenMop.DetectorMode = BriroDor.MAC.PhysicsEnums.DetectorMode.Positive;
			m_autoAttenMop.AttenCombination = attCombType;
			m_autoAttenMop.IsDitherOn = false;
			m_autoAttenMop.IsPartialCalc = false;
			m_autoAttenMop.PeakToMeanMode = PeakToMeanType.Measured;
			m_attenAndMaxPower = m_autoAttenMop.Operate();
			lock (Keysight.SA.Data.DataObject.SyncRoot)
			{
				// The computed attenuations are written back only when pre-adjust is not off or an
				// auto run was forced. Otherwise the result stays only in m_attenAndMaxPower,
				// whose peak power AutoAtten still reads.
				if (!object.Equals(m_preAdjustAtten.Value, PreAdjustAttenMethod.PreAdjustAttenOff) || m_enforceAutoAtten.Value)
				{
					m_autoCalcElecAtten.Value = m_attenAndMaxPower.EAttenValue;
					m_autoCalcMechAtten.Value = m_attenAndMaxPower.MAttenValue;
				}
			}
		}

		/// <summary>
		/// When ranging is not required, nothing is written, so m_peakPowerHolder keeps its
		/// previous value.
		/// </summary>
		private void AutoPowerRanging()
		{
			bool powerRangingRequired = AttenParamFactory.AutoPowerRangingRequired(m_data["PlatformDatabase"] as Hashtable, m_enforceAutoAtten.Value, (PreAdjustAttenMethod)(object)m_preAdjustAtten.Value, m_isAutoRangingEnabled.Value);
			if (powerRangingRequired)
			{
				DoPowerRanging();
				m_enforceAutoAtten.Value = false;
			}
		}

		private void DoPowerRanging()
		{
			lock (Keysight.SA.Data.DataObject.SyncRoot)
			{
				m_AutoPowerRangingMop.GeneralSetup(m_measMode, m_centerFreq.Value, ifGainHigh: false, 1.5e+06);
				m_AutoPowerRangingMop.PeakPower = m_data.SafeGetValue<double>("RangeInDbm");
			}
			BriroDor.Measurements.MeasurementOperation.AutoPowerRanging.AutoRangeResults autoRangeResults = m_AutoPowerRangingMop.Operate();
			// The ranged peak power is stored both in the AutoCalcRFInputPowerRange parameter and
			// in m_peakPowerHolder.
			m_data.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange").Value = autoRangeResults.PeakPower;
			m_peakPowerHolder.Value = autoRangeResults.PeakPower;
		}

		protected void AutoFeGain()
		{
			// With no operation object, debug builds assert and the method returns without
			// touching the gain settings.
			if (m_AutoFeGainMop == null)
			{
				AssertUtil.DebugAssert("Unable to create m_AutoFeGainMop.", m_AutoFeGainMop != null);
				return;
			}
			lock (Keysight.SA.Data.DataObject.SyncRoot)
			{
				m_AutoFeGainMop.GeneralSetup(MeasMode.EDGE, m_centerFreq.Value, m_ifGainState.Value, InputOutputUtility.GetExtGainValue(_dataDictionary, true), 1.5e+06);
			}
			// The results are kept in m_AutoRangeResults, and then the gain, preamp state and peak
			// power are copied into their parameters.
			m_AutoRangeResults = m_AutoFeGainMop.Operate();
			_ = m_AutoRangeResults.RangeSuccess;
			m_FeGain.Value = m_AutoRangeResults.FeGain;
			m_MPAdapterPreamp.Value = m_AutoRangeResults.MpaPreAmpState;
			m_peakPowerHolder.Value = m_AutoRangeResults.PeakPower;
		}
	}
}
