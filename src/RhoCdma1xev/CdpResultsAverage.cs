/*
 * Keeps running, interval-weighted averages of per-channel code-domain power across successive
 * captures, and derives an absolute and a relative average for each channel plus their extremes.
 * Each SetNewResult call first stores the capture's reference power and slot interval in the
 * shared CDPResults object. SetCdpDataForAverageHadamard then folds the new per-channel powers
 * into active or inactive accumulators, chosen by the channel flags. CalcAverageHadamard turns
 * those accumulators into averages and max/min entries. The accumulators persist between calls
 * until ClearResults or Initializer resets them, and Dispose releases the arrays, so it must be
 * the last call.
 */
using System;
using System.Windows.Forms;
using System.Text; // StringBuilder

using Keysight.SA.Data;
using Common.DR;
using BriroDor.Graph.DrawEngine;
using BriroDor.MacUtilities;
using BriroDor.Dsp;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.Types;
using BriroDor.Application.CDMA1XEVDO;

// Internal Source Program
using BriroDor.InternalSource;

namespace BriroDor.Measurements.RhoCdma1xev
{
    /// <summary>
    /// Owns one CDPResults instance for its whole life. CdpAvgResults returns that same object, so
    /// later SetNewResult calls change what an earlier reader holds.
    /// </summary>
    public class CdpResultsAverage
    {
        #region Public members
        public CDPResults CdpAvgResults
        {
            get { return m_cdpResults ; }
        }

        /// <summary>
        /// Holds the latest per-channel power vector as passed in. Its length sets how many
        /// channels each update touches, and it must not exceed the 128 entries of the CDPResults
        /// arrays.
        /// </summary>
        private double[] m_CdpBV;
        /// <summary>
        /// Holds the active flag per channel for the latest update. It must be at least as long as
        /// m_CdpBV, because both are indexed by the same channel number.
        /// </summary>
        private bool[] m_ActiveFlagV;

        /// <summary>
        /// When true, every update is added with no cap on the count. When false, averaging
        /// switches to the decaying form once a channel's count reaches m_avgNumber.
        /// </summary>
        private bool m_avgRepeat;
        private int m_avgNumber;
        /// <summary>
        /// Used as a power-of-two exponent: it sizes the fallback all-inactive flag array and is
        /// stored as the level of every max/min result, so 5 gives 32.
        /// </summary>
        private int m_maxOutputCodeLevel;
        private CDPResults m_cdpResults = new CDPResults();
        #endregion

        #region Constructor, Initializer

        /// <summary>
        /// Defaults to capped averaging over 10 updates with level 5 and starts from cleared
        /// results; call Initializer to use other settings.
        /// </summary>
        public CdpResultsAverage()
        {
            m_cdpResults = new CDPResults();

            m_avgRepeat = false;
            m_avgNumber = 10;
            m_maxOutputCodeLevel = 5;

            ClearResults();

            return;
        }


        /// <summary>
        /// Nulls every accumulator array, so any later SetNewResult or ClearResults call on this
        /// instance throws NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            DeleteResultArray();

            return;
        }

        private void DeleteResultArray()
        {
            m_cdpResults.deleteResults();

            return;
        }

        /// <summary>
        /// Replaces the averaging settings and clears all accumulators and counts, so averaging
        /// restarts under the new average number.
        /// </summary>
        public void Initializer(bool avgRepeat, int avgNumber, int maxOutputCodeLevel)
        {
            m_avgRepeat = avgRepeat;
            m_maxOutputCodeLevel = maxOutputCodeLevel;
            m_avgNumber = avgNumber;

            m_cdpResults.clearResults();

            return;
        }

        /// <summary>
        /// A null powerV leaves every stored value unchanged, and a null activeFlagV treats every
        /// channel as inactive for this update. The latest reference power and interval must be
        /// stored before accumulation, because SetCdpDataForAverageHadamard reads them from
        /// CDPResults. Averaging runs after accumulation so that it includes this update.
        /// </summary>
        public void SetNewResult(double[] powerV, bool[] activeFlagV, 
            double cdpIntervalInSlot, double refPowerInVoltMagSqr)
        {
            if (powerV == null)
                return;

            m_CdpBV = powerV;

            if ( activeFlagV == null ){
                int ch;
                // With the default level this is 1<<5 = 32 flags, so when no flag vector is given,
                // powerV must hold at most this many entries.
                int numchips = 1 << m_maxOutputCodeLevel;
                m_ActiveFlagV = new bool[numchips];
                for( ch=0; ch<numchips; ch++ )
                    m_ActiveFlagV[ch] = false;
            }
            else
                m_ActiveFlagV = activeFlagV;

            //
            // Store Latest power
            //
            m_cdpResults.refPowerInVoltMagSqrLatest = refPowerInVoltMagSqr;
            //
            // Store Latest interval [slot]
            //
            m_cdpResults.cdpIntervalInSlotLatest 
                = cdpIntervalInSlot;
            //
            // Accumulate Data
            //
            SetCdpDataForAverageHadamard();
            //
            // Calculate Average
            //
            CalcAverageHadamard();

            return;
        }
        
