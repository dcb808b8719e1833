/*
 * Holds the shared state and the constructor of a results generator. It keeps references to the
 * EVM and FFT SEM MAC objects, the data dictionary and the measurement, plus many float segment
 * buffers, two averaging tables and a set of public piecewise frequency/level tables for ac and
 * ax. The constructor stores the four references, creates an ArrayManagerObserver and subscribes
 * OnAllocateArraySegments to its AllocateArraySegments event, then calls BindResultData and after
 * that PrepareResources.
 */
using System;
using System.Collections.Generic;
using Agilent.Common.MemoryManager;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Application;

namespace BriroDor.Measurements.WlanEvm
{
    //! A class that generates results data from IQ raw data 
    /*! This class has methods to create results of interest from the 
     * raw IQ data that is typically acquired by the measurement thats
     * using it.
     */
    public partial class ResultsGenerator
    {
        #region Internal Structures

        #region Member Data
        /// <summary>
        /// Reference to SAMMeasurement data dictionary
        /// </summary>
        protected IDataDictionary m_data;
        /// <summary>
        /// Reference to MAC 802.11 MAC interface
        /// </summary>
        protected WlanEvmMac m_macMeas;

        /// <summary>
        /// Set from the constructor's fftSemMac argument, alongside m_macMeas.
        /// </summary>
        protected WlanFftSemMac m_fftSemMac;
        /// <summary>
        /// Reference to the Measurement
        /// </summary>
        protected IMeasurement m_meas;
        /// <summary>
        /// Array Manager Portion of the Measurement interface
        /// </summary>
        protected ArrayManagerObserver m_arrManObserver;
        /// <summary>
        /// Data valid?
        /// </summary>
        protected bool m_validData = true;

        /// <summary>
        /// The three peak indices start at -999, a value no zero-based array index can equal.
        /// </summary>
        private int m_peakEvmIndex = -999;
        private int m_peakMagErrorIndex = -999;
        private int m_peakPhaseErrorIndex = -999;

        /// <summary>
        /// Every segment field here and below is built empty at field initialization, so none is
        /// null when the constructor body or its later calls run.
        /// </summary>
        protected ArraySegmentEx<float> m_iqRawDataVCopy = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> m_iqPolarVCopy = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> m_iPolarVCopy = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> m_qPolarVCopy = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> m_iFullPolarVCopy = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> m_qFullPolarVCopy = new ArraySegmentEx<float>();

        private ArraySegmentEx<float> m_magErrorVCopy = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_phaseErrorVCopy = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_evmChipVCopy = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> m_evmSymbolVCopy = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> m_evmCarrierVCopy = new ArraySegmentEx<float>();

        private ArraySegmentEx<float> m_averagedEvmCarrier = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_averagedEvmSymbol = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_smoothedEvmSymbol = new ArraySegmentEx<float>();

        private ArraySegmentEx<float> m_demodBitsVCopy = new ArraySegmentEx<float>();

        protected ArraySegmentEx<float> m_ofdm11nHtSigBitVCopy = new ArraySegmentEx<float>();

        protected ArraySegmentEx<float> m_ofdm11acVhtSigABitVCopy = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> m_ofdm11acVhtSigBBitVCopy = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> m_ofdm11acVhtSigBitVCopy = new ArraySegmentEx<float>();

        protected ArraySegmentEx<float> m_ofdm11nLSigBitVCopy = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> m_ofdm11NBurstInfoVCopy = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> m_ofdm11acUserInfoVCopy = new ArraySegmentEx<float>();

        private ArraySegmentEx<float> m_ofdmPreFreqErrVCopy = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_ofdmIqGainImbVCopy = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_ofdmIqQuarErrorVCopy = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_ofdmIqTimeSkewVCopy = new ArraySegmentEx<float>();

        protected ArraySegmentEx<float> m_sigBitsVectorCopy = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> m_macHeaderVectorCopy = new ArraySegmentEx<float>();

        protected ArraySegmentEx<float> m_ofdm11axPowerVsSubCarrierCopy = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> m_ofdm11axUnusedToneErrorVsRuCopy = new ArraySegmentEx<float>();

        protected ArraySegmentEx<float> m_ofdm11ahSigBitVCopy = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> m_ofdm11ahSigABitVCopy = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> m_ofdm11ahSigBBitVCopy = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> m_ofdm11ahSigAplusBBitVCopy = new ArraySegmentEx<float>();

        protected ArraySegmentEx<float> m_ofdm11axSigABitVCopy = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> m_ofdm11axSigBCommonBitV1Copy = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> m_ofdm11axSigBCommonBitV2Copy = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> m_ofdm11axSigBBitV1Copy = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> m_ofdm11axSigBBitV2Copy = new ArraySegmentEx<float>();

        private ArraySegmentEx<float> m_dsssPreambleBitsVCopy = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_dsssHeaderBitsVCopy = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_dsssDataBitsVCopy = new ArraySegmentEx<float>();

