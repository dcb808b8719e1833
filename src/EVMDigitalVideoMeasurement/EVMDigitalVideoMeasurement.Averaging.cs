/*
 * Folds each new measurement pass into running averages and publishes the results. Scalar results
 * are read from the data dictionary under the NAvg keys, averaged into fields that persist between
 * calls (dB quantities are averaged in linear units and converted back), and written to the
 * matching display parameters. Per-carrier and trace arrays are averaged into their _Avg buffers
 * in the same way. With averaging off, each value is copied straight through instead. Either way,
 * the amplitude response can be normalized against a stored reference trace, peak-to-peak figures
 * are taken, and every buffer is published as a list vector.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;

using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Graph;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.BackusDsp;
using Agilent.TMFramework.UserIntegration;
using uC = Agilent.TMFramework.UserIntegration.UserControl;

using MeasDescription = BriroDor.Application.MeasurementDescription;
using MeasApplication = BriroDor.Application.MeasurementApplication;
using uIC = Agilent.TMFramework.UserIntegration.UserControl;
using unitDesc = BriroDor.Graph.UnitDescription;
using BriroDor.GpsaTypes;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using System.Collections.Concurrent;
using Keysight.SA.Data;
using Keysight.Ccl.Api;


namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
	public partial class EVMDigitalVideoMeasurement : MeasurementBase, IIQCaptureMeasurement
	{
		/// <summary>
		/// Called once per pass; the running averages it updates are weighted by
		/// _averageCounter.Value, so that counter must already reflect the current pass before this
		/// runs.
		/// </summary>
		private void Average()
		{
			// Parameters come in pairs: the NAvg key holds this pass's raw value and the other key
			// receives the value shown to the user.
			IDoubleParameter csc = DataDictionary.SafeGet<IDoubleParameter>("ChannelPower");
			IDoubleParameter chnp = DataDictionary.SafeGet<IDoubleParameter>("ChannelPowerNAvg");

			IDoubleParameter imcdm = DataDictionary.SafeGet<IDoubleParameter>("dvbMER");
			IDoubleParameter imcdf = DataDictionary.SafeGet<IDoubleParameter>("dvbMERNAvg");

			IDoubleParameter idem = DataDictionary.SafeGet<IDoubleParameter>("dvbEVM");
			IDoubleParameter idef = DataDictionary.SafeGet<IDoubleParameter>("dvbEVMNAvg");

			IDoubleParameter isnrm = DataDictionary.SafeGet<IDoubleParameter>("dvbSNR");
			IDoubleParameter isnrf = DataDictionary.SafeGet<IDoubleParameter>("dvbSNRNAvg");

			IDoubleParameter idpmm = DataDictionary.SafeGet<IDoubleParameter>("dvbPJ");
			IDoubleParameter idpmf = DataDictionary.SafeGet<IDoubleParameter>("dvbPJNAvg");

			IDoubleParameter idfem = DataDictionary.SafeGet<IDoubleParameter>("dvbFrequencyError");
			IDoubleParameter idfef = DataDictionary.SafeGet<IDoubleParameter>("dvbFrequencyErrorNAvg");

			IDoubleParameter idcem = DataDictionary.SafeGet<IDoubleParameter>("dvbClockError");
			IDoubleParameter idcef = DataDictionary.SafeGet<IDoubleParameter>("dvbClockErrorNAvg");

			IDoubleParameter iqm = DataDictionary.SafeGet<IDoubleParameter>("dvbQE");
			IDoubleParameter iqf = DataDictionary.SafeGet<IDoubleParameter>("dvbQENAvg");
			IDoubleParameter imm = DataDictionary.SafeGet<IDoubleParameter>("dvbAI");
			IDoubleParameter imf1 = DataDictionary.SafeGet<IDoubleParameter>("dvbAINAvg");
			IDoubleParameter im = DataDictionary.SafeGet<IDoubleParameter>("dvbAIdB");
			IDoubleParameter imf = DataDictionary.SafeGet<IDoubleParameter>("dvbAIdBNAvg");
			IDoubleParameter ircm = DataDictionary.SafeGet<IDoubleParameter>("dvbCS");
			IDoubleParameter ircf = DataDictionary.SafeGet<IDoubleParameter>("dvbCSNAvg");

			IDoubleParameter itpsm = DataDictionary.SafeGet<IDoubleParameter>("dvbTPSPowerRatio");
			IDoubleParameter itpsf = DataDictionary.SafeGet<IDoubleParameter>("dvbTPSPowerRatioNAvg");
			IDoubleParameter idatm = DataDictionary.SafeGet<IDoubleParameter>("dvbDataPowerRatio");
			IDoubleParameter idatf = DataDictionary.SafeGet<IDoubleParameter>("dvbDataPowerRatioNAvg");

			IDoubleParameter imag = DataDictionary.SafeGet<IDoubleParameter>("dvbMagErms");
			IDoubleParameter imagf = DataDictionary.SafeGet<IDoubleParameter>("dvbMagErmsNAvg");
			IDoubleParameter iper = DataDictionary.SafeGet<IDoubleParameter>("dvbPErms");
			IDoubleParameter iperf = DataDictionary.SafeGet<IDoubleParameter>("dvbPErmsNAvg");
			
			IDoubleParameter imvdm = DataDictionary.SafeGet<IDoubleParameter>("MERvsData");
			IDoubleParameter imvdf = DataDictionary.SafeGet<IDoubleParameter>("MERvsDataNAvg");
			IDoubleParameter imvpm = DataDictionary.SafeGet<IDoubleParameter>("MERvsPilot");
			IDoubleParameter imvpf = DataDictionary.SafeGet<IDoubleParameter>("MERvsPilotNAvg");
			IDoubleParameter imvtm = DataDictionary.SafeGet<IDoubleParameter>("MERvsTPS");
			IDoubleParameter imvtf = DataDictionary.SafeGet<IDoubleParameter>("MERvsTPSNAvg");

			IDoubleParameter iedvm = DataDictionary.SafeGet<IDoubleParameter>("EVMvsData");
			IDoubleParameter iedvf = DataDictionary.SafeGet<IDoubleParameter>("EVMvsDataNAvg");
			IDoubleParameter iepvm = DataDictionary.SafeGet<IDoubleParameter>("EVMvsPilot");
			IDoubleParameter iepvf = DataDictionary.SafeGet<IDoubleParameter>("EVMvsPilotNAvg");
			IDoubleParameter ietvm = DataDictionary.SafeGet<IDoubleParameter>("EVMvsTPS");
			IDoubleParameter ietvf = DataDictionary.SafeGet<IDoubleParameter>("EVMvsTPSNAvg");
			bool ampNormalized = false;

			// An average number of 1 is treated the same as averaging off, so the else branch also
			// runs in that case.
			if (_averageState.Value && _averageNumber.Value > 1)
			{
				// A NaN input skips its block, so the previous running average and the shown
				// result stay as they were for that pass.
				if (!double.IsNaN(chnp.Value))
				{
					// Convert log scale to linear
					powerSum = System.Math.Pow(10, ((chnp.Value - 10) / 10)) * m_IqRawData.Length;
					// do the average
					powerSumAvg = Averaging.DoAverage(powerSum, powerSumAvg, _averageCounter.Value, Averaging.AverageType.Scalar);
					// Convert linear to dB
					csc.Value = 10 * System.Math.Log10(powerSumAvg / m_IqRawData.Length) + 10;
				}

				if (!double.IsNaN(idef.Value))
				{
					// EVM is averaged directly in percent, and MER is then derived from the
					// averaged EVM rather than averaged on its own; an averaged EVM of 1% gives
					// -20*log10(0.01) = 40 dB.
					EVMAvg_tmp = Averaging.DoAverage(idef.Value, EVMAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
					idem.Value = EVMAvg_tmp;
					imcdm.Value = -20 * System.Math.Log10(idem.Value / (100));
				}
				if (!double.IsNaN(isnrf.Value))
				{
					// SNR is averaged as a linear power ratio. With equal weights, 20 dB and 10 dB
					// become 100 and 10, average to 55, and read back as about 17.4 dB rather than
					// 15 dB.
					SNR_tmp = System.Math.Pow(10, isnrf.Value / 10d);
					SNRAvg_tmp = Averaging.DoAverage(SNR_tmp, SNRAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
					isnrm.Value = 10 * System.Math.Log10(SNRAvg_tmp);
				}
				if (!double.IsNaN(idpmf.Value))
				{
					PJAvg_tmp = Averaging.DoAverage(idpmf.Value, PJAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
					idpmm.Value = PJAvg_tmp;
				}

				if (!double.IsNaN(idfef.Value))
				{
					FreqErrAvg_tmp = Averaging.DoAverage(idfef.Value, FreqErrAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
					idfem.Value = FreqErrAvg_tmp;
				}
				if (!double.IsNaN(idcef.Value))
				{
					ClockErrAvg_tmp = Averaging.DoAverage(idcef.Value, ClockErrAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
					idcem.Value = ClockErrAvg_tmp;
				}

				if (!double.IsNaN(imagf.Value))
				{
					MagErrAvg_tmp = Averaging.DoAverage(imagf.Value, MagErrAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
					imag.Value = MagErrAvg_tmp;
				}
				if (!double.IsNaN(iperf.Value))
				{
					PhaseErrAvg_tmp = Averaging.DoAverage(iperf.Value, PhaseErrAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
					iper.Value = PhaseErrAvg_tmp;
				}

				// Only the FAST estimator averages the IQ-mismatch results; for MEAS_BURST these
				// outputs are overwritten after both branches with the burst estimates.
				if ((enumIQMismatchEstType)DataDictionary.SafeGet<IEnumParameter>("IQMismatchEstType").Value == enumIQMismatchEstType.FAST)   // new IQ mismatch quad err est
				{
					if (!double.IsNaN(iqf.Value))
					{
						QEAvg_tmp = Averaging.DoAverage(iqf.Value, QEAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
						iqm.Value = QEAvg_tmp;
					}
					if (!double.IsNaN(imf1.Value))
					{
						AIAvg_tmp = Averaging.DoAverage(imf1.Value, AIAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
						imm.Value = AIAvg_tmp;
					}

					if (!double.IsNaN(imf.Value))
					{
						// Amplitude imbalance in dB is an amplitude ratio, so it uses /20 and
						// 20*log10; for example, 0.5 dB becomes about 1.059 before averaging.
						AIDB_tmp = System.Math.Pow(10, ((imf.Value) / 20d));
						AIdBAvg_tmp = Averaging.DoAverage(AIDB_tmp, AIdBAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
						// linear power to dB
						im.Value = 20 * System.Math.Log10(AIdBAvg_tmp);
					}

					if (!double.IsNaN(ircf.Value))
					{
						// The CS value is treated as a power ratio, so it uses /10 and 10*log10.
						CS_tmp = System.Math.Pow(10, ((ircf.Value) / 10d));
						CSAvg_tmp = Averaging.DoAverage(CS_tmp, CSAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
						// linear power to dB
						ircm.Value = 10 * System.Math.Log10(CSAvg_tmp);
					}
				}

				if (!double.IsNaN(itpsf.Value))
				{
					// TPS and data power ratios, and the three MER-vs results below, all use the
					// same dB-to-linear-to-dB round trip as SNR.
					TPSPowerRatio_tmp = System.Math.Pow(10d, itpsf.Value / 10d);
					TPSPowerRatioAvg_tmp = Averaging.DoAverage(TPSPowerRatio_tmp, TPSPowerRatioAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
					itpsm.Value = 10 * System.Math.Log10(TPSPowerRatioAvg_tmp);
				}
				if (!double.IsNaN(idatf.Value))
				{
					DataPowerRatio_tmp = System.Math.Pow(10d, idatf.Value / 10d);
					DataPowerRatioAvg_tmp = Averaging.DoAverage(DataPowerRatio_tmp, DataPowerRatioAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
					idatm.Value = 10 * System.Math.Log10(DataPowerRatioAvg_tmp);
				}

				if (!double.IsNaN(imvdf.Value))
				{
					MERvsData_tmp = System.Math.Pow(10d, imvdf.Value / 10);
					MERvsDataAvg_tmp = Averaging.DoAverage(MERvsData_tmp, MERvsDataAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
					imvdm.Value = 10 * Math.Log10(MERvsDataAvg_tmp);
				}
				if (!double.IsNaN(imvpf.Value))
				{
					MERvsPilot_tmp = System.Math.Pow(10, imvpf.Value / 10);
					MERvsPilotAvg_tmp = Averaging.DoAverage(MERvsPilot_tmp, MERvsPilotAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
					imvpm.Value = 10 * System.Math.Log10(MERvsPilotAvg_tmp);
				}
				if (!double.IsNaN(imvtf.Value))
				{
					MERvsTPS_tmp = System.Math.Pow(10, imvtf.Value / 10);
					MERvsTPSAvg_tmp = Averaging.DoAverage(MERvsTPS_tmp, MERvsTPSAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
					imvtm.Value = 10 * System.Math.Log10(MERvsTPSAvg_tmp);
				}
				// The EVM-vs results are percentages, so they are averaged directly without any
				// conversion.
				if (!double.IsNaN(iedvf.Value))
				{
					EVMvsDataAvg_tmp = Averaging.DoAverage(iedvf.Value, EVMvsDataAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
					iedvm.Value = EVMvsDataAvg_tmp;
				}
				if (!double.IsNaN(iepvf.Value))
				{
					EVMvsPilotAvg_tmp = Averaging.DoAverage(iepvf.Value, EVMvsPilotAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
					iepvm.Value = EVMvsPilotAvg_tmp;
				}
				if (!double.IsNaN(ietvf.Value))
				{
					EVMvsTPSAvg_tmp = Averaging.DoAverage(ietvf.Value, EVMvsTPSAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
					ietvm.Value = EVMvsTPSAvg_tmp;
				}


				// The block checks only m_MERvsCarrier for null, but it reads every per-carrier
				// and trace buffer, so all of them must be allocated whenever that array is.
				if (m_MERvsCarrier != null)
				{
					// The return value is not used; the averaged result is read from
					// m_EVMvsCarrier_Avg right after this call.
					Averaging.DoAverage(m_EVMvsCarrier, m_EVMvsCarrier_Avg, _averageCounter.Value, Averaging.AverageType.Scalar);
					for (int j = 0; j < m_EVMvsCarrier_Avg.Length; j++)
					{
						// Per-carrier MER is rebuilt from the averaged EVM, using the same
						// conversion as the scalar MER, and is stored as float.
						m_MERvsCarrier_Avg[j] = -20 * (float)System.Math.Log10(m_EVMvsCarrier_Avg[j] / 100d);
					}

					Averaging.DoAverage(m_MERvsCarrierOneSym, m_MERvsCarrierOneSym_Avg, _averageCounter.Value, Averaging.AverageType.Scalar);
					Averaging.DoAverage(m_AmpvsFreqV, m_AmpvsFreqV_Avg, _averageCounter.Value, Averaging.AverageType.Scalar);
					Averaging.DoAverage(m_PhasevsFreqV, m_PhasevsFreqV_Avg, _averageCounter.Value, Averaging.AverageType.Scalar);
					Averaging.DoAverage(m_GDvsFreqV, m_GDvsFreqV_Avg, _averageCounter.Value, Averaging.AverageType.Scalar);
					Averaging.DoAverage(m_AmpvsTimeV, m_AmpvsTimeV_Avg, _averageCounter.Value, Averaging.AverageType.Scalar);
					Averaging.DoAverage(m_SpectrumV, m_SpectrumV_Avg, _averageCounter.Value, Averaging.AverageType.Scalar);

					// With normalize on, the averaged amplitude response is stored as the current
					// trace and then has the stored reference subtracted from it. The per-carrier
					// difference is held in the averaged buffer until the vectors are built, and the
					// un-normalized average is then put back for the next pass.
					if(m_NormalizeState.Value)
					{
						if(m_RefTraceExistFlag.Value)
						{
							// These track the range of the normalized difference, not of the raw
							// average.
							float minAmp = float.MaxValue, maxAmp = float.MinValue;

							for(int j = 0; j < m_MERvsCarrier.Length; j++)
							{
								m_CurrentCFRTrace[j] = m_AmpvsFreqV_Avg[j];
								m_AmpvsFreqV_Avg[j] = m_AmpvsFreqV_Avg[j] - m_PreviousCFRTrace[j];
								
								if(m_AmpvsFreqV_Avg[j] > maxAmp)
								{
									maxAmp = m_AmpvsFreqV_Avg[j];
								}
								if(m_AmpvsFreqV_Avg[j] < minAmp)
								{
									minAmp = m_AmpvsFreqV_Avg[j];
								}
							}
							ampNormalized = true;

							// In the Wait state, the Y reference is set to the midpoint of the
							// difference range, and the flag then moves to On so this happens only
							// once. A difference running from -2 to 4 gives a reference of 1.
							if(DataDictionary.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag").Value.Equals(AdjustNormalizeYRefValueEnum.Wait))
							{
								DataDictionary.SafeGet<IDoubleParameter>("NormalizeYRefValueReg").Value = (maxAmp + minAmp) / 2.0;
								DataDictionary.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag").Value = AdjustNormalizeYRefValueEnum.On;
							}
						}
						else
						{
							// With no stored reference, the current trace takes the plain average,
							// normalize is switched off, and an execution error is posted.
							m_AmpvsFreqV_Avg.CopyTo(m_CurrentCFRTrace);
							m_NormalizeState.Value = false;

							m_messageService.PostErrorMsg(ScpiStatusNumber.EXE_EXECUTION_ERROR, "Store reference trace before turning on Normalize");
						}
					}
					else
					{
						m_AmpvsFreqV_Avg.CopyTo(m_CurrentCFRTrace);
					}

				}
			}
			else // Average =OFF always update with the new average
			{

				// With averaging off, each shown value is copied from this pass's value unchanged,
				// NaN included.
				csc.Value = chnp.Value;
				imcdm.Value = imcdf.Value;
				idem.Value = idef.Value;
				isnrm.Value = isnrf.Value;
				idpmm.Value = idpmf.Value;
				idfem.Value = idfef.Value;
				idcem.Value = idcef.Value;
				imag.Value = imagf.Value;
				iper.Value = iperf.Value;
				itpsm.Value = itpsf.Value;
				idatm.Value = idatf.Value;

				// CS is not copied here; it is set from m_CS after both branches.
				if ((enumIQMismatchEstType)DataDictionary.SafeGet<IEnumParameter>("IQMismatchEstType").Value == enumIQMismatchEstType.FAST)
				{
					iqm.Value = iqf.Value;
					imm.Value = imf1.Value;
					im.Value = imf.Value;
				}

				imvdm.Value = imvdf.Value;
				imvpm.Value = imvpf.Value;
				imvtm.Value = imvtf.Value;
				iedvm.Value = iedvf.Value;
				iepvm.Value = iepvf.Value;
				ietvm.Value = ietvf.Value;

				// This loop runs over m_MERvsCarrier.Length without a null check, so each of the
				// four per-carrier arrays must be at least that long.
				for (int j = 0; j < m_MERvsCarrier.Length; j++)
				{
					m_EVMvsCarrier_Avg[j] = m_EVMvsCarrier[j];
					m_MERvsCarrier_Avg[j] = m_MERvsCarrier[j];
					m_MERvsCarrierOneSym_Avg[j] = m_MERvsCarrierOneSym[j];
					m_PhasevsFreqV_Avg[j] = m_PhasevsFreqV[j];
				}

				// This mirrors the normalize handling in the averaging branch but uses the raw
				// pass trace. ampNormalized is not set here, because the next pass recopies
				// m_AmpvsFreqV_Avg from fresh data anyway.
				if (m_NormalizeState.Value)
				{
					if (m_RefTraceExistFlag.Value)
					{
						float minAmp = float.MaxValue, maxAmp = float.MinValue;

						for (int j = 0; j < m_MERvsCarrier.Length; j++)
						{
							// The current trace keeps the un-normalized pass data, while
							// m_AmpvsFreqV_Avg holds the difference from the reference.
							m_CurrentCFRTrace[j] = m_AmpvsFreqV[j];
							m_AmpvsFreqV_Avg[j] = m_AmpvsFreqV[j] - m_PreviousCFRTrace[j];

							if (m_AmpvsFreqV_Avg[j] > maxAmp)
							{
								maxAmp = m_AmpvsFreqV_Avg[j];
							}
							if (m_AmpvsFreqV_Avg[j] < minAmp)
							{
								minAmp = m_AmpvsFreqV_Avg[j];
							}
						}

						if (DataDictionary.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag").Value.Equals(AdjustNormalizeYRefValueEnum.Wait))
						{
							DataDictionary.SafeGet<IDoubleParameter>("NormalizeYRefValueReg").Value = (maxAmp + minAmp) / 2.0;
							DataDictionary.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag").Value = AdjustNormalizeYRefValueEnum.On;
						}
					}
					else
					{
						m_AmpvsFreqV.CopyTo(m_CurrentCFRTrace);
						m_AmpvsFreqV.CopyTo(m_AmpvsFreqV_Avg);				// copy here to get the metrics calculated correctly below
						m_NormalizeState.Value = false;

						m_messageService.PostErrorMsg(ScpiStatusNumber.EXE_EXECUTION_ERROR, "Store reference trace before turning on Normalize");
					}
				}
				else
				{
					// With normalize off, both the current trace and the averaged buffer hold the
					// same raw pass data.
					m_AmpvsFreqV.CopyTo(m_CurrentCFRTrace);
					m_AmpvsFreqV.CopyTo(m_AmpvsFreqV_Avg);
				}

				// Group delay, amplitude-vs-time and spectrum buffers are copied over their own
				// lengths, separately from the per-carrier arrays.
				for (int j = 0; j < m_GDvsFreqV.Length; j++)
				{
					m_GDvsFreqV_Avg[j] = m_GDvsFreqV[j];
				}
				for (int j = 0; j < m_AmpvsTimeV.Length; j++)
				{
					m_AmpvsTimeV_Avg[j] = m_AmpvsTimeV[j];
				}

				for (int j = 0; j < m_SpectrumV.Length; j++)
				{
					m_SpectrumV_Avg[j] = m_SpectrumV[j];
				}
				// Average =OFF always update with the new average

			}
			// This runs whatever the averaging state, so burst estimates replace any value set
			// above for these three outputs.
			if ((enumIQMismatchEstType)DataDictionary.SafeGet<IEnumParameter>("IQMismatchEstType").Value == enumIQMismatchEstType.MEAS_BURST)  // do iter est as before
			{
				iqm.Value = m_QuadErr;
				imm.Value = m_AmptdImbalance;
				im.Value = m_AmptdImbalancedB;
			}
			// This is set on every call after both branches, so m_CS is what ircm holds when the
			// method returns.
			ircm.Value = m_CS;

			// Min and max start at opposite extremes. With no points, a difference comes out as
			// double.MinValue - double.MaxValue, which overflows to negative infinity.
			double maxV = double.MinValue;
			double minV = double.MaxValue;

			double maxP = double.MinValue;
			double minP = double.MaxValue;

			double maxG = double.MinValue;
			double minG = double.MaxValue;

			// Get min and max values
			int count = m_AmpvsFreqV_Avg.Length;
			// When normalized, m_AmpvsFreqV_Avg still holds the reference difference here, so the
			// amplitude peak-to-peak describes the normalized trace. The phase array is indexed
			// with the amplitude count, so it must be at least as long.
			for (int i = 0; i < count; i++)
			{
				double val = m_AmpvsFreqV_Avg[i];

				if (maxV < val) maxV = val;
				if (minV > val) minV = val;

				double val2 = m_PhasevsFreqV_Avg[i];

				if (maxP < val2) maxP = val2;
				if (minP > val2) minP = val2;
			}

			count = m_GDvsFreqV_Avg.Length;
			// The aperture is a percentage of the group-delay points. For 100 points at 10%,
			// ceil(10) = 10, which is bumped to 11, giving half = 5 and a search over indices 5 to
			// 94. An aperture of 0 gives 1 point, half = 0, and the search covers every point.
			int numPts = (int)Math.Ceiling((m_apertureForGD.Value / 100) * count);     // Round up

			// Making the count odd lets the trimmed span split evenly, half at each edge.
			if ((numPts % 2) == 0)          // Even number, add one
			{
				numPts++;
			}

			int half = (numPts - 1) / 2;    // Get the number of points

			// Get min max GD
			for (int i = 0; i < count; i++)
			{
				// Points within half of either end are left out of the group-delay min and max.
				if (i < half || i >= count - half) { } // Do nothing
				else // Our points
				{
					double val = m_GDvsFreqV_Avg[i];

					if (maxG < val) maxG = val;
					if (minG > val) minG = val;
				}
			}

			// These three results are written on every call, in both the averaging and the
			// pass-through case.
			DataDictionary.SafeGet<IDoubleParameter>("PkToPkAmptdVsFreq").Value = maxV - minV;
			DataDictionary.SafeGet<IDoubleParameter>("PkToPkPhaseVsFreq").Value = maxP - minP;
			DataDictionary.SafeGet<IDoubleParameter>("PkToPkGroupDelayVsFreq").Value = maxG - minG;

			// Each buffer is published as a list value only when it is allocated. The amplitude
			// vector is built while the buffer still holds the normalized difference, before the
			// restore below.
			if (this.m_EVMvsCarrier_Avg != null)
				m_EVMVector.Value = ListValueUtil.GetSAListValue(this.m_EVMvsCarrier_Avg);

			if (this.m_MERvsCarrier_Avg != null)
				m_MERVector.Value = ListValueUtil.GetSAListValue(this.m_MERvsCarrier_Avg);

			if (this.m_MERvsCarrierOneSym_Avg != null)
				m_MERvsCarrOneSymVector.Value = ListValueUtil.GetSAListValue(this.m_MERvsCarrierOneSym_Avg);

			if (this.m_AmpvsFreqV_Avg != null)
				m_AmpvsCarVector.Value = ListValueUtil.GetSAListValue(this.m_AmpvsFreqV_Avg);

			// Restore the un-normalized running average so the next pass averages like with like.
			if (ampNormalized)
				for (int j = 0; j < m_MERvsCarrier.Length; j++)
					m_AmpvsFreqV_Avg[j] = (float)m_CurrentCFRTrace[j];

			// Phase, group delay, time and spectrum vectors are not affected by normalize, so
			// their order relative to the restore does not matter.
			if (this.m_PhasevsFreqV_Avg != null)
				m_PhasevsCarVector.Value = ListValueUtil.GetSAListValue(this.m_PhasevsFreqV_Avg);

			if (this.m_GDvsFreqV_Avg != null)
				m_GDvsCarVector.Value = ListValueUtil.GetSAListValue(this.m_GDvsFreqV_Avg);

			if (this.m_AmpvsTimeV_Avg != null)
				m_AmpvsTimeVector.Value = ListValueUtil.GetSAListValue(this.m_AmpvsTimeV_Avg);

			if (this.m_SpectrumV_Avg != null)
				m_SpectrumVector.Value = ListValueUtil.GetSAListValue(this.m_SpectrumV_Avg);


			// The previous trace is the stored reference and the current trace is the
			// un-normalized amplitude, so both are published side by side with the normalized
			// amplitude vector.
			if (m_PreviousCFRTrace != null)
				m_PreviousCFRVector.Value = ListValueUtil.GetSAListValue(this.m_PreviousCFRTrace);
			if (m_CurrentCFRTrace != null)
				m_CurrentCFRVector.Value = ListValueUtil.GetSAListValue(this.m_CurrentCFRTrace);
		}
	}
}