        /// <summary>
        /// Resets accumulators, counts and max/min entries but keeps the averaging settings and the
        /// latest reference power.
        /// </summary>
        public void ClearResults()
        {
            m_cdpResults.clearResults();

            return;
        }
        #endregion

        #region private members
        /// <summary>
        /// Sends each channel to the active or inactive accumulator set according to its flag, so a
        /// channel whose flag flips between updates builds up both sets. Each set holds the power
        /// times interval, the reference power times interval, the total interval and an update
        /// count. In repeat mode, and below the cap otherwise, new values are simply added and the
        /// count grows by one.
        /// </summary>
        private void SetCdpDataForAverageHadamard()
        {
            int numchips = m_CdpBV.Length;
            int ch;
            bool activeChannel = false;
            double cdpData = 0.0;


            for( ch = 0; ch < numchips; ch ++ ){

                cdpData = m_CdpBV[ch];
                activeChannel = m_ActiveFlagV[ch];

                //
                // 1. Active Channel (Original Walsh Code)
                //
                if (activeChannel){
                    if (m_avgRepeat == true) {
                        
                        m_cdpResults.cdpDataActiveChAcc[ch]  // No measurement times
                            += cdpData * m_cdpResults.cdpIntervalInSlotLatest;
                        m_cdpResults.cdpDataActiveTotalPwrAcc[ch] 
                            += m_cdpResults.refPowerInVoltMagSqrLatest 
                               * m_cdpResults.cdpIntervalInSlotLatest;
                        m_cdpResults.cdpIntervalInSlot_activeCh[ch] 
                            += m_cdpResults.cdpIntervalInSlotLatest;
                        m_cdpResults.cdpSlotCount_activeCh[ch]++;
                    
                    } else if (m_avgNumber == m_cdpResults.cdpSlotCount_activeCh[ch]) {
                        // Avg operation with m_avgNumber Times measurement
                        double timesBefore;
                        double intervalN;

                        intervalN 
                            = m_cdpResults.cdpIntervalInSlotLatest;

                        // Once the count equals m_avgNumber, the older sums are scaled by (N-1)/N
                        // before the new weighted sample is added, and the count stops growing, so
                        // old data fades geometrically. With N=10 and 1-slot captures, the
                        // interval total is 10 after ten updates and stays at 10*0.9+1=10
                        // afterwards.
                        timesBefore = (double)(m_avgNumber - 1) / m_avgNumber; //FP163315
                        double interval, acum, acum2;
                            
                        interval = m_cdpResults.cdpIntervalInSlot_activeCh[ch]
                                    * timesBefore + intervalN;
                        acum = m_cdpResults.cdpDataActiveChAcc[ch] * timesBefore 
                               + cdpData * intervalN ;
                        acum2 = m_cdpResults.cdpDataActiveTotalPwrAcc[ch] * timesBefore 
                                + m_cdpResults.refPowerInVoltMagSqrLatest * intervalN;

                        m_cdpResults.cdpDataActiveChAcc[ch] = acum;
                        m_cdpResults.cdpDataActiveTotalPwrAcc[ch] = acum2;
                        m_cdpResults.cdpIntervalInSlot_activeCh[ch] = interval;

                    } else {

                        // Plain accumulation below the cap. The count only increments here and in
                        // the repeat branch, so without repeat it stops at m_avgNumber.
                        m_cdpResults.cdpDataActiveChAcc[ch] 
                            += cdpData * m_cdpResults.cdpIntervalInSlotLatest;
                        m_cdpResults.cdpDataActiveTotalPwrAcc[ch] 
                            += m_cdpResults.refPowerInVoltMagSqrLatest 
                               * m_cdpResults.cdpIntervalInSlotLatest;
                        m_cdpResults.cdpIntervalInSlot_activeCh[ch] 
                            += m_cdpResults.cdpIntervalInSlotLatest;
                        m_cdpResults.cdpSlotCount_activeCh[ch]++;

                    }
                
                
                //
                // 2.Inactive Channel (Original Walsh Code)
                //
                } else {

                    if (m_avgRepeat == true) {

                        m_cdpResults.cdpDataInactiveChAcc[ch] // No measurement times
                            += cdpData * m_cdpResults.cdpIntervalInSlotLatest;
                        m_cdpResults.cdpDataInactiveTotalPwrAcc[ch] 
                            += m_cdpResults.refPowerInVoltMagSqrLatest 
                               * m_cdpResults.cdpIntervalInSlotLatest;
                        m_cdpResults.cdpIntervalInSlot_inactiveCh[ch] 
                            += m_cdpResults.cdpIntervalInSlotLatest;
                        m_cdpResults.cdpSlotCount_inactiveCh[ch]++;
                    
                    } else if (m_avgNumber == m_cdpResults.cdpSlotCount_inactiveCh[ch]) {

                        // Avg operation with AvgNumber Times measurement
                        double timesBefore;
                        double intervalN;

                        intervalN 
                            = m_cdpResults.cdpIntervalInSlotLatest;

                        // Applies the same decaying step as the active branch, to the inactive
                        // accumulators.
                        timesBefore = (double)(m_avgNumber - 1) / m_avgNumber; //FP163315
                        double interval, acum, acum2;
                            
                        interval = m_cdpResults.cdpIntervalInSlot_inactiveCh[ch]
                                    * timesBefore + intervalN;
                        acum = m_cdpResults.cdpDataInactiveChAcc[ch] * timesBefore 
                               + cdpData * intervalN ;
                        acum2 = m_cdpResults.cdpDataInactiveTotalPwrAcc[ch] * timesBefore 
                                + m_cdpResults.refPowerInVoltMagSqrLatest * intervalN;

                        m_cdpResults.cdpDataInactiveChAcc[ch] = acum;
                        m_cdpResults.cdpDataInactiveTotalPwrAcc[ch] = acum2;
                        m_cdpResults.cdpIntervalInSlot_inactiveCh[ch] = interval;
                        
                    }
                    else {

                        // Plain accumulation for inactive channels until their count reaches the
                        // cap.
                        m_cdpResults.cdpDataInactiveChAcc[ch] 
                            += cdpData * m_cdpResults.cdpIntervalInSlotLatest;
                        m_cdpResults.cdpDataInactiveTotalPwrAcc[ch] 
                            += m_cdpResults.refPowerInVoltMagSqrLatest 
                               * m_cdpResults.cdpIntervalInSlotLatest;
                        m_cdpResults.cdpIntervalInSlot_inactiveCh[ch] 
                            += m_cdpResults.cdpIntervalInSlotLatest;
                        m_cdpResults.cdpSlotCount_inactiveCh[ch]++;

                    }
                
                }
            }


            return;
        }


