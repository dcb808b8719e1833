/*
 * Turns one Digital Demodulation result object into named entries of a shared data dictionary:
 * measured figures, running averages and pass/fail flags checked against limits. GetScalarResults
 * first writes the figures common to every format, along with the power, EVM and clock-error
 * flags. It then switches on the format stored under "ModulationFormat" and calls one routine per
 * format, which writes frequency error and the figures specific to that format and usually ends by
 * setting the frequency-error flag. Averaging reads "Average State" and "Average Counter" and
 * passes each new value to DoAverage together with the value already stored under the same key, so
 * the dictionary holds the averaging history between calls. GetDecodeResults is a separate public
 * entry that counts decoded packets for three formats and writes a marker value for all others.
 */
using System;
using BriroDor.Utils;
using BriroDor.MAC;
using System.Linq;
using Agilent.TMFramework.InstrumentIO;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    ///This class contains Digital Demodulation measurement results
    /// </summary> 
    public partial class DDemodResultUtils
    {
        /// <summary>
        /// Check for various calls to get scalar results for available Measurements
        /// </summary>
        /// <param name="dict"></param>
        /// <param name="macMeas"></param>                             
        public static void GetScalarResults(BriroDor.InstInterfaces.IDataDictionary dict, BriroDor.MAC.DigitalDemod macMeas)
        {
            // Common results must be written first: the format handlers below only add
            // format-specific figures. GetCommonScalarResults also sets the power, EVM and clock
            // pass flags, which the handlers do not set.
            Keysight.SA.Data.IEnumParameter paramMeasType = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("ModulationFormat");
            // The stored enum value is cast to ModulationFormat without a range check. Any value
            // that matches none of the cases below goes to the default branch and is handled by
            // the QPSK routine rather than rejected.
            ModulationFormat digitalDemodMeasType = (ModulationFormat)paramMeasType.Value;
            GetCommonScalarResults(dict, macMeas);

            // Every branch writes frequency error to the shared keys "ResFreqErrInHz" and
            // "ResFreqErrInPpm", so only one routine that writes them runs per call. CpmFM is the
            // only branch that calls a second routine, and that routine writes different keys.
            switch (digitalDemodMeasType)
            {

                // These two formats go to the routine that stores offset EVM and sets a flag of
                // its own. The halving of peak positions in GetCommonScalarResults is decided
                // separately, by DDemodMeasUtils checks on the dictionary, so moving a format
                // between cases here does not change that division.
                case ModulationFormat.OffsetQpsk:
                case ModulationFormat.ShapedOffsetQpsk:
                    GetOffsetQpskScalarResults(dict, macMeas);
                    break;

                // Bpsk and DifferentialBpsk store frequency error and droop rate but no SNR. They
                // finish with GetBpskPassFail, which applies the same Hz-or-ppm frequency-error
                // test as GetFreqErrorPassFail.
                case ModulationFormat.Bpsk:
                case ModulationFormat.DifferentialBpsk:
                    GetBpskScalarResults(dict, macMeas);
                    break;

                // Fsk2, Fsk4, Fsk8, Fsk16 and CpmFM all use the same FSK scalar routine. The
                // scalar list still reports Fsk2 with a longer layout than the other FSK orders.
                case ModulationFormat.Fsk2:
                    // Fsk2 reaches the same routine as the Fsk4, Fsk8 and Fsk16 case further down,
                    // so keeping it as a separate case changes nothing that is written here. Fsk2
                    // is also one of the three formats for which GetDecodeResults counts packets.
                    GetFskScalarResults(dict, macMeas);
                    break;

                // QPSK stores frequency error, SNR and rho. Rho is written again here after
                // GetCommonScalarResults has stored it; with averaging off, both writes leave the
                // same raw value.
                case ModulationFormat.Qpsk:
                    GetQpskScalarResults(dict, macMeas);
                    break;

                // Psk8 is the only format routine that stores both SNR and droop rate.
                case ModulationFormat.Psk8:
                    GetPsk8ScalarResults(dict, macMeas);
                    break;

                // The four differential PSK formats share one routine that stores only frequency
                // error and droop rate. GetMskScalarResults writes the same keys.
                case ModulationFormat.DifferentialQpsk:
                case ModulationFormat.Pi4DifferentialQpsk:
                case ModulationFormat.DifferentialPsk8:
                case ModulationFormat.Pi8DifferentialPsk8:
                    GetDifferentialPskScalarResults(dict, macMeas);
                    break;

                // Every QAM and DVB QAM order uses one routine. It stores frequency error and SNR,
                // and nothing it stores depends on the constellation order.
                case ModulationFormat.Qam16:
                case ModulationFormat.Qam32:
                case ModulationFormat.Qam64:
                case ModulationFormat.Qam256:
                case ModulationFormat.Qam128:
                case ModulationFormat.Qam512:
                case ModulationFormat.Qam1024:
                case ModulationFormat.Qam2048:
                case ModulationFormat.Qam4096:
                case ModulationFormat.DvbQam16:
                case ModulationFormat.DvbQam32:
                case ModulationFormat.DvbQam64:
                case ModulationFormat.DvbQam128:
                case ModulationFormat.DvbQam256:
                    GetQamScalarResults(dict, macMeas);
                    break;
                case ModulationFormat.Fsk4:
                case ModulationFormat.Fsk8:
                case ModulationFormat.Fsk16:
                    GetFskScalarResults(dict, macMeas);
                    break;

                // if measType == VSB
                case ModulationFormat.Vsb8:
                // VSB adds a pilot level figure to frequency error and SNR.
                case ModulationFormat.Vsb16:
                    GetVsbResults(dict, macMeas);
                    break;

                // if measType == ASK
                case ModulationFormat.Ask2:
                // ASK stores modulation depth and estimated carrier amplitude alongside frequency
                // error.
                case ModulationFormat.Ask4:
                    GetAskResults(dict, macMeas);
                    break;
                //testType == MSK
                case ModulationFormat.Msk:
                // Both MSK variants store frequency error and droop rate and then set the
                // frequency-error flag through the shared pass routine.
                case ModulationFormat.Msk2:
                    GetMskScalarResults(dict, macMeas);
                    break;

                //testType == CPM, uses fsk results scalars
                case ModulationFormat.CpmFM:
                    // CPM first fills the FSK figures and then overwrites nothing; it only adds
                    // the h-index pair.
                    GetFskScalarResults(dict, macMeas);
                    // GetCpmHIndexResults writes only the two H-index keys, which no other routine
                    // touches. The pass flags left after this branch are therefore the ones
                    // GetFskScalarResults set.
                    GetCpmHIndexResults(dict, macMeas);
                    break;

                // APSK stores the same three keys as the QAM routine: frequency error in Hz and
                // ppm, plus SNR.
                case ModulationFormat.Apsk16:
                case ModulationFormat.Apsk32:
                    GetApskResults(dict, macMeas);
                    break;

                // EDGE sets no frequency-error pass flag, so IsFreqErrorAvgPass keeps whatever
                // value it held before.
                case ModulationFormat.Edge:
                    // Besides frequency error and droop rate, EDGE is the only format that stores
                    // the 95th-percentile EVM.
                    GetEdgeResults(dict, macMeas);
                    break;

                // All other modes
                default:
                    // The default reuses the QPSK routine. A format with no case of its own still
                    // gets frequency error, SNR, rho and a frequency-error flag.
                    GetQpskScalarResults(dict, macMeas);
                    break;

            }
        }


        /// <summary>
        /// Retrieve the scalar results common to all modulation formats and evaluate their limits
        /// </summary>
        /// <param name="dict"></param>
        /// <param name="macMeas"></param>                             
        private static void GetCommonScalarResults(BriroDor.InstInterfaces.IDataDictionary dict, BriroDor.MAC.DigitalDemod macMeas)
        {
            #region Scalar Results
            // Each result key is fetched once here and written through its Value property.
            // GetCommonPassFail later fetches "ResTxPower", "ResRmsEvm" and the clock-error keys
            // again by name, so renaming a key means changing both places.
            Keysight.SA.Data.IDoubleParameter m_rmsEvmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResRmsEvm");
            Keysight.SA.Data.IDoubleParameter m_peakEvmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkEvm");
            Keysight.SA.Data.IDoubleParameter m_peakEvmPosElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkEvmPos");

            Keysight.SA.Data.IDoubleParameter m_rmsMagErrorElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResRmsMagErr");
            Keysight.SA.Data.IDoubleParameter m_peakMagErrorElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkMagErr");
            Keysight.SA.Data.IDoubleParameter m_peakMagErrorPosElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkMagErrPos");

            Keysight.SA.Data.IDoubleParameter m_rmsPhaseErrorElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResRmsPhaseErr");
            Keysight.SA.Data.IDoubleParameter m_peakPhaseErrorElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkPhaseErr");
            Keysight.SA.Data.IDoubleParameter m_peakPhaseErrorPosElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkPhaseErrPos");

            Keysight.SA.Data.IDoubleParameter m_quadErrorElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResQuadErr");
            Keysight.SA.Data.IDoubleParameter m_iqOffsetElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResIqOffset");
            Keysight.SA.Data.IDoubleParameter m_gainImbElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResGainImb");

            // Clock error is stored in both Hz and ppm so that GetCommonPassFail can test in
            // whichever unit "ClockErrorTestUnit" selects without converting at test time.
            Keysight.SA.Data.IDoubleParameter m_clkErrInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResClkErrInHz");
            Keysight.SA.Data.IDoubleParameter m_clkErrInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResClkErrInPpm");

            // "ResTxPowerInWatt" holds the linear power multiplied by the number of IQ pairs used,
            // not a plain power. The averaging path reads it back as the previous average and
            // divides by the pair count again to get dBm.
            Keysight.SA.Data.IDoubleParameter m_txPowerElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResTxPower");
            Keysight.SA.Data.IDoubleParameter m_txPowerInWattElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResTxPowerInWatt");
            Keysight.SA.Data.IDoubleParameter m_rhoElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResRho");

            Keysight.SA.Data.ITimeParameter hwSettlingTime = dict.SafeGet<Keysight.SA.Data.ITimeParameter>("ResHwSettlingTime");
            // The acquisition figures are copied from the demodulator on every call, with no
            // averaging.
            hwSettlingTime.Value = macMeas.HwSettlingTime;

            Keysight.SA.Data.IFrequencyParameter actualIfBW = dict.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ResActualAcqIfBandwidth");
            actualIfBW.Value = macMeas.ActualIfBW;

            Keysight.SA.Data.IFrequencyParameter actualSamplingFrequency = dict.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ResActualAcqSamplingFrequency");
            actualSamplingFrequency.Value = macMeas.ActualSamplingFrequency;

            Keysight.SA.Data.ITimeParameter actualSampleInterval = dict.SafeGet<Keysight.SA.Data.ITimeParameter>("ResActualAcqSampleInterval");
            actualSampleInterval.Value = macMeas.ActualSampleInterval;

            Keysight.SA.Data.ITimeParameter actualAcquisitionTime = dict.SafeGet<Keysight.SA.Data.ITimeParameter>("ResActualAcqTime");
            actualAcquisitionTime.Value = macMeas.ActualAquisitionTime;

            Keysight.SA.Data.IIntParameter actualAcquisitionPoints = dict.SafeGet<Keysight.SA.Data.IIntParameter>("ResActualAcqPoints");
            actualAcquisitionPoints.Value = macMeas.ActualAcquisitedPoints;

            Keysight.SA.Data.IIntParameter actuallengthInSymbol = dict.SafeGet<Keysight.SA.Data.IIntParameter>("ResActualLengthInSymbol");
            actuallengthInSymbol.Value = macMeas.ActualResultLengthInSymbol;

            // The insufficient-data and burst-found flags are copied as the demodulator reports
            // them. Nothing in this routine reads them back, so power and EVM are still computed
            // and stored when no burst was found.
            Keysight.SA.Data.IBooleanParameter m_insufficientInputData = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsInsufficientInputData");
            m_insufficientInputData.Value = macMeas.InsufficientInputData;

            Keysight.SA.Data.IBooleanParameter m_burstFound = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsBurstFound");
            m_burstFound.Value = macMeas.BurstFound;

            // Burst start and end are indices of IQ pairs, not of floats. Besides being reported
            // here, they bound the power calculation below when "BurstSearchState" is on.
            Keysight.SA.Data.IIntParameter m_burstStartIndex = dict.SafeGet<Keysight.SA.Data.IIntParameter>("ResBurstStartIndex");
            m_burstStartIndex.Value = macMeas.BurstStartIndex;
            Keysight.SA.Data.IIntParameter m_burstEndIndex = dict.SafeGet<Keysight.SA.Data.IIntParameter>("ResBurstEndIndex");
            m_burstEndIndex.Value = macMeas.BurstEndIndex;
            // The EVM calculation indices are sample positions. The start index is also converted
            // into the sync-word start time and into the start position in symbols a few lines
            // below.
            Keysight.SA.Data.IIntParameter m_evmCalcStartIndex = dict.SafeGet<Keysight.SA.Data.IIntParameter>("ResEvmCalcStartIndex");
            m_evmCalcStartIndex.Value = macMeas.EvmCalcStartIndex;
            Keysight.SA.Data.IIntParameter m_evmCalcEndIndex = dict.SafeGet<Keysight.SA.Data.IIntParameter>("ResEvmCalcEndIndex");
            m_evmCalcEndIndex.Value = macMeas.EvmCalcEndIndex;

            Keysight.SA.Data.IDoubleParameter m_syncWordStartTime = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResSyncWordStartTime");
            // Sync-word start time is the EVM start sample converted to seconds, minus half the
            // hardware settling time; NaN when no sync word was found. For example, with index
            // 1000, 1 µs samples and 10 µs settling, the result is 1000 µs - 5 µs = 995 µs.
            m_syncWordStartTime.Value = macMeas.SyncWordFound ? (-(macMeas.HwSettlingTime / 2.0) + ((macMeas.EvmCalcStartIndex) * (macMeas.ActualSampleInterval))) : Double.NaN;


            // "ActualAcqTime" receives the same value as "ResActualAcqTime" above, so both keys
            // always hold the latest acquisition time.
            Keysight.SA.Data.ITimeParameter m_actualAcqTime = dict.SafeGet<Keysight.SA.Data.ITimeParameter>("ActualAcqTime");
            m_actualAcqTime.Value = macMeas.ActualAquisitionTime;

            // The product stays a double, so a start sample that does not fall on a symbol
            // boundary gives a fractional symbol position rather than a rounded one.
            Keysight.SA.Data.IDoubleParameter m_evmCalcStartIndexInSymbol = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("EvmCalcStartIndexInSymbol");
            // Converts the EVM start from samples to symbols. For example, 1000 samples × 1 µs ×
            // 100 ksym/s gives 100 symbols.
            m_evmCalcStartIndexInSymbol.Value = (double)macMeas.EvmCalcStartIndex * (macMeas.ActualSampleInterval) * macMeas.SymbolRate;
            #endregion

            // The dBm value is assigned on both burst-search branches before it is used.
            // IqLengthInWatt is assigned and read only on the averaging path.
            Double m_txPowerInDBm;
            Double IqLengthInWatt;
            //some measurement results will changed if burstsearch on
            Keysight.SA.Data.IBooleanParameter burstSearchElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("BurstSearchState");
            int measIqLength = ((int)macMeas.IqRawData.Length / 2);

            // Compute the power from the Iq values and using the burst search points if burst search is enabled
            if (burstSearchElement.Value)
            {
                m_txPowerInDBm = CalcTxPower(macMeas.IqRawData, macMeas.BurstStartIndex, macMeas.BurstEndIndex);
                // With burst search on, power and the later watt scaling cover only the burst. The
                // range is inclusive, so start 10 and end 19 give 10 pairs.
                measIqLength = (macMeas.BurstEndIndex - macMeas.BurstStartIndex + 1);

            }
            else
            {
                // Without burst search, the end index passed equals the pair count, and
                // CalcTxPower stops one before its end index.
                m_txPowerInDBm = CalcTxPower(macMeas.IqRawData, 0, measIqLength);
            }
            // The offset qpsk model needs to divide IQ length by 2 due to a potential bug of adding up I^2 and Q^2 twice
            double iqLengthAdjust = (DDemodMeasUtils.IsOffsetQpskFormat(dict) || DDemodMeasUtils.IsShapedOqpskFormat(dict)) ? 2.0 : 1.0;


            // These two settings control every averaged result in this file. Each format routine
            // reads them again, so within one GetScalarResults call all results follow the same
            // state unless the dictionary changes in between.
            Keysight.SA.Data.IBooleanParameter m_averageStateElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("Average State");
            Keysight.SA.Data.IIntParameter m_averageCountElement = dict.SafeGet<Keysight.SA.Data.IIntParameter>("Average Counter");


            // While averaging, power is averaged in linear terms: dBm is turned into a watt value
            // scaled by the IQ length, averaged, then divided back and converted to dBm. This
            // keeps the averaging from being done on dB values.
            if (m_averageStateElement.Value)
            {
                // The counter is read from the dictionary and passed to each DoAverage call.
                int avgCount = (int)(m_averageCountElement.Value);
                // For example, 0 dBm with a conversion constant of 10 and 100 pairs gives 10^(-1)
                // × 100 = 10.
                IqLengthInWatt = Math.Pow(10, (m_txPowerInDBm - BriroDor.Utils.IoUtils.GetVoltsSqToDbmForInputAsFloat()) / 10.0) * measIqLength;

                // DoAverage receives the new value together with the entry's stored value, and its
                // result overwrites that entry, so the dictionary entry is the running average.
                // Writing anything else to this key before this line would replace the history
                // that the next average starts from.
                m_txPowerInWattElement.Value = Averaging.DoAverage(IqLengthInWatt, m_txPowerInWattElement.Value, avgCount, Averaging.AverageType.Scalar);
                // The averaged total is divided by the current measIqLength, so a change in burst
                // length between averages shifts the reported power.
                m_txPowerElement.Value = 10 * Math.Log10(m_txPowerInWattElement.Value / measIqLength) + BriroDor.Utils.IoUtils.GetVoltsSqToDbmForInputAsFloat();
                // RMS EVM, magnitude error and phase error are each averaged from their own stored
                // entry, so each keeps a separate history. A key that is not written on a call
                // keeps its previous value.
                m_rmsEvmElement.Value = Averaging.DoAverage(macMeas.RmsEvm, m_rmsEvmElement.Value, avgCount, Averaging.AverageType.Scalar);
                m_rmsMagErrorElement.Value = Averaging.DoAverage(macMeas.RmsMagError, m_rmsMagErrorElement.Value, avgCount, Averaging.AverageType.Scalar);
                m_rmsPhaseErrorElement.Value = Averaging.DoAverage(macMeas.RmsPhaseError, m_rmsPhaseErrorElement.Value, avgCount, Averaging.AverageType.Scalar);
                // Peak values are averaged with the Maximum type, while RMS values use Scalar.
                m_peakEvmElement.Value = Averaging.DoAverage(macMeas.PeakEvm, m_peakEvmElement.Value, avgCount, Averaging.AverageType.Maximum);
                // Peak positions are not averaged; they always reflect the latest measurement.
                m_peakEvmPosElement.Value = macMeas.PeakEvmPos / iqLengthAdjust;
                m_peakMagErrorElement.Value = Averaging.DoAverage(macMeas.PeakMagError, m_peakMagErrorElement.Value, avgCount, Averaging.AverageType.Maximum);
                // Example of the position scaling: a reported peak position of 400 is stored as
                // 200 for the two offset-QPSK formats and as 400 for every other format. Power,
                // RMS figures and peak magnitudes are never divided.
                m_peakMagErrorPosElement.Value = macMeas.PeakMagErrorPos / iqLengthAdjust;
                m_peakPhaseErrorElement.Value = Averaging.DoAverage(macMeas.PeakPhaseError, m_peakPhaseErrorElement.Value, avgCount, Averaging.AverageType.Maximum);
                m_peakPhaseErrorPosElement.Value = macMeas.PeakPhaseErrorPos / iqLengthAdjust;
                // ClockErrorInHz is converted to double before averaging. The ppm figure below is
                // computed from the same raw value, not from the averaged Hz result, so the Hz and
                // ppm averages are kept independently.
                m_clkErrInHzElement.Value = Averaging.DoAverage((double)macMeas.ClockErrorInHz, m_clkErrInHzElement.Value, avgCount, Averaging.AverageType.Scalar);

                // Clock error in ppm is relative to the symbol rate, while frequency error
                // elsewhere is relative to the center frequency. For example, 5 Hz at 1 Msym/s
                // gives 5 ppm.
                double avgFreqInPpm = macMeas.ClockErrorInHz * 1000000.0 / macMeas.SymbolRate;
                // With a SymbolRate of zero, the ppm value is infinite or NaN. That value is
                // passed to DoAverage here and is later tested by GetCommonPassFail.
                m_clkErrInPpmElement.Value = Averaging.DoAverage(avgFreqInPpm, m_clkErrInPpmElement.Value, avgCount, Averaging.AverageType.Scalar);
                m_rhoElement.Value = Averaging.DoAverage(macMeas.Rho, m_rhoElement.Value, avgCount, Averaging.AverageType.Scalar);
                // IQ offset, quadrature error and gain imbalance use Scalar averaging, the same as
                // the RMS figures; none of them has a peak counterpart averaged with Maximum.
                m_iqOffsetElement.Value = Averaging.DoAverage(macMeas.IQOffset, m_iqOffsetElement.Value, avgCount, Averaging.AverageType.Scalar);
                m_quadErrorElement.Value = Averaging.DoAverage(macMeas.QuadError, m_quadErrorElement.Value, avgCount, Averaging.AverageType.Scalar);
                m_gainImbElement.Value = Averaging.DoAverage(macMeas.GainImbalance, m_gainImbElement.Value, avgCount, Averaging.AverageType.Scalar);
            }
            else
            {
                // Without averaging, the stored dBm result is the single-measurement value from
                // CalcTxPower, and the same value feeds the watt conversion on the next line.
                m_txPowerElement.Value = m_txPowerInDBm;
                // The watt value is stored even without averaging, so when averaging is turned on
                // it starts from the latest result.
                m_txPowerInWattElement.Value = Math.Pow(10, (m_txPowerInDBm - BriroDor.Utils.IoUtils.GetVoltsSqToDbmForInputAsFloat()) / 10.0) * measIqLength;
                // On this path the peak values are stored raw, but the peak positions are still
                // divided by iqLengthAdjust as on the averaging path, so positions are on the same
                // scale whichever path runs.
                m_rmsEvmElement.Value = macMeas.RmsEvm;
                m_peakEvmElement.Value = macMeas.PeakEvm;
                m_peakEvmPosElement.Value = macMeas.PeakEvmPos / iqLengthAdjust;
                m_rmsMagErrorElement.Value = macMeas.RmsMagError;
                m_peakMagErrorElement.Value = macMeas.PeakMagError;
                m_peakMagErrorPosElement.Value = macMeas.PeakMagErrorPos / iqLengthAdjust;
                m_rmsPhaseErrorElement.Value = macMeas.RmsPhaseError;
                m_peakPhaseErrorElement.Value = macMeas.PeakPhaseError;
                m_peakPhaseErrorPosElement.Value = macMeas.PeakPhaseErrorPos / iqLengthAdjust;

                m_quadErrorElement.Value = macMeas.QuadError;
                m_clkErrInHzElement.Value = (double)macMeas.ClockErrorInHz;
                // This is the same ppm conversion as on the averaging path. If SymbolRate is zero
                // the result is infinity or NaN, and the clock test in ppm then fails, because
                // neither value compares at or below a finite limit.
                m_clkErrInPpmElement.Value = macMeas.ClockErrorInHz * 1000000.0 / macMeas.SymbolRate;
                m_iqOffsetElement.Value = macMeas.IQOffset;
                m_gainImbElement.Value = macMeas.GainImbalance;
                m_rhoElement.Value = macMeas.Rho;
            }
            // Pass flags are computed from the values just stored, so they reflect averaged
            // results when averaging is on.
            GetCommonPassFail(dict, macMeas);
        }


        /// <summary>
        /// Sets the TX power, RMS EVM and clock-error pass flags from the stored results. With
        /// limit testing off, all three are set to pass.
        /// </summary>
        static void GetCommonPassFail(BriroDor.InstInterfaces.IDataDictionary dict, BriroDor.MAC.DigitalDemod macMeas)
        {
            // This routine reads only stored dictionary values, never the demodulator's raw
            // figures, so it must run after GetCommonScalarResults has written power, EVM and
            // clock error.
            Keysight.SA.Data.IBooleanParameter limitTestOnElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsLimitTestOn");
            //used to show overall all pass fail value for every module
            Keysight.SA.Data.IBooleanParameter allTestsPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsAllTestsPass");

            Keysight.SA.Data.IBooleanParameter isTxPowerAvgPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsTxPowerAvgPass");
            Keysight.SA.Data.IBooleanParameter isRmsEvmAvgPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsRmsEvmAvgPass");
            Keysight.SA.Data.IBooleanParameter isClockErrorAvgPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsClockErrorAvgPass");

            // The limits are compared directly with the stored results, so each must be in the
            // same units as the result it is tested against.
            Keysight.SA.Data.IDoubleParameter txPowerLimitElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("TxPowerAvgLimit");
            Keysight.SA.Data.IDoubleParameter rmsEvmLimitElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("RmsEvmAvgLimit");

            // for offset qpsk and qpsk
            Keysight.SA.Data.IEnumParameter clockErrorTestUnitElement = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("ClockErrorTestUnit");
            // Two clock-error limits are kept, one per unit. Only the one matching
            // "ClockErrorTestUnit" is used; any unit value other than PPM selects the Hz limit.
            Keysight.SA.Data.IDoubleParameter clockErrorLimitInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("RmsClockErrorAvgLimitInHz");
            Keysight.SA.Data.IDoubleParameter clockErrorLimitInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("RmsClockErrorAvgLimitInPpm");

            Keysight.SA.Data.IDoubleParameter m_txPowerElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResTxPower");
            Keysight.SA.Data.IDoubleParameter m_rmsEvmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResRmsEvm");
            Keysight.SA.Data.IDoubleParameter m_clkErrInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResClkErrInHz");
            Keysight.SA.Data.IDoubleParameter m_clkErrInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResClkErrInPpm");

            // determine if txpower and rms evm are within limits
            bool txPowerPass = true, rmsEvmPass = true, clockErrorPass = true;

            // With limit testing off, the three flags keep their initial true values, and none of
            // the limit entries is used.
            if (limitTestOnElement.Value)
            {
                // Power passes when it is at or above its limit, so the TX power limit is a
                // minimum.
                txPowerPass = txPowerLimitElement.Value <= m_txPowerElement.Value;
                // EVM passes only when strictly below its limit, whereas the clock- and
                // frequency-error tests pass on equality.
                rmsEvmPass = rmsEvmLimitElement.Value > m_rmsEvmElement.Value;

                // Clock error is compared by absolute value in whichever unit the test unit
                // selects.
                if (clockErrorTestUnitElement.Value.Equals(HertzPpm.PPM))
                {
                    // Example: with a 10 ppm limit, a stored −8 ppm has absolute value 8, which is
                    // within the limit, so the test passes; −12 ppm fails. A NaN clock error
                    // always fails, because the comparison is false.
                    clockErrorPass = clockErrorLimitInPpmElement.Value >= Math.Abs(m_clkErrInPpmElement.Value);
                }
                else
                {
                    clockErrorPass = clockErrorLimitInHzElement.Value >= Math.Abs(m_clkErrInHzElement.Value);
                }

            }

            // All three flags are written on every call, so the previous call's outcome never
            // survives, even when limit testing has just been switched off.
            isTxPowerAvgPassElement.Value = txPowerPass;
            isRmsEvmAvgPassElement.Value = rmsEvmPass;
            isClockErrorAvgPassElement.Value = clockErrorPass;
        }

        /// <summary>
        /// Calculate average tx power
        /// </summary>
        /// <param name="inputIqData">IQ meas raw data</param>
        /// <param name="startPointIndex">The start IQ pair</param>
        /// <param name="endPointIndex">The end IQ pair</param>
        /// <returns>Return the average power</returns>
        private static Double CalcTxPower(Agilent.Common.MemoryManager.ArraySegmentEx<float> inputIqData, Int32 startPointIndex, Int32 endPointIndex)
        {
            // The sum is a double, but each pair's I² + Q² is computed in float precision before
            // being added to it.
            double sum = 0;
            // The count is inclusive of both ends, but the loop below excludes endPointIndex, so
            // the sum covers one fewer pair than the divisor. For example, 0 to 99 divides by 100
            // but sums 99 pairs.
            int numOfIqSamples = endPointIndex - startPointIndex + 1;
            // The mean of I² + Q² is converted to dBm by 10·log10 plus the offset from
            // GetVoltsSqToDbmForInputAsFloat. The watt conversion in GetCommonScalarResults
            // subtracts the same offset, so the two stay consistent as long as both use that call.
            double avgPower;
            // Indices are IQ pair numbers; the loop reads floats 2·start through 2·end − 1. The
            // caller must keep endPointIndex within the number of pairs in inputIqData.
            for (int i = startPointIndex; i < endPointIndex; i++)
            {
                // Power for a pair is I² + Q², read from the interleaved array at 2i and 2i+1.
                sum += inputIqData[2 * i] * inputIqData[2 * i] + inputIqData[2 * i + 1] * inputIqData[2 * i + 1];
            }
            // A zero sum gives Log10(0), which is negative infinity, so a silent input reports -∞
            // dBm instead of throwing.
            avgPower = 10 * Math.Log10(sum / numOfIqSamples) + BriroDor.Utils.IoUtils.GetVoltsSqToDbmForInputAsFloat();
            return avgPower;
        }

        /// <summary>
        /// Sets only IsFreqErrorAvgPass; with limit testing off it always reports pass.
        /// </summary>
        private static void GetFreqErrorPassFail(BriroDor.InstInterfaces.IDataDictionary dict, BriroDor.MAC.DigitalDemod macMeas)
        {
            // Used by the QPSK, Psk8, differential PSK, MSK, QAM, APSK, VSB and ASK routines. It
            // reads the stored frequency error, so it must be called after the routine has written
            // both the Hz and the ppm result.
            Keysight.SA.Data.IBooleanParameter limitTestOnElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsLimitTestOn");
            Keysight.SA.Data.IBooleanParameter isFreqErrorAvgPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsFreqErrorAvgPass");
            // The unit setting picks which stored value and which limit are compared. Any value
            // other than PPM selects the Hz pair.
            Keysight.SA.Data.IEnumParameter freqErrorUnit = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("FreqErrorTestUnit");
            Keysight.SA.Data.IDoubleParameter freqErrorLimitInHz = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("RmsFreqErrorAvgLimitInHz");
            Keysight.SA.Data.IDoubleParameter freqErrorLimitInPpm = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("RmsFreqErrorAvgLimitInPpm");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInHz");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInPpm");

            bool freqErrPass;

            if (limitTestOnElement.Value)
            {
                // The absolute error is compared against the limit in the selected unit, and
                // equality counts as a pass.
                if (freqErrorUnit.Value.Equals(HertzPpm.PPM))
                {
                    // Example: with a 0.5 ppm limit, a stored 0.3 ppm passes and −0.6 ppm fails. A
                    // NaN value, as produced by a zero center frequency, fails.
                    freqErrPass = freqErrorLimitInPpm.Value >= Math.Abs(m_freqErrorInPpmElement.Value);
                }
                else
                {
                    freqErrPass = freqErrorLimitInHz.Value >= Math.Abs(m_freqErrorInHzElement.Value);
                }
            }
            else
            {
                freqErrPass = true;
            }

            // The flag is overwritten on every call, so it always reflects the latest stored
            // frequency error.
            isFreqErrorAvgPassElement.Value = freqErrPass;
        }

        // if measType is QPSK
        private static void GetQpskScalarResults(BriroDor.InstInterfaces.IDataDictionary dict, BriroDor.MAC.DigitalDemod macMeas)
        {
            #region Scalar Results
            // Frequency error here comes from the demodulator's RmsFreqError; ppm is relative to
            // CenterFrequency. The FSK routine uses a different source for the same keys.
            Keysight.SA.Data.IDoubleParameter m_freqErrorInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInHz");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInPpm");
            Keysight.SA.Data.IDoubleParameter m_snrElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResSNR");
            Keysight.SA.Data.IDoubleParameter m_rhoElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResRho");

            #endregion
            Keysight.SA.Data.IBooleanParameter m_averageStateElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("Average State");
            Keysight.SA.Data.IIntParameter m_averageCountElement = dict.SafeGet<Keysight.SA.Data.IIntParameter>("Average Counter");
            int avgCount;
            // Both branches write the same four keys, so switching averaging on or off leaves no
            // stale value among them.
            if (m_averageStateElement.Value)
            {
                avgCount = (int)(m_averageCountElement.Value);
                // Frequency error is averaged in Hz and ppm separately, each from the new raw
                // value, instead of converting the averaged Hz result.
                m_freqErrorInHzElement.Value = Averaging.DoAverage(macMeas.RmsFreqError, m_freqErrorInHzElement.Value, avgCount, Averaging.AverageType.Scalar);

                // Ppm here is relative to the center frequency. For example, 100 Hz at 1 GHz gives
                // 0.1 ppm.
                double avgFreqInPpm = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
                m_freqErrorInPpmElement.Value = Averaging.DoAverage(avgFreqInPpm, m_freqErrorInPpmElement.Value, avgCount, Averaging.AverageType.Scalar);

                m_snrElement.Value = Averaging.DoAverage(macMeas.SNR, m_snrElement.Value, avgCount, Averaging.AverageType.Scalar);
                // Rho was already set in GetCommonScalarResults. Averaging it again here folds the
                // new value into the stored average a second time on the same call.
                m_rhoElement.Value = Averaging.DoAverage(macMeas.Rho, m_rhoElement.Value, avgCount, Averaging.AverageType.Scalar);
            }
            else
            {
                m_freqErrorInHzElement.Value = macMeas.RmsFreqError;
                // A CenterFrequency of zero makes this infinite or NaN, and the ppm
                // frequency-error test then fails.
                m_freqErrorInPpmElement.Value = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
                m_snrElement.Value = macMeas.SNR;
                m_rhoElement.Value = macMeas.Rho;
            }

            // The flag is computed from the stored frequency error, so with averaging on it tests
            // the averaged value.
            GetFreqErrorPassFail(dict, macMeas);
        }

        // if measType is OffsetQpsk
        private static void GetOffsetQpskScalarResults(BriroDor.InstInterfaces.IDataDictionary dict, BriroDor.MAC.DigitalDemod macMeas)
        {
            #region Scalar Results
            // Offset EVM is stored under its own keys. The common EVM keys are still written for
            // these formats by GetCommonScalarResults, so both sets are present.
            Keysight.SA.Data.IDoubleParameter m_rmsOffsetEvmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResRmsOffsetEvm");
            Keysight.SA.Data.IDoubleParameter m_peakOffsetEvmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkOffsetEvm");
            Keysight.SA.Data.IDoubleParameter m_peakOffsetEvmPosElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPkOffsetEvmPos");
            Keysight.SA.Data.IDoubleParameter m_rhoElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResRho");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInHz");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInPpm");

            #endregion
            Keysight.SA.Data.IBooleanParameter m_averageStateElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("Average State");
            Keysight.SA.Data.IIntParameter m_averageCountElement = dict.SafeGet<Keysight.SA.Data.IIntParameter>("Average Counter");
            int avgCount;
            if (m_averageStateElement.Value)
            {
                avgCount = (int)(m_averageCountElement.Value);
                // Offset RMS EVM is averaged with the Scalar type, in the same way as the common
                // RMS EVM.
                m_rmsOffsetEvmElement.Value = Averaging.DoAverage(macMeas.OffsetRmsEvm, m_rmsOffsetEvmElement.Value, avgCount, Averaging.AverageType.Scalar);
                m_freqErrorInHzElement.Value = Averaging.DoAverage(macMeas.RmsFreqError, m_freqErrorInHzElement.Value, avgCount, Averaging.AverageType.Scalar);

                double avgFreqInPpm = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
                m_freqErrorInPpmElement.Value = Averaging.DoAverage(avgFreqInPpm, m_freqErrorInPpmElement.Value, avgCount, Averaging.AverageType.Scalar);

                m_rhoElement.Value = Averaging.DoAverage(macMeas.Rho, m_rhoElement.Value, avgCount, Averaging.AverageType.Scalar);
                // Offset peak EVM uses Maximum averaging, matching the common peak EVM.
                m_peakOffsetEvmElement.Value = Averaging.DoAverage(macMeas.OffsetPeakEvm, m_peakOffsetEvmElement.Value, avgCount, Averaging.AverageType.Maximum);
                // The offset peak position is not divided by 2, unlike the common peak positions
                // for offset-QPSK.
                m_peakOffsetEvmPosElement.Value = macMeas.OffsetPeakEvmPos;
            }
            else
            {
                // The raw path writes the same six keys as the averaging path.
                m_rmsOffsetEvmElement.Value = macMeas.OffsetRmsEvm;
                m_peakOffsetEvmElement.Value = macMeas.OffsetPeakEvm;
                m_peakOffsetEvmPosElement.Value = macMeas.OffsetPeakEvmPos;
                m_rhoElement.Value = macMeas.Rho;
                m_freqErrorInHzElement.Value = macMeas.RmsFreqError;
                m_freqErrorInPpmElement.Value = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
            }

            // This routine ends with its own pass routine rather than GetFreqErrorPassFail,
            // because it also sets the offset EVM flag. Its frequency-error test is the same
            // comparison.
            GetOffsetQpskPassFail(dict, macMeas);
        }

        // if measType is OffsetQpsk
        private static void GetOffsetQpskPassFail(BriroDor.InstInterfaces.IDataDictionary dict, BriroDor.MAC.DigitalDemod macMeas)
        {
            // Reads the stored offset EVM and frequency error, so it depends on
            // GetOffsetQpskScalarResults having written them on this call.
            Keysight.SA.Data.IBooleanParameter limitTestOnElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsLimitTestOn");
            Keysight.SA.Data.IBooleanParameter isFreqErrorAvgPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsFreqErrorAvgPass");
            Keysight.SA.Data.IBooleanParameter isRmsOffsetEvmAvgPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsRmsOffsetEvmAvgPass");
            Keysight.SA.Data.IDoubleParameter rmsOffsetEvmLimitElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("RmsOffsetEvmAvgLimit");

            Keysight.SA.Data.IEnumParameter freqErrorUnit = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("FreqErrorTestUnit");
            Keysight.SA.Data.IDoubleParameter freqErrorLimitInHz = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("RmsFreqErrorAvgLimitInHz");
            Keysight.SA.Data.IDoubleParameter freqErrorLimitInPpm = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("RmsFreqErrorAvgLimitInPpm");

            Keysight.SA.Data.IDoubleParameter m_rmsOffsetEvmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResRmsOffsetEvm");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInHz");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInPpm");

            // determine if offset qpsk values are within limits
            bool offsetRmsEvmPass, freqErrPass;
            // With limit testing off, both flags are set to pass without reading the limits.
            if (limitTestOnElement.Value)
            {
                // Offset EVM passes at or below its limit, whereas common EVM must be strictly
                // below.
                offsetRmsEvmPass = rmsOffsetEvmLimitElement.Value >= m_rmsOffsetEvmElement.Value;

                if (freqErrorUnit.Value.Equals(HertzPpm.PPM))
                {
                    // Example: with a 2 ppm limit, a stored −1.5 ppm passes; 2.5 ppm fails.
                    freqErrPass = freqErrorLimitInPpm.Value >= Math.Abs(m_freqErrorInPpmElement.Value);
                }
                else
                {
                    freqErrPass = freqErrorLimitInHz.Value >= Math.Abs(m_freqErrorInHzElement.Value);
                }
            }
            else
            {
                offsetRmsEvmPass = true;
                freqErrPass = true;
            }

                // Both flags are written on every call, whether or not limit testing is on.
                isRmsOffsetEvmAvgPassElement.Value = offsetRmsEvmPass;
                isFreqErrorAvgPassElement.Value = freqErrPass;
        }

        // if measType is BPSK
        private static void GetBpskScalarResults(BriroDor.InstInterfaces.IDataDictionary dict, BriroDor.MAC.DigitalDemod macMeas)
        {
            #region Scalar Results
            // BPSK stores no SNR or rho of its own; rho comes only from the common routine for
            // this format.
            Keysight.SA.Data.IDoubleParameter m_freqErrorInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInHz");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInPpm");
            Keysight.SA.Data.IDoubleParameter m_droopRateElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResDroopRate");

            # endregion
            
            Keysight.SA.Data.IBooleanParameter m_averageStateElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("Average State");
            Keysight.SA.Data.IIntParameter m_averageCountElement = dict.SafeGet<Keysight.SA.Data.IIntParameter>("Average Counter");
            int avgCount;
            // Both branches write the same three keys.
            if (m_averageStateElement.Value)
            {
                avgCount = (int)(m_averageCountElement.Value);
                // Frequency error in Hz is averaged with the Scalar type from the raw
                // RmsFreqError.
                m_freqErrorInHzElement.Value = Averaging.DoAverage(macMeas.RmsFreqError, m_freqErrorInHzElement.Value, avgCount, Averaging.AverageType.Scalar);

                double avgFreqInPpm = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
                m_freqErrorInPpmElement.Value = Averaging.DoAverage(avgFreqInPpm, m_freqErrorInPpmElement.Value, avgCount, Averaging.AverageType.Scalar);

                // Droop rate uses the absolute-maximum average type, so the stored value grows
                // with the largest droop seen.
                m_droopRateElement.Value = Averaging.DoAbsAverage(macMeas.DroopRate, m_droopRateElement.Value, avgCount, Averaging.AverageType.AbsMax);
            }
            else
            {
                m_freqErrorInHzElement.Value = macMeas.RmsFreqError;
                m_freqErrorInPpmElement.Value = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
                // The raw path stores DroopRate exactly as reported.
                m_droopRateElement.Value = macMeas.DroopRate;
            }

            // Ends with GetBpskPassFail, which sets only the frequency-error flag.
            GetBpskPassFail(dict, macMeas);
        }

        //if measType is BPSK
        private static void GetBpskPassFail(BriroDor.InstInterfaces.IDataDictionary dict, BriroDor.MAC.DigitalDemod macMeas)
        {
            // The frequency-error test here repeats GetFreqErrorPassFail key for key, as do the
            // offset-QPSK and FSK pass routines. A change to that rule has to be made in each of
            // them.
            Keysight.SA.Data.IBooleanParameter limitTestOnElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsLimitTestOn");
            Keysight.SA.Data.IBooleanParameter isFreqErrorAvgPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsFreqErrorAvgPass");

            Keysight.SA.Data.IEnumParameter freqErrorUnit = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("FreqErrorTestUnit");
            Keysight.SA.Data.IDoubleParameter freqErrorLimitInHz = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("RmsFreqErrorAvgLimitInHz");
            Keysight.SA.Data.IDoubleParameter freqErrorLimitInPpm = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("RmsFreqErrorAvgLimitInPpm");

            Keysight.SA.Data.IDoubleParameter m_freqErrorInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInHz");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInPpm");

            // determine if BPSK values are within limits
            bool freqErrPass;
            // With limit testing off, the flag is set to pass and no limit is read.
            if (limitTestOnElement.Value)
            {
                if (freqErrorUnit.Value.Equals(HertzPpm.PPM))
                {
                    freqErrPass = freqErrorLimitInPpm.Value >= Math.Abs(m_freqErrorInPpmElement.Value);
                }
                else
                {
                    freqErrPass = freqErrorLimitInHz.Value >= Math.Abs(m_freqErrorInHzElement.Value);
                }
            }
            else
            {
                freqErrPass = true;
            }

            isFreqErrorAvgPassElement.Value = freqErrPass;
        }

        // if measType is Psk8
        private static void GetPsk8ScalarResults(BriroDor.InstInterfaces.IDataDictionary dict, BriroDor.MAC.DigitalDemod macMeas)
        {
            #region Scalar Results
            // Psk8 writes SNR and droop rate besides frequency error; rho is left as the common
            // routine stored it.
            Keysight.SA.Data.IDoubleParameter m_freqErrorInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInHz");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInPpm");
            Keysight.SA.Data.IDoubleParameter m_snrElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResSNR");
            Keysight.SA.Data.IDoubleParameter m_droopRateElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResDroopRate");
            #endregion
            Keysight.SA.Data.IBooleanParameter m_averageStateElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("Average State");
            Keysight.SA.Data.IIntParameter m_averageCountElement = dict.SafeGet<Keysight.SA.Data.IIntParameter>("Average Counter");
            int avgCount;
            if (m_averageStateElement.Value)
            {
                avgCount = (int)(m_averageCountElement.Value);
                m_freqErrorInHzElement.Value = Averaging.DoAverage(macMeas.RmsFreqError, m_freqErrorInHzElement.Value, avgCount, Averaging.AverageType.Scalar);

                double avgFreqInPpm = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
                m_freqErrorInPpmElement.Value = Averaging.DoAverage(avgFreqInPpm, m_freqErrorInPpmElement.Value, avgCount, Averaging.AverageType.Scalar);

                m_snrElement.Value = Averaging.DoAverage(macMeas.SNR, m_snrElement.Value, avgCount, Averaging.AverageType.Scalar);
                // Droop rate uses DoAbsAverage with the AbsMax type, while SNR and frequency error
                // use Scalar.
                m_droopRateElement.Value = Averaging.DoAbsAverage(macMeas.DroopRate, m_droopRateElement.Value, avgCount, Averaging.AverageType.AbsMax);
            }
            else
            {
                m_freqErrorInHzElement.Value = macMeas.RmsFreqError;
                m_freqErrorInPpmElement.Value = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
                m_snrElement.Value = macMeas.SNR;
                m_droopRateElement.Value = macMeas.DroopRate;
            }

            // Ends with the shared frequency-error pass routine, which reads the values just
            // stored.
            GetFreqErrorPassFail(dict, macMeas);
        }

        // if measType is differential QPSK or differential 8PSK
        private static void GetDifferentialPskScalarResults(BriroDor.InstInterfaces.IDataDictionary dict, BriroDor.MAC.DigitalDemod macMeas)
        {
            #region Scalar Results
            // The differential PSK formats write no SNR, only frequency error and droop rate.
            Keysight.SA.Data.IDoubleParameter m_freqErrorInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInHz");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInPpm");
            Keysight.SA.Data.IDoubleParameter m_droopRateElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResDroopRate");
            #endregion
            Keysight.SA.Data.IBooleanParameter m_averageStateElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("Average State");
            Keysight.SA.Data.IIntParameter m_averageCountElement = dict.SafeGet<Keysight.SA.Data.IIntParameter>("Average Counter");
            int avgCount;
            if (m_averageStateElement.Value)
            {
                avgCount = (int)(m_averageCountElement.Value);
                m_freqErrorInHzElement.Value = Averaging.DoAverage(macMeas.RmsFreqError, m_freqErrorInHzElement.Value, avgCount, Averaging.AverageType.Scalar);

                double avgFreqInPpm = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
                m_freqErrorInPpmElement.Value = Averaging.DoAverage(avgFreqInPpm, m_freqErrorInPpmElement.Value, avgCount, Averaging.AverageType.Scalar);

                m_droopRateElement.Value = Averaging.DoAbsAverage(macMeas.DroopRate, m_droopRateElement.Value, avgCount, Averaging.AverageType.AbsMax);
            }
            else
            {
                m_freqErrorInHzElement.Value = macMeas.RmsFreqError;
                m_freqErrorInPpmElement.Value = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
                m_droopRateElement.Value = macMeas.DroopRate;
            }

            // Sets only the frequency-error flag; the common flags were already set before this
            // routine ran.
            GetFreqErrorPassFail(dict, macMeas);
        }

        // if measType is FSK or CPM
        private static void GetFskScalarResults(BriroDor.InstInterfaces.IDataDictionary dict, BriroDor.MAC.DigitalDemod macMeas)
        {
            #region Scalar Results
            // TxFreqOffset is a setting read from the dictionary, not a result. It is subtracted
            // from the measured carrier offset, so it must be in Hz like that offset.
            Keysight.SA.Data.IFrequencyParameter m_txFreqOffsetElement = dict.SafeGet<Keysight.SA.Data.IFrequencyParameter>("TxFreqOffset");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInHz");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInPpm");
            Keysight.SA.Data.IDoubleParameter m_freqDeviationElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqDeviation");
            Keysight.SA.Data.IDoubleParameter m_freqDeviationAccuracyElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqDeviationAccuracy");

            Keysight.SA.Data.IDoubleParameter m_fskZeroCrossErrRmsElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFskZeroCrossErrRms");
            Keysight.SA.Data.IDoubleParameter m_fskZeroCrossErrPeakElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFskZeroCrossErrPeak");
            Keysight.SA.Data.IDoubleParameter m_fskDevOffsetRmsElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFskDevOffsetRms");
            Keysight.SA.Data.IDoubleParameter m_fskDevOffsetPeakElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFskDevOffsetPeak");
            #endregion
            Keysight.SA.Data.IBooleanParameter m_averageStateElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("Average State");
            Keysight.SA.Data.IIntParameter m_averageCountElement = dict.SafeGet<Keysight.SA.Data.IIntParameter>("Average Counter");

            // The deviation reference and its auto flag decide below whether a deviation accuracy
            // can be computed at all.
            Keysight.SA.Data.IBooleanParameter fskRefAutoFlag = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("FskDeviationRefAuto");
            Keysight.SA.Data.IFrequencyParameter fskDevRefElement = dict.SafeGet<Keysight.SA.Data.IFrequencyParameter>("FskDeviationRef");

            if (m_averageStateElement.Value)
            {
                // Unlike the other formats, FSK frequency error is derived from
                // CarrierFrequencyOffset, so the same keys hold a different kind of figure
                // depending on the format.
                int avgCount = (int)(m_averageCountElement.Value);
                // FSK frequency error is the carrier offset minus the configured transmit offset,
                // not the demodulator's RMS frequency error.
                double avgFreqInHz = macMeas.CarrierFrequencyOffset - m_txFreqOffsetElement.Value;
                m_freqErrorInHzElement.Value = Averaging.DoAverage(avgFreqInHz, m_freqErrorInHzElement.Value, avgCount, Averaging.AverageType.Scalar);

                // Example: a carrier offset of 1,200 Hz with a TxFreqOffset of 1,000 Hz at a 100
                // MHz center gives 200 Hz, which is 2 ppm.
                double avgFreqInPpm = (macMeas.CarrierFrequencyOffset - m_txFreqOffsetElement.Value) * 1000000.0 / macMeas.CenterFrequency;
                m_freqErrorInPpmElement.Value = Averaging.DoAverage(avgFreqInPpm, m_freqErrorInPpmElement.Value, avgCount, Averaging.AverageType.Scalar);

                // The deviation is averaged here, before the accuracy is calculated after the
                // if/else. The accuracy is therefore derived from the averaged deviation and is
                // not averaged itself.
                m_freqDeviationElement.Value = Averaging.DoAverage(macMeas.FrequencyDeviation, m_freqDeviationElement.Value, avgCount, Averaging.AverageType.Scalar);


                m_fskZeroCrossErrRmsElement.Value = Averaging.DoAverage(macMeas.FskZeroCrossErrorRms, m_fskZeroCrossErrRmsElement.Value, avgCount, Averaging.AverageType.Scalar);
                // Peak values use AbsMax averaging, while RMS values use Scalar.
                m_fskZeroCrossErrPeakElement.Value = Averaging.DoAverage(macMeas.FskZeroCrossErrorPeak, m_fskZeroCrossErrPeakElement.Value, avgCount, Averaging.AverageType.AbsMax);

                // Deviation offset follows the same pattern as zero-crossing error: Scalar for RMS
                // and AbsMax for peak.
                m_fskDevOffsetRmsElement.Value = Averaging.DoAverage(macMeas.FskDevOffsetRms, m_fskDevOffsetRmsElement.Value, avgCount, Averaging.AverageType.Scalar);
                m_fskDevOffsetPeakElement.Value = Averaging.DoAverage(macMeas.FskDevOffsetPeak, m_fskDevOffsetPeakElement.Value, avgCount, Averaging.AverageType.AbsMax);

            }
            else
            {
                // The raw path applies the same subtraction of TxFreqOffset, so Hz and ppm stay
                // consistent with the averaging path.
                m_freqErrorInHzElement.Value = macMeas.CarrierFrequencyOffset - m_txFreqOffsetElement.Value;
                m_freqErrorInPpmElement.Value = (macMeas.CarrierFrequencyOffset - m_txFreqOffsetElement.Value) * 1000000.0 / macMeas.CenterFrequency;

                // The raw deviation is stored first because the accuracy calculation below reads
                // it back from the dictionary entry.
                m_freqDeviationElement.Value = macMeas.FrequencyDeviation;

                m_fskZeroCrossErrRmsElement.Value = macMeas.FskZeroCrossErrorRms;
                m_fskZeroCrossErrPeakElement.Value = macMeas.FskZeroCrossErrorPeak;

                m_fskDevOffsetRmsElement.Value = macMeas.FskDevOffsetRms;
                m_fskDevOffsetPeakElement.Value = macMeas.FskDevOffsetPeak;
            }
            // With the reference set to auto there is nothing to compare against, so accuracy is
            // NaN and the pass test below treats it as a pass.
            if (fskRefAutoFlag.Value)
            {
                // NaN here marks an accuracy that has no reference. GetFskPassFail reads the auto
                // flag rather than this value to decide the pass.
                m_freqDeviationAccuracyElement.Value = double.NaN;
            }
            else
            {
                // Accuracy is the percentage deviation from the reference. For example, a
                // deviation of 105 kHz against 100 kHz gives 5%. A reference of zero yields
                // infinity or NaN.
                m_freqDeviationAccuracyElement.Value = (m_freqDeviationElement.Value - fskDevRefElement.Value) / fskDevRefElement.Value * 100.0;
            }
            // Sets the frequency-error and deviation-accuracy flags; the CPM branch reaches this
            // through the same routine.
            GetFskPassFail(dict, macMeas);
        }

        // if measType is FSK or CPM
        private static void GetFskPassFail(BriroDor.InstInterfaces.IDataDictionary dict, BriroDor.MAC.DigitalDemod macMeas)
        {
            // This routine reads the auto flag again rather than taking it from the caller. If the
            // setting changed between the two routines, the stored accuracy and the pass decision
            // could disagree.
            Keysight.SA.Data.IBooleanParameter limitTestOnElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsLimitTestOn");
            Keysight.SA.Data.IBooleanParameter isFreqErrorAvgPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsFreqErrorAvgPass");
            // The flag is stored under "IsDeviationAccuracyPass"; the variable name differs from
            // the key, and only the key matters to readers of the dictionary.
            Keysight.SA.Data.IBooleanParameter isDeviationAccuracyAvgPassElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsDeviationAccuracyPass");
            Keysight.SA.Data.IBooleanParameter fskRefAutoFlag = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("FskDeviationRefAuto");
            Keysight.SA.Data.IDoubleParameter deviationAccuracyLimitElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("DeviationAccuracyLimit");
            Keysight.SA.Data.IDoubleParameter m_freqDeviationAccuracyElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqDeviationAccuracy");

            Keysight.SA.Data.IEnumParameter freqErrorUnit = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("FreqErrorTestUnit");
            Keysight.SA.Data.IDoubleParameter freqErrorLimitInHz = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("RmsFreqErrorAvgLimitInHz");
            Keysight.SA.Data.IDoubleParameter freqErrorLimitInPpm = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("RmsFreqErrorAvgLimitInPpm");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInHz");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInPpm");

            // determine if Fsk values are within limits
            bool freqErrPass, deviationAccuracyPass;
            if (limitTestOnElement.Value)
            {
                if (freqErrorUnit.Value.Equals(HertzPpm.PPM))
                {
                    freqErrPass = freqErrorLimitInPpm.Value >= Math.Abs(m_freqErrorInPpmElement.Value);
                }
                else
                {
                    freqErrPass = freqErrorLimitInHz.Value >= Math.Abs(m_freqErrorInHzElement.Value);
                }

                // Example of the manual-reference test: with a 5% limit, an accuracy of −3% passes
                // and 7% fails. A NaN accuracy, from a zero reference with zero deviation, fails.
                if (fskRefAutoFlag.Value)
                {
                    deviationAccuracyPass = true;
                }
                else
                {
                    // Accuracy passes when its absolute percentage is at or below the limit.
                    deviationAccuracyPass = deviationAccuracyLimitElement.Value >= Math.Abs(m_freqDeviationAccuracyElement.Value);
                }
            }
            else
            {
                freqErrPass = true;
                deviationAccuracyPass = true;
            }
            // Both flags are written on every call, whatever the limit state.
            isFreqErrorAvgPassElement.Value = freqErrPass;
            isDeviationAccuracyAvgPassElement.Value = deviationAccuracyPass;
        }

        // if measType is MSK
        private static void GetMskScalarResults(BriroDor.InstInterfaces.IDataDictionary dict, BriroDor.MAC.DigitalDemod macMeas)
        {
            #region Scalar Results
            // MSK writes the same keys as the differential PSK routine, with the same averaging
            // types.
            Keysight.SA.Data.IDoubleParameter m_freqErrorInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInHz");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInPpm");
            Keysight.SA.Data.IDoubleParameter m_droopRateElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResDroopRate");
            #endregion

            Keysight.SA.Data.IBooleanParameter m_averageStateElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("Average State");
            Keysight.SA.Data.IIntParameter m_averageCountElement = dict.SafeGet<Keysight.SA.Data.IIntParameter>("Average Counter");
            int avgCount;
            if (m_averageStateElement.Value)
            {
                avgCount = (int)(m_averageCountElement.Value);
                m_freqErrorInHzElement.Value = Averaging.DoAverage(macMeas.RmsFreqError, m_freqErrorInHzElement.Value, avgCount, Averaging.AverageType.Scalar);

                double avgFreqInPpm = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
                m_freqErrorInPpmElement.Value = Averaging.DoAverage(avgFreqInPpm, m_freqErrorInPpmElement.Value, avgCount, Averaging.AverageType.Scalar);

                // Droop rate uses AbsMax through DoAbsAverage; the frequency-error figures use
                // Scalar through DoAverage.
                m_droopRateElement.Value = Averaging.DoAbsAverage(macMeas.DroopRate, m_droopRateElement.Value, avgCount, Averaging.AverageType.AbsMax);
            }
            else
            {
                m_freqErrorInHzElement.Value = macMeas.RmsFreqError;
                m_freqErrorInPpmElement.Value = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
                m_droopRateElement.Value = macMeas.DroopRate;
            }
            // Sets only the frequency-error flag, from the stored values.
            GetFreqErrorPassFail(dict, macMeas);
        }
        // if measType is QAM
        private static void GetQamScalarResults(BriroDor.InstInterfaces.IDataDictionary dict, BriroDor.MAC.DigitalDemod macMeas)
        {
            #region Scalar Results
            // The QAM routine stores frequency error and SNR only; QAM-specific figures are not
            // written here.
            Keysight.SA.Data.IDoubleParameter m_freqErrorInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInHz");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInPpm");
            Keysight.SA.Data.IDoubleParameter m_snrElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResSNR");
            #endregion
            Keysight.SA.Data.IBooleanParameter m_averageStateElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("Average State");
            Keysight.SA.Data.IIntParameter m_averageCountElement = dict.SafeGet<Keysight.SA.Data.IIntParameter>("Average Counter");
            int avgCount;
            if (m_averageStateElement.Value)
            {
                avgCount = (int)(m_averageCountElement.Value);
                m_freqErrorInHzElement.Value = Averaging.DoAverage(macMeas.RmsFreqError, m_freqErrorInHzElement.Value, avgCount, Averaging.AverageType.Scalar);

                double avgFreqInPpm = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
                m_freqErrorInPpmElement.Value = Averaging.DoAverage(avgFreqInPpm, m_freqErrorInPpmElement.Value, avgCount, Averaging.AverageType.Scalar);
                // SNR is averaged with the Scalar type from the raw demodulator value.
                m_snrElement.Value = Averaging.DoAverage(macMeas.SNR, m_snrElement.Value, avgCount, Averaging.AverageType.Scalar);
            }
            else
            {
                m_freqErrorInHzElement.Value = macMeas.RmsFreqError;
                m_freqErrorInPpmElement.Value = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
                m_snrElement.Value = macMeas.SNR;
            }

            // Uses the shared pass routine, which reads the stored frequency error.
            GetFreqErrorPassFail(dict, macMeas);
        }

        //If the signal type is CPM
        private static void GetCpmHIndexResults(BriroDor.InstInterfaces.IDataDictionary dict, BriroDor.MAC.DigitalDemod macMeas)
        {
            #region Scalar Results
            // H1 and H2 are written on every CPM call without averaging, so they always follow the
            // latest index code, even when averaging is on.
            Keysight.SA.Data.IDoubleParameter m_cpmH1IndexElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResCpmH1");
            Keysight.SA.Data.IDoubleParameter m_cpmH2IndexElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResCpmH2");
            #endregion

            // The demodulator's index code selects a fixed pair of modulation indices. Codes 5 and
            // above have one index, so H2 is NaN.
            switch (macMeas.Res_CPM_H_Indices)
            {
                // Each code sets both keys, so no value from a previous code can remain in either
                // one.
                case 0:
                    m_cpmH1IndexElement.Value = 3.0 / 4.0;
                    m_cpmH2IndexElement.Value = 13.0 / 16.0;
                    break;

                case 1:
                    m_cpmH1IndexElement.Value = 7.0 / 16.0;
                    m_cpmH2IndexElement.Value = 10.0 / 16.0;
                    break;

                case 2:
                    m_cpmH1IndexElement.Value = 6.0 / 16.0;
                    m_cpmH2IndexElement.Value = 7.0 / 16.0;
                    break;

                case 3:
                    m_cpmH1IndexElement.Value = 5.0 / 16.0;
                    m_cpmH2IndexElement.Value = 6.0 / 16.0;
                    break;

                case 4:
                    m_cpmH1IndexElement.Value = 4.0 / 16.0;
                    m_cpmH2IndexElement.Value = 5.0 / 16.0;
                    break;

                case 5:
                    m_cpmH1IndexElement.Value = 8.0 / 16.0;
                    m_cpmH2IndexElement.Value = Double.NaN;
                    break;

                // Any code other than 0 to 5 reports 1/3 with no second index.
                default:
                    m_cpmH1IndexElement.Value = 1.0 / 3.0;
                    m_cpmH2IndexElement.Value = Double.NaN;
                    break;
            }

        }

        /// <summary>
        /// No pass/fail call follows here, so EDGE never updates the frequency-error flag.
        /// </summary>
        private static void GetEdgeResults(BriroDor.InstInterfaces.IDataDictionary dict, BriroDor.MAC.DigitalDemod macMeas)
        {
            #region Scalar Results
            // EDGE writes frequency error, droop rate and 95th-percentile EVM but sets no flag of
            // its own; only the common flags are refreshed for this format.
            Keysight.SA.Data.IDoubleParameter m_freqErrorInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInHz");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInPpm");
            Keysight.SA.Data.IDoubleParameter m_droopRateElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResDroopRate");
            // The 95th-percentile EVM key is written only by this routine, so for other formats it
            // keeps whatever value it last held.
            Keysight.SA.Data.IDoubleParameter m_95PercentEvmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("Res95PercentEvm");
            #endregion

            Keysight.SA.Data.IBooleanParameter m_averageStateElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("Average State");
            Keysight.SA.Data.IIntParameter m_averageCountElement = dict.SafeGet<Keysight.SA.Data.IIntParameter>("Average Counter");
            int avgCount;
            if (m_averageStateElement.Value)
            {

                avgCount = (int)(m_averageCountElement.Value);

                m_freqErrorInHzElement.Value = Averaging.DoAverage(macMeas.RmsFreqError, m_freqErrorInHzElement.Value, avgCount, Averaging.AverageType.Scalar);

                double avgFreqInPpm = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
                m_freqErrorInPpmElement.Value = Averaging.DoAverage(avgFreqInPpm, m_freqErrorInPpmElement.Value, avgCount, Averaging.AverageType.Scalar);

                // The 95th-percentile EVM is averaged with the Scalar type, unlike peak figures,
                // which use Maximum or AbsMax.
                m_95PercentEvmElement.Value = Averaging.DoAverage(macMeas.NinetyFifthPercentileEVM, m_95PercentEvmElement.Value, avgCount, Averaging.AverageType.Scalar);
                m_droopRateElement.Value = Averaging.DoAbsAverage(macMeas.DroopRate, m_droopRateElement.Value, avgCount, Averaging.AverageType.AbsMax);
            }
            else
            {
                m_freqErrorInHzElement.Value = macMeas.RmsFreqError;
                m_freqErrorInPpmElement.Value = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
                m_95PercentEvmElement.Value = macMeas.NinetyFifthPercentileEVM;
                // The raw path writes the same four keys as the averaging path.
                m_droopRateElement.Value = macMeas.DroopRate;
            }
        }

        // if MeasType is APSK16 or APSK32
        private static void GetApskResults(BriroDor.InstInterfaces.IDataDictionary dict, BriroDor.MAC.DigitalDemod macMeas)
        {
            #region Scalar Results
            // APSK stores frequency error and SNR, the same keys and averaging types as the QAM
            // routine.
            Keysight.SA.Data.IDoubleParameter m_freqErrorInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInHz");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInPpm");
            Keysight.SA.Data.IDoubleParameter m_snrElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResSNR");
            #endregion
            Keysight.SA.Data.IBooleanParameter m_averageStateElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("Average State");
            Keysight.SA.Data.IIntParameter m_averageCountElement = dict.SafeGet<Keysight.SA.Data.IIntParameter>("Average Counter");
            int avgCount;
            if (m_averageStateElement.Value)
            {
                avgCount = (int)(m_averageCountElement.Value);
                m_freqErrorInHzElement.Value = Averaging.DoAverage(macMeas.RmsFreqError, m_freqErrorInHzElement.Value, avgCount, Averaging.AverageType.Scalar);

                double avgFreqInPpm = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
                m_freqErrorInPpmElement.Value = Averaging.DoAverage(avgFreqInPpm, m_freqErrorInPpmElement.Value, avgCount, Averaging.AverageType.Scalar);
                m_snrElement.Value = Averaging.DoAverage(macMeas.SNR, m_snrElement.Value, avgCount, Averaging.AverageType.Scalar);
            }
            else
            {
                m_freqErrorInHzElement.Value = macMeas.RmsFreqError;
                m_freqErrorInPpmElement.Value = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
                m_snrElement.Value = macMeas.SNR;
            }

            // Sets only the frequency-error flag.
            GetFreqErrorPassFail(dict, macMeas);
        }

        // if MeasType is Vsb8 or Vsb16
        private static void GetVsbResults(BriroDor.InstInterfaces.IDataDictionary dict, BriroDor.MAC.DigitalDemod macMeas)
        {
            #region Scalar Results
            // Pilot level is the only figure specific to VSB; the other three keys are shared with
            // other formats.
            Keysight.SA.Data.IDoubleParameter m_freqErrorInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInHz");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInPpm");
            Keysight.SA.Data.IDoubleParameter m_snrElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResSNR");
            Keysight.SA.Data.IDoubleParameter m_pilotLevelElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPilotLevel");
            #endregion
            Keysight.SA.Data.IBooleanParameter m_averageStateElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("Average State");
            Keysight.SA.Data.IIntParameter m_averageCountElement = dict.SafeGet<Keysight.SA.Data.IIntParameter>("Average Counter");
            int avgCount;
            if (m_averageStateElement.Value)
            {
                avgCount = (int)(m_averageCountElement.Value);
                m_freqErrorInHzElement.Value = Averaging.DoAverage(macMeas.RmsFreqError, m_freqErrorInHzElement.Value, avgCount, Averaging.AverageType.Scalar);

                double avgFreqInPpm = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
                m_freqErrorInPpmElement.Value = Averaging.DoAverage(avgFreqInPpm, m_freqErrorInPpmElement.Value, avgCount, Averaging.AverageType.Scalar);
                m_snrElement.Value = Averaging.DoAverage(macMeas.SNR, m_snrElement.Value, avgCount, Averaging.AverageType.Scalar);
                // PilotLevel is converted to double before averaging and is averaged with the
                // Scalar type.
                m_pilotLevelElement.Value = Averaging.DoAverage((double)macMeas.PilotLevel, m_pilotLevelElement.Value, avgCount, Averaging.AverageType.Scalar);
            }
            else
            {
                m_freqErrorInHzElement.Value = macMeas.RmsFreqError;
                m_freqErrorInPpmElement.Value = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
                m_snrElement.Value = macMeas.SNR;
                // The raw path applies the same conversion to double.
                m_pilotLevelElement.Value = (double)macMeas.PilotLevel;
            }

            GetFreqErrorPassFail(dict, macMeas);
        }

        // if MeasType is ASK2 or ASK4
        private static void GetAskResults(BriroDor.InstInterfaces.IDataDictionary dict, BriroDor.MAC.DigitalDemod macMeas)
        {
            #region Scalar Results
            // Modulation depth and estimated carrier amplitude are written only by this routine.
            Keysight.SA.Data.IDoubleParameter m_freqErrorInHzElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInHz");
            Keysight.SA.Data.IDoubleParameter m_freqErrorInPpmElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResFreqErrInPpm");
            Keysight.SA.Data.IDoubleParameter m_modulationDepthElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResModulationDepth");
            Keysight.SA.Data.IDoubleParameter m_estimatedCarrierAmpElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResEstimatedCarrierAmplitude");
            #endregion
            Keysight.SA.Data.IBooleanParameter m_averageStateElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("Average State");
            Keysight.SA.Data.IIntParameter m_averageCountElement = dict.SafeGet<Keysight.SA.Data.IIntParameter>("Average Counter");
            int avgCount;
            if (m_averageStateElement.Value)
            {
                avgCount = (int)(m_averageCountElement.Value);
                m_freqErrorInHzElement.Value = Averaging.DoAverage(macMeas.RmsFreqError, m_freqErrorInHzElement.Value, avgCount, Averaging.AverageType.Scalar);

                double avgFreqInPpm = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
                m_freqErrorInPpmElement.Value = Averaging.DoAverage(avgFreqInPpm, m_freqErrorInPpmElement.Value, avgCount, Averaging.AverageType.Scalar);
                // ModulationDepthResult is converted to double and averaged with the Scalar type.
                m_modulationDepthElement.Value = Averaging.DoAverage((double)macMeas.ModulationDepthResult, m_modulationDepthElement.Value, avgCount, Averaging.AverageType.Scalar);
                // Carrier amplitude uses AbsMax averaging, so it keeps the largest magnitude seen
                // instead of a mean.
                m_estimatedCarrierAmpElement.Value = Averaging.DoAbsAverage(macMeas.EstimatedCarrierAmplitude, m_estimatedCarrierAmpElement.Value, avgCount, Averaging.AverageType.AbsMax);
            }
            else
            {
                m_freqErrorInHzElement.Value = macMeas.RmsFreqError;
                m_freqErrorInPpmElement.Value = macMeas.RmsFreqError * 1000000.0 / macMeas.CenterFrequency;
                m_modulationDepthElement.Value = (double)macMeas.ModulationDepthResult;
                // The raw path stores the carrier amplitude as reported, with no absolute value
                // taken.
                m_estimatedCarrierAmpElement.Value = (double)macMeas.EstimatedCarrierAmplitude;
            }

            // Sets only the frequency-error flag, as the other shared-routine formats do.
            GetFreqErrorPassFail(dict, macMeas);
        }

        /// <summary>
        /// Packet counting runs only for the three decode formats. Every other format writes -999
        /// to all three results to mark them as not applicable.
        /// </summary>
        public static void GetDecodeResults(BriroDor.InstInterfaces.IDataDictionary dict, BriroDor.MAC.DigitalDemod macMeas)
        {
            // Reads the format on its own rather than through GetScalarResults, so the caller
            // decides when to invoke this and how often.
            Keysight.SA.Data.IEnumParameter paramMeasType = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("ModulationFormat");
            // Only OffsetQpsk, Fsk2 and Bpsk count packets. ShapedOffsetQpsk, DifferentialBpsk and
            // the other FSK orders share scalar routines with these three but fall into the else
            // branch.
            if ((ModulationFormat)paramMeasType.Value == ModulationFormat.OffsetQpsk || (ModulationFormat)paramMeasType.Value == ModulationFormat.Fsk2 || (ModulationFormat)paramMeasType.Value == ModulationFormat.Bpsk)
            {
                #region Scalar Results
                // "DecodeTotalPacketCount" is the target number of packets; "ResTotalPactketNum",
                // with its key spelled as it stands, is the running count that is compared with
                // it.
                Keysight.SA.Data.IBooleanParameter decodeStateElement = dict.SafeGet<Keysight.SA.Data.IBooleanParameter>("DecodeState");
                Keysight.SA.Data.IDoubleParameter decodeTotalPacketNumElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("DecodeTotalPacketCount");
                Keysight.SA.Data.IDoubleParameter m_errorPacketNumElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResErrorPacketNum");
                // The running counts are read from and written back to the dictionary, so they
                // persist across calls in the same way as the averages.
                Keysight.SA.Data.IDoubleParameter m_totalPacketNumElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResTotalPactketNum");
                Keysight.SA.Data.IDoubleParameter m_packetErrorRatioElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPacketErrorRatio");
                #endregion

                // Counting stops once the total reaches the configured count, so later
                // measurements leave the counts and ratio unchanged until something else resets
                // them.
                if (decodeStateElement.Value && m_totalPacketNumElement.Value < decodeTotalPacketNumElement.Value)
                {                    
                    // The total is incremented before the ratio is computed, so the divisor is at
                    // least 1 on this path.
                    m_totalPacketNumElement.Value += 1;
                    // Each call counts as exactly one packet, and it adds one error when
                    // IsDecodePacketFailed is set.
                    m_errorPacketNumElement.Value += macMeas.IsDecodePacketFailed ? 1 : 0;
                    // For example, 3 failed packets out of 40 gives a ratio of 0.075.
                    m_packetErrorRatioElement.Value = m_errorPacketNumElement.Value / m_totalPacketNumElement.Value;
                }
            }
            else
            {
                #region Scalar Results
                // All three packet results are overwritten on every call with a format outside the
                // three counted ones.
                Keysight.SA.Data.IDoubleParameter m_errorPacketNumElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResErrorPacketNum");
                Keysight.SA.Data.IDoubleParameter m_totalPacketNumElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResTotalPactketNum");
                Keysight.SA.Data.IDoubleParameter m_packetErrorRatioElement = dict.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResPacketErrorRatio");

                // -999 is a marker value that may be stored while a decode format runs; on a later
                // switch to a decode format, counting would resume from -999, not from zero.
                m_errorPacketNumElement.Value = -999.0;
                m_totalPacketNumElement.Value = -999.0;
                m_packetErrorRatioElement.Value = -999.0;
                #endregion
            }
          
        }
    }
}
