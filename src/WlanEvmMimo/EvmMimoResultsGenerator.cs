/*
 * Turns the per-stream and per-channel results of a MIMO WLAN EVM measurement, and the matching
 * FFT spectrum-emission-mask spectra, into published parameters, traces and limit verdicts.
 * BindResultData first looks up every output parameter by name, and OnAllocateArraySegments
 * reserves the reusable copy buffers that the rest of the class fills. Average folds each new
 * scalar into a max/avg pair per stream or channel, with a second pass for segment 2 on two-80 MHz
 * standards. GetArrayResults copies traces and header bits, derives STBC, SIG-B common fields and
 * the unused-tone mask, and ends by calling GetFFTSemResults, which builds relative SEM limits and
 * stores the worst margins in the sem* arrays. LimitTest reads those averaged values and SEM
 * arrays, so its verdicts only match an acquisition once both of those passes have run for it. It
 * then reshapes the 11ac user info into the 20-value layout.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using Agilent.Common.MemoryManager;
using BriroDor.Measurements.WlanEvm;

namespace BriroDor.Measurements.WlanEvmMimo
{
    using Utilities = BriroDor.Measurements.WlanEvm.Utilities;
    /// <summary>
    /// This class provides additional specialized processing required for 11n EVM measurements, 
    /// starting with an 11n FrameProcessor.
    /// </summary>
    [Guid("0E0DBB88-5499-4dbf-9250-A20C649D4D0C")]
    public class EvmMimoResultsGenerator : ResultsGenerator
    {
        // Streams handled per measurement, and values per user in the user information vector.
        private const int MAX_STREAM_NUMBER = 8;
        private const int USERINFO_PARAMETERS = 20;
        /// <summary>
        /// Starting carrier index in GetOffsetRelResults. It stays -1 when no carrier of an offset
        /// range beats the InvalidData starting margin, or when the range loop has no iterations.
        /// </summary>
        private const int InvalidIndex = -1;
        // Unused-tone error mask: floor in dB, and offsets below the RMS EVM limit for the bands one, two and three RU widths away.
        private const float UsedToneErrorMin = -35f;
        private const double UsedToneError_R12 = 2d, UsedToneError_R13 = 12d, UsedToneError_R14 = 22d;
        // Bandwidth limits that the HE-SIG-A bandwidth is compared with.
        private const double MEAS_BW_40e6 = 40e6;
        private const double MEAS_BW_80e6 = 80e6;
        private const double MEAS_BW_160e6 = 160e6;
        // Bits of VHT-SIG-A (A1 + A2) and HE-SIG-A (A1 + A2), and where STBC sits in the HE SU/ER and HE MU SIG-A.
        private const int BASIC_SIGNAL_BITS_IN_DATA_TYPE = 48;
        private const int BASIC_HE_SIGNAL_BITS_IN_DATA_TYPE = 52;
        private const int HESIGA_STBC_FIELD_INDEX = 26 + 9;
        private const int HESIGA_STBC_FIELD_INDEX_MU = 26 + 12;
        // HE-SIG-B common field lengths (RU allocation, center 26-tone RU, CRC and tail bits) for 20/40, 80 and 160 MHz.
        private const int HE_SIGNAL_B_MINIMAL_LENGTH_A = 8 + 4 + 6;
        /// <summary>
        /// These evaluate to 18, 27 and 43 bits for A, B and C. The 43 of C matches the capacity
        /// that OnAllocateArraySegments gives the two SIG-B common-bit buffers.
        /// </summary>
        private const int HE_SIGNAL_B_MINIMAL_LENGTH_B = 2 * 8 + 1 + 4 + 6;
        private const int HE_SIGNAL_B_MINIMAL_LENGTH_C = 4 * 8 + 1 + 4 + 6;
        /// <summary>
        /// This is 18. It is the smallest SIG-B vector that GetArrayResults accepts before it
        /// extracts common bits, so a 20 MHz common field always fits.
        /// </summary>
        private const int BASIC_HE_SIGNAL_B_BITS_IN_DATA_TYPE = HE_SIGNAL_B_MINIMAL_LENGTH_A;

        #region members
        /// <summary>
        /// Number of output streams. GetAxDataRate and GetAcDataRate multiply each per-stream rate
        /// by this value, or by half of it with integer division when STBC is 1.
        /// </summary>
        IIntParameter _streamOut;
        /// <summary>
        /// The MIMO type sets how many streams per 80 MHz segment the two-segment paths use: 1x1
        /// gives 1, 2x2 gives 2 and 4x4 gives 4. Any other value keeps the default of 2, except in
        /// CreateRelativeLimitTraceForTwo80M, where index80M falls back to 1.
        /// </summary>
        IEnumParameter _mimoType;
        /// <summary>
        /// Channel or stream count from WlanEvmMimo.GetChannelStreamNumber. It is refreshed at the
        /// start of every LimitTest call and bounds that method's per-stream limit loops and its
        /// SEM verdict loop.
        /// </summary>
        int streamNumber;
        
        // stream
        SAListParameterArray<float> _iqPolarVStrmListArray;
        SAListParameterArray<float> _iPolarVStrmListArray;
        SAListParameterArray<float> _qPolarVStrmListArray;
        /// <summary>
        /// Eight reusable copy buffers, one per MAX_STREAM_NUMBER slot. Segment 1 uses slot i for
        /// stream i. On two-80 MHz standards, segment 2 of stream i is written to slot streamNum +
        /// i, so with 4x4 the segment-2 data occupies slots 4 to 7.
        /// </summary>
        protected ArraySegmentEx<float>[] m_iqPolarVCopyArray = new ArraySegmentEx<float>[]{new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>()
               , new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>()};
        protected ArraySegmentEx<float>[] m_iPolarVCopyArray = new ArraySegmentEx<float>[]{new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>()
               , new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>()};
        protected ArraySegmentEx<float>[] m_qPolarVCopyArray = new ArraySegmentEx<float>[]{new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>()
               , new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>()};
        protected ArraySegmentEx<float> m_ofdm11acVhtSigBitVCopySeg2 = new ArraySegmentEx<float>();

        /// <summary>
        /// Per-stream max/avg pairs that Average fills through DoParameterAverage. The RMS, peak,
        /// pilot and data EVM pairs are averaged on their percent equivalent because dBToPct is
        /// set. The CPE pairs use plain scalar averaging.
        /// </summary>
        IDoubleParameterArray _rmsEvmMaxArray;
        IDoubleParameterArray _rmsEvmAvgArray;
        IDoubleParameterArray _peakEvmMaxArray;
        IDoubleParameterArray _peakEvmAvgArray;
        IIntParameterArray _maxPeakEvmIndexArray;
        IDoubleParameterArray _pilotEvmMaxArray;
        IDoubleParameterArray _pilotEvmAvgArray;
        IDoubleParameterArray _dataEvmMaxArray;
        IDoubleParameterArray _dataEvmAvgArray;
        IDoubleParameterArray _cpeMaxArray;
        IDoubleParameterArray _cpeAvgArray;
        IDoubleParameterArray _cpeDegreeMaxArray;
        IDoubleParameterArray _cpeDegreeAvgArray;
        /// <summary>
        /// Per-stream RMS EVM verdict written by LimitTest. A NaN average is stored as passed,
        /// while a value at or below -999 is stored as failed.
        /// </summary>
        IBooleanParameterArray _streamRmsEvmPassedArray;

        /// <summary>
        /// The IQ raw date of segment 2 when the MIMO measurement is a 80M one.
        /// </summary>
        protected SAListParameter<float> m_iqRawDataSeg2V;
        /// <summary>
        /// Copy buffer behind m_iqRawDataSeg2V. It is resized only when the incoming segment-2
        /// length differs from its current length, and ClearResults sets it back to length 0.
        /// </summary>
        private ArraySegmentEx<float> m_iqRawDataVCopySeg2 = new ArraySegmentEx<float>();

        /// <summary>
        /// EVM results for segment 2.
        /// </summary>
        SAListParameterArray<float> _iqPolarVStrmSeg2ListArray;
        SAListParameterArray<float> _iPolarVStrmSeg2ListArray;
        SAListParameterArray<float> _qPolarVStrmSeg2ListArray;
        /// <summary>
        /// Segment-2 counterparts of the per-stream pairs above. Average writes them only for
        /// two-80 MHz standards, so for other standards they keep whatever values they already
        /// held.
        /// </summary>
        IDoubleParameterArray _rmsEvmMaxSeg2Array;
        IDoubleParameterArray _rmsEvmAvgSeg2Array;
        IDoubleParameterArray _peakEvmMaxSeg2Array;
        IDoubleParameterArray _peakEvmAvgSeg2Array;
        IIntParameterArray _maxPeakEvmIndexSeg2Array;
        IDoubleParameterArray _pilotEvmMaxSeg2Array;
        IDoubleParameterArray _pilotEvmAvgSeg2Array;
        IDoubleParameterArray _dataEvmMaxSeg2Array;
        IDoubleParameterArray _dataEvmAvgSeg2Array;
        IDoubleParameterArray _cpeMaxSeg2Array;
        IDoubleParameterArray _cpeAvgSeg2Array;
        IDoubleParameterArray _cpeDegreeMaxSeg2Array;
        IDoubleParameterArray _cpeDegreeAvgSeg2Array;
        /// <summary>
        /// Segment-2 per-stream RMS EVM verdicts. LimitTest fills this array alongside
        /// m_seg2RmsEvmFailStatus using the same limit and the same -999 floor as segment 1.
        /// </summary>
        IBooleanParameterArray _streamSeg2RmsEvmPassedArray;

        /// <summary>
        /// The test result of RMS EVM for limits of segment 2 when the MIMO measurement is a 80M one.
        /// </summary>
        protected IBooleanParameter m_seg2RmsEvmFailStatus;
        /// <summary>
        /// The test result of frequency error for limits of segment 2 when the MIMO measurement is a 80M one.
        /// </summary>
        protected IBooleanParameter m_seg2FreqErrorFailStatus;
        /// <summary>
        /// The test result of clock error for limits of segment 2 when the MIMO measurement is a 80M one.
        /// </summary>
        protected IBooleanParameter m_seg2ClockErrorFailStatus;
        /// <summary>
        /// The test result of IQ offset for limits of segment 2 when the MIMO measurement is a 80M one.
        /// </summary>
        protected IBooleanParameter m_seg2IqOffsetFailStatus;

        #region EVM calculation
        /// <summary>
        /// Error-vector trace copy buffers, indexed like m_iqPolarVCopyArray: slot i holds stream i
        /// of segment 1 and slot streamNum + i holds segment 2. The capacities come from
        /// OnAllocateArraySegments.
        /// </summary>
        protected ArraySegmentEx<float>[] m_evmSymbolVCopyArray = new ArraySegmentEx<float>[]{new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>()
            , new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>()};
        protected ArraySegmentEx<float>[] m_evmSymbolChanVCopyArray = new ArraySegmentEx<float>[]{new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>()
            , new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>()};
        protected ArraySegmentEx<float>[] m_evmCarrierVCopyArray = new ArraySegmentEx<float>[]{new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>()
            , new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>()};
        /// <summary>
        /// Each trace array is bound by appending a view name from WlanEvmMimo.TRACE_VIEW_NAMES to
        /// a shared prefix, so renaming a view also changes the dictionary key these fields resolve
        /// to.
        /// </summary>
        SAListParameterArray<float> _evmVsCarrierVStrmListArray;
        SAListParameterArray<float> _evmVsSymbolVStrmListArray;
        SAListParameterArray<float> _evmVsSymbolVChanListArray;
        SAListParameterArray<float> _evmVsCarrierVStrmSeg2ListArray;
        SAListParameterArray<float> _evmVsSymbolVStrmSeg2ListArray;
        SAListParameterArray<float> _evmVsSymbolVChanSeg2ListArray;
        #endregion

        #region FFT SEM
        /// <summary>
        /// Published SEM spectrum and relative-limit traces for each slot. In the two-80 MHz case,
        /// both segments of a stream share the relative-limit entry at the segment-1 slot.
        /// </summary>
        SAListParameterArray<float> _fftSemSpectrumVSChanListArray;
        SAListParameterArray<float> _fftSemSpectrumVSChanListRelLimitArray;
        /// <summary>
        /// Failed-point lists published from m_fftFailedPointsInfoArray and
        /// m_fftFailedPointsInfoWithCenterArray. The with-center variant is only filled on the
        /// single-segment path.
        /// </summary>
        SAListParameterArray<float> _fftSemFailedPointsArray;
        SAListParameterArray<float> _fftSemFailedPointsWithCenterArray;
        
        /// <summary>
        /// The FFT SEM MIMO test results.
        /// </summary>
        protected IEnumParameterArray m_fftSemMimoTest;
        /// <summary>
        ///  The FFT SEM MIMO fail status results.
        /// </summary>
        protected IBooleanParameterArray m_fftSemMimoFailStatus;
        /// <summary>
        /// The ArrayResults FFT SEM MIMO limit test result information.
        /// </summary>
        protected SAListParameter<double> m_fftSemMimoInfo;
        /// <summary>
        /// On two-80 MHz standards, spectrum slot i holds segment 1 and slot i + streamNum holds
        /// segment 2 of the same stream. Only slot i of the relative-limit buffer is written, and
        /// it receives the limits of both segments.
        /// </summary>
        protected ArraySegmentEx<float>[] m_fftSemSpectrumCopyArray = new ArraySegmentEx<float>[]{new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>()
            , new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>()};
        protected ArraySegmentEx<float>[] m_fftSemRelLimitSpectrumCopyArray = new ArraySegmentEx<float>[]{new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>()
            , new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>()};
        protected ArraySegmentEx<float>[] m_fftFailedPointsInfoArray = new ArraySegmentEx<float>[]{new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>()
            , new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>()};
        /// <summary>
        /// Largest spectrum-minus-limit margin per SEM slot. Each search resets it to -999 before
        /// it starts, and a final value above zero marks the slot as failed in semFailedArray.
        /// </summary>
        private double[] semWorstDeltaLimitArray = new double[MAX_STREAM_NUMBER] { -999, -999, -999, -999, -999, -999, -999, -999 };
        /// <summary>
        /// Frequency stored next to the worst margin. On the single-segment path this is the offset
        /// from the center in Hz, as computed by GetOffsetRelResults.
        /// </summary>
        private double[] semWorstDeltaFreqArray = new double[MAX_STREAM_NUMBER] { -999, -999, -999, -999, -999, -999, -999, -999 };
        /// <summary>
        /// Set to 1 for a failed SEM slot and to 0 for a passing one. LimitTest turns it into
        /// m_fftSemMimoTest and m_fftSemMimoFailStatus. The two-80 MHz path writes only the
        /// segment-1 slot, and that value combines both segments.
        /// </summary>
        private double[] semFailedArray = new double[MAX_STREAM_NUMBER];
        /// <summary>
        /// Four floats per offset range, range 0 included: lower-side frequency, lower-side margin,
        /// upper-side frequency, upper-side margin. The capacity of 20 covers five ranges.
        /// </summary>
        protected ArraySegmentEx<float>[] m_fftFailedPointsInfoWithCenterArray = new ArraySegmentEx<float>[]{new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>()
            , new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>(), new ArraySegmentEx<float>()};
        #endregion

        #region 11nmimo
        // Parameters used for MIMO measurements
        IDoubleParameterArray _rmsEvmMaxChArray;
        IDoubleParameterArray _rmsEvmAvgChArray;
        IDoubleParameterArray _peakEvmMaxChArray;
        IDoubleParameterArray _peakEvmAvgChArray;
        IDoubleParameterArray _pilotEvmMaxChArray;
        IDoubleParameterArray _pilotEvmAvgChArray;
        IDoubleParameterArray _dataEvmMaxChArray;
        IDoubleParameterArray _dataEvmAvgChArray;
        /// <summary>
        /// Frequency error in Hz and in ppm both come from the same CHANNEL_RESULT_FREQERR_HZ
        /// entry. The ppm pair divides by the center frequency and multiplies by 1e6 before it is
        /// averaged.
        /// </summary>
        IDoubleParameterArray _freqErrMaxChArray;
        IDoubleParameterArray _freqErrAvgChArray;
        IDoubleParameterArray _freqErrPpmMaxChArray;
        IDoubleParameterArray _freqErrPpmAvgChArray;
        IDoubleParameterArray _symClkErrMaxChArray;
        IDoubleParameterArray _symClkErrAvgChArray;
        IDoubleParameterArray _iqGainImbalanceMaxChArray;
        IDoubleParameterArray _iqGainImbalanceAvgChArray;
        IDoubleParameterArray _iqOffsetMaxChArray;
        IDoubleParameterArray _iqOffsetAvgChArray;
        IDoubleParameterArray _iqQuadrErrorMaxChArray;
        IDoubleParameterArray _iqQuadrErrorAvgChArray;
        /// <summary>
        /// IQ timing skew is passed to DoParameterAverage like the double arrays. The generic
        /// constraint requires its elements to satisfy IDoubleParameter.
        /// </summary>
        ITimeParameterArray _iqTimingSkewMaxChArray;
        ITimeParameterArray _iqTimingSkewAvgChArray;
        IDoubleParameterArray _crossPwrMaxChArray;
        IDoubleParameterArray _crossPwrAvgChArray;
        IDoubleParameterArray _syncCorrMaxChArray;
        IDoubleParameterArray _syncCorrAvgChArray;
        IDoubleParameterArray _avgPwrMaxChArray;
        IDoubleParameterArray _avgPwrAvgChArray;
        IDoubleParameterArray _pkPwrMaxChArray;
        IDoubleParameterArray _pkPwrAvgChArray;
        IDoubleParameterArray _timeOffsetMaxChArray;
        IDoubleParameterArray _timeOffsetAvgChArray;

        /// <summary>
        /// The EVM results of segment 2 for maximum RMS of stream based on 80M measurement
        /// </summary>
        IDoubleParameterArray _rmsEvmMaxChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for average RMS of stream based on 80M measurement
        /// </summary>
        IDoubleParameterArray _rmsEvmAvgChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for maximum peak of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _peakEvmMaxChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for average peak of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _peakEvmAvgChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for maximum RSME of pilot of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _pilotEvmMaxChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for average RMSE of pilot of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _pilotEvmAvgChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for maximum RMSE of data of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _dataEvmMaxChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for average RMSE of data of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _dataEvmAvgChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for maximum frequency error in Hz of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _freqErrMaxChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for average frequency error in Hz of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _freqErrAvgChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for maximum frequency error in ppm of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _freqErrPpmMaxChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for average frequency error in ppm of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _freqErrPpmAvgChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for maximum symbol clock error of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _symClkErrMaxChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for average symbol clock error of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _symClkErrAvgChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for maximum IQ gain imbalance of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _iqGainImbalanceMaxChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for average IQ gain imbalance of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _iqGainImbalanceAvgChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for maximum IQ offset of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _iqOffsetMaxChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for average IQ offset of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _iqOffsetAvgChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for maximum IQ quadrature error of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _iqQuadrErrorMaxChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for average IQ quadrature error for channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _iqQuadrErrorAvgChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for maximum IQ timing skew .for channel based on 80M measurement
        /// </summary>
        ITimeParameterArray _iqTimingSkewMaxChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for average IQ timing skew for channel based on 80M measurement
        /// </summary>
        ITimeParameterArray _iqTimingSkewAvgChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for maximum cross power of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _crossPwrMaxChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for average cross power of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _crossPwrAvgChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for maximum sync correlation of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _syncCorrMaxChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for average sync correlation of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _syncCorrAvgChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for maximum average power of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _avgPwrMaxChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for average average power of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _avgPwrAvgChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for maximum peak power of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _pkPwrMaxChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for average peak power of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _pkPwrAvgChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for maximum time offset of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _timeOffsetMaxChSeg2Array;
        /// <summary>
        /// The EVM results of segment 2 for average time offset of channel based on 80M measurement
        /// </summary>
        IDoubleParameterArray _timeOffsetAvgChSeg2Array;
        #endregion
        #endregion

        #region public properties
        /// <summary>
        /// Provides read access to the 11nEvmMimoMac object used by the instance of the
        /// 11nMimo in the MeasCore.dll (the assembly containing this class) and
        /// the 11nMimo in the Implementation.dll.
        /// </summary>
        public WlanEvmMimoMac WlanEvmMimoMacInstance
        {
            get
            {
                // Casts the base-class MAC to the MIMO MAC type. A MAC of any other non-null type
                // makes this cast throw InvalidCastException on every access.
                return ((WlanEvmMimoMac)m_macMeas);
            }
        }

        /// <summary>
        /// Exposes the FFT SEM MAC held in m_fftSemMac with the same cast. GetFFTSemResults,
        /// LimitTest and the SEM limit builders read their spectra through it.
        /// </summary>
        public WlanFftSemMIMOMac WlanFftSemMIMOMacInstance
        {
            get
            {
                return ((WlanFftSemMIMOMac)m_fftSemMac);
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Passes both MAC objects, the data dictionary and the measurement to the base
        /// constructor. The parameter fields stay unset until BindResultData runs, and only the
        /// copy-buffer arrays and sem* arrays are created by field initializers.
        /// </summary>
        public EvmMimoResultsGenerator(WlanEvmMimoMac macMeas, WlanFftSemMIMOMac fftSemMimoMacMeas, IDataDictionary data, IMeasurement meas)
            : base(macMeas, fftSemMimoMacMeas, data, meas)
        {

        }
        #endregion

        #region protected methods
        /// <summary>
        /// Folds one entry of a flat result array into a max/avg parameter pair. The entry index is
        /// resultIndex * StreamNumber + streamOrChannelIndex; for example, with StreamNumber 2,
        /// result 3 and channel 1 it reads fa[7]. Channel lists use the same StreamNumber stride. A
        /// missing or short array, or an entry equal to NOT_APPLICABLE, sets both parameters to
        /// NOT_APPLICABLE and sets the average counter equal to the average number.
        /// </summary>
        private void DoParameterAverage<T>(float[] fa, T parMax, T parAvg,
            int resultIndex, int streamOrChannelIndex, int avgCount,
            bool doAvg = true, bool dBToPct = false, bool dBmToPct = false, bool absAvg = false, bool ppm = false)
            where T : IDoubleParameter
        {
            // The check requires Length to reach index + 1, so the read below stays inside the
            // array for every non-negative index.
            if (fa == null || fa.Length == 0 || fa.Length < (resultIndex * WlanEvmMimoMacInstance.StreamNumber + streamOrChannelIndex + 1))
            {
                parMax.Value = MACUtility.NOT_APPLICABLE;
                parAvg.Value = MACUtility.NOT_APPLICABLE;
                m_averageCounter.Value = m_averageNumber.Value;
                return;
            }

            double newResult = fa[resultIndex * WlanEvmMimoMacInstance.StreamNumber + streamOrChannelIndex];
            if (newResult != MACUtility.NOT_APPLICABLE)
            {
                if (ppm)
                {
                    // Ppm conversion example: a 20 kHz error at a 2.4 GHz center gives 20e3 /
                    // 2.4e9 * 1e6, about 8.33 ppm.
                    newResult = newResult / m_centerFrequency.Value * 1e6;
                }
                if (doAvg)
                {
                    // With absAvg the maximum uses the AbsMax mode of DoAbsAverage. Average sets
                    // this flag for signed results such as frequency, clock, gain imbalance,
                    // quadrature and skew. A NOT_APPLICABLE left by an earlier invalid pass is
                    // replaced by 0 first, so the sentinel never enters the running value.
                    if (absAvg)
                    {
                        if (Math.Abs(parMax.Value - MACUtility.NOT_APPLICABLE) < double.Epsilon)
                        {
                            parMax.Value = 0;
                        }
                        parMax.Value =
                            Averaging.DoAbsAverage(newResult, parMax.Value, avgCount,
                                                   Averaging.AverageType.AbsMax);
                    }
                    else
                    {
                        // Without absAvg the maximum is a plain running maximum of the new value
                        // and the stored one.
                        parMax.Value = Averaging.DoAverage(newResult, parMax.Value, avgCount,
                                                           Averaging.AverageType.Maximum);
                    }

                    // The branches are checked in a fixed order: dBToPct takes precedence over
                    // dBmToPct, which takes precedence over scalar averaging. Each branch first
                    // replaces a leftover NOT_APPLICABLE with 0 so that the average starts from
                    // zero.
                    if (dBToPct)
                    {
                        if (Math.Abs(parAvg.Value - MACUtility.NOT_APPLICABLE) < double.Epsilon)
                        {
                            parAvg.Value = 0;
                        }
                        // Averages dB values through their percent equivalent. Average uses this
                        // for the EVM results and for IQ gain imbalance.
                        parAvg.Value = Averaging.DoAveragedBByPct(newResult, parAvg.Value, avgCount, Averaging.AverageType.Scalar);
                    }
                    else if (dBmToPct)
                    {
                        if (parAvg.Value == MACUtility.NOT_APPLICABLE)
                        {
                            parAvg.Value = 0;
                        }
                        // Averages dBm values through DoAveragedBmByPct. Average uses this path
                        // only for the IQ offset pair.
                        parAvg.Value = Averaging.DoAveragedBmByPct(newResult, parAvg.Value, avgCount, Averaging.AverageType.Scalar);
                    }
                    else
                    {
                        if (Math.Abs(parAvg.Value - MACUtility.NOT_APPLICABLE) < double.Epsilon)
                        {
                            parAvg.Value = 0;
                        }
                        parAvg.Value = Averaging.DoAverage(newResult, parAvg.Value, avgCount, Averaging.AverageType.Scalar);
                    }
                }
                else
                {
                    // With averaging off, both parameters take the latest value unchanged.
                    parMax.Value = newResult;
                    parAvg.Value = newResult;
                }
            }
            else
            {
                parMax.Value = MACUtility.NOT_APPLICABLE;
                parAvg.Value = MACUtility.NOT_APPLICABLE;
                m_averageCounter.Value = m_averageNumber.Value;
            }
        }

        /// <summary>
        /// Performs averaging on the measurement results.
        /// </summary>
        protected override void Average()
        {
            // The averaging state and the counter are read once, so every result in this pass is
            // averaged with the same count.
            bool doAvg = m_averageState.Value;
            int avgCount = m_averageCounter.Value;

            // Per-stream results are read from StreamResultList and written to the stream max/avg
            // arrays. Each parameter array must hold at least StreamNumber elements.
            for (int i = 0; i < WlanEvmMimoMacInstance.StreamNumber; i++)
            {
                DoParameterAverage(WlanEvmMimoMacInstance.StreamResultList, _rmsEvmMaxArray[i], _rmsEvmAvgArray[i],
                    MACUtility.STREAM_RESULT_RMSEVM, i, avgCount, doAvg, true);
                DoParameterAverage(WlanEvmMimoMacInstance.StreamResultList, _peakEvmMaxArray[i], _peakEvmAvgArray[i],
                    MACUtility.STREAM_RESULT_PEAKEVM, i, avgCount, doAvg, true);
                DoParameterAverage(WlanEvmMimoMacInstance.StreamResultList, _pilotEvmMaxArray[i], _pilotEvmAvgArray[i],
                    MACUtility.STREAM_RESULT_PILOTEVM, i, avgCount, doAvg, true);
                DoParameterAverage(WlanEvmMimoMacInstance.StreamResultList, _dataEvmMaxArray[i], _dataEvmAvgArray[i],
                    MACUtility.STREAM_RESULT_DATAEVM, i, avgCount, doAvg, true);
                DoParameterAverage(WlanEvmMimoMacInstance.StreamResultList, _cpeMaxArray[i], _cpeAvgArray[i],
                    MACUtility.STREAM_RESULT_CPE, i, avgCount, doAvg, false);
                DoParameterAverage(WlanEvmMimoMacInstance.StreamResultList, _cpeDegreeMaxArray[i], _cpeDegreeAvgArray[i],
                    MACUtility.STREAM_RESULT_CPEDEGREE, i, avgCount, doAvg, false);
            }

            // Per-channel results are read from ChannelResultList. The index stride inside
            // DoParameterAverage is still StreamNumber, not ChannelNumber.
            for (int i = 0; i < WlanEvmMimoMacInstance.ChannelNumber; i++)
            {
                DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultList, _rmsEvmMaxChArray[i], _rmsEvmAvgChArray[i],
                    MACUtility.CHANNEL_RESULT_RMSEVM, i, avgCount, doAvg, true);
                DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultList, _peakEvmMaxChArray[i], _peakEvmAvgChArray[i],
                    MACUtility.CHANNEL_RESULT_PEAKEVM, i, avgCount, doAvg, true);
                DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultList, _pilotEvmMaxChArray[i], _pilotEvmAvgChArray[i],
                    MACUtility.CHANNEL_RESULT_PILOTEVM, i, avgCount, doAvg, true);
                DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultList, _dataEvmMaxChArray[i], _dataEvmAvgChArray[i],
                    MACUtility.CHANNEL_RESULT_DATAEVM, i, avgCount, doAvg, true);
                // Signed results (frequency, symbol clock, quadrature, timing skew) pass absAvg so
                // that the maximum tracks magnitude rather than the most positive value.
                DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultList, _freqErrMaxChArray[i], _freqErrAvgChArray[i],
                    MACUtility.CHANNEL_RESULT_FREQERR_HZ, i, avgCount, doAvg, false, false, true);
                // The same frequency-error entry is read a second time, this time with the ppm
                // flag set, to fill the ppm pair.
                DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultList, _freqErrPpmMaxChArray[i], _freqErrPpmAvgChArray[i],
                    MACUtility.CHANNEL_RESULT_FREQERR_HZ, i, avgCount, doAvg, false, false, true, true);
                DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultList, _symClkErrMaxChArray[i], _symClkErrAvgChArray[i],
                    MACUtility.CHANNEL_RESULT_SYMCLKERR, i, avgCount, doAvg, false, false, true);
                DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultList, _iqGainImbalanceMaxChArray[i], _iqGainImbalanceAvgChArray[i],
                    MACUtility.CHANNEL_RESULT_DCGAINIMBALANCE, i, avgCount, doAvg, true, false, true, false);
                // IQ offset uses the dBm averaging path, with dBToPct false and dBmToPct true.
                DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultList, _iqOffsetMaxChArray[i], _iqOffsetAvgChArray[i],
                    MACUtility.CHANNEL_RESULT_DCOFFSET, i, avgCount, doAvg, false, true);
                DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultList, _iqQuadrErrorMaxChArray[i], _iqQuadrErrorAvgChArray[i],
                    MACUtility.CHANNEL_RESULT_QERROR, i, avgCount, doAvg, false, false, true);
                DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultList, _iqTimingSkewMaxChArray[i], _iqTimingSkewAvgChArray[i],
                    MACUtility.CHANNEL_RESULT_TIMINGSKEW, i, avgCount, doAvg, false, false, true);
                DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultList, _crossPwrMaxChArray[i], _crossPwrAvgChArray[i],
                    MACUtility.CHANNEL_RESULT_CROSSPWR, i, avgCount, doAvg, false);
                DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultList, _syncCorrMaxChArray[i], _syncCorrAvgChArray[i],
                    MACUtility.CHANNEL_RESULT_SYNCCORR, i, avgCount, doAvg, false);
                DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultList, _avgPwrMaxChArray[i], _avgPwrAvgChArray[i],
                    MACUtility.CHANNEL_RESULT_AVGPWR, i, avgCount, doAvg, false);
                DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultList, _pkPwrMaxChArray[i], _pkPwrAvgChArray[i],
                    MACUtility.CHANNEL_RESULT_PKPWR, i, avgCount, doAvg, false);
                DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultList, _timeOffsetMaxChArray[i], _timeOffsetAvgChArray[i],
                    MACUtility.CHANNEL_RESULT_TIMEOFF, i, avgCount, doAvg, false);
            }

            // very similar to the previous loops but do actual calculations for segment 2;
            if (Utilities.IsTwo80(m_radioStd))
            {
                // Segment 2 repeats both loops over the Seg2 result lists and Seg2 parameter
                // arrays with the same flags. It runs only for two-80 MHz standards.
                for (int i = 0; i < WlanEvmMimoMacInstance.StreamNumber; i++)
                {
                    DoParameterAverage(WlanEvmMimoMacInstance.StreamResultSeg2List, _rmsEvmMaxSeg2Array[i], _rmsEvmAvgSeg2Array[i],
                        MACUtility.STREAM_RESULT_RMSEVM, i, avgCount, doAvg, true);
                    DoParameterAverage(WlanEvmMimoMacInstance.StreamResultSeg2List, _peakEvmMaxSeg2Array[i], _peakEvmAvgSeg2Array[i],
                        MACUtility.STREAM_RESULT_PEAKEVM, i, avgCount, doAvg, true);
                    DoParameterAverage(WlanEvmMimoMacInstance.StreamResultSeg2List, _pilotEvmMaxSeg2Array[i], _pilotEvmAvgSeg2Array[i],
                        MACUtility.STREAM_RESULT_PILOTEVM, i, avgCount, doAvg, true);
                    DoParameterAverage(WlanEvmMimoMacInstance.StreamResultSeg2List, _dataEvmMaxSeg2Array[i], _dataEvmAvgSeg2Array[i],
                        MACUtility.STREAM_RESULT_DATAEVM, i, avgCount, doAvg, true);
                    DoParameterAverage(WlanEvmMimoMacInstance.StreamResultSeg2List, _cpeMaxSeg2Array[i], _cpeAvgSeg2Array[i],
                        MACUtility.STREAM_RESULT_CPE, i, avgCount, doAvg, false);
                    DoParameterAverage(WlanEvmMimoMacInstance.StreamResultSeg2List, _cpeDegreeMaxSeg2Array[i], _cpeDegreeAvgSeg2Array[i],
                          MACUtility.STREAM_RESULT_CPEDEGREE, i, avgCount, doAvg, false);
                }

                for (int i = 0; i < WlanEvmMimoMacInstance.ChannelNumber; i++)
                {
                    DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultSeg2List, _rmsEvmMaxChSeg2Array[i], _rmsEvmAvgChSeg2Array[i],
                        MACUtility.CHANNEL_RESULT_RMSEVM, i, avgCount, doAvg, true);
                    DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultSeg2List, _peakEvmMaxChSeg2Array[i], _peakEvmAvgChSeg2Array[i],
                        MACUtility.CHANNEL_RESULT_PEAKEVM, i, avgCount, doAvg, true);
                    DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultSeg2List, _pilotEvmMaxChSeg2Array[i], _pilotEvmAvgChSeg2Array[i],
                        MACUtility.CHANNEL_RESULT_PILOTEVM, i, avgCount, doAvg, true);
                    DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultSeg2List, _dataEvmMaxChSeg2Array[i], _dataEvmAvgChSeg2Array[i],
                        MACUtility.CHANNEL_RESULT_DATAEVM, i, avgCount, doAvg, true);
                    DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultSeg2List, _freqErrMaxChSeg2Array[i], _freqErrAvgChSeg2Array[i],
                        MACUtility.CHANNEL_RESULT_FREQERR_HZ, i, avgCount, doAvg, false, false, true);
                    DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultSeg2List, _freqErrPpmMaxChSeg2Array[i], _freqErrPpmAvgChSeg2Array[i],
                        MACUtility.CHANNEL_RESULT_FREQERR_HZ, i, avgCount, doAvg, false, false, true, true);
                    DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultSeg2List, _symClkErrMaxChSeg2Array[i], _symClkErrAvgChSeg2Array[i],
                        MACUtility.CHANNEL_RESULT_SYMCLKERR, i, avgCount, doAvg, false, false, true);
                    DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultSeg2List, _iqGainImbalanceMaxChSeg2Array[i], _iqGainImbalanceAvgChSeg2Array[i],
                        MACUtility.CHANNEL_RESULT_DCGAINIMBALANCE, i, avgCount, doAvg, true, false, true);
                    DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultSeg2List, _iqOffsetMaxChSeg2Array[i], _iqOffsetAvgChSeg2Array[i],
                        MACUtility.CHANNEL_RESULT_DCOFFSET, i, avgCount, doAvg, false, true);
                    DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultSeg2List, _iqQuadrErrorMaxChSeg2Array[i], _iqQuadrErrorAvgChSeg2Array[i],
                        MACUtility.CHANNEL_RESULT_QERROR, i, avgCount, doAvg, false, false, true);
                    DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultSeg2List, _iqTimingSkewMaxChSeg2Array[i], _iqTimingSkewAvgChSeg2Array[i],
                        MACUtility.CHANNEL_RESULT_TIMINGSKEW, i, avgCount, doAvg, false, false, true);
                    DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultSeg2List, _crossPwrMaxChSeg2Array[i], _crossPwrAvgChSeg2Array[i],
                        MACUtility.CHANNEL_RESULT_CROSSPWR, i, avgCount, doAvg, false);
                    DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultSeg2List, _syncCorrMaxChSeg2Array[i], _syncCorrAvgChSeg2Array[i],
                        MACUtility.CHANNEL_RESULT_SYNCCORR, i, avgCount, doAvg, false);
                    DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultSeg2List, _avgPwrMaxChSeg2Array[i], _avgPwrAvgChSeg2Array[i],
                        MACUtility.CHANNEL_RESULT_AVGPWR, i, avgCount, doAvg, false);
                    DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultSeg2List, _pkPwrMaxChSeg2Array[i], _pkPwrAvgChSeg2Array[i],
                        MACUtility.CHANNEL_RESULT_PKPWR, i, avgCount, doAvg, false);
                    DoParameterAverage(WlanEvmMimoMacInstance.ChannelResultSeg2List, _timeOffsetMaxChSeg2Array[i], _timeOffsetAvgChSeg2Array[i],
                        MACUtility.CHANNEL_RESULT_TIMEOFF, i, avgCount, doAvg, false);
                }
            }

        }

        protected override void BindResultData()
        {
            // The base bindings are resolved first, then every field used by Average,
            // GetArrayResults, GetFFTSemResults and LimitTest is looked up by name in the data
            // dictionary. Those methods therefore depend on this having run.
            base.BindResultData();

            _streamOut = m_data.SafeGet<IIntParameter>(BriroDor.Measurements.WlanEvm.NameStrings.OFDM11nStreamsOut);
            _mimoType = m_data.SafeGet<IEnumParameter>(NameStrings.MimoType);
            _iqPolarVStrmListArray = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.EvmMeasuredDataVStrmArray);
            _iPolarVStrmListArray = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.IEvmMeasuredDataVStrmArray);
            _qPolarVStrmListArray = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.QEvmMeasuredDataVStrmArray);

            _rmsEvmMaxArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmMaxArray);
            _rmsEvmAvgArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmAvgArray);
            _peakEvmMaxArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmMaxArray);
            _peakEvmAvgArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmAvgArray);
            _pilotEvmMaxArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmMaxArray);
            _pilotEvmAvgArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmAvgArray);
            _dataEvmMaxArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmMaxArray);
            _dataEvmAvgArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmAvgArray);
            _maxPeakEvmIndexArray = m_data.SafeGet<IIntParameterArray>(NameStrings.MaxPeakEvmIndexArray);
            _cpeMaxArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.CpeMaxArray);
            _cpeAvgArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.CpeAvgArray);
            _cpeDegreeMaxArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.CpeDegreeMaxArray);
            _cpeDegreeAvgArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.CpeDegreeAvgArray);
            _streamRmsEvmPassedArray = m_data.SafeGet<IBooleanParameterArray>(NameStrings.StreamRmsEvmPassedArray);

            _rmsEvmMaxSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmMaxSeg2Array);
            _rmsEvmAvgSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmAvgSeg2Array);
            _peakEvmMaxSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmMaxSeg2Array);
            _peakEvmAvgSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmAvgSeg2Array);
            _pilotEvmMaxSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmMaxSeg2Array);
            _pilotEvmAvgSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmAvgSeg2Array);
            _dataEvmMaxSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmMaxSeg2Array);
            _dataEvmAvgSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmAvgSeg2Array);
            _maxPeakEvmIndexSeg2Array = m_data.SafeGet<IIntParameterArray>(NameStrings.MaxPeakEvmIndexSeg2Array);
            _cpeMaxSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.CpeMaxSeg2Array);
            _cpeAvgSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.CpeAvgSeg2Array);
            _cpeDegreeMaxSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.CpeDegreeMaxSeg2Array);
            _cpeDegreeAvgSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.CpeDegreeAvgSeg2Array);
            _streamSeg2RmsEvmPassedArray = m_data.SafeGet<IBooleanParameterArray>(NameStrings.StreamSeg2RmsEvmPassedArray);

            m_iqRawDataSeg2V = m_data.SafeGet<SAListParameter<float>>(NameStrings.IQRawDataVSeg2);
            _iqPolarVStrmSeg2ListArray = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.EvmMeasuredDataVStrmSeg2Array);
            _iPolarVStrmSeg2ListArray = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.IEvmMeasuredDataVStrmSeg2Array);
            _qPolarVStrmSeg2ListArray = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.QEvmMeasuredDataVStrmSeg2Array);

            m_seg2RmsEvmFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.Seg2RmsEvmFailStatus);
            m_seg2FreqErrorFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.Seg2FreqErrorFailStatus);
            m_seg2IqOffsetFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.Seg2IQOffsetFailStatus);
            m_seg2ClockErrorFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.Seg2ClockErrorFailStatus);

            // Trace lists are keyed by a common prefix plus the view name taken from
            // WlanEvmMimo.TRACE_VIEW_NAMES.
            _evmVsCarrierVStrmListArray = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER]);
            _evmVsSymbolVStrmListArray = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL]);
            _evmVsSymbolVChanListArray = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN]);

            // Segment-2 trace lists use their own prefix together with the same view names.
            _evmVsCarrierVStrmSeg2ListArray = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER]);
            _evmVsSymbolVStrmSeg2ListArray = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL]);
            _evmVsSymbolVChanSeg2ListArray = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChSeg2ListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN]);

            _rmsEvmMaxChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmMaxChArray);
            _rmsEvmAvgChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmAvgChArray);
            _peakEvmMaxChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmMaxChArray);
            _peakEvmAvgChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmAvgChArray);
            _pilotEvmMaxChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmMaxChArray);
            _pilotEvmAvgChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmAvgChArray);
            _dataEvmMaxChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmMaxChArray);
            _dataEvmAvgChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmAvgChArray);
            _freqErrMaxChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrMaxChArray);
            _freqErrAvgChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrAvgChArray);
            _freqErrPpmMaxChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrPpmMaxChArray);
            _freqErrPpmAvgChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrPpmAvgChArray);
            _symClkErrMaxChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.SymClkErrMaxChArray);
            _symClkErrAvgChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.SymClkErrAvgChArray);
            _iqGainImbalanceMaxChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.IQGainImbalanceMaxChArray);
            _iqGainImbalanceAvgChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.IQGainImbalanceAvgChArray);
            _iqOffsetMaxChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.IQOffsetMaxChArray);
            _iqOffsetAvgChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.IQOffsetAvgChArray);
            _iqQuadrErrorMaxChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.IQQuadrErrorMaxChArray);
            _iqQuadrErrorAvgChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.IQQuadrErrorAvgChArray);
            _iqTimingSkewMaxChArray = m_data.SafeGet<ITimeParameterArray>(NameStrings.IQTimingSkewMaxChArray);
            _iqTimingSkewAvgChArray = m_data.SafeGet<ITimeParameterArray>(NameStrings.IQTimingSkewAvgChArray);
            _crossPwrMaxChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.CrossPwrMaxChArray);
            _crossPwrAvgChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.CrossPwrAvgChArray);
            _syncCorrMaxChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.SyncCorrMaxChArray);
            _syncCorrAvgChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.SyncCorrAvgChArray);
            _avgPwrMaxChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.AvgPwrMaxChArray);
            _avgPwrAvgChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.AvgPwrAvgChArray);
            _pkPwrMaxChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PkPwrMaxChArray);
            _pkPwrAvgChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PkPwrAvgChArray);
            _timeOffsetMaxChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.TimeOffsetMaxChArray);
            _timeOffsetAvgChArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.TimeOffsetAvgChArray);

            _rmsEvmMaxChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmMaxChSeg2Array);
            _rmsEvmAvgChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmAvgChSeg2Array);
            _peakEvmMaxChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmMaxChSeg2Array);
            _peakEvmAvgChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmAvgChSeg2Array);
            _pilotEvmMaxChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmMaxChSeg2Array);
            _pilotEvmAvgChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmAvgChSeg2Array);
            _dataEvmMaxChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmMaxChSeg2Array);
            _dataEvmAvgChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmAvgChSeg2Array);
            _freqErrMaxChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrMaxChSeg2Array);
            _freqErrAvgChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrAvgChSeg2Array);
            _freqErrPpmMaxChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrPpmMaxChSeg2Array);
            _freqErrPpmAvgChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrPpmAvgChSeg2Array);
            _symClkErrMaxChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.SymClkErrMaxChSeg2Array);
            _symClkErrAvgChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.SymClkErrAvgChSeg2Array);
            _iqGainImbalanceMaxChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.IQGainImbalanceMaxChSeg2Array);
            _iqGainImbalanceAvgChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.IQGainImbalanceAvgChSeg2Array);
            _iqOffsetMaxChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.IQOffsetMaxChSeg2Array);
            _iqOffsetAvgChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.IQOffsetAvgChSeg2Array);
            _iqQuadrErrorMaxChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.IQQuadrErrorMaxChSeg2Array);
            _iqQuadrErrorAvgChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.IQQuadrErrorAvgChSeg2Array);
            _iqTimingSkewMaxChSeg2Array = m_data.SafeGet<ITimeParameterArray>(NameStrings.IQTimingSkewMaxChSeg2Array);
            _iqTimingSkewAvgChSeg2Array = m_data.SafeGet<ITimeParameterArray>(NameStrings.IQTimingSkewAvgChSeg2Array);
            _crossPwrMaxChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.CrossPwrMaxChSeg2Array);
            _crossPwrAvgChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.CrossPwrAvgChSeg2Array);
            _syncCorrMaxChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.SyncCorrMaxChSeg2Array);
            _syncCorrAvgChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.SyncCorrAvgChSeg2Array);
            _avgPwrMaxChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.AvgPwrMaxChSeg2Array);
            _avgPwrAvgChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.AvgPwrAvgChSeg2Array);
            _pkPwrMaxChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PkPwrMaxChSeg2Array);
            _pkPwrAvgChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.PkPwrAvgChSeg2Array);
            _timeOffsetMaxChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.TimeOffsetMaxChSeg2Array);
            _timeOffsetAvgChSeg2Array = m_data.SafeGet<IDoubleParameterArray>(NameStrings.TimeOffsetAvgChSeg2Array);

            // The SEM spectrum and relative-limit traces use the same prefix-plus-view-name keying
            // as the EVM traces.
            _fftSemSpectrumVSChanListArray = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC]);
            _fftSemSpectrumVSChanListRelLimitArray = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT]);

            _fftSemFailedPointsArray = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.fftSemMimoFailedPoints);
            _fftSemFailedPointsWithCenterArray = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.fftSemMimoFailedPointsWithCenter);
            m_fftSemMimoTest = m_data.SafeGet<IEnumParameterArray>(NameStrings.fftSemMimoLimitTest);
            m_fftSemMimoFailStatus = m_data.SafeGet<IBooleanParameterArray>(NameStrings.fftSemMimoFailStatus);
            m_fftSemMimoInfo = m_data.SafeGet<SAListParameter<double>>(NameStrings.fftSemMimoInfo);
        }

        /// <inheritdoc />
        protected override void GetArrayResults()
        {
            // it's not easy for this to become regular even for multiple standards.

            m_validData = true;
            // IQ Raw V data
            float[] emptyFA = new float[] { InvalidData };
            // len is reused by every block below, and each block sets it before use. The only
            // exception is the unused-tone mask arrays, which take the value the last assignment
            // left.
            int len = 0;
            // Raw IQ is copied into the preallocated buffer, which is resized only on a length
            // change. Missing data publishes a two-point InvalidData trace and clears m_validData.
            if (m_macMeas.IqRawDataVr != null && m_macMeas.IqRawDataVr.Length != 0)
            {
                len = m_macMeas.IqRawDataVr.Length;
                if (m_iqRawDataVCopy.Length != len)
                {
                    m_iqRawDataVCopy.Resize(len);
                }
                m_iqRawDataV.Value =
                  ListValueUtil.CopyAndGetSAListValue(
                     m_macMeas.IqRawDataVr, m_iqRawDataVCopy);
            }
            else
            {
                m_iqRawDataV.Value = new SAListValue<float>(new float[] { InvalidData, InvalidData });
                m_validData = false;
            }

            // On two-80 MHz standards, segment 2 raw IQ is handled the same way. Its absence also
            // clears m_validData.
            if (Utilities.IsTwo80(m_radioStd))
            {
                if (m_macMeas.IqRawDataVrSeg2 != null && m_macMeas.IqRawDataVrSeg2.Length != 0)
                {
                    // Segment 2 raw data is copied into its own buffer, separate from segment 1.
                    len = m_macMeas.IqRawDataVrSeg2.Length;
                    if (m_iqRawDataVCopySeg2.Length != len)
                    {
                        m_iqRawDataVCopySeg2.Resize(len);
                    }

                    m_iqRawDataSeg2V.Value =
                        ListValueUtil.CopyAndGetSAListValue(
                           m_macMeas.IqRawDataVrSeg2, m_iqRawDataVCopySeg2);
                }
                else
                {
                    m_iqRawDataSeg2V.Value = new SAListValue<float>(new float[] { InvalidData, InvalidData });
                    m_validData = false;
                }
            }

            // The loop covers all eight slots whatever the measured stream count is, so the MAC
            // trace arrays need MAX_STREAM_NUMBER entries. Slots without data publish InvalidData
            // placeholders.
            for (int i = 0; i < MAX_STREAM_NUMBER; i++)
            {
                // IQ Raw Polar stream data for MEAS_RESULTS_EVM_MIMO
                if (WlanEvmMimoMacInstance.OfdmEvmMeasuredDataVStrm[i] != null
                    && WlanEvmMimoMacInstance.OfdmEvmMeasuredDataVStrm[i].Length != 0)
                {
                    len = WlanEvmMimoMacInstance.OfdmEvmMeasuredDataVStrm[i].Length;
                    if (m_iqPolarVCopyArray[i].Length != len)
                    {
                        m_iqPolarVCopyArray[i].Resize(len);
                    }
                    WlanEvmMimoMacInstance.OfdmEvmMeasuredDataVStrm[i].CopyTo(m_iqPolarVCopyArray[i]); // copy the data first.

                    if (m_degreeRotationState.Value)
                    {
                        CalculateFullTrace(m_iqPolarVCopyArray[i]);
                    }

                    RemoveDcPoints(m_iqPolarVCopyArray[i], false);

                    _iqPolarVStrmListArray[i].Value = ListValueUtil.GetSAListValue(m_iqPolarVCopyArray[i]);
                    CalculateIQTrace(m_iqPolarVCopyArray[i], false, m_iPolarVCopyArray[i], m_qPolarVCopyArray[i]);
                    _iPolarVStrmListArray[i].Value = ListValueUtil.GetSAListValue(m_iPolarVCopyArray[i]);
                    _qPolarVStrmListArray[i].Value = ListValueUtil.GetSAListValue(m_qPolarVCopyArray[i]);

                    // Carrier count is half of len divided by the result length, using integer
                    // division. For example, 2000 floats with a result length of 20 give 1000 / 20
                    // = 50. The zero check avoids division by zero. Each stream with data
                    // overwrites this value, so the last such stream decides it.
                    if (m_acturalResultLen.Value != 0)
                    {
                        m_acturalCarriewNum.Value = (len / 2) / m_acturalResultLen.Value;
                    }
                }
                else
                {
                    _iqPolarVStrmListArray[i].Value = new SAListValue<float>(new float[] { InvalidData, InvalidData });
                    _iPolarVStrmListArray[i].Value = new SAListValue<float>(emptyFA);
                    _qPolarVStrmListArray[i].Value = new SAListValue<float>(emptyFA);
                }

                // The carrier trace is copied and published, then ReArrangeSubcarrier is applied
                // to the published parameter.
                if (WlanEvmMimoMacInstance.OfdmEvmErrorVsCarrierVStrm[i] != null
                    && WlanEvmMimoMacInstance.OfdmEvmErrorVsCarrierVStrm[i].Length != 0)
                {
                    len = WlanEvmMimoMacInstance.OfdmEvmErrorVsCarrierVStrm[i].Length;
                    if (m_evmCarrierVCopyArray[i].Length != len)
                    {
                        m_evmCarrierVCopyArray[i].Resize(len);
                    }
                    _evmVsCarrierVStrmListArray[i].Value =
                        ListValueUtil.CopyAndGetSAListValue(
                           WlanEvmMimoMacInstance.OfdmEvmErrorVsCarrierVStrm[i], m_evmCarrierVCopyArray[i]);

                    ReArrangeSubcarrier(_evmVsCarrierVStrmListArray[i]);
                }
                else
                {
                    _evmVsCarrierVStrmListArray[i].Value = new SAListValue<float>(emptyFA);
                }

                if (WlanEvmMimoMacInstance.OfdmEvmErrorVsSymbolVStrm[i] != null
                    && WlanEvmMimoMacInstance.OfdmEvmErrorVsSymbolVStrm[i].Length != 0)
                {
                    len = WlanEvmMimoMacInstance.OfdmEvmErrorVsSymbolVStrm[i].Length;
                    if (m_evmSymbolVCopyArray[i].Length != len)
                    {
                        m_evmSymbolVCopyArray[i].Resize(len);
                    }

                    _evmVsSymbolVStrmListArray[i].Value =
                        ListValueUtil.CopyAndGetSAListValue(
                           WlanEvmMimoMacInstance.OfdmEvmErrorVsSymbolVStrm[i], m_evmSymbolVCopyArray[i]);
                }
                else
                {
                    _evmVsSymbolVStrmListArray[i].Value = new SAListValue<float>(emptyFA);
                }

                if (WlanEvmMimoMacInstance.OfdmEvmErrorVsSymbolVChan[i] != null
                    && WlanEvmMimoMacInstance.OfdmEvmErrorVsSymbolVChan[i].Length != 0)
                {
                    len = WlanEvmMimoMacInstance.OfdmEvmErrorVsSymbolVChan[i].Length;
                    if (m_evmSymbolChanVCopyArray[i].Length != len)
                    {
                        m_evmSymbolChanVCopyArray[i].Resize(len);
                    }

                    _evmVsSymbolVChanListArray[i].Value =
                        ListValueUtil.CopyAndGetSAListValue(
                           WlanEvmMimoMacInstance.OfdmEvmErrorVsSymbolVChan[i], m_evmSymbolChanVCopyArray[i]);
                }
                else
                {
                    _evmVsSymbolVChanListArray[i].Value = new SAListValue<float>(emptyFA);
                }
            }

            // Segment 2 uses the MIMO type to decide how many streams to read and where the copy
            // slots start.
            if (Utilities.IsTwo80(m_radioStd))
            {
                int streamNum = 2;
                if (_mimoType.Value == WlanMimoType._1x1)
                {
                    streamNum = 1;
                }
                else if (_mimoType.Value == WlanMimoType._2x2)
                {
                    streamNum = 2;
                }
                else if (_mimoType.Value == WlanMimoType._4x4)
                {
                    streamNum = 4;
                }

                // Segment 2 data of stream i goes to copy slot streamNum + i. With 4x4 these are
                // slots 4 to 7, the top of the eight-slot arrays.
                for (int i = 0; i < streamNum; i++)
                {
                    // see similar codes in the previous loop and WlanEvmMimoMac.cs for details.
                    if (WlanEvmMimoMacInstance.OfdmEvmMeasuredDataVStrmSeg2[i] != null
                    && WlanEvmMimoMacInstance.OfdmEvmMeasuredDataVStrmSeg2[i].Length != 0)
                    {
                        len = WlanEvmMimoMacInstance.OfdmEvmMeasuredDataVStrmSeg2[i].Length;
                        if (m_iqPolarVCopyArray[streamNum + i].Length != len)
                        {
                            m_iqPolarVCopyArray[streamNum + i].Resize(len);
                        }

                        WlanEvmMimoMacInstance.OfdmEvmMeasuredDataVStrmSeg2[i].CopyTo(m_iqPolarVCopyArray[streamNum + i]); // copy the data first.

                        if (m_degreeRotationState.Value)
                        {
                            CalculateFullTrace(m_iqPolarVCopyArray[streamNum + i]);
                        }

                        RemoveDcPoints(m_iqPolarVCopyArray[streamNum + i], false);

                        _iqPolarVStrmSeg2ListArray[i].Value = ListValueUtil.GetSAListValue(m_iqPolarVCopyArray[streamNum + i]);
                        CalculateIQTrace(m_iqPolarVCopyArray[streamNum + i], false, m_iPolarVCopyArray[streamNum + i], m_qPolarVCopyArray[streamNum + i]);
                        _iPolarVStrmSeg2ListArray[i].Value = ListValueUtil.GetSAListValue(m_iPolarVCopyArray[streamNum + i]);
                        _qPolarVStrmSeg2ListArray[i].Value = ListValueUtil.GetSAListValue(m_qPolarVCopyArray[streamNum + i]);

                        if (m_acturalResultLen.Value != 0)
                        {
                            // As in segment 1, the carrier count is overwritten by each segment-2
                            // stream that has data.
                            m_acturalCarriewNum.Value = (len / 2) / m_acturalResultLen.Value;
                        }
                    }
                    else
                    {
                        _iqPolarVStrmSeg2ListArray[i].Value = new SAListValue<float>(new float[] { InvalidData, InvalidData });
                        _iPolarVStrmSeg2ListArray[i].Value = new SAListValue<float>(emptyFA);
                        _qPolarVStrmSeg2ListArray[i].Value = new SAListValue<float>(emptyFA);
                    }

                    if (WlanEvmMimoMacInstance.OfdmEvmErrorVsCarrierVStrmSeg2[i] != null
                    && WlanEvmMimoMacInstance.OfdmEvmErrorVsCarrierVStrmSeg2[i].Length != 0)
                    {
                        len = WlanEvmMimoMacInstance.OfdmEvmErrorVsCarrierVStrmSeg2[i].Length;
                        if (m_evmCarrierVCopyArray[streamNum + i].Length != len)
                        {
                            m_evmCarrierVCopyArray[streamNum + i].Resize(len);
                        }
                        _evmVsCarrierVStrmSeg2ListArray[i].Value =
                            ListValueUtil.CopyAndGetSAListValue(
                               WlanEvmMimoMacInstance.OfdmEvmErrorVsCarrierVStrmSeg2[i], m_evmCarrierVCopyArray[streamNum + i]);

                        ReArrangeSubcarrier(_evmVsCarrierVStrmSeg2ListArray[i]);
                    }
                    else
                    {
                        _evmVsCarrierVStrmSeg2ListArray[i].Value = new SAListValue<float>(emptyFA);
                    }

                    if (WlanEvmMimoMacInstance.OfdmEvmErrorVsSymbolVStrmSeg2[i] != null
                    && WlanEvmMimoMacInstance.OfdmEvmErrorVsSymbolVStrmSeg2[i].Length != 0)
                    {
                        len = WlanEvmMimoMacInstance.OfdmEvmErrorVsSymbolVStrmSeg2[i].Length;
                        if (m_evmSymbolVCopyArray[streamNum + i].Length != len)
                        {
                            m_evmSymbolVCopyArray[streamNum + i].Resize(len);
                        }
                        _evmVsSymbolVStrmSeg2ListArray[i].Value =
                            ListValueUtil.CopyAndGetSAListValue(
                               WlanEvmMimoMacInstance.OfdmEvmErrorVsSymbolVStrmSeg2[i], m_evmSymbolVCopyArray[streamNum + i]);
                    }
                    else
                    {
                        _evmVsSymbolVStrmSeg2ListArray[i].Value = new SAListValue<float>(emptyFA);
                    }

                    if (WlanEvmMimoMacInstance.OfdmEvmErrorVsSymbolVChanSeg2[i] != null
                    && WlanEvmMimoMacInstance.OfdmEvmErrorVsSymbolVChanSeg2[i].Length != 0)
                    {
                        len = WlanEvmMimoMacInstance.OfdmEvmErrorVsSymbolVChanSeg2[i].Length;
                        if (m_evmSymbolChanVCopyArray[streamNum + i].Length != len)
                        {
                            m_evmSymbolChanVCopyArray[streamNum + i].Resize(len);
                        }
                        _evmVsSymbolVChanSeg2ListArray[i].Value =
                            ListValueUtil.CopyAndGetSAListValue(
                               WlanEvmMimoMacInstance.OfdmEvmErrorVsSymbolVChanSeg2[i], m_evmSymbolChanVCopyArray[streamNum + i]);
                    }
                    else
                    {
                        _evmVsSymbolVChanSeg2ListArray[i].Value = new SAListValue<float>(emptyFA);
                    }
                }
            }

            // The HT-SIG bits are published only for the two 11n standards and only when the
            // HT-SIG status is OK. Otherwise the placeholder is published.
            if (m_radioStd.Value == WLANRadioStandard.dot11n ||
                m_radioStd.Value == WLANRadioStandard.dot11nGF)
            {
                if (m_macMeas.Ofdm11nHtSigBitV != null
                    && m_macMeas.Ofdm11nHtSigBitV.Length != 0
                    && m_ofdm11nHtsigStat.Value == HdrState11nHTSig.HdrStatOK)
                {
                    len = m_macMeas.Ofdm11nHtSigBitV.Length;
                    if (m_ofdm11nHtSigBitVCopy.Length != len)
                    {
                        m_ofdm11nHtSigBitVCopy.Resize(len);
                    }
                    m_ofdm11nHtSigBitV.Value = ListValueUtil.CopyAndGetSAListValue(
                            m_macMeas.Ofdm11nHtSigBitV, m_ofdm11nHtSigBitVCopy);
                }
                else
                {
                    m_ofdm11nHtSigBitV.Value = new SAListValue<float>(emptyFA);
                }
            }

            if (Utilities.Is11ac(m_radioStd) || Utilities.Is11af(m_radioStd))
            {
                // The SIG-A and SIG-B bits are staged in separate buffers. Each buffer is emptied
                // when its source is missing, and both conditions use the SIG-A status.
                if (m_macMeas.Ofdm11acVhtSigABitV != null
                    && m_macMeas.Ofdm11acVhtSigABitV.Length != 0
                    && m_ofdm11acVhtSigAStat.Value == HdrState11nHTSig.HdrStatOK)
                {
                    len = m_macMeas.Ofdm11acVhtSigABitV.Length;
                    if (m_ofdm11acVhtSigABitVCopy.Length != len)
                    {
                        m_ofdm11acVhtSigABitVCopy.Resize(len);
                    }
                    m_ofdm11acVhtSigABitVCopy.CopyFrom(m_macMeas.Ofdm11acVhtSigABitV);
                }
                else
                {
                    m_ofdm11acVhtSigABitVCopy.Resize(0);
                }

                if (m_macMeas.Ofdm11acVhtSigBBitV != null
                    && m_macMeas.Ofdm11acVhtSigBBitV.Length != 0
                    && m_ofdm11acVhtSigAStat.Value == HdrState11nHTSig.HdrStatOK)
                {
                    len = m_macMeas.Ofdm11acVhtSigBBitV.Length;
                    if (m_ofdm11acVhtSigBBitVCopy.Length != len)
                    {
                        m_ofdm11acVhtSigBBitVCopy.Resize(len);
                    }
                    m_ofdm11acVhtSigBBitVCopy.CopyFrom(m_macMeas.Ofdm11acVhtSigBBitV);
                }
                else
                {
                    m_ofdm11acVhtSigBBitVCopy.Resize(0);
                }

                // The combined vector puts the A bits first and the B bits after them. For
                // example, 48 A bits and 26 B bits give 74 elements, with B starting at index 48.
                // If both buffers are empty, the placeholder is published instead.
                len = m_ofdm11acVhtSigBBitVCopy.Length + m_ofdm11acVhtSigABitVCopy.Length;
                if (len != 0)
                {
                    m_ofdm11acVhtSigBitVCopy.Resize(len);
                    // if we have stat not OK there may be no data in one or the other arrays.  Only copy what's there.
                    m_ofdm11acVhtSigBitVCopy.CopyFrom(m_ofdm11acVhtSigABitVCopy, 0, 0, m_ofdm11acVhtSigABitVCopy.Length, false);
                    m_ofdm11acVhtSigBitVCopy.CopyFrom(m_ofdm11acVhtSigBBitVCopy, 0, m_ofdm11acVhtSigABitVCopy.Length, m_ofdm11acVhtSigBBitVCopy.Length, false);

                    m_ofdm11acVhtSigBitV.Value = ListValueUtil.GetSAListValue(m_ofdm11acVhtSigBitVCopy);
                    // For 11ac, STBC is taken from element 3 of the SIG-A copy when the combined
                    // length reaches 48. A shorter 11ac vector sets INT_NA, and 11af leaves STBC
                    // unchanged.
                    if (Utilities.Is11ac(m_radioStd) && len >= BASIC_SIGNAL_BITS_IN_DATA_TYPE)
                    {
                        m_stbc.Value = (int)m_ofdm11acVhtSigABitVCopy[3];
                    }
                    else if (Utilities.Is11ac(m_radioStd))
                    {
                        m_stbc.Value = MACUtility.INT_NA;
                    }
                }
                else
                {
                    m_ofdm11acVhtSigBitV.Value = new SAListValue<float>(emptyFA);
                }
            }

            // The L-SIG bits are published for every standard whenever they exist and the L-SIG
            // status is OK.
            if (m_macMeas.Ofdm11nLSigBitV != null
                && m_macMeas.Ofdm11nLSigBitV.Length != 0
                && m_ofdm11nLsigStat.Value == HdrState11nLSig.HdrStatOK)
            {
                len = m_macMeas.Ofdm11nLSigBitV.Length;
                if (m_ofdm11nLSigBitVCopy.Length != len)
                {
                    m_ofdm11nLSigBitVCopy.Resize(len);
                }
                m_ofdm11nLSigBitV.Value = ListValueUtil.CopyAndGetSAListValue(
                        m_macMeas.Ofdm11nLSigBitV, m_ofdm11nLSigBitVCopy);
            }
            else
            {
                m_ofdm11nLSigBitV.Value = new SAListValue<float>(emptyFA);
            }

            if (m_macMeas.Ofdm11NBurstInfoV != null
                && m_macMeas.Ofdm11NBurstInfoV.Length != 0)
            {
                len = m_macMeas.Ofdm11NBurstInfoV.Length;
                if (m_ofdm11NBurstInfoVCopy.Length != len)
                {
                    m_ofdm11NBurstInfoVCopy.Resize(len);
                }
                m_ofdm11NBurstInfoV.Value = ListValueUtil.CopyAndGetSAListValue(
                        m_macMeas.Ofdm11NBurstInfoV, m_ofdm11NBurstInfoVCopy);

                // The burst info is handled as records of five floats. For the two greenfield 11n
                // standards, a first field of 0 becomes 10. Then every record whose first field is
                // 8 or 9 gets its second field set to 8. These edits go into the copy buffer after
                // CopyAndGetSAListValue has run.
                int len2 = m_ofdm11NBurstInfoVCopy.Length;
                if (m_ofdm11NStd.Value == Ofdm11nStd.Std80211n20GF ||
                    m_ofdm11NStd.Value == Ofdm11nStd.Std80211n40GF)
                {
                    for (int i = 0; i < len2; i += 5)
                    {
                        if (m_ofdm11NBurstInfoVCopy[i] == 0)
                        {
                            m_ofdm11NBurstInfoVCopy[i] = 10;
                        }
                    }
                }

                for (int i = 0; i < len2; i += 5)
                {
                    if (m_ofdm11NBurstInfoVCopy[i] == 9 || m_ofdm11NBurstInfoVCopy[i] == 8)
                    {
                        m_ofdm11NBurstInfoVCopy[i + 1] = 8;
                    }
                }
            }
            else
            {
                m_ofdm11NBurstInfoV.Value = new SAListValue<float>(emptyFA);
            }

            if (Utilities.Is11ac(m_radioStd))
            {
                if (m_macMeas.Ofdm11acUserInfoV != null && m_macMeas.Ofdm11acUserInfoV.Length != 0)
                {
                    len = m_macMeas.Ofdm11acUserInfoV.Length;
                    if (m_ofdm11acUserInfoVCopy.Length != len)
                    {
                        m_ofdm11acUserInfoVCopy.Resize(len);
                    }
                    m_ofdm11acUserInfoV.Value = ListValueUtil.CopyAndGetSAListValue(
                        m_macMeas.Ofdm11acUserInfoV, m_ofdm11acUserInfoVCopy);
                    // The 11ac user power statistics are computed right after the user info is
                    // copied, so they see this acquisition's user records.
                    ComputeUserPowerStatisticsForAC();
                }
                else
                {
                    m_ofdm11acUserInfoV.Value = new SAListValue<float>(emptyFA);
                }
            }

            if (Utilities.Is11ax(m_radioStd))
            {
                if (m_macMeas.Ofdm11acUserInfoV != null && m_macMeas.Ofdm11acUserInfoV.Length != 0)
                {
                    len = m_macMeas.Ofdm11acUserInfoV.Length;
                    if (m_ofdm11acUserInfoVCopy.Length != len)
                    {
                        m_ofdm11acUserInfoVCopy.Resize(len);
                    }
                    m_ofdm11acUserInfoV.Value = ListValueUtil.CopyAndGetSAListValue(
                        m_macMeas.Ofdm11acUserInfoV, m_ofdm11acUserInfoVCopy);
                    // The 11ax user power statistics likewise follow the fresh user-info copy.
                    ComputeUserPowerStatistics();
                }
                else
                {
                    m_ofdm11acUserInfoV.Value = new SAListValue<float>(emptyFA);
                }

                // HE-SIG-A is used only with at least 52 bits and an OK status. STBC comes from
                // bit 35 in SU and extended-range modes and from bit 38 in MU mode. Any other mode
                // sets INT_NA.
                if (m_macMeas.Ofdm11axHESigABitV != null
                    && m_macMeas.Ofdm11axHESigABitV.Length >= BASIC_HE_SIGNAL_BITS_IN_DATA_TYPE
                    && m_ofdm11axHESigAStat.Value == HdrState11nHTSig.HdrStatOK)
                {
                    len = m_macMeas.Ofdm11axHESigABitV.Length;
                    if (m_ofdm11axSigABitVCopy.Length != len)
                    {
                        m_ofdm11axSigABitVCopy.Resize(len);
                    }
                    m_ofdm11axSigABitV.Value = ListValueUtil.CopyAndGetSAListValue(
                        m_macMeas.Ofdm11axHESigABitV, m_ofdm11axSigABitVCopy);
                    if (m_Ofdm11acStdMode.Value == StdModeEnum.StdModeHE_SU ||
                        m_Ofdm11acStdMode.Value == StdModeEnum.StdModeHE_EXT)
                    {
                        m_stbc.Value = (int)m_ofdm11axSigABitVCopy[HESIGA_STBC_FIELD_INDEX];
                    }
                    else if (m_Ofdm11acStdMode.Value == StdModeEnum.StdModeHE_MU)
                    {
                        m_stbc.Value = (int)m_ofdm11axSigABitVCopy[HESIGA_STBC_FIELD_INDEX_MU];
                    }
                    else
                    {
                        m_stbc.Value = MACUtility.INT_NA;
                    }

                }
                else
                {
                    // When SIG-A is rejected, only the placeholder is published and STBC keeps its
                    // previous value.
                    m_ofdm11axSigABitV.Value = new SAListValue<float>(emptyFA);
                }

                // The SIG-B common bits are extracted only for HE MU. The check reads the SIG-A
                // list value published just above, so that block must run first.
                if (m_macMeas.Ofdm11axHESigBBitV1 != null
                    && m_macMeas.Ofdm11axHESigBBitV1.Length >= BASIC_HE_SIGNAL_B_BITS_IN_DATA_TYPE
                    && m_ofdm11axSigABitV.Value.Length >= BASIC_HE_SIGNAL_BITS_IN_DATA_TYPE
                    && m_ofdm11axHESigBStat.Value == HdrState11nHTSig.HdrStatOK
                    && m_Ofdm11acStdMode.Value == StdModeEnum.StdModeHE_MU)
                {
                    m_bandwidthFromSigA = Utilities.GetBandwidthFromHESigA(m_ofdm11axSigABitV.Value,
                        m_Ofdm11acStdMode.Value);
                    // Bandwidth selects the common-field length and the RU count: below 40 MHz
                    // gives 18 bits and 1, below 80 MHz gives 18 bits and 2, below 160 MHz gives
                    // 27 bits and 4, and anything else gives 43 bits and 8. For example, 80 MHz is
                    // not below 80e6, so it takes the 27-bit, count-4 branch.
                    int commonFieldLength = HE_SIGNAL_B_MINIMAL_LENGTH_A;
                    if (m_bandwidthFromSigA < MEAS_BW_40e6)
                    {
                        commonFieldLength = HE_SIGNAL_B_MINIMAL_LENGTH_A;
                        m_RuCountFromSIGBCommonPart.Value = 1;
                    }
                    else if (m_bandwidthFromSigA < MEAS_BW_80e6)
                    {
                        commonFieldLength = HE_SIGNAL_B_MINIMAL_LENGTH_A;
                        m_RuCountFromSIGBCommonPart.Value = 2;
                    }
                    else if (m_bandwidthFromSigA < MEAS_BW_160e6)
                    {
                        commonFieldLength = HE_SIGNAL_B_MINIMAL_LENGTH_B;
                        m_RuCountFromSIGBCommonPart.Value = 4;
                    }
                    else
                    {
                        commonFieldLength = HE_SIGNAL_B_MINIMAL_LENGTH_C;
                        m_RuCountFromSIGBCommonPart.Value = 8;
                    }

                    // Only the first commonFieldLength bits go into the common buffer. The full
                    // SIG-B vector is copied into its own buffer on the next lines.
                    m_ofdm11axSigBCommonBitV1Copy.CopyFrom(m_macMeas.Ofdm11axHESigBBitV1, 0, 0, commonFieldLength);
                    m_ofdm11axSigBCommonBitV1.Value = new SAListValue<float>(m_ofdm11axSigBCommonBitV1Copy);

                    m_ofdm11axSigBBitV1Copy.CopyFrom(m_macMeas.Ofdm11axHESigBBitV1, 0, 0, m_macMeas.Ofdm11axHESigBBitV1.Length);
                    m_ofdm11axSigBBitV1.Value = new SAListValue<float>(m_ofdm11axSigBBitV1Copy);

                    // The second SIG-B vector is optional. When it is absent, only its common
                    // output is set to the placeholder, and its full-bit output keeps its earlier
                    // value.
                    if (m_macMeas.Ofdm11axHESigBBitV2 != null && m_macMeas.Ofdm11axHESigBBitV2.Length != 0)
                    {
                        m_ofdm11axSigBCommonBitV2Copy.CopyFrom(m_macMeas.Ofdm11axHESigBBitV2, 0, 0, commonFieldLength);
                        m_ofdm11axSigBCommonBitV2.Value = new SAListValue<float>(m_ofdm11axSigBCommonBitV2Copy);

                        m_ofdm11axSigBBitV2Copy.CopyFrom(m_macMeas.Ofdm11axHESigBBitV2, 0, 0, m_macMeas.Ofdm11axHESigBBitV2.Length);
                        m_ofdm11axSigBBitV2.Value = new SAListValue<float>(m_ofdm11axSigBBitV2Copy);
                    }
                    else
                    {
                        m_ofdm11axSigBCommonBitV2.Value = new SAListValue<float>(emptyFA);
                    }
                }
                else
                {
                    // When SIG-B is not processed, both common outputs get placeholders and the
                    // full SIG-B outputs are left untouched.
                    m_ofdm11axSigBCommonBitV1.Value = new SAListValue<float>(emptyFA);
                    m_ofdm11axSigBCommonBitV2.Value = new SAListValue<float>(emptyFA);
                }

                if (m_Ofdm11acStdMode.Value == StdModeEnum.StdModeHE_TRIG_BASED)
                {
                    // Trigger-based frames publish the active RU index from the MAC, then the
                    // in-band emission trace, the unused-tone error and the mask derived from that
                    // error.
                    m_activeRuIndex.Value = m_macMeas.ActiveRuIndex;
                    if (m_macMeas.Ofdm11axInbandEmissionV != null)
                    {
                        // A null MAC vector leaves the published trace as it was. An empty vector
                        // publishes the placeholder.
                        len = m_macMeas.Ofdm11axInbandEmissionV.Length;
                        if (len != 0)
                        {
                            m_ofdm11axPowerVsSubCarrierCopy.Resize(len);
                            m_ofdm11axPowerVsSubCarrier.Value = ListValueUtil.CopyAndGetSAListValue(
                                m_macMeas.Ofdm11axInbandEmissionV, m_ofdm11axPowerVsSubCarrierCopy);
                        }
                        else
                        {
                            m_ofdm11axPowerVsSubCarrier.Value = new SAListValue<float>(emptyFA);
                        }
                    }

                    if (m_macMeas.Ofdm11axUnusedToneErrorV != null)
                    {
                        len = m_macMeas.Ofdm11axUnusedToneErrorV.Length;
                        if (len != 0)
                        {
                            m_ofdm11axUnusedToneErrorVsRuCopy.Resize(len);
                            m_ofdm11axUnusedToneErrorVsRu.Value = ListValueUtil.CopyAndGetSAListValue(
                                m_macMeas.Ofdm11axUnusedToneErrorV, m_ofdm11axUnusedToneErrorVsRuCopy);
                        }
                        else
                        {
                            m_ofdm11axUnusedToneErrorVsRu.Value = new SAListValue<float>(emptyFA);
                        }
                    }

                    // Both mask arrays take the length currently in len, which is the unused-tone
                    // error length whenever that vector is non-null.
                    float[] unusedToneErrorInMask = new float[len];
                    float[] distanceToActiveRu = new float[len];

                    // The mask is built only when the active RU index names a user record, meaning
                    // 0 <= index < users, where users is the user-info length divided by 20. For
                    // example, 60 floats give 3 users, so indices 0 to 2 qualify.
                    if (m_activeRuIndex.Value < m_ofdm11acUserInfoV.Value.Length / USERINFO_PARAMETERS
                        && m_activeRuIndex.Value >= 0)
                    {
                        // The RU size is the Ru_Size field of that user's 20-value record.
                        // GetRuBandWidth turns it into the width that spaces the mask bands, and
                        // the width is also published.
                        BriroDor.Types.WlanRuSize ruSize = (BriroDor.Types.WlanRuSize)(int)m_ofdm11acUserInfoV.Value[m_activeRuIndex.Value * USERINFO_PARAMETERS + (int)UserInfoParameter.Ru_Size];
                        int ruBandWidth = GetRuBandWidth((int)ruSize);
                        m_unusedToneError_R.Value = ruBandWidth;
                        double[] rmsEvmLimit = GetAxRmsEvmLimit();
                        // The active RU's RMS EVM limit is the reference level for the mask. The
                        // limit array is indexed by the RU index, so it needs an entry at that
                        // position.
                        double defaultValue = rmsEvmLimit[m_activeRuIndex.Value];
                        m_UsedToneErrorRms.Value = defaultValue;
                        for (int i = 0; i < len; i++)
                        {
                            // Distance is counted in vector elements from the active RU index.
                            // With a limit of -25 and a width of 2, distances 1 to 2 get max(-35,
                            // -27) = -27, distances 3 to 4 get max(-35, -37) = -35, and distances
                            // 5 to 6 get -35. Distance 0, or anything beyond 6, gets -35.
                            int distanceToCenter = Math.Abs(i - m_activeRuIndex.Value);
                            distanceToActiveRu[i] = distanceToCenter;

                            if (distanceToCenter > 0 && distanceToCenter <= ruBandWidth)
                            {
                                unusedToneErrorInMask[i] = (float)Math.Max(UsedToneErrorMin, defaultValue - UsedToneError_R12);
                            }
                            else if (distanceToCenter > ruBandWidth && distanceToCenter <= 2 * ruBandWidth)
                            {
                                unusedToneErrorInMask[i] = (float)Math.Max(UsedToneErrorMin, defaultValue - UsedToneError_R13);
                            }
                            else if (distanceToCenter > 2 * ruBandWidth && distanceToCenter <= 3 * ruBandWidth)
                            {
                                unusedToneErrorInMask[i] = (float)Math.Max(UsedToneErrorMin, defaultValue - UsedToneError_R14);
                            }
                            else
                            {
                                unusedToneErrorInMask[i] = UsedToneErrorMin;
                            }
                        }
                        m_unusedToneErrorLimitMask.Value = new SAListValue<float>(unusedToneErrorInMask);
                        m_unusedToneErrorDistanceV.Value = new SAListValue<float>(distanceToActiveRu);
                    }
                }
            }

            // The SEM results are rebuilt at the end of every array pass, so LimitTest always sees
            // SEM arrays from the same acquisition as the traces.
            GetFFTSemResults();
        }

        protected override void GetFFTSemResults()
        {
            //11nMimo measurement has 16 (20M), 8 (20M), 4(20M) or 32 (80M) test results from fftSem measurement separately.
            int result_number = 4;
            // The result vector holds four doubles per slot: fail flag, worst margin, its
            // frequency and the spectrum length. Other standards use 4 times the channel count.
            // Two-80 MHz standards use 8 per segment-1 stream (1x1 gives 8, 2x2 gives 16, 4x4
            // gives 32), and an unlisted MIMO type keeps 4.
            int streamNumber = WlanEvmMimo.GetChannelStreamNumber(_mimoType);

            if (!Utilities.IsTwo80(m_radioStd))
            {
                result_number = 4 * streamNumber;
            }
            else if (_mimoType.Value == WlanMimoType._2x2)
            {
                result_number = 16;
            }
            else if (_mimoType.Value == WlanMimoType._1x1)
            {
                result_number = 8;
            }
            else if (_mimoType.Value == WlanMimoType._4x4)
            {
                result_number = 32;
            }

            double[] fftSemTestResult = new double[result_number];

            m_fftSemMimoInfo.Value = new SAListValue<double>(fftSemTestResult);

            int i, spectrumLength, offsetNumber, j;

            if (!Utilities.IsTwo80(m_radioStd))
            {
                // Each channel is handled independently. A channel with no spectrum publishes
                // placeholders and leaves its sem* entries as they were.
                for (i = 0; i < streamNumber; i++)
                {
                    if (WlanFftSemMIMOMacInstance.SemSpectrumMIMOChanV[i] != null
                        && WlanFftSemMIMOMacInstance.SemSpectrumMIMOChanV[i].Length != 0)
                    {
                        // for OBW and SEM calculation
                        spectrumLength = WlanFftSemMIMOMacInstance.SemSpectrumMIMOChanV[i].Length;

                        if (m_fftSemSpectrumCopyArray[i].Length != spectrumLength)
                        {
                            m_fftSemSpectrumCopyArray[i].Resize(spectrumLength);
                        }
                        if (m_fftSemRelLimitSpectrumCopyArray[i].Length != spectrumLength)
                        {
                            m_fftSemRelLimitSpectrumCopyArray[i].Resize(spectrumLength);
                        }

                        // There are 8 edges normally and 10 with a wide span. The failed-points
                        // buffer holds offsetNumber*2 - 4 floats (12 or 16) and the with-center
                        // buffer offsetNumber*2 floats (16 or 20). This matches four floats per
                        // range in GetOffsetRelResults, with range 0 dropped from the first
                        // buffer.
                        offsetNumber = 2 * 4;
                        if (m_fftSemWideSpanNonT80.Value)
                        {
                            offsetNumber = offsetNumber + 2;
                        }
                        if (m_fftFailedPointsInfoArray[i].Length != offsetNumber * 2 - 4)
                        {
                            m_fftFailedPointsInfoArray[i].Resize(offsetNumber * 2 - 4);
                        }
                        for (j = 0; j < offsetNumber * 2 - 4; j++)
                        {
                            m_fftFailedPointsInfoWithCenterArray[i][j] = InvalidData;
                        }
                        if (m_fftFailedPointsInfoWithCenterArray[i].Length != offsetNumber * 2)
                        {
                            m_fftFailedPointsInfoWithCenterArray[i].Resize(offsetNumber * 2);
                        }
                        for (j = 0; j < offsetNumber * 2; j++)
                        {
                            m_fftFailedPointsInfoWithCenterArray[i][j] = InvalidData;
                        }



                        // array result
                        _fftSemSpectrumVSChanListArray[i].Value = ListValueUtil.CopyAndGetSAListValue(
                            WlanFftSemMIMOMacInstance.SemSpectrumMIMOChanV[i], m_fftSemSpectrumCopyArray[i]);

                        // GetOffsetRelResults reads the spectrum copy filled just above, so the
                        // copy must come first. It writes the limit buffer, both failed-point
                        // buffers and the slot's sem* entries read on the next lines.
                        GetOffsetRelResults(i);

                        _fftSemSpectrumVSChanListRelLimitArray[i].Value = ListValueUtil.GetSAListValue(
                            m_fftSemRelLimitSpectrumCopyArray[i]);

                        _fftSemFailedPointsArray[i].Value = ListValueUtil.GetSAListValue(
                            m_fftFailedPointsInfoArray[i]);
                        _fftSemFailedPointsWithCenterArray[i].Value = ListValueUtil.GetSAListValue(
                           m_fftFailedPointsInfoWithCenterArray[i]);

                        // Slot i's four results go to elements i*4 to i*4 + 3. For example,
                        // channel 2 fills elements 8 to 11.
                        fftSemTestResult[i * 4] = semFailedArray[i];
                        fftSemTestResult[i * 4 + 1] = semWorstDeltaLimitArray[i];
                        fftSemTestResult[i * 4 + 2] = semWorstDeltaFreqArray[i];
                        fftSemTestResult[i * 4 + 3] = spectrumLength;
                    }
                    else
                    {
                        _fftSemSpectrumVSChanListArray[i].Value = new SAListValue<float>(new float[] { InvalidData });
                        _fftSemSpectrumVSChanListRelLimitArray[i].Value = new SAListValue<float>(new float[] { InvalidData });
                        // Publishes the invalid marker. The local array stays full size for the
                        // remaining streams.
                        m_fftSemMimoInfo.Value = new SAListValue<double>(new double[] { InvalidData });
                    }
                }
            }
            else // 80M MIMO case
            {
                // same streams for two 80M segments
                int streamNum = 2;

                // Both 80 MHz segments carry the same stream count, so segment 2 of stream i sits
                // at slot i + streamNum in the MAC spectra and in the copy buffers.
                if (_mimoType.Value == WlanMimoType._2x2)
                {
                    streamNum = 2;
                }
                else if (_mimoType.Value == WlanMimoType._1x1)
                {
                    streamNum = 1;
                }
                else if (_mimoType.Value == WlanMimoType._4x4)
                {
                    streamNum = 4;
                }

                for (i = 0; i < streamNum; i++)
                {
                    // Presence is checked on slot i only. The segment-2 spectrum at i + streamNum
                    // is copied in the same branch and is sized with the segment-1 length.
                    if (WlanFftSemMIMOMacInstance.SemSpectrumMIMOChanV[i] != null
                        && WlanFftSemMIMOMacInstance.SemSpectrumMIMOChanV[i].Length != 0)
                    {
                        // for OBW and SEM calculation
                        spectrumLength = WlanFftSemMIMOMacInstance.SemSpectrumMIMOChanV[i].Length;

                        if (m_fftSemSpectrumCopyArray[i].Length != spectrumLength)
                        {
                            m_fftSemSpectrumCopyArray[i].Resize(spectrumLength);
                        }
                        if (m_fftSemSpectrumCopyArray[i + streamNum].Length != spectrumLength)
                        {
                            m_fftSemSpectrumCopyArray[i + streamNum].Resize(spectrumLength);
                        }
                        if (m_fftSemRelLimitSpectrumCopyArray[i].Length != spectrumLength)
                        {
                            m_fftSemRelLimitSpectrumCopyArray[i].Resize(spectrumLength);
                        }

                        // Each segment gets a 36-float failed-point buffer. The worst-margin
                        // search in CreateRelativeLimitTraceForTwo80M reads 16 frequency/margin
                        // pairs from it.
                        if (m_fftFailedPointsInfoArray[i].Length != 36) // the length should be 36.
                        {
                            m_fftFailedPointsInfoArray[i].Resize(36);
                        }
                        if (m_fftFailedPointsInfoArray[i + streamNum].Length != 36) // the length should be 36.
                        {
                            m_fftFailedPointsInfoArray[i + streamNum].Resize(36);
                        }

                        for (j = 0; j < 36; j++)
                        {
                            m_fftFailedPointsInfoArray[i][j] = InvalidData;
                        }

                        // array result
                        _fftSemSpectrumVSChanListArray[i].Value = ListValueUtil.CopyAndGetSAListValue(
                            WlanFftSemMIMOMacInstance.SemSpectrumMIMOChanV[i], m_fftSemSpectrumCopyArray[i]);
                        _fftSemSpectrumVSChanListArray[i + streamNum].Value = ListValueUtil.CopyAndGetSAListValue(
                            WlanFftSemMIMOMacInstance.SemSpectrumMIMOChanV[i + streamNum], m_fftSemSpectrumCopyArray[i + streamNum]);

                        // This call needs both spectrum copies filled first. It writes the shared
                        // relative-limit buffer of slot i, both failed-point buffers, the worst
                        // margins of both slots and semFailedArray[i].
                        CreateRelativeLimitTraceForTwo80M(i, spectrumLength);

                        _fftSemSpectrumVSChanListRelLimitArray[i].Value = ListValueUtil.GetSAListValue(
                            m_fftSemRelLimitSpectrumCopyArray[i]);

                        _fftSemFailedPointsArray[i].Value =
                            ListValueUtil.GetSAListValue(m_fftFailedPointsInfoArray[i]);
                        _fftSemFailedPointsArray[i + streamNum].Value =
                            ListValueUtil.GetSAListValue(m_fftFailedPointsInfoArray[i + streamNum]);

                        // Segment 1 results go to i*4 and segment 2 results to (i + streamNum)*4.
                        // For example, with 2x2 and i = 1, these are elements 4 to 7 and 12 to 15.
                        fftSemTestResult[i * 4] = semFailedArray[i];
                        fftSemTestResult[i * 4 + 1] = semWorstDeltaLimitArray[i];
                        fftSemTestResult[i * 4 + 2] = semWorstDeltaFreqArray[i];
                        fftSemTestResult[i * 4 + 3] = spectrumLength;

                        fftSemTestResult[(i + streamNum) * 4] = semFailedArray[(i + streamNum)];
                        fftSemTestResult[(i + streamNum) * 4 + 1] = semWorstDeltaLimitArray[(i + streamNum)];
                        fftSemTestResult[(i + streamNum) * 4 + 2] = semWorstDeltaFreqArray[(i + streamNum)];
                        fftSemTestResult[(i + streamNum) * 4 + 3] = spectrumLength;
                    }
                }
            }
        }
        #endregion

        protected override void OnAllocateArraySegments(object sender, EventArgs args)
        {
            // Each buffer gets its capacity here and starts at length 0. GetArrayResults and
            // GetFFTSemResults later resize them to the measured lengths.
            AllocSegment(m_iqRawDataVCopy, 16000016).Resize(0);
            AllocSegment(m_iqRawDataVCopySeg2, 16000016).Resize(0);

            AllocSegment(m_ofdm11nHtSigBitVCopy, 48).Resize(0);
            AllocSegment(m_ofdm11acVhtSigABitVCopy, 48).Resize(0);
            AllocSegment(m_ofdm11acVhtSigBBitVCopy, 48).Resize(0);
            AllocSegment(m_ofdm11acVhtSigBitVCopy, 96).Resize(0);
            AllocSegment(m_ofdm11nLSigBitVCopy, 24).Resize(0);
            AllocSegment(m_ofdm11NBurstInfoVCopy, 100).Resize(0);

            // All eight slots of every per-stream array are allocated, which covers the streamNum
            // + i slots used for segment 2 with up to four streams.
            for (int i = 0; i < MAX_STREAM_NUMBER; i++)
            {
                AllocSegment(m_iqPolarVCopyArray[i], 2505000).Resize(0); // 1252500? but as the length is not fixed zeroPaddLength varies, so allocate 2505000 (20m*160e-6 = 2505000) here
                AllocSegment(m_iPolarVCopyArray[i], 1252500).Resize(0);
                AllocSegment(m_qPolarVCopyArray[i], 1252500).Resize(0);
                AllocSegment(m_evmSymbolVCopyArray[i], 21848).Resize(0);
                AllocSegment(m_evmSymbolChanVCopyArray[i], 21848).Resize(0);
                AllocSegment(m_evmCarrierVCopyArray[i], 2048).Resize(0);

                AllocSegment(m_fftSemSpectrumCopyArray[i], 6006).Resize(0);  //5999.
                AllocSegment(m_fftSemRelLimitSpectrumCopyArray[i], 6006).Resize(0);  //5999.
                AllocSegment(m_fftFailedPointsInfoArray[i], 36).Resize(0);
                AllocSegment(m_fftFailedPointsInfoWithCenterArray[i], 20).Resize(0);  // double the max points of 5 offsets (5*4=20).
            }
            AllocSegment(m_ofdm11acVhtSigBitVCopySeg2, 96).Resize(0);

            // customer ios
            AllocSegment(m_ofdm11acUserInfoVCopy, 1200).Resize(0);
            // The HE-SIG-A buffer's capacity equals the 52-bit minimum. The SIG-B common buffers
            // get 43, the largest common-field length.
            AllocSegment(m_ofdm11axSigABitVCopy, BASIC_HE_SIGNAL_BITS_IN_DATA_TYPE).Resize(0);
            AllocSegment(m_ofdm11axSigBCommonBitV1Copy, 43).Resize(0);
            AllocSegment(m_ofdm11axSigBCommonBitV2Copy, 43).Resize(0);
            AllocSegment(m_ofdm11axSigBBitV1Copy, 1492).Resize(0);
            AllocSegment(m_ofdm11axSigBBitV2Copy, 1492).Resize(0);
            AllocSegment(m_ofdm11axPowerVsSubCarrierCopy, 2048).Resize(0);
            AllocSegment(m_ofdm11axUnusedToneErrorVsRuCopy, 74).Resize(0);
        }

        /// <summary>
        /// Sets the length of any arrays to zero.
        /// </summary>
        public override void ClearResults()
        {
            // Sets the length of the raw IQ, trace, SEM spectrum, SEM failed-point and header copy
            // buffers to zero, skipping null buffers. The published parameter values are not
            // touched.
            if (m_iqRawDataVCopy != null)
            {
                m_iqRawDataVCopy.Resize(0);
            }
            if (m_iqRawDataVCopySeg2 != null)
            {
                m_iqRawDataVCopySeg2.Resize(0);
            }

            for (int i = 0; i < MAX_STREAM_NUMBER; i++)
            {
                if (m_iqPolarVCopyArray[i] != null)
                {
                    m_iqPolarVCopyArray[i].Resize(0);
                }
                if (m_iPolarVCopyArray[i] != null)
                {
                    m_iPolarVCopyArray[i].Resize(0);
                }
                if (m_qPolarVCopyArray[i] != null)
                {
                    m_qPolarVCopyArray[i].Resize(0);
                }
                if (m_evmSymbolVCopyArray[i] != null)
                {
                    m_evmSymbolVCopyArray[i].Resize(0);
                }
                if (m_evmSymbolChanVCopyArray[i] != null)
                {
                    m_evmSymbolChanVCopyArray[i].Resize(0);
                }
                if (m_evmCarrierVCopyArray[i] != null)
                {
                    m_evmCarrierVCopyArray[i].Resize(0);
                }

                if (m_fftSemSpectrumCopyArray[i] != null)
                {
                    m_fftSemSpectrumCopyArray[i].Resize(0);
                }
                if (m_fftSemRelLimitSpectrumCopyArray[i] != null)
                {
                    m_fftSemRelLimitSpectrumCopyArray[i].Resize(0);
                }
                if (m_fftFailedPointsInfoArray[i] != null)
                {
                    m_fftFailedPointsInfoArray[i].Resize(0);
                }
            }

            if (m_ofdm11nHtSigBitVCopy != null)
            {
                m_ofdm11nHtSigBitVCopy.Resize(0);
            }
            if (m_ofdm11acVhtSigABitVCopy != null)
            {
                m_ofdm11acVhtSigABitVCopy.Resize(0);
            }
            if (m_ofdm11acVhtSigBBitVCopy != null)
            {
                m_ofdm11acVhtSigBBitVCopy.Resize(0);
            }
            if (m_ofdm11acVhtSigBitVCopy != null)
            {
                m_ofdm11acVhtSigBitVCopy.Resize(0);
            }
            if (m_ofdm11nLSigBitVCopy != null)
            {
                m_ofdm11nLSigBitVCopy.Resize(0);
            }
            if (m_ofdm11NBurstInfoVCopy != null)
            {
                m_ofdm11NBurstInfoVCopy.Resize(0);
            }
            if (m_ofdm11acVhtSigBitVCopySeg2 != null)
            {
                m_ofdm11acVhtSigBitVCopySeg2.Resize(0);
            }

            if (m_ofdm11axSigABitVCopy != null)
            {
                m_ofdm11axSigABitVCopy.Resize(0);
            }
            if (m_ofdm11axSigBCommonBitV1Copy != null)
            {
                m_ofdm11axSigBCommonBitV1Copy.Resize(0);
            }
            if (m_ofdm11axSigBCommonBitV2Copy != null)
            {
                m_ofdm11axSigBCommonBitV2Copy.Resize(0);
            }
            if (m_ofdm11axSigBBitV1Copy != null)
            {
                m_ofdm11axSigBBitV1Copy.Resize(0);
            }
            if (m_ofdm11axSigBBitV2Copy != null)
            {
                m_ofdm11axSigBBitV2Copy.Resize(0);
            }
            if (m_ofdm11axPowerVsSubCarrierCopy != null)
            {
                m_ofdm11axPowerVsSubCarrierCopy.Resize(0);
            }
            if (m_ofdm11axUnusedToneErrorVsRuCopy != null)
            {
                m_ofdm11axUnusedToneErrorVsRuCopy.Resize(0);
            }
        }

        public override void LimitTest()
        {

            // rms evm
            m_limitOfdmRmsEvm.Value = ComputeLimitRmsEvm11n(m_mcsIndex.Value, m_radioStd.Value);

            // RMS EVM overall status passes only if every stream passes. A NaN average counts as a
            // pass, and a value at or below -999 counts as a fail.
            streamNumber = WlanEvmMimo.GetChannelStreamNumber(_mimoType);
            bool rmsEvmFailStatus = true;

            for (int i = 0; i < streamNumber; i++)
            {
                if (double.IsNaN(_rmsEvmAvgArray[i].Value))
                {
                    _streamRmsEvmPassedArray[i].Value = true;
                }
                else if (_rmsEvmAvgArray[i].Value <= m_limitOfdmRmsEvm.Value && _rmsEvmAvgArray[i].Value > -999)
                {
                    _streamRmsEvmPassedArray[i].Value = true;
                }
                else
                {
                    _streamRmsEvmPassedArray[i].Value = false;
                }
                rmsEvmFailStatus = rmsEvmFailStatus && (_streamRmsEvmPassedArray[i].Value);
            }
            // The overall fail status is the inverse of the all-passed flag. It also seeds
            // m_climitsFail, into which the later tests only ever set true.
            m_rmsEvmFailStatus.Value = !rmsEvmFailStatus;

            m_climitsFail = m_rmsEvmFailStatus.Value;

            //IQ Offset
            m_iqOffsetTest.Value = LimitTestResult.NoTest;
            // Each of the three loops stops at the first NaN, which gives NoTest, or at the first
            // failing stream. For example, a pass on stream 0 followed by NaN on stream 1 ends as
            // NoTest, because the NaN overwrites that Pass.
            m_iqOffsetFailStatus.Value = false;

            // for 80M signals, we test both segments and store the fail result individually
            // for other signals(20&40M), m_iqOffsetFailStatus stores the result and m_seg2IqOffsetFailStatus is always set to false
            for (int i = 0; i < streamNumber; i++)
            {
                if (double.IsNaN(_iqOffsetAvgChArray[i].Value))
                {
                    m_iqOffsetTest.Value = LimitTestResult.NoTest;
                    break;
                }
                else if (_iqOffsetAvgChArray[i].Value <= m_limitIqOffset.Value && _iqOffsetAvgChArray[i].Value > -999)
                {
                    m_iqOffsetTest.Value = LimitTestResult.Pass;
                    m_iqOffsetFailStatus.Value = false;
                }
                else
                {
                    m_iqOffsetTest.Value = LimitTestResult.Fail;
                    m_iqOffsetFailStatus.Value = true;
                    m_climitsFail = true;
                    break;
                }
            }

            // Frequency error
            m_freqErrorTest.Value = LimitTestResult.NoTest;
            m_freqErrorFailStatus.Value = false;

            for (int i = 0; i < streamNumber; i++)
            {
                // Frequency error is judged on the magnitude of the maximum ppm value per channel,
                // so -5 ppm against a 2 ppm limit fails.
                if (double.IsNaN(_freqErrPpmMaxChArray[i].Value))
                {
                    m_freqErrorTest.Value = LimitTestResult.NoTest;
                    break;
                }
                else if (Math.Abs(_freqErrPpmMaxChArray[i].Value) <= m_limitFreqError.Value)
                {
                    m_freqErrorTest.Value = LimitTestResult.Pass;
                    m_freqErrorFailStatus.Value = false;
                }
                else
                {
                    m_freqErrorTest.Value = LimitTestResult.Fail;
                    m_freqErrorFailStatus.Value = true;
                    m_climitsFail = true;
                    break;
                }
            }

            // Clock Error
            m_clockErrorTest.Value = LimitTestResult.NoTest;
            m_clockErrorFailStatus.Value = false;

            for (int i = 0; i < streamNumber; i++)
            {
                // Clock error is likewise judged on the magnitude of the maximum symbol clock
                // error.
                if (double.IsNaN(_symClkErrMaxChArray[i].Value))
                {
                    m_clockErrorTest.Value = LimitTestResult.NoTest;
                    break;
                }
                else if (Math.Abs(_symClkErrMaxChArray[i].Value) <= m_limitClockError.Value)
                {
                    m_clockErrorTest.Value = LimitTestResult.Pass;
                    m_clockErrorFailStatus.Value = false;
                }
                else
                {
                    m_clockErrorTest.Value = LimitTestResult.Fail;
                    m_clockErrorFailStatus.Value = true;
                    m_climitsFail = true;
                    break;
                }
            }


            // for 80M signal, limit tests are performed on the second segment
            if (Utilities.IsTwo80(m_radioStd))
            {
                // For segment 2, NaN streams are marked passed and do not change the combined
                // flag. IQ offset here uses a strict < comparison, and frequency error reads the
                // averaged ppm array.
                rmsEvmFailStatus = true;

                for (int i = 0; i < streamNumber; i++)
                {
                    if (double.IsNaN(_rmsEvmAvgSeg2Array[i].Value))
                    {
                        _streamSeg2RmsEvmPassedArray[i].Value = true;
                    }
                    else
                    {
                        if (_rmsEvmAvgSeg2Array[i].Value <= m_limitOfdmRmsEvm.Value && _rmsEvmAvgSeg2Array[i].Value > -999)
                        {
                            _streamSeg2RmsEvmPassedArray[i].Value = true;
                        }
                        else
                        {
                            _streamSeg2RmsEvmPassedArray[i].Value = false;
                        }
                        rmsEvmFailStatus = rmsEvmFailStatus && (_streamSeg2RmsEvmPassedArray[i].Value);
                    }
                }
                m_seg2RmsEvmFailStatus.Value = !rmsEvmFailStatus;

                m_climitsFail = m_climitsFail || m_seg2RmsEvmFailStatus.Value;

                //IQ Offset
                m_seg2IqOffsetFailStatus.Value = false;

                for (int i = 0; i < streamNumber; i++)
                {
                    // The segment-2 loops set only fail flags. A NaN stream ends a loop with the
                    // flag as last set.
                    if (double.IsNaN(_iqOffsetAvgChSeg2Array[i].Value))
                    {
                        break;
                    }
                    else if (_iqOffsetAvgChSeg2Array[i].Value < m_limitIqOffset.Value && _iqOffsetAvgChSeg2Array[i].Value > -999)
                    {
                        m_seg2IqOffsetFailStatus.Value = false;
                    }
                    else
                    {
                        m_seg2IqOffsetFailStatus.Value = true;
                        m_climitsFail = true;
                        break;
                    }
                }

                // Frequency error
                m_seg2FreqErrorFailStatus.Value = false;

                for (int i = 0; i < streamNumber; i++)
                {
                    if (double.IsNaN(_freqErrPpmAvgChSeg2Array[i].Value))
                    {
                        break;
                    }
                    else if (Math.Abs(_freqErrPpmAvgChSeg2Array[i].Value) <= m_limitFreqError.Value)
                    {
                        m_seg2FreqErrorFailStatus.Value = false;
                    }
                    else
                    {
                        m_seg2FreqErrorFailStatus.Value = true;
                        m_climitsFail = true;
                        break;
                    }
                }

                // Clock Error
                m_seg2ClockErrorFailStatus.Value = false;

                for (int i = 0; i < streamNumber; i++)
                {
                    if (double.IsNaN(_symClkErrMaxChSeg2Array[i].Value))
                    {
                        break;
                    }
                    else if (Math.Abs(_symClkErrMaxChSeg2Array[i].Value) <= m_limitClockError.Value)
                    {
                        m_seg2ClockErrorFailStatus.Value = false;
                    }
                    else
                    {
                        m_seg2ClockErrorFailStatus.Value = true;
                        m_climitsFail = true;
                        break;
                    }
                }
            }

            // FFT SEM
            if (WlanFftSemMIMOMacInstance.SemSpectrumMIMOChanV != null)
            {
                // The SEM verdicts come from semFailedArray, written by GetFFTSemResults. A
                // missing or empty spectrum gives NoTest with a false fail status.
                for (int i = 0; i < streamNumber; i++)
                {
                    // A null or empty element is reported as NoTest.
                    if (WlanFftSemMIMOMacInstance.SemSpectrumMIMOChanV[i] != null
                        && WlanFftSemMIMOMacInstance.SemSpectrumMIMOChanV[i].Length != 0) // if length is 0, it means arrays is empty.
                    {
                        if (semFailedArray[i] == 1)
                        {
                            m_fftSemMimoTest[i].Value = LimitTestResult.Fail;
                            m_fftSemMimoFailStatus[i].Value = true;
                        }
                        else
                        {
                            m_fftSemMimoTest[i].Value = LimitTestResult.Pass;
                            m_fftSemMimoFailStatus[i].Value = false;
                        }
                    }
                    else
                    {
                        m_fftSemMimoTest[i].Value = LimitTestResult.NoTest;
                        m_fftSemMimoFailStatus[i].Value = false;
                    }
                }
            }

            // for 802.11ax, need to bind limits and fail status with ranking index.
            if (Utilities.Is11ax(m_radioStd))
            {
                // For 11ax, each user's RMS EVM, taken from its 20-value record, is compared with
                // that user's limit. A value at or below the limit counts as a pass.
                double[] rmsEvmLimit = GetAxRmsEvmLimit();

                if (rmsEvmLimit != null)
                {
                    rsmEvmFailStatus = new bool[rmsEvmLimit.Length];

                    for (int i = 0; i < rmsEvmLimit.Length; i++)
                    {
                        // reig: RMS EVM.
                        if (m_ofdm11acUserInfoV.Value[i * USERINFO_PARAMETERS + (int)UserInfoParameter.RMS_EVM_ALL_DATA_SYMB]
                                <= rmsEvmLimit[i])
                        {
                            rsmEvmFailStatus[i] = false;
                        }
                        else
                        {
                            rsmEvmFailStatus[i] = true;
                        }
                    }
                }
            }

            // for 802.11ac, need to bind limits and fail status with ranking index.
            // rmsEvmFailStatus is set in CustomIos(), here is used only to reArray before print
            if (Utilities.Is11ac(m_radioStd))
            {
                // 11ac records are 6 values wide with the RMS EVM at offset 5. The status array
                // built here has one entry per user, and ReArrangeUserInfo reads it by user index.
                double[] rmsEvmLimit = GetAcRmsEvmLimit();
                if (rmsEvmLimit != null)
                {
                    rsmEvmFailStatus = new bool[rmsEvmLimit.Length]; // length  must be same array in the CustomIos();
                    for (int i = 0; i < rmsEvmLimit.Length; i++)
                    {
                        // reig: RMS EVM.
                        if (m_ofdm11acUserInfoV.Value[i * 6 + 5] <= rmsEvmLimit[i])
                        {
                            rsmEvmFailStatus[i] = false;
                        }
                        else
                        {
                            rsmEvmFailStatus[i] = true;
                        }
                    }
                }
            }

            // Reshaping runs last because it replaces the user-info value that the checks above
            // index with 6- or 20-value strides.
            ReArrangeUserInfo();

        }

        private void GetOffsetRelResults(int index)
        {
            // Builds a piecewise-linear relative limit for one single-segment SEM slot and records
            // the worst excess per offset range on each side of the center. GetFreqOffset and
            // GetRelAmpOffset supply each range's carrier bounds and corner points. The limits are
            // measured relative to the peak of the center span.
            double relAmp1 = 0;
            double relAmp2 = 0;
            double freqOffset1 = 0;
            double freqOffset2 = 0;
            double obw = 0;
            int carrierFrom = 0;
            int carriersTo = 0;

            double max = -999;
            double resolutionMHz = 0;
            // The mirror length is fixed at 5001, so carrier j pairs with 5000 - j; for example,
            // 100 pairs with 4900. The lower and upper sides of each range are filled in the same
            // pass.
            int spectrumLength = 5001;
            int offsetNumber = 4;
            // There are 4 offset ranges, or 5 with a wide span, each producing four floats in the
            // with-center buffer.
            if (m_fftSemWideSpanNonT80.Value == true)
            {
                offsetNumber = offsetNumber + 1;
            }

            for (int middleOrOut = 0; middleOrOut < offsetNumber; ++middleOrOut)
            {
                GetFreqOffset(middleOrOut, ref obw, ref resolutionMHz, 
                    ref freqOffset1, ref freqOffset2, ref carrierFrom, ref carriersTo);
                GetRelAmpOffset(middleOrOut, ref relAmp1, ref relAmp2);

                // On range 0 only, max becomes the peak over the center span and the whole span is
                // first filled flat with it. Every later range adds its line to this max, so range
                // 0 must run first.
                if (middleOrOut == 0)
                {
                    int startOffsetIndex = carrierFrom;
                    int endOffsetIndex = spectrumLength - 1 - startOffsetIndex;

                    for (int j = startOffsetIndex; j <= endOffsetIndex; j++)
                    {
                        if (max < m_fftSemSpectrumCopyArray[index][j])
                        {
                            max = m_fftSemSpectrumCopyArray[index][j];
                        }
                    }
                    for (int j = startOffsetIndex; j <= endOffsetIndex; j++)
                    {
                        m_fftSemRelLimitSpectrumCopyArray[index][j] = (float)max;
                    }
                }
                float resultSum = InvalidData;
                float resultSumB = InvalidData;
                int resultCarrier = InvalidIndex;
                int resultCarrierB = InvalidIndex;
                double x1 = freqOffset1;
                double y1 = relAmp1;
                double x2 = freqOffset2;
                double y2 = relAmp2;
                // The slope is in limit units per MHz between the range's two corner points. Equal
                // x values would give an infinite or NaN slope.
                double slopeAverage = (y2 - y1) / (x2 - x1);

                for (int j = carrierFrom; j <= carriersTo; j++)
                {
                    // The limit at carrier j is the line value at j * resolutionMHz plus the peak.
                    // For example, with corners (10, -20) and (20, -28), 0.01 MHz resolution and j
                    // = 1500: slope -0.8, value -20 - 0.8*5 = -24, so the limit is max - 24.
                    double value = slopeAverage * (j * resolutionMHz - x1) + y1;
                    m_fftSemRelLimitSpectrumCopyArray[index][j] = (float)(max + value);

                    // Margin is spectrum minus limit, and a positive margin lies above the limit.
                    // The largest margin and its carrier are kept separately for each side.
                    double sum = m_fftSemSpectrumCopyArray[index][j] - max - value;
                    if (sum > resultSum)
                    {
                        resultSum = (float)sum;
                        resultCarrier = j;
                    }

                    m_fftSemRelLimitSpectrumCopyArray[index][spectrumLength - 1 - j] = (float)(max + value);
                    double sumB = m_fftSemSpectrumCopyArray[index][spectrumLength - 1 - j] - max - value;
                    if (sumB > resultSumB)
                    {
                        resultSumB = (float)sumB;
                        resultCarrierB = spectrumLength - 1 - j;
                    }
                }

                // Carrier positions become Hz from the center: (carrier * resolutionMHz - obw/2) *
                // 1e6. For example, carrier 1500 with 0.01 MHz resolution and an obw of 50 gives
                // (15 - 25) * 1e6 = -10e6.
                double middleCarrier = (double)(obw / 2);
                m_fftFailedPointsInfoWithCenterArray[index][4 * middleOrOut] = (float)((resultCarrier * resolutionMHz - middleCarrier) * 1E6);
                m_fftFailedPointsInfoWithCenterArray[index][4 * middleOrOut + 1] = resultSum;
                m_fftFailedPointsInfoWithCenterArray[index][4 * middleOrOut + 2] = (float)((resultCarrierB * resolutionMHz - middleCarrier) * 1E6);
                m_fftFailedPointsInfoWithCenterArray[index][4 * middleOrOut + 3] = resultSumB;
            }

            // The worst-margin search covers all offsetNumber*2 frequency/margin pairs, range 0
            // included, and skips pairs whose frequency equals InvalidData.
            semWorstDeltaLimitArray[index] = -999;
            semWorstDeltaFreqArray[index] = -999;
            for (int j = 0; j < offsetNumber * 2; j++)
            {
                if (m_fftFailedPointsInfoWithCenterArray[index][2 * j] != InvalidData &&
                    semWorstDeltaLimitArray[index] < m_fftFailedPointsInfoWithCenterArray[index][2 * j + 1])
                {
                    semWorstDeltaLimitArray[index] = m_fftFailedPointsInfoWithCenterArray[index][2 * j + 1];
                    semWorstDeltaFreqArray[index] = m_fftFailedPointsInfoWithCenterArray[index][2 * j];
                }
            }

            // The published failed-points list drops range 0's four entries. With 4 ranges,
            // with-center elements 4 to 15 become elements 0 to 11.
            for (int i = 4; i < offsetNumber * 4; ++i)
            {
                m_fftFailedPointsInfoArray[index][i - 4] = m_fftFailedPointsInfoWithCenterArray[index][i];
            }

            // Any positive worst margin fails the slot, and a margin of exactly 0 passes.
            if (semWorstDeltaLimitArray[index] > 0)
            {
                semFailedArray[index] = 1;
            }
            else
            {
                semFailedArray[index] = 0;
            }
        }

        /// <summary>
        /// Create the fftSem limtis for 802.11ax and 801.11ac 160Mhz/80+80Mhz
        /// </summary>
        /// <param name="index">The stream or channel index.</param>
        /// <param name="spectrumLength">The Length of the fftSem input spectrum.</param>
        private void CreateRelativeLimitTraceForTwo80M(int index, int spectrumLength)
        {
            // Span is the segment spacing in MHz plus 280, divided into spectrumLength - 1 bins.
            // For example, centers 160 MHz apart and 4401 points give 440 / 4400 = 0.1 MHz per
            // bin.
            carrierSpacingMHz = 0.000001 * Math.Abs(m_segment1Frequency.Value - m_segment2Frequency.Value);
            totalSpanMHz = carrierSpacingMHz + 280;
            deltaFreqMHz = totalSpanMHz / (spectrumLength - 1);
            // index80M is the segment-2 slot of this stream, index + streamNum for the three
            // listed MIMO types. Any other type leaves it at 1.
            int index80M = 1;
            if (_mimoType.Value == WlanMimoType._2x2)
            {
                index80M = index + 2;
            }
            else if (_mimoType.Value == WlanMimoType._1x1)
            {
                index80M = index + 1;
            }
            else if (_mimoType.Value == WlanMimoType._4x4)
            {
                index80M = index + 4;
            }

            // firstly find the peak value of RBW_ref across two 80M segments for each stream or channel
            double maxSpectrumOfTwoSegments = FindSpectrumPeakRef(m_fftSemSpectrumCopyArray[index],
                                                                  m_fftSemSpectrumCopyArray[index80M],
                                                                  m_fftSemRelLimitSpectrumCopyArray[index]);
            // If no reference peak is found, the method returns before touching the failed-point
            // buffers or the sem* entries for this stream.
            if (maxSpectrumOfTwoSegments == InvalidData)
            {
                return;
            }

            // set the necessary limit bunds based on standard infomation
            Two80StartFreqMHz = acTwo80StartFreqMHz;
            Two80StopFreqMHz = acTwo80StopFreqMHz;
            Two80Slant = acTwo80Slant;

            // The limit corner tables default to the 11ac set and switch to the 11ax set only for
            // the exact dot11ax value. The 80+80 variants keep the 11ac tables here.
            if (m_radioStd.Value == WLANRadioStandard.dot11ax)
            {
                Two80StartFreqMHz = axTwo80StartFreqMHz;
                Two80StopFreqMHz = axTwo80StopFreqMHz;
                Two80Slant = axTwo80Slant;
            }
            // The first stop frequency becomes half the total span, for example 220 MHz for a 440
            // MHz span.
            Two80StopFreqMHz[0] = totalSpanMHz / 2.0;
            // Segment spacing decides which of offset ranges 0 to 8 are merged across the two
            // segments. At 240 MHz or more, none are merged. From 200 to under 240, ranges 0 to 1
            // are merged. For 80+80 standards, cases (c) to (f) merge ranges 0 to 2, and case (g)
            // merges 0 to 3. Each helper runs once for segment 1 (true) and once for segment 2
            // (false), and both write the same limit buffer.
            if (carrierSpacingMHz >= 240) // case(a): the offsetSpacingMHz is from 240M to totalBW, all offsets are seperate and no merge
            {
                for (int i = 0; i < 9; i++)
                {
                    CalcLimitWithoutMerge(maxSpectrumOfTwoSegments, i, spectrumLength,
                        m_fftSemSpectrumCopyArray[index], m_fftSemRelLimitSpectrumCopyArray[index],
                        m_fftFailedPointsInfoArray[index], true);
                    CalcLimitWithoutMerge(maxSpectrumOfTwoSegments, i, spectrumLength,
                        m_fftSemSpectrumCopyArray[index80M], m_fftSemRelLimitSpectrumCopyArray[index],
                        m_fftFailedPointsInfoArray[index80M], false);
                }
            }
            else if (carrierSpacingMHz >= 200 &&
                     carrierSpacingMHz < 240) // case(b): the offsetSpacingMHz is from 200M to under 240M, the B and A limits are merged
            {
                CalcOffsetLimitMergeBBBA(maxSpectrumOfTwoSegments, spectrumLength,
                    m_fftSemSpectrumCopyArray[index], m_fftSemRelLimitSpectrumCopyArray[index],
                    m_fftFailedPointsInfoArray[index], true);
                CalcOffsetLimitMergeBBBA(maxSpectrumOfTwoSegments, spectrumLength,
                    m_fftSemSpectrumCopyArray[index80M], m_fftSemRelLimitSpectrumCopyArray[index],
                    m_fftFailedPointsInfoArray[index80M], false);
                for (int i = 2; i < 9; i++)
                {
                    CalcLimitWithoutMerge(maxSpectrumOfTwoSegments, i, spectrumLength,
                        m_fftSemSpectrumCopyArray[index], m_fftSemRelLimitSpectrumCopyArray[index],
                        m_fftFailedPointsInfoArray[index], true);
                    CalcLimitWithoutMerge(maxSpectrumOfTwoSegments, i, spectrumLength,
                        m_fftSemSpectrumCopyArray[index80M], m_fftSemRelLimitSpectrumCopyArray[index],
                        m_fftFailedPointsInfoArray[index80M], false);
                }
            }
            else if (m_radioStd.Value == WLANRadioStandard.dot11ac80p80 && carrierSpacingMHz >= 161 &&
                     carrierSpacingMHz < 200 ||
                     m_radioStd.Value == WLANRadioStandard.dot11ax80p80 && carrierSpacingMHz >= 160.5 &&
                     carrierSpacingMHz < 200)  // case(c): the offsetSpacing is from 161M to under 200M
            {
                // Precedence groups each standard with its own range, because && binds tighter
                // than ||. So an ax 80+80 signal is checked only against 160.5 to 200 MHz in this
                // branch.
                CalcOffsetLimitMergeBB(maxSpectrumOfTwoSegments, spectrumLength,
                    m_fftSemSpectrumCopyArray[index], m_fftSemRelLimitSpectrumCopyArray[index],
                    m_fftFailedPointsInfoArray[index], true);
                CalcOffsetLimitMergeBB(maxSpectrumOfTwoSegments, spectrumLength,
                    m_fftSemSpectrumCopyArray[index80M], m_fftSemRelLimitSpectrumCopyArray[index],
                    m_fftFailedPointsInfoArray[index80M], false);
                CalcOffsetLimitMergeCBCA(maxSpectrumOfTwoSegments, spectrumLength,
                    m_fftSemSpectrumCopyArray[index], m_fftSemRelLimitSpectrumCopyArray[index],
                    m_fftFailedPointsInfoArray[index], true);
                CalcOffsetLimitMergeCBCA(maxSpectrumOfTwoSegments, spectrumLength,
                    m_fftSemSpectrumCopyArray[index80M], m_fftSemRelLimitSpectrumCopyArray[index],
                    m_fftFailedPointsInfoArray[index80M], false);
                for (int i = 3; i < 9; i++)
                {
                    CalcLimitWithoutMerge(maxSpectrumOfTwoSegments, i, spectrumLength,
                        m_fftSemSpectrumCopyArray[index], m_fftSemRelLimitSpectrumCopyArray[index],
                        m_fftFailedPointsInfoArray[index], true);
                    CalcLimitWithoutMerge(maxSpectrumOfTwoSegments, i, spectrumLength,
                        m_fftSemSpectrumCopyArray[index80M], m_fftSemRelLimitSpectrumCopyArray[index],
                        m_fftFailedPointsInfoArray[index80M], false);
                }
            }
            else if (m_radioStd.Value == WLANRadioStandard.dot11ac80p80 && carrierSpacingMHz >= 160 &&
                     carrierSpacingMHz < 161 ||
                     m_radioStd.Value == WLANRadioStandard.dot11ax80p80 && carrierSpacingMHz >= 160 &&
                     carrierSpacingMHz < 160.5)  // case(d): the offsetSpacing is from 160 to under 161M
            {
                CalcOffsetLimitMergeBB(maxSpectrumOfTwoSegments, spectrumLength,
                    m_fftSemSpectrumCopyArray[index], m_fftSemRelLimitSpectrumCopyArray[index],
                    m_fftFailedPointsInfoArray[index], true);
                CalcOffsetLimitMergeBB(maxSpectrumOfTwoSegments, spectrumLength,
                    m_fftSemSpectrumCopyArray[index80M], m_fftSemRelLimitSpectrumCopyArray[index],
                    m_fftFailedPointsInfoArray[index80M], false);
                CalcOffsetLimitMergeCB(maxSpectrumOfTwoSegments, spectrumLength,
                    m_fftSemSpectrumCopyArray[index], m_fftSemRelLimitSpectrumCopyArray[index],
                    m_fftFailedPointsInfoArray[index], true);
                CalcOffsetLimitMergeCB(maxSpectrumOfTwoSegments, spectrumLength,
                    m_fftSemSpectrumCopyArray[index80M], m_fftSemRelLimitSpectrumCopyArray[index],
                    m_fftFailedPointsInfoArray[index80M], false);
                for (int i = 3; i < 9; i++)
                {
                    CalcLimitWithoutMerge(maxSpectrumOfTwoSegments, i, spectrumLength,
                        m_fftSemSpectrumCopyArray[index], m_fftSemRelLimitSpectrumCopyArray[index],
                        m_fftFailedPointsInfoArray[index], true);
                    CalcLimitWithoutMerge(maxSpectrumOfTwoSegments, i, spectrumLength,
                        m_fftSemSpectrumCopyArray[index80M], m_fftSemRelLimitSpectrumCopyArray[index],
                        m_fftFailedPointsInfoArray[index80M], false);
                }
            }
            else if (m_radioStd.Value == WLANRadioStandard.dot11ac80p80 && carrierSpacingMHz > 121 &&
                     carrierSpacingMHz < 160 ||
                     m_radioStd.Value == WLANRadioStandard.dot11ax80p80 && carrierSpacingMHz > 120.5 &&
                     carrierSpacingMHz < 160)   //case (e): the offsetSpacing is from 121 to under 160M
            {
                CalcOffsetLimitMergeCCCB(maxSpectrumOfTwoSegments, spectrumLength,
                    m_fftSemSpectrumCopyArray[index], m_fftSemRelLimitSpectrumCopyArray[index],
                    m_fftFailedPointsInfoArray[index], true);
                CalcOffsetLimitMergeCCCB(maxSpectrumOfTwoSegments, spectrumLength,
                    m_fftSemSpectrumCopyArray[index80M], m_fftSemRelLimitSpectrumCopyArray[index],
                    m_fftFailedPointsInfoArray[index80M], false);
                for (int i = 3; i < 9; i++)
                {
                    CalcLimitWithoutMerge(maxSpectrumOfTwoSegments, i, spectrumLength,
                        m_fftSemSpectrumCopyArray[index], m_fftSemRelLimitSpectrumCopyArray[index],
                        m_fftFailedPointsInfoArray[index], true);
                    CalcLimitWithoutMerge(maxSpectrumOfTwoSegments, i, spectrumLength,
                        m_fftSemSpectrumCopyArray[index80M], m_fftSemRelLimitSpectrumCopyArray[index],
                        m_fftFailedPointsInfoArray[index80M], false);
                }
            }
            else if (m_radioStd.Value == WLANRadioStandard.dot11ac80p80 && carrierSpacingMHz > 82 &&
                     carrierSpacingMHz <= 121 ||
                     m_radioStd.Value == WLANRadioStandard.dot11ax80p80 && carrierSpacingMHz > 81 &&
                     carrierSpacingMHz <= 120.5)  // case(f): the offsetSpacing is from 82 to 121M
            {
                // For example, an 11ac 80+80 spacing of 120 MHz lands here, since 82 < 120 <= 121.
                CalcOffsetLimitMergeCC(maxSpectrumOfTwoSegments, spectrumLength,
                    m_fftSemSpectrumCopyArray[index], m_fftSemRelLimitSpectrumCopyArray[index],
                    m_fftFailedPointsInfoArray[index], true);
                CalcOffsetLimitMergeCC(maxSpectrumOfTwoSegments, spectrumLength,
                    m_fftSemSpectrumCopyArray[index80M], m_fftSemRelLimitSpectrumCopyArray[index],
                    m_fftFailedPointsInfoArray[index80M], false);
                for (int i = 3; i < 9; i++)
                {
                    CalcLimitWithoutMerge(maxSpectrumOfTwoSegments, i, spectrumLength,
                        m_fftSemSpectrumCopyArray[index], m_fftSemRelLimitSpectrumCopyArray[index],
                        m_fftFailedPointsInfoArray[index], true);
                    CalcLimitWithoutMerge(maxSpectrumOfTwoSegments, i, spectrumLength,
                        m_fftSemSpectrumCopyArray[index80M], m_fftSemRelLimitSpectrumCopyArray[index],
                        m_fftFailedPointsInfoArray[index80M], false);
                }
            }
            else if (m_radioStd.Value == WLANRadioStandard.dot11ac80p80 && carrierSpacingMHz >= 78 &&
                     carrierSpacingMHz <= 82 ||
                     m_radioStd.Value == WLANRadioStandard.dot11ax80p80 && carrierSpacingMHz >= 79 &&
                     carrierSpacingMHz <= 81)    // case(g):  the offsetSpacing is from 78 to 82M
            {
                CalcOffsetLimitMergeDD(maxSpectrumOfTwoSegments, spectrumLength,
                    m_fftSemSpectrumCopyArray[index], m_fftSemRelLimitSpectrumCopyArray[index],
                    m_fftFailedPointsInfoArray[index], true);
                CalcOffsetLimitMergeDD(maxSpectrumOfTwoSegments, spectrumLength,
                    m_fftSemSpectrumCopyArray[index80M], m_fftSemRelLimitSpectrumCopyArray[index],
                    m_fftFailedPointsInfoArray[index80M], false);
                for (int i = 4; i < 9; i++)
                {
                    CalcLimitWithoutMerge(maxSpectrumOfTwoSegments, i, spectrumLength,
                        m_fftSemSpectrumCopyArray[index], m_fftSemRelLimitSpectrumCopyArray[index],
                        m_fftFailedPointsInfoArray[index], true);
                    CalcLimitWithoutMerge(maxSpectrumOfTwoSegments, i, spectrumLength,
                        m_fftSemSpectrumCopyArray[index80M], m_fftSemRelLimitSpectrumCopyArray[index],
                        m_fftFailedPointsInfoArray[index80M], false);
                }
            }

            // find the worst delta limits of each stream or channel
            semWorstDeltaLimitArray[index] = -999;
            semWorstDeltaFreqArray[index] = -999;
            semWorstDeltaLimitArray[index80M] = -999;
            semWorstDeltaFreqArray[index80M] = -999;
            // Both segments scan 16 frequency/margin pairs, the first 32 of the 36 floats, and
            // skip pairs whose frequency is InvalidData.
            for (int j = 0; j < 16; j++)
            {
                if (m_fftFailedPointsInfoArray[index][2 * j] != InvalidData && semWorstDeltaLimitArray[index] < m_fftFailedPointsInfoArray[index][2 * j + 1])
                {
                    semWorstDeltaFreqArray[index] = m_fftFailedPointsInfoArray[index][2 * j];
                    semWorstDeltaLimitArray[index] = m_fftFailedPointsInfoArray[index][2 * j + 1];
                }
                if (m_fftFailedPointsInfoArray[index80M][2 * j] != InvalidData && semWorstDeltaLimitArray[index80M] < m_fftFailedPointsInfoArray[index80M][2 * j + 1])
                {
                    semWorstDeltaFreqArray[index80M] = m_fftFailedPointsInfoArray[index80M][2 * j];
                    semWorstDeltaLimitArray[index80M] = m_fftFailedPointsInfoArray[index80M][2 * j + 1];
                }
            }
            // The stream fails when either segment has a positive worst margin. The verdict is
            // stored only in slot index.
            if (semWorstDeltaLimitArray[index] > 0 || semWorstDeltaLimitArray[index80M] > 0)
            {
                semFailedArray[index] = 1;
            }
            else
            {
                semFailedArray[index] = 0;
            }
        }

        /// <inheritdoc />
        protected override void GetAxDataRate()
        {
            // User count is the user-info length divided by 20. Each rate comes from GetDataRate
            // with the RU's valid carrier count, then is multiplied by the stream count, or half
            // of it with integer division when STBC is 1; for example, 3 streams with STBC 1
            // multiply by 1. Any other STBC or a negative MCS gives InvalidData.
            int userNum = m_ofdm11acUserInfoV.Value.Length / USERINFO_PARAMETERS;
            double[] actDataRate = new double[userNum];
            for (int i = 0; i < userNum; i++)
            {
                int mcsIndex = (int)m_ofdm11acUserInfoV.Value[i * USERINFO_PARAMETERS + (int)UserInfoParameter.MCS_Index];
                WlanRuSize ruSize = (WlanRuSize)(int)m_ofdm11acUserInfoV.Value[i * USERINFO_PARAMETERS + (int)UserInfoParameter.Ru_Size];
                int carrierNum = Utilities.GetValidCarrierNumberForAx(ruSize);
                if (mcsIndex >= 0)
                {
                    actDataRate[i] = GetDataRate(carrierNum, mcsIndex,
                        m_acturalGuardInterval.Value, m_heSubCarrierSpacing.Value);
                    if (m_stbc.Value == 0)
                    {
                        actDataRate[i] = _streamOut.Value * actDataRate[i];
                    }
                    else if (m_stbc.Value == 1)
                    {
                        actDataRate[i] = ((_streamOut.Value) / 2) * actDataRate[i];
                    }
                    else
                    {
                        actDataRate[i] = InvalidData;
                    }
                }
                else
                {
                    actDataRate[i] = InvalidData;
                }
            }

            m_axActualDataRate.Value = new SAListValue<double>(actDataRate);
            // The scalar rate is InvalidData for MU or when there are no users. Otherwise it is
            // the first user's rate.
            if (m_Ofdm11acStdMode.Value == StdModeEnum.StdModeHE_MU || userNum == 0)
            {
                m_acturalDataRate.Value = InvalidData;
            }
            else
            {
                m_acturalDataRate.Value = actDataRate[0];
            }
        }

        protected override void GetAcDataRate()
        {
            // Six or fewer values mean at most one 6-value record. In that case the base
            // single-user rate is used and wrapped in a one-element list.
            if (m_ofdm11acUserInfoV.Value.Length <= 6)
            {
                base.GetAcDataRate();
                m_axActualDataRate.Value = new SAListValue<double>(new double[] { m_acturalDataRate.Value });
                return;
            }

            // Records are 6 floats with the MCS at offset 1. The record count comes from the copy
            // buffer's length, while the MCS values are read from the published value.
            int streams = m_ofdm11acUserInfoVCopy.Length / 6;
            double[] actDataRate = new double[streams];
            for (int i = 0; i < streams; i++)
            {
                int mcsIndex = (int)m_ofdm11acUserInfoV.Value[i * 6 + 1];
                if (mcsIndex >= 0)
                {
                    // The carrier count depends only on the standard, so every user of an 11ac
                    // frame gets the same count.
                    int carrierNum = GetCarrierNumberForAc(m_radioStd);
                    actDataRate[i] = GetDataRate(carrierNum, mcsIndex,
                        m_acturalGuardInterval.Value, m_subCarrierSpacing.Value);
                    if (m_stbc.Value == 0)
                    {
                        actDataRate[i] = _streamOut.Value * actDataRate[i];
                    }
                    else if (m_stbc.Value == 1)
                    {
                        actDataRate[i] = ((_streamOut.Value) / 2) * actDataRate[i];
                    }
                    else
                    {
                        actDataRate[i] = InvalidData;
                    }
                }
                else
                {
                    actDataRate[i] = InvalidData;
                }
            }
            m_acturalDataRate.Value = actDataRate[0];
            m_axActualDataRate.Value = new SAListValue<double>(actDataRate);
        }

        protected override void Get11nDataRate()
        {
            // Wraps the base scalar rate in a one-element list so that 11n also publishes the
            // per-user rate list.
            base.Get11nDataRate();
            m_axActualDataRate.Value = new SAListValue<double>(new double[] { m_acturalDataRate.Value });
        }

        private int GetCarrierNumberForAc(IEnumParameter radioStd)
        {
            // 80 and 80+80 share 234. Any standard not listed returns 0 carriers.
            int carriersNumber = 0;

            if (radioStd.Value == WLANRadioStandard.dot11ac20)
            {
                carriersNumber = 52;
            }
            else if (radioStd.Value == WLANRadioStandard.dot11ac40)
            {
                carriersNumber = 108;
            }
            else if (radioStd.Value == WLANRadioStandard.dot11ac80 ||
            radioStd.Value == WLANRadioStandard.dot11ac80p80)
            {
                carriersNumber = 234;
            }
            else if (radioStd.Value == WLANRadioStandard.dot11ac160)
            {
                carriersNumber = 468;
            }
            return carriersNumber;
        }

        protected override void ReArrangeUserInfo()
        {
            // For 11ax measurement, layout of customer iosfor each user = 20.
            if (Utilities.Is11ax(m_radioStd))
            {
                // 11ax user info is already in the 20-value layout, so the base reshaping is used.
                base.ReArrangeUserInfo();
                return;
            }

            if (Utilities.Is11ac(m_radioStd))
            {
                int localParaUserInfo = USERINFO_PARAMETERS;

                // For 11ac, 6-value records are widened into the 20-value layout: user fields are
                // copied, and modulation type, pass/fail, rate and power extremes are added. All
                // remaining fields are marked InvalidData.
                if (m_ofdm11acUserInfoV.Value.Length >= 6)
                {
                    int len = m_ofdm11acUserInfoVCopy.Length / 6;

                    float[] newUserinfoArray = new float[len * localParaUserInfo];
                    // A single user yields one record of 20 InvalidData values.
                    if (len == 1)
                    {
                        for (int i = 0; i < localParaUserInfo; i++)
                        {
                            newUserinfoArray[i] = InvalidData;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < len; i++)
                        {
                            // Field mapping for user i: source 0 goes to target 1, source 1 (MCS)
                            // to target 3, and sources 4 to 5 to targets 10 to 11, with the
                            // modulation type at target 4. For example, user 1 reads source
                            // elements 6, 7, 10 and 11 and writes targets 21, 23, 30 and 31.
                            m_ofdm11acUserInfoVCopy.CopyTo(newUserinfoArray, i * 6, i * localParaUserInfo + 1, 1);
                            m_ofdm11acUserInfoVCopy.CopyTo(newUserinfoArray, i * 6 + 1, i * localParaUserInfo + 3, 1);
                            int mcsIndex = (int)m_ofdm11acUserInfoVCopy[i * 6 + 1];
                            newUserinfoArray[i * localParaUserInfo + 4] = Utilities.GetModTypeFromMcs(mcsIndex);
                            m_ofdm11acUserInfoVCopy.CopyTo(newUserinfoArray, i * 6 + 4, i * localParaUserInfo + 10, 2);

                            // we use the table 21 - 9 to compare
                            newUserinfoArray[i * localParaUserInfo + 12] = rsmEvmFailStatus[i] ? 1 : 0;
                            // These per-user reads need at least len entries in rsmEvmFailStatus,
                            // m_axActualDataRate and both power arrays.
                            newUserinfoArray[i * localParaUserInfo + 13] = (float)m_axActualDataRate.Value[i];
                            newUserinfoArray[i * localParaUserInfo + 18] = (float)_axUserPowerMax[i];
                            newUserinfoArray[i * localParaUserInfo + 19] = (float)_axUserPowerMin[i];

                            newUserinfoArray[i * USERINFO_PARAMETERS] = InvalidData; // User position
                            newUserinfoArray[i * USERINFO_PARAMETERS + 2] = InvalidData; // RU Index
                            newUserinfoArray[i * USERINFO_PARAMETERS + 5] = InvalidData; // Signaling DCM
                            newUserinfoArray[i * USERINFO_PARAMETERS + 6] = InvalidData; // RU Size
                            newUserinfoArray[i * USERINFO_PARAMETERS + 7] = InvalidData; // Mid preample RU
                            newUserinfoArray[i * USERINFO_PARAMETERS + 14] = InvalidData; // Amplitude info.
                            newUserinfoArray[i * USERINFO_PARAMETERS + 8] = InvalidData; // Channel estimation phase difference.max
                            newUserinfoArray[i * USERINFO_PARAMETERS + 9] = InvalidData; // Channel estimation phase difference.min
                            newUserinfoArray[i * USERINFO_PARAMETERS + 15] = InvalidData; // Channel estimation amplitude difference.max
                            newUserinfoArray[i * USERINFO_PARAMETERS + 16] = InvalidData; // Channel estimation amplitude difference.min
                            newUserinfoArray[i * USERINFO_PARAMETERS + 17] = InvalidData; // SNR dB equalized symbols

                        }
                    }

                    // After this assignment, later readers of the user info must use the 20-value
                    // stride instead of 6.
                    m_ofdm11acUserInfoV.Value = new SAListValue<float>(newUserinfoArray);
                }
            }
        }


        private double[] GetAcRmsEvmLimit()
        {
            // for test, no data have been measured
            if (m_ofdm11acUserInfoV.Value.Length == 1 && m_ofdm11acUserInfoV.Value[0] == InvalidData)
            {
                // Returns null for the one-element placeholder, so LimitTest skips the 11ac
                // per-user check.
                return null;
            }
            // One limit per 6-value record, looked up by MCS in the common limit table. For
            // example, 12 floats give 2 users. A single user returns null, and an out-of-range MCS
            // or an unknown mode leaves that entry at 0.
            int len = m_ofdm11acUserInfoV.Value.Length / 6;
            // only test and debug, > 1 for user number == 1.
            if (len <= 1)
            {
                return null;
            }

            double[] rmsEvmLimit = new double[len];
            if (m_Ofdm11acStdMode.Value != StdModeEnum.StdModeUnknown)
            {
                for (int i = 0; i < len; i++)
                {
                    int mcsIndex = (int)m_ofdm11acUserInfoV.Value[i * 6 + 1];
                    if (mcsIndex >= 0 && mcsIndex < m_LimitAxCommonRmsEvmArray.Size)
                    {
                        rmsEvmLimit[i] = m_LimitAxCommonRmsEvmArray[mcsIndex].Value;
                    }
                }
            }
            // For 11ac, not available according Spec.
            return rmsEvmLimit;
        }
    }

}