        /// <summary>
        /// For each channel with a positive accumulated interval, the absolute average is the power
        /// accumulator over the interval total, giving the interval-weighted mean power. The
        /// relative average is the power accumulator over the reference accumulator. For example,
        /// two 1-slot updates with powers 2 and 4 and reference 10 give 6/2=3 absolute and 6/20=0.3
        /// relative. Channels with no interval keep their stored averages, which are zero after a
        /// clear.
        /// </summary>
        private void CalcAverageHadamard()
        {
            int numchips = m_CdpBV.Length;
            // Stored unchanged as the level of all eight extremes; it does not depend on which
            // channel won.
            int numChipLevel = 1 << m_maxOutputCodeLevel;
            int chip;

            // Active Ch
            double activeAbsMax = Double.NegativeInfinity;
            // NegativeInfinity and Int32.MinValue are what the extremes keep when no channel of
            // that kind has an interval, the same power and index that clearResults writes.
            double activeRelMax = Double.NegativeInfinity;
            double activeAbsMin = Double.NegativeInfinity;
            double activeRelMin = Double.NegativeInfinity;

            int activeAbsMaxIndex = Int32.MinValue;
            int activeRelMaxIndex = Int32.MinValue;
            int activeAbsMinIndex = Int32.MinValue;
            int activeRelMinIndex = Int32.MinValue;


            double inactiveAbsMax = Double.NegativeInfinity;
            double inactiveRelMax = Double.NegativeInfinity;
            double inactiveAbsMin = Double.NegativeInfinity;
            double inactiveRelMin = Double.NegativeInfinity;

            int inactiveAbsMaxIndex = Int32.MinValue;
            int inactiveRelMaxIndex = Int32.MinValue;
            int inactiveAbsMinIndex = Int32.MinValue;
            int inactiveRelMinIndex = Int32.MinValue;

            double avgAbs;
            double avgRel;

            // Set by the first qualifying channel, which seeds all four extremes. Later channels
            // replace them only on a strict comparison, so ties keep the lowest channel index.
            bool activeFirstLoop = false;
            bool inactiveFirstLoop = false;

            for( chip = 0; chip < numchips; chip++ ){

                // The active and inactive sets are tested independently, so one channel can
                // contribute to both lists of extremes.
                if ( m_cdpResults.cdpIntervalInSlot_activeCh[chip] > 0.0 ){

                    avgAbs = m_cdpResults.cdpDataActiveChAcc[chip] 
                             / m_cdpResults.cdpIntervalInSlot_activeCh[chip];

                    // A zero reference accumulator gives an infinite or NaN relative average
                    // through floating-point division rather than an exception.
                    avgRel = m_cdpResults.cdpDataActiveChAcc[chip]
                             / m_cdpResults.cdpDataActiveTotalPwrAcc[chip];

                    m_cdpResults.cdpDataActiveAbsAvg[chip] = avgAbs;
                    m_cdpResults.cdpDataActiveRelAvg[chip] = avgRel;


                    //
                    // 1. Following Active Channels
                    //
                    if ( activeFirstLoop == true ){

                        if ( activeAbsMax < avgAbs ){
                            activeAbsMax = avgAbs;
                            activeAbsMaxIndex = chip;
                        }
                        if ( activeRelMax < avgRel ){
                            activeRelMax = avgRel;
                            activeRelMaxIndex = chip;
                        }
                        if ( avgAbs < activeAbsMin ){
                            activeAbsMin = avgAbs;
                            activeAbsMinIndex = chip;
                        }
                        if ( avgRel < activeRelMin ){
                            activeRelMin = avgRel;
                            activeRelMinIndex = chip;
                        }

                    //
                    // 2. First Active Channel
                    //
                    } else {

                        activeAbsMax = avgAbs;
                        activeRelMax = avgRel;
                        activeAbsMin = avgAbs;
                        activeRelMin = avgRel;
                        
                        activeAbsMaxIndex = chip;
                        activeRelMaxIndex = chip;
                        activeAbsMinIndex = chip;
                        activeRelMinIndex = chip;

                        activeFirstLoop = true;

                    }
                }


                if (m_cdpResults.cdpIntervalInSlot_inactiveCh[chip] > 0.0){

                    avgAbs = m_cdpResults.cdpDataInactiveChAcc[chip] 
                             / m_cdpResults.cdpIntervalInSlot_inactiveCh[chip];
                    avgRel = m_cdpResults.cdpDataInactiveChAcc[chip]
                             / m_cdpResults.cdpDataInactiveTotalPwrAcc[chip];

                    m_cdpResults.cdpDataInactiveAbsAvg[chip] = avgAbs;
                    m_cdpResults.cdpDataInactiveRelAvg[chip] = avgRel;


                    //
                    // 1. Following Inactive Channels
                    //
                    if ( inactiveFirstLoop == true ){

                        if ( inactiveAbsMax < avgAbs ){
                            inactiveAbsMax = avgAbs;
                            inactiveAbsMaxIndex = chip;
                        }
                        if ( inactiveRelMax < avgRel ){
                            inactiveRelMax = avgRel;
                            inactiveRelMaxIndex = chip;
                        }
                        if ( avgAbs < inactiveAbsMin ){
                            inactiveAbsMin = avgAbs;
                            inactiveAbsMinIndex = chip;
                        }
                        if ( avgRel < inactiveRelMin ){
                            inactiveRelMin = avgRel;
                            inactiveRelMinIndex = chip;
                        }

                    //
                    // 2. First Inactive Channel
                    //
                    } else {

                        inactiveAbsMax = avgAbs;
                        inactiveRelMax = avgRel;
                        inactiveAbsMin = avgAbs;
                        inactiveRelMin = avgRel;
                        
                        inactiveAbsMaxIndex = chip;
                        inactiveRelMaxIndex = chip;
                        inactiveAbsMinIndex = chip;
                        inactiveRelMinIndex = chip;

                        inactiveFirstLoop = true;

                    }
                }
            }

            //
            // Active Channel
            //
            m_cdpResults.maxActiveAbsPowerAvg.power = activeAbsMax;
            // All eight entries are written on every call, replacing earlier extremes even when no
            // channel qualified.
            m_cdpResults.maxActiveAbsPowerAvg.index = activeAbsMaxIndex;
            m_cdpResults.maxActiveAbsPowerAvg.level = numChipLevel;

            m_cdpResults.minActiveAbsPowerAvg.power = activeAbsMin;
            m_cdpResults.minActiveAbsPowerAvg.index = activeAbsMinIndex;
            m_cdpResults.minActiveAbsPowerAvg.level = numChipLevel;

            m_cdpResults.maxActiveRelPowerAvg.power = activeRelMax;
            m_cdpResults.maxActiveRelPowerAvg.index = activeRelMaxIndex;
            m_cdpResults.maxActiveRelPowerAvg.level = numChipLevel;

            m_cdpResults.minActiveRelPowerAvg.power = activeRelMin;
            m_cdpResults.minActiveRelPowerAvg.index = activeRelMinIndex;
            m_cdpResults.minActiveRelPowerAvg.level = numChipLevel;


            //
            // Inactive Channel
            //
            m_cdpResults.maxInactiveAbsPowerAvg.power = inactiveAbsMax;
            m_cdpResults.maxInactiveAbsPowerAvg.index = inactiveAbsMaxIndex;
            m_cdpResults.maxInactiveAbsPowerAvg.level = numChipLevel;

            m_cdpResults.minInactiveAbsPowerAvg.power = inactiveAbsMin;
            m_cdpResults.minInactiveAbsPowerAvg.index = inactiveAbsMinIndex;
            m_cdpResults.minInactiveAbsPowerAvg.level = numChipLevel;

            m_cdpResults.maxInactiveRelPowerAvg.power = inactiveRelMax;
            m_cdpResults.maxInactiveRelPowerAvg.index = inactiveRelMaxIndex;
            m_cdpResults.maxInactiveRelPowerAvg.level = numChipLevel;

            m_cdpResults.minInactiveRelPowerAvg.power = inactiveRelMin;
            m_cdpResults.minInactiveRelPowerAvg.index = inactiveRelMinIndex;
            m_cdpResults.minInactiveRelPowerAvg.level = numChipLevel;

            return;
        }
        #endregion