        private ArraySegmentEx<float> m_semSpectrumVCopy = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_semSpectrumNormalizedVCopy = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_semRelLimitVCopy = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_semFailedPoints = new ArraySegmentEx<float>();

        private ArraySegmentEx<float> m_spetralFlatnssCopy = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_flatnessUpperLimitCopy = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_flatnessLowerLimitCopy = new ArraySegmentEx<float>();

        private ArraySegmentEx<float> m_ofdm11acTXBFCalAngleVCopy = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_ofdm11acTXBFCalMagVCopy = new ArraySegmentEx<float>();

        /// <summary>
        /// Both tables map a string key to a double and start empty; m_avgTableBackup is a second
        /// instance, not a reference to m_avgTable.
        /// </summary>
        private Dictionary<string, double> m_avgTable = new Dictionary<string, double>();
        private Dictionary<string, double> m_avgTableBackup = new Dictionary<string, double>();

        /// <summary>
        /// The ac start and stop tables pair by index with Two80StartLevel, Two80StopLevel and
        /// acTwo80Slant, nine entries each. Entry 0 spans 260 to 260, a zero-width segment, and
        /// entry 8 (101 to 179) lies between entries 4 and 3 rather than at the end, so the entries
        /// are not ordered by frequency.
        /// </summary>
        public double[] acTwo80StartFreqMHz = new double[] { 260, 220, 181, 179, 99, 60, 20, 0, 101 };
        public double[] acTwo80StopFreqMHz = new double[] { 260, 260, 220, 181, 101, 99, 60, 20, 179 };
        

        /// <summary>
        /// Same nine-entry layout as the ac tables, with half-MHz breakpoints: 180.5, 179.5, 99.5
        /// and 100.5 in place of 181, 179, 99 and 101.
        /// </summary>
        public double[] axTwo80StartFreqMHz = new double[] { 260, 220, (double)180.5, (double)179.5, (double)99.5, 60, 20, 0, (double)100.5 };

        public double[] axTwo80StopFreqMHz = new double[] { 260, 260, 220, (double)180.5, (double)100.5, (double)99.5, 60, 20, (double)179.5 };

        /// <summary>
        /// Levels are shared by the ac and ax frequency tables. Each stop level equals the next
        /// lower index's start level for entries 1 to 6, so adjacent segments meet at the same
        /// level.
        /// </summary>
        public double[] Two80StartLevel = new double[] { -40, -28, -20, 0, -20, -28, -40, -40, 0 };
        public double[] Two80StopLevel = new double[] { -40, -40, -28, -20, 0, -20, -28, -40, 0 };

        /// <summary>
        /// Each slant equals (stop level - start level) / (stop freq - start freq) for the same
        /// index. For example, entry 1 gives (-40 - -28) / (260 - 220) = -0.3, entry 2 gives (-28 -
        /// -20) / (220 - 181) = -8/39, and entry 3 gives -20 / 2 = -10. Flat entries 0, 7 and 8
        /// have slant 0.
        /// </summary>
        public double[] acTwo80Slant = new double[] { 0, -0.3, (double)(-8 / 39.0), -10, 10, (double)(8 / 39.0), 0.3, 0, 0 };

        /// <summary>
        /// Same rule with the ax breakpoints: entry 2 gives -8 / (220 - 180.5) = -16/79, and entry
        /// 3 gives -20 / (180.5 - 179.5) = -20.
        /// </summary>
        public double[] axTwo80Slant = new double[] { 0, -0.3, (double)(-16 / 79.0), -20, 20, (double)(16 / 79.0), 0.3, 0, 0 };

        public double carrierSpacingMHz = 240;
        public double deltaFreqMHz = 0.1038961038961039;
        /// <summary>
        /// Equals twice 260, the largest stop frequency in both tables.
        /// </summary>
        public double totalSpanMHz = 520;

        #endregion
        #endregion
        //! the Constructor
        /*! \param macMeas the WLAN EVM MAC reference
         * \param fftSemMac the FFT SEM MAC reference
         * \param data the measurement data dictionary reference
         * \param meas the measurement reference
         */
        public ResultsGenerator(WlanEvmMac macMeas, WlanFftSemMac fftSemMac, IDataDictionary data, IMeasurement meas)
        {
            // The references are stored first because BindResultData and PrepareResources run
            // after these assignments and would otherwise see null fields.
            m_macMeas = macMeas;
            m_fftSemMac = fftSemMac;
            
            m_data = data;
            m_meas = meas;

            // Subscribing before BindResultData and PrepareResources puts the handler in place
            // before either call runs.
            m_arrManObserver = new ArrayManagerObserver();
            m_arrManObserver.AllocateArraySegments += OnAllocateArraySegments;

            BindResultData();

            PrepareResources();
        }

        /// <summary>
        /// Gives derived classes read-only access to the observer built in the constructor. It
        /// returns the same instance each time, and it has no setter, so it cannot be replaced.
        /// </summary>
        protected ArrayManagerObserver ArrayManagerObserver
        {
            get { return m_arrManObserver; }
        }
    }

}
