/*
 * Publishes one pass of the MAC-level measurement object (m_macMeas) into the measurement's data
 * dictionary and its local trace buffers. GetMacOutput first sets or clears an equalization
 * advisory, then overwrites the scalar MER, EVM, SNR, error and power-ratio results. While
 * m_BERStop is false, it turns the bit, error and packet counts into running totals across calls,
 * so BER and packet-error values cover every pass since the totals were last numeric. Finally it
 * copies the trace vectors (measured, reference, equalizer, impulse response, spectrum, MER per
 * carrier) into same-length member buffers. m_macMeas must hold the current pass's results before
 * the call, and the dictionary parameters carry the accumulated state between calls.
 */
using System;
using BriroDor.Application;
using Keysight.SA.Data;
using Agilent.Common.MemoryManager;
using BriroDor.GpsaTypes;
using BriroDor.GpsaEngine;
using BriroDor.Instrument.Shared;		// for ILoCapturePlan
using BriroDor.PlatformDatabase;
using BriroDor.Vsa.Interfaces;
using BriroDor.MacUtilities;
using BriroDor.Types;
using BriroDor.Physics;
using BriroDor.InstConfInterfaces;
using BriroDor.Vsa.Assets;


using BriroDor.Vsa;
using System.Linq;

namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    public partial class EVMDigitalVideoMeasurement
    {
        #region Mainline processing of measurement
        /// <summary>
        /// Called once per completed MAC pass, it reads from m_macMeas and writes through
        /// dictionary parameter handles, so its outputs depend on what earlier calls left in those
        /// parameters.
        /// </summary>
        private void GetMacOutput()
        {
            // set/clear advisory message
            if (((IDataObject)DataDictionary.SafeGet<IEnumParameter>("DispViewType")).Value.Equals(ViewType.ImpulseResp)
                && ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("BlindEqualizationFlag")).Value == true)
            {
                m_messageService.ClearAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
            }
            else if (((IDataObject)DataDictionary.SafeGet<IEnumParameter>("DispViewType")).Value.Equals(ViewType.ImpulseResp)
                && ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("BlindEqualizationFlag")).Value == false)
            {
                m_messageService.PostAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
            }
            else
            {
                m_messageService.ClearAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
            }
            #region var declaration

            // Each handle is looked up by its dictionary key; assigning .Value is what publishes a
            // result, and reading .Value returns what the previous call stored, which the BER
            // section relies on.
            var daMERNAvg = DataDictionary.SafeGet<IDoubleParameter>("dvbMERNAvg");
            var daEVMNAvg = DataDictionary.SafeGet<IDoubleParameter>("dvbEVMNAvg");
            var daSNRNAvg = DataDictionary.SafeGet<IDoubleParameter>("dvbSNRNAvg");
            var daPJNAvg = DataDictionary.SafeGet<IDoubleParameter>("dvbPJNAvg");
            var daFrequencyErrorNAvg = DataDictionary.SafeGet<IDoubleParameter>("dvbFrequencyErrorNAvg");
            var daClockErrorNAvg = DataDictionary.SafeGet<IDoubleParameter>("dvbClockErrorNAvg");
            var daTPSPowerRatioNAvg = DataDictionary.SafeGet<IDoubleParameter>("dvbTPSPowerRatioNAvg");
            var daDataPowerRatioNAvg = DataDictionary.SafeGet<IDoubleParameter>("dvbDataPowerRatioNAvg");
            var daMERvsDataNAvg = DataDictionary.SafeGet<IDoubleParameter>("MERvsDataNAvg");
            var daMERvsPilotNAvg = DataDictionary.SafeGet<IDoubleParameter>("MERvsPilotNAvg");
            var daMERvsTPSNAvg = DataDictionary.SafeGet<IDoubleParameter>("MERvsTPSNAvg");
            var daEVMvsDataNAvg = DataDictionary.SafeGet<IDoubleParameter>("EVMvsDataNAvg");
            var daEVMvsPilotNAvg = DataDictionary.SafeGet<IDoubleParameter>("EVMvsPilotNAvg");
            var daEVMvsTPSNAvg = DataDictionary.SafeGet<IDoubleParameter>("EVMvsTPSNAvg");
            var daResSpectrumRBW = DataDictionary.SafeGet<IDoubleParameter>("ResSpectrumRBW");
            var daHPErrNumbeforeVitarbi = DataDictionary.SafeGet<IDoubleParameter>("dvbHPErrNumbeforeViterbi");
            var daHPTotalNumbeforeVitarbi = DataDictionary.SafeGet<IDoubleParameter>("dvbHPTotalNumbeforeViterbi");
            var daHPBERbeforeVitarbi = DataDictionary.SafeGet<IDoubleParameter>("dvbHPBERbeforeViterbi");
            var daResdvbHPConfidenceLevelBV = DataDictionary.SafeGet<IDoubleParameter>("ResdvbHPConfidenceLevelBV");
            var daLPErrNumbeforeVitarbi = DataDictionary.SafeGet<IDoubleParameter>("dvbLPErrNumbeforeViterbi");
            var daLPTotalNumbeforeVitarbi = DataDictionary.SafeGet<IDoubleParameter>("dvbLPTotalNumbeforeViterbi");
            var daLPBERbeforeVitarbi = DataDictionary.SafeGet<IDoubleParameter>("dvbLPBERbeforeViterbi");
            var daResdvbLPConfidenceLevelBV = DataDictionary.SafeGet<IDoubleParameter>("ResdvbLPConfidenceLevelBV");
            var daHPErrNumbeforeRS = DataDictionary.SafeGet<IDoubleParameter>("dvbHPErrNumbeforeRS");
            var daHPTotalNumbeforeRS = DataDictionary.SafeGet<IDoubleParameter>("dvbHPTotalNumbeforeRS");
            var daHPBERbeforeRS = DataDictionary.SafeGet<IDoubleParameter>("dvbHPBERbeforeRS");
            var daLPErrNumbeforeRS = DataDictionary.SafeGet<IDoubleParameter>("dvbLPErrNumbeforeRS");
            var daLPTotalNumbeforeRS = DataDictionary.SafeGet<IDoubleParameter>("dvbLPTotalNumbeforeRS");
            var daLPBERbeforeRS = DataDictionary.SafeGet<IDoubleParameter>("dvbLPBERbeforeRS");
            var daHPErrNumafterRS = DataDictionary.SafeGet<IDoubleParameter>("dvbHPErrNumafterRS");
            var daHPTotalNumafterRS = DataDictionary.SafeGet<IDoubleParameter>("dvbHPTotalNumafterRS");
            var daHPBERafterRS = DataDictionary.SafeGet<IDoubleParameter>("dvbHPBERafterRS");
            var daLPErrNumafterRS = DataDictionary.SafeGet<IDoubleParameter>("dvbLPErrNumafterRS");
            var daLPTotalNumafterRS = DataDictionary.SafeGet<IDoubleParameter>("dvbLPTotalNumafterRS");
            var daLPBERafterRS = DataDictionary.SafeGet<IDoubleParameter>("dvbLPBERafterRS");
            var daHPPacketErrNum = DataDictionary.SafeGet<IDoubleParameter>("dvbHPPacketErrNum");
            var daResdvbHPPacketNum=DataDictionary.SafeGet<IDoubleParameter>("ResdvbHPPacketNum");
            var daHPPacketErrRate = DataDictionary.SafeGet<IDoubleParameter>("dvbHPPacketErrRate");
            var daLPPacketErrNum = DataDictionary.SafeGet<IDoubleParameter>("dvbLPPacketErrNum");
            var daResdvbLPPacketNum=DataDictionary.SafeGet<IDoubleParameter>("ResdvbLPPacketNum");
            var daLPPacketErrRate = DataDictionary.SafeGet<IDoubleParameter>("dvbLPPacketErrRate");
            #endregion
            // Carrier spacing is cached in a member field from the MAC result on every pass,
            // whatever the view or BER state.
            m_carrierspacing = m_macMeas.DvbCarrierSpacing;

            #region Post the measurement results

            // These scalar results are replaced, not accumulated: each call shows only the latest
            // pass's values.
            daMERNAvg.Value = m_macMeas.DvbMER;
            daEVMNAvg.Value = m_macMeas.DvbEVM;
            daSNRNAvg.Value = m_macMeas.DvbSNR;
            daPJNAvg.Value = m_macMeas.DvbPJ;
            daFrequencyErrorNAvg.Value = m_macMeas.DvbFrequencyError;
            daClockErrorNAvg.Value = m_macMeas.ClockError;
            daTPSPowerRatioNAvg.Value = m_macMeas.DvbTPSPowerRatio;
            daDataPowerRatioNAvg.Value = m_macMeas.DvbDataPowerRatio;
            daMERvsDataNAvg.Value = m_macMeas.MERvsData;
            daMERvsPilotNAvg.Value = m_macMeas.MERvsPilot;
            daMERvsTPSNAvg.Value = m_macMeas.MERvsTPS;
            daEVMvsDataNAvg.Value = m_macMeas.EVMvsData;
            daEVMvsPilotNAvg.Value = m_macMeas.EVMvsPilot;
            daEVMvsTPSNAvg.Value = m_macMeas.EVMvsTPS;

            daResSpectrumRBW.Value = m_macMeas.DvbSpectrumRBW;
			// Once m_BERStop is true, this whole block is skipped, so all BER totals and rates
			// stay frozen at their last values and the finished advisory stays posted.
			if (!m_BERStop)
			{
				// While accumulation is still running, any earlier finished advisory is cleared
				// before this pass is counted.
				m_messageService.ClearAdvisoryMsg("BER Calculation Finished");
				// With TPSAutoDetectorState off, no counting happens and every BER output is set
				// to NaN by the else branch below.
				if (((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("TPSAutoDetectorState")).Value)
				{
					// The target is the number of bits the user asked to count before BER stops.
					m_BERTotalBits_target = ((IParameter<double>)DataDictionary.SafeGet<IDoubleParameter>("BERBitCount")).Value;
					if (((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Transmission")).Value == false)  //8VSB/64QAM/256QAM
					{
						// The count type picks which counter is tested against the target:
						// m_BERTotalBits is the total so far and m_BERTotalBits_MAC is this pass's
						// contribution. Any other count type leaves both fields holding their
						// previous values.
						switch ((enumBERCountType)(((IDataObject)DataDictionary.SafeGet<IEnumParameter>("BERCountType")).Value))
						{
							case enumBERCountType.HBViterbi:
								m_BERTotalBits = ((IParameter<double>)daHPTotalNumbeforeVitarbi).Value;
								m_BERTotalBits_MAC = m_macMeas.DvbHPTotalNumbeforeViterbi;
								break;
							case enumBERCountType.HBRS:
								m_BERTotalBits = ((IParameter<double>)daHPTotalNumbeforeRS).Value;
								m_BERTotalBits_MAC = m_macMeas.DvbHPTotalNumbeforeRS;
								break;
						}
						// Stops when the running total plus this pass exceeds the target. Example:
						// target 1,000,000, total 900,000, this pass 150,000; 900,000 > 850,000,
						// so BER stops, but this pass is still added below, giving 1,050,000.
						if (m_BERTotalBits > (m_BERTotalBits_target - m_BERTotalBits_MAC))
						{
							m_BERStop = true;
							m_messageService.PostAdvisoryMsg("BER Calculation Finished");
						}


						// A NaN total stays NaN under addition, so the sum grows only once it
						// holds a number; while it is NaN or zero, the else branch keeps the error
						// count and BER at NaN.
						daHPTotalNumbeforeVitarbi.Value = daHPTotalNumbeforeVitarbi.Value + m_macMeas.DvbHPTotalNumbeforeViterbi;
						if (daHPTotalNumbeforeVitarbi.Value != 0 && !double.IsNaN(daHPTotalNumbeforeVitarbi.Value))
						{
							// A NaN error count marks no errors counted yet, so the first counted
							// pass assigns its errors instead of adding them to NaN.
							if (double.IsNaN(daHPErrNumbeforeVitarbi.Value))
							{
								daHPErrNumbeforeVitarbi.Value = m_macMeas.DvbHPErrNumbeforeViterbi;
							}
							else
							{
								daHPErrNumbeforeVitarbi.Value = daHPErrNumbeforeVitarbi.Value + m_macMeas.DvbHPErrNumbeforeViterbi;
							}
							// BER is cumulative errors over cumulative bits. Example: 12 errors
							// over 2,000,000 bits gives 6e-6.
							daHPBERbeforeVitarbi.Value = daHPErrNumbeforeVitarbi.Value / daHPTotalNumbeforeVitarbi.Value;
						}
						else
						{
							daHPErrNumbeforeVitarbi.Value = double.NaN;
							daHPBERbeforeVitarbi.Value = double.NaN;
						}

						// Confidence is 1 − e^(−errors). Example: 3 errors gives about 0.95, and 0
						// errors gives 0. A NaN error count gives NaN.
						daResdvbHPConfidenceLevelBV.Value = 1 - Math.Exp(-daHPErrNumbeforeVitarbi.Value);

						// In this branch only HP counters are kept, so every LP result is forced
						// to NaN on each pass.
						daLPErrNumbeforeVitarbi.Value = double.NaN;
						daLPTotalNumbeforeVitarbi.Value = double.NaN;
						daLPBERbeforeVitarbi.Value = double.NaN;
						daResdvbLPConfidenceLevelBV.Value = double.NaN;

						daHPTotalNumbeforeRS.Value = daHPTotalNumbeforeRS.Value + m_macMeas.DvbHPTotalNumbeforeRS;
						// Packet count is bits / 8 / 204, i.e. 204-byte packets. Example:
						// 1,632,000 bits is 204,000 bytes, or 1000 packets. It is computed before
						// the zero/NaN check, so a zero total shows 0 packets.
						daResdvbHPPacketNum.Value = daHPTotalNumbeforeRS.Value / 8 / 204;
						if (daHPTotalNumbeforeRS.Value != 0 && !double.IsNaN(daHPTotalNumbeforeRS.Value))
						{
							if (double.IsNaN(daHPErrNumbeforeRS.Value))
							{
								daHPErrNumbeforeRS.Value = m_macMeas.DvbHPErrNumbeforeRS;
							}
							else
							{
								daHPErrNumbeforeRS.Value = daHPErrNumbeforeRS.Value + m_macMeas.DvbHPErrNumbeforeRS;
							}
							daHPBERbeforeRS.Value = daHPErrNumbeforeRS.Value / daHPTotalNumbeforeRS.Value;

							if (double.IsNaN(daHPPacketErrNum.Value))
							{
								daHPPacketErrNum.Value = m_macMeas.DvbHPErrPacketafterRS;
							}
							else
							{
								daHPPacketErrNum.Value = daHPPacketErrNum.Value + m_macMeas.DvbHPErrPacketafterRS;
							}
							// Packet error rate is cumulative errored packets over the packet
							// count. Example: 5 errored packets in 1000 packets gives 0.005.
							daHPPacketErrRate.Value = daHPPacketErrNum.Value / daResdvbHPPacketNum.Value;
						}
						else
						{
							daHPErrNumbeforeRS.Value = double.NaN;
							daHPBERbeforeRS.Value = double.NaN;
							daHPPacketErrNum.Value = double.NaN;
							daHPPacketErrRate.Value = double.NaN;
						}

						// LP before-RS and LP packet results are forced to NaN because this branch
						// does not count them.
						daLPErrNumbeforeRS.Value = double.NaN;
						daLPTotalNumbeforeRS.Value = double.NaN;
						daLPBERbeforeRS.Value = double.NaN;
						daLPPacketErrNum.Value = double.NaN;
						daResdvbLPPacketNum.Value = double.NaN;
						daLPPacketErrRate.Value = double.NaN;

						// The after-RS bit total scales this pass's before-RS count by 188/204.
						// Example: 204,000 bits becomes 1000 × 188 = 188,000 bits added to the
						// running total.
						daHPTotalNumafterRS.Value = daHPTotalNumafterRS.Value + m_macMeas.DvbHPTotalNumbeforeRS / 204 * 188;
						if (daHPTotalNumafterRS.Value != 0 && !double.IsNaN(daHPTotalNumafterRS.Value))
						{
							if (double.IsNaN(daHPErrNumafterRS.Value))
							{
								daHPErrNumafterRS.Value = m_macMeas.DvbHPErrNumafterRS;
							}
							else
							{
								daHPErrNumafterRS.Value = daHPErrNumafterRS.Value + m_macMeas.DvbHPErrNumafterRS;
							}
							daHPBERafterRS.Value = daHPErrNumafterRS.Value / daHPTotalNumafterRS.Value;
						}
						else
						{
							daHPErrNumafterRS.Value = double.NaN;
							daHPBERafterRS.Value = double.NaN;
						}

						daLPErrNumafterRS.Value = double.NaN;
						daLPTotalNumafterRS.Value = double.NaN;
						daLPBERafterRS.Value = double.NaN;
					}
					else //4VSB
					{
						// This branch also counts LP values, so it also accepts the LP count
						// types. Whichever counter is chosen is then tested against the target the
						// same way as above.
						switch ((enumBERCountType)(((IDataObject)DataDictionary.SafeGet<IEnumParameter>("BERCountType")).Value))
						{
							case enumBERCountType.LBViterbi:
								m_BERTotalBits = ((IParameter<double>)daLPTotalNumbeforeVitarbi).Value;
								m_BERTotalBits_MAC = m_macMeas.DvbLPTotalNumbeforeViterbi;
								break;
							case enumBERCountType.LBRS:
								m_BERTotalBits = ((IParameter<double>)daLPTotalNumbeforeRS).Value;
								m_BERTotalBits_MAC = m_macMeas.DvbLPTotalNumbeforeRS;
								break;
							case enumBERCountType.HBViterbi:
								m_BERTotalBits = ((IParameter<double>)daHPTotalNumbeforeVitarbi).Value;
								m_BERTotalBits_MAC = m_macMeas.DvbHPTotalNumbeforeViterbi;
								break;
							case enumBERCountType.HBRS:
								m_BERTotalBits = ((IParameter<double>)daHPTotalNumbeforeRS).Value;
								m_BERTotalBits_MAC = m_macMeas.DvbHPTotalNumbeforeRS;
								break;
						}
						if (m_BERTotalBits > (m_BERTotalBits_target - m_BERTotalBits_MAC))
						{
							m_BERStop = true;
							m_messageService.PostAdvisoryMsg("BER Calculation Finished");
						}



						// The HP before-Viterbi accumulation here matches the other branch: NaN or
						// zero totals give NaN errors and BER.
						daHPTotalNumbeforeVitarbi.Value = daHPTotalNumbeforeVitarbi.Value + m_macMeas.DvbHPTotalNumbeforeViterbi;
						if (daHPTotalNumbeforeVitarbi.Value != 0 && !double.IsNaN(daHPTotalNumbeforeVitarbi.Value))
						{
							if (double.IsNaN(daHPErrNumbeforeVitarbi.Value))
							{
								daHPErrNumbeforeVitarbi.Value =m_macMeas.DvbHPErrNumbeforeViterbi;
							}
							else
							{
								daHPErrNumbeforeVitarbi.Value = daHPErrNumbeforeVitarbi.Value + m_macMeas.DvbHPErrNumbeforeViterbi;
							}
							daHPBERbeforeVitarbi.Value = daHPErrNumbeforeVitarbi.Value / daHPTotalNumbeforeVitarbi.Value;
						}
						else
						{
							daHPErrNumbeforeVitarbi.Value = double.NaN;
							daHPBERbeforeVitarbi.Value = double.NaN;
						}


						daResdvbHPConfidenceLevelBV.Value = 1 - Math.Exp(-daHPErrNumbeforeVitarbi.Value);

						// The LP before-Viterbi totals, errors and BER follow the same running-sum
						// rules as HP, but use the MAC's LP counts.
						daLPTotalNumbeforeVitarbi.Value = daLPTotalNumbeforeVitarbi.Value + m_macMeas.DvbLPTotalNumbeforeViterbi;
						if (daLPTotalNumbeforeVitarbi.Value != 0 && !double.IsNaN(daLPTotalNumbeforeVitarbi.Value))
						{
							if (double.IsNaN(daLPErrNumbeforeVitarbi.Value))
							{
								daLPErrNumbeforeVitarbi.Value = m_macMeas.DvbLPErrNumbeforeViterbi;
							}
							else
							{
								daLPErrNumbeforeVitarbi.Value = daLPErrNumbeforeVitarbi.Value + m_macMeas.DvbLPErrNumbeforeViterbi;
							}
							daLPBERbeforeVitarbi.Value = daLPErrNumbeforeVitarbi.Value / daLPTotalNumbeforeVitarbi.Value;
						}
						else
						{
							daLPErrNumbeforeVitarbi.Value = double.NaN;
							daLPBERbeforeVitarbi.Value = double.NaN;
						}

						// Same confidence formula as HP, applied to the cumulative LP error count.
						daResdvbLPConfidenceLevelBV.Value = 1 - Math.Exp(-daLPErrNumbeforeVitarbi.Value);

						// HP before-RS bits, packet count and packet errors are accumulated
						// exactly as in the other branch.
						daHPTotalNumbeforeRS.Value = daHPTotalNumbeforeRS.Value + m_macMeas.DvbHPTotalNumbeforeRS;
						daResdvbHPPacketNum.Value = daHPTotalNumbeforeRS.Value / 8 / 204;
						if (daHPTotalNumbeforeRS.Value != 0 && !double.IsNaN(daHPTotalNumbeforeRS.Value))
						{
							if (double.IsNaN(daHPErrNumbeforeRS.Value))
							{
								daHPErrNumbeforeRS.Value =m_macMeas.DvbHPErrNumbeforeRS;
							}
							else
							{
								daHPErrNumbeforeRS.Value = daHPErrNumbeforeRS.Value + m_macMeas.DvbHPErrNumbeforeRS;
							}
							daHPBERbeforeRS.Value = daHPErrNumbeforeRS.Value / daHPTotalNumbeforeRS.Value;


							if (double.IsNaN(daHPPacketErrNum.Value))
							{
								daHPPacketErrNum.Value = m_macMeas.DvbHPErrPacketafterRS;
							}
							else
							{
								daHPPacketErrNum.Value = daHPPacketErrNum.Value + m_macMeas.DvbHPErrPacketafterRS;
							}
							daHPPacketErrRate.Value = daHPPacketErrNum.Value / daResdvbHPPacketNum.Value;
						}
						else
						{
							daHPErrNumbeforeRS.Value = double.NaN;
							daHPBERbeforeRS.Value = double.NaN;
							daHPPacketErrNum.Value = double.NaN;
							daHPPacketErrRate.Value = double.NaN;
						}

						// LP packet count uses the same 8-bit, 204-byte packet size as HP.
						// Example: 816,000 bits gives 500 packets.
						daLPTotalNumbeforeRS.Value = daLPTotalNumbeforeRS.Value + m_macMeas.DvbLPTotalNumbeforeRS;
						daResdvbLPPacketNum.Value = daLPTotalNumbeforeRS.Value / 8 / 204;
						if (daLPTotalNumbeforeRS.Value != 0 && !double.IsNaN(daLPTotalNumbeforeRS.Value))
						{
							if (double.IsNaN(daLPErrNumbeforeRS.Value))
							{
								daLPErrNumbeforeRS.Value =m_macMeas.DvbLPErrNumbeforeRS;
							}
							else
							{
								daLPErrNumbeforeRS.Value = daLPErrNumbeforeRS.Value + m_macMeas.DvbLPErrNumbeforeRS;
							}
							daLPBERbeforeRS.Value = daLPErrNumbeforeRS.Value / daLPTotalNumbeforeRS.Value;

							if (double.IsNaN(daLPPacketErrNum.Value))
							{
								daLPPacketErrNum.Value = m_macMeas.DvbLPErrPacketafterRS;
							}
							else
							{
								daLPPacketErrNum.Value = daLPPacketErrNum.Value + m_macMeas.DvbLPErrPacketafterRS;
							}
							daLPPacketErrRate.Value = daLPPacketErrNum.Value / daResdvbLPPacketNum.Value;
						}
						else
						{
							daLPErrNumbeforeRS.Value = double.NaN;
							daLPBERbeforeRS.Value = double.NaN;
							daLPPacketErrNum.Value = double.NaN;
							daLPPacketErrRate.Value = double.NaN;
						}

						// The HP after-RS total again uses this pass's before-RS bits scaled by
						// 188/204.
						daHPTotalNumafterRS.Value = daHPTotalNumafterRS.Value + m_macMeas.DvbHPTotalNumbeforeRS / 204 * 188;
						if (daHPTotalNumafterRS.Value != 0 && !double.IsNaN(daHPTotalNumafterRS.Value))
						{
							if (double.IsNaN(daHPErrNumafterRS.Value))
							{
								daHPErrNumafterRS.Value = m_macMeas.DvbHPErrNumafterRS;
							}
							else
							{
								daHPErrNumafterRS.Value = daHPErrNumafterRS.Value + m_macMeas.DvbHPErrNumafterRS;
							}
							daHPBERafterRS.Value = daHPErrNumafterRS.Value / daHPTotalNumafterRS.Value;
						}
						else
						{
							daHPErrNumafterRS.Value = double.NaN;
							daHPBERafterRS.Value = double.NaN;
						}


						// The LP after-RS total is derived the same way from the LP before-RS
						// bits. Example: 408,000 bits adds 376,000.
						daLPTotalNumafterRS.Value = daLPTotalNumafterRS.Value + m_macMeas.DvbLPTotalNumbeforeRS / 204 * 188;
						if (daLPTotalNumafterRS.Value != 0 && !double.IsNaN(daLPTotalNumafterRS.Value))
						{
							if (double.IsNaN(daLPErrNumafterRS.Value))
							{
								daLPErrNumafterRS.Value = m_macMeas.DvbLPErrNumafterRS;
							}
							else
							{
								daLPErrNumafterRS.Value = daLPErrNumafterRS.Value + m_macMeas.DvbLPErrNumafterRS;
							}
							daLPBERafterRS.Value = daLPErrNumafterRS.Value / daLPTotalNumafterRS.Value;
						}
						else
						{
							daLPErrNumafterRS.Value = double.NaN;
							daLPBERafterRS.Value = double.NaN;
						}


					}

				}
				else
				{
					// All 26 BER-related outputs are set to NaN, so the display shows no value
					// rather than a count from an earlier run.
					daHPErrNumbeforeVitarbi.Value = double.NaN;
					daHPTotalNumbeforeVitarbi.Value = double.NaN;
					daHPBERbeforeVitarbi.Value = double.NaN;
					daResdvbHPConfidenceLevelBV.Value = double.NaN;
					daLPErrNumbeforeVitarbi.Value = double.NaN;
					daLPTotalNumbeforeVitarbi.Value = double.NaN;
					daLPBERbeforeVitarbi.Value = double.NaN;
					daResdvbLPConfidenceLevelBV.Value = double.NaN;
					daHPErrNumbeforeRS.Value = double.NaN;
					daHPTotalNumbeforeRS.Value = double.NaN;
					daHPBERbeforeRS.Value = double.NaN;
					daLPErrNumbeforeRS.Value = double.NaN;
					daLPTotalNumbeforeRS.Value = double.NaN;
					daLPBERbeforeRS.Value = double.NaN;
					daHPErrNumafterRS.Value = double.NaN;
					daHPTotalNumafterRS.Value = double.NaN;
					daHPBERafterRS.Value = double.NaN;
					daLPErrNumafterRS.Value = double.NaN;
					daLPTotalNumafterRS.Value = double.NaN;
					daLPBERafterRS.Value = double.NaN;
					daHPPacketErrNum.Value = double.NaN;
					daResdvbHPPacketNum.Value = double.NaN;
					daHPPacketErrRate.Value = double.NaN;
					daLPPacketErrNum.Value = double.NaN;
					daResdvbLPPacketNum.Value = double.NaN;
					daLPPacketErrRate.Value = double.NaN;
				}
			}
            #endregion


            #region Fetch the result of trace data from the array of mac-wideband measurement as the format used in the measurement.

            // Each trace buffer is brought to the MAC vector's length before copying, so CopyTo at
            // index 0 fills it exactly with no stale tail from a longer earlier trace.
            if (m_DvbMeasuredV == null || m_DvbMeasuredV.Length != m_macMeas.DvbMeasuredV.Length)
            {   
                m_DvbMeasuredV.Resize(m_macMeas.DvbMeasuredV.Length);
            }
            if (m_macMeas.DvbMeasuredV != null) 
				m_macMeas.DvbMeasuredV.CopyTo(m_DvbMeasuredV, 0);
			//Assingn MAC buffer to measurement result buffer
			if (m_DvbReferenceV == null || m_DvbReferenceV.Length != m_macMeas.DvbReferenceV.Length)
			{
				m_DvbReferenceV.Resize(m_macMeas.DvbReferenceV.Length);
			}
            if (m_macMeas.DvbReferenceV != null) 
				m_macMeas.DvbReferenceV.CopyTo(m_DvbReferenceV, 0);

			if(m_DvbCentralCarrierV == null || m_DvbCentralCarrierV.Length!=m_macMeas.DvbCentralCarrierV.Length)
			{
                // The central-carrier buffer is reallocated as a new float array instead of
                // resized. Its values are then copied one element at a time with a loop instead of
                // CopyTo.
                m_DvbCentralCarrierV = new float[m_macMeas.DvbCentralCarrierV.Length];
			}
			for (var x = 0; x < m_macMeas.DvbCentralCarrierV.Length; x++)
			{
				m_DvbCentralCarrierV[x] = m_macMeas.DvbCentralCarrierV[x];
			}

			// The equalizer trace follows the same resize-then-copy pattern as the measured and
			// reference vectors.
			if (m_DvbEQV == null || m_DvbEQV.Length != m_macMeas.DvbEQV.Length)
			{
				m_DvbEQV.Resize(m_macMeas.DvbEQV.Length);
			}
            if (m_macMeas.DvbEQV != null) 
				m_macMeas.DvbEQV.CopyTo(m_DvbEQV, 0);
			// The impulse-response buffer is matched to the MAC's impulse-response vector. This is
			// the trace shown in the view that triggers the equalization advisory.
			if (m_DvbIRV == null || m_DvbIRV.Length != m_macMeas.DvbImpulseResponseV.Length)
			{
				m_DvbIRV.Resize(m_macMeas.DvbImpulseResponseV.Length);
			}
            if (m_macMeas.DvbImpulseResponseV != null) 
				m_macMeas.DvbImpulseResponseV.CopyTo(m_DvbIRV, 0);
			// The spectrum trace is copied. Its resolution bandwidth was already published above
			// as ResSpectrumRBW.
			if (m_DvbSpectrumV == null || m_DvbSpectrumV.Length != m_macMeas.DvbSpectrumV.Length)
			{
				m_DvbSpectrumV.Resize(m_macMeas.DvbSpectrumV.Length);
			}
            if (m_macMeas.DvbSpectrumV != null) 
				m_macMeas.DvbSpectrumV.CopyTo(m_DvbSpectrumV, 0);
			// MER per carrier is copied into its own buffer, sized to the MAC's per-carrier
			// vector.
			if (m_MERvsCarrier == null || m_MERvsCarrier.Length != m_macMeas.DvbMERvsCarrier.Length)
			{
				m_MERvsCarrier.Resize(m_macMeas.DvbMERvsCarrier.Length);
			}
            if (m_macMeas.DvbMERvsCarrier != null) 
				m_macMeas.DvbMERvsCarrier.CopyTo(m_MERvsCarrier, 0);

			// The single-symbol MER-per-carrier trace is handled separately, with its own length
			// check and copy. After it, the sampling frequency is published with the traces.
			if (m_MERvsCarrierOneSym == null || m_MERvsCarrierOneSym.Length != m_macMeas.MERvsCarrierOneSym.Length)
			{
				m_MERvsCarrierOneSym.Resize(m_macMeas.MERvsCarrierOneSym.Length);
			}
            if (m_macMeas.MERvsCarrierOneSym != null) 
				m_macMeas.MERvsCarrierOneSym.CopyTo(m_MERvsCarrierOneSym, 0);
			((IParameter<double>)m_SamplingFrequency).Value = m_macMeas.DvbSamplingFrequency;
			#endregion

        }
        #endregion
    }
}