        #region Struct  definition
        /// <summary>
        /// Power, level and channel index of one extreme; a cleared entry holds NegativeInfinity
        /// power and Int32.MinValue level and index.
        /// </summary>
        public struct CDPResult
        {
            public double power;
            public int level;
            public int index;

            public CDPResult(double powerIn, int levelIn, int indexIn)
            {
                power = powerIn;
                level = levelIn;
                index = indexIn;

                return;
            }

        }
        #endregion

        #region CDPResults class definition
        /// <summary>
        /// Shared state for the averager: fixed 128-entry arrays indexed by channel hold the
        /// accumulators, counts and derived averages, alongside the eight extremes and the latest
        /// capture's reference power and interval.
        /// </summary>
        public class CDPResults
        {
            /// <summary>
            /// Caps the number of channels any update can use, since every per-channel array has
            /// this size.
            /// </summary>
            private const int MAX_NUMBER_OF_DATA_EVDO_CDP = 128;

            public CDPResult maxActiveAbsPowerAvg;
            public CDPResult minActiveAbsPowerAvg;
            public CDPResult maxActiveRelPowerAvg;
            public CDPResult minActiveRelPowerAvg;

            public CDPResult maxInactiveAbsPowerAvg;
            public CDPResult minInactiveAbsPowerAvg;
            public CDPResult maxInactiveRelPowerAvg;
            public CDPResult minInactiveRelPowerAvg;

            public double[] cdpDataActiveAbsAvg = new double[MAX_NUMBER_OF_DATA_EVDO_CDP];
            public double[] cdpDataActiveRelAvg = new double[MAX_NUMBER_OF_DATA_EVDO_CDP];

            public double[] cdpDataActiveChAcc = new double[MAX_NUMBER_OF_DATA_EVDO_CDP];
            public double[] cdpDataActiveTotalPwrAcc = new double[MAX_NUMBER_OF_DATA_EVDO_CDP];

            public double[] cdpDataInactiveAbsAvg
                                = new double[MAX_NUMBER_OF_DATA_EVDO_CDP];
            public double[] cdpDataInactiveRelAvg
                                = new double[MAX_NUMBER_OF_DATA_EVDO_CDP];

            public double[] cdpDataInactiveChAcc
                                = new double[MAX_NUMBER_OF_DATA_EVDO_CDP];
            public double[] cdpDataInactiveTotalPwrAcc
                                = new double[MAX_NUMBER_OF_DATA_EVDO_CDP];

            // For EVM & RhoWTM performance without count-number restriction
            // "Latest" is always valid.
            // So "Latest" is independent from "average number"
            public double refPowerInVoltMagSqrLatest;   // in [V *V*] = [V]^2

            // Latest interval [slot]
            public double cdpIntervalInSlotLatest;

            // EVM & RhoWTM performance with max count-number restriction
            public double[] cdpIntervalInSlot_activeCh
                                = new double[MAX_NUMBER_OF_DATA_EVDO_CDP];
            public double[] cdpIntervalInSlot_inactiveCh
                                = new double[MAX_NUMBER_OF_DATA_EVDO_CDP];
            public int[] cdpSlotCount_activeCh
                                = new int[MAX_NUMBER_OF_DATA_EVDO_CDP];
            public int[] cdpSlotCount_inactiveCh
                                = new int[MAX_NUMBER_OF_DATA_EVDO_CDP];

            public CDPResults()
            {
                refPowerInVoltMagSqrLatest = 0.0;
                cdpIntervalInSlotLatest = 0.0;

                clearResults();
            }


            /// <summary>
            /// Resets every extreme and every array entry to its empty state.
            /// refPowerInVoltMagSqrLatest is left as is, because SetNewResult writes it before each
            /// accumulation.
            /// </summary>
            public void clearResults()
            {
                //
                // Clear All CDP Results
                //
                clearCDPResult(ref this.maxActiveAbsPowerAvg);
                clearCDPResult(ref this.minActiveAbsPowerAvg);
                clearCDPResult(ref this.maxActiveRelPowerAvg);
                clearCDPResult(ref this.minActiveRelPowerAvg);

                clearCDPResult(ref this.maxInactiveAbsPowerAvg);
                clearCDPResult(ref this.minInactiveAbsPowerAvg);
                clearCDPResult(ref this.maxInactiveRelPowerAvg);
                clearCDPResult(ref this.minInactiveRelPowerAvg);

                for (int data_index = 0;
                        data_index < MAX_NUMBER_OF_DATA_EVDO_CDP; data_index++)
                {
                    this.cdpDataActiveAbsAvg[data_index] = 0.0;
                    this.cdpDataActiveRelAvg[data_index] = 0.0;
                    this.cdpDataActiveChAcc[data_index] = 0.0;
                    this.cdpDataActiveTotalPwrAcc[data_index] = 0.0;

                    this.cdpDataInactiveAbsAvg[data_index] = 0.0;
                    this.cdpDataInactiveRelAvg[data_index] = 0.0;
                    this.cdpDataInactiveChAcc[data_index] = 0.0;
                    this.cdpDataInactiveTotalPwrAcc[data_index] = 0.0;

                    cdpIntervalInSlot_activeCh[data_index] = 0.0;
                    cdpIntervalInSlot_inactiveCh[data_index] = 0.0;
                    cdpSlotCount_activeCh[data_index] = 0;
                    cdpSlotCount_inactiveCh[data_index] = 0;
                }

                cdpIntervalInSlotLatest = 0.0;


                return;
            }


            /// <summary>
            /// Writes the same empty markers that CalcAverageHadamard leaves when no channel
            /// qualifies.
            /// </summary>
            public void clearCDPResult(ref CDPResult cdpResult)
            {
                cdpResult.power = Double.NegativeInfinity;
                cdpResult.level = Int32.MinValue;
                cdpResult.index = Int32.MinValue;
            }


            /// <summary>
            /// Releases the arrays by nulling them; the eight extremes and the scalar fields stay
            /// readable.
            /// </summary>
            public void deleteResults()
            {
                //
                // Clear All CDP Results Array
                //
                cdpDataActiveAbsAvg = null;
                cdpDataActiveRelAvg = null;

                cdpDataActiveChAcc = null;
                cdpDataActiveTotalPwrAcc = null;

                cdpDataInactiveAbsAvg = null;
                cdpDataInactiveRelAvg = null;

                cdpDataInactiveChAcc = null;
                cdpDataInactiveTotalPwrAcc = null;

                cdpIntervalInSlot_activeCh = null;
                cdpIntervalInSlot_inactiveCh = null;
                cdpSlotCount_activeCh = null;
                cdpSlotCount_inactiveCh = null;

                return;
            }

        }


        #endregion
    }

}
