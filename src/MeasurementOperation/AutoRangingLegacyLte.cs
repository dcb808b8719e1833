/*
 * Builds a table of receiver settings (mechanical attenuation, IF gain, preamp gain and band,
 * mixer level) for a descending series of signal ranges, and later picks the entry that fits a
 * requested power and frequency. The static constructor reads the attenuator limits from the
 * platform database once for all instances. Initialize must run before FindNearest: it binds
 * parameters, then loads the IF gain table, then builds the range list, because the list builder
 * reads both the table and the attenuator step. LoadRangeList walks the range down by the
 * attenuator step and asks ValidMixerLevel twice per level, keeping only accepted settings, and
 * FindNearest filters those entries by frequency and preamp band.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Measurements;
using Agilent.Vsa.Util;

namespace BriroDor.Measurements.MeasurementOperation
{
    public class AutoRangingLegacyLte
    {
        /// <summary>
        /// MAX M-Atten is determine from platformdatabase
        /// </summary>
        public static readonly double MAX_M_ATTEN_VALUE;
        public const double MIN_M_ATTEN_VALUE = 0.0;
        public const double REF_M_ATTEN_VALUE_W_EATT = 10.0;
        public const double REF_M_ATTEN_VALUE_WO_EATT = 6.0;
        /// <summary>
        /// MAX E-Atten is determined from platformdatabase.
        /// </summary>
        public static readonly double MAX_E_ATTEN_VALUE;
        public const double MIN_E_ATTEN_VALUE = 0.0;
        public const double LIMIT_M_ATTEN_VALUE = 30.0;
        public const double LIMIT_M_ATTEN_ONLY_VALUE = 40.0;
        /// <summary>
        /// Set by the static constructor: the mechanical maximum alone on single-attenuator
        /// instruments, otherwise mechanical plus electronic maximum; the minimum is 0 in both
        /// cases.
        /// </summary>
        public static readonly double MAX_TOTAL_ATTEN_VALUE;
        public static readonly double MIN_TOTAL_ATTEN_VALUE;
        public const double DEFAULT_PREFILTER_BW = 7.0e06;

        /// <summary>
        /// is single attenuator instrument?
        /// </summary>
        private static bool m_singleAtten;

        /// <summary>
        /// Invalid Power Value 
        /// </summary>
        public const double INVALID_POWER_VALUE = -999.0;
        /// <summary>
        /// when there is no error and no warning status-off code
        /// </summary>
        public const int NO_ERROR_AND_WARNING = 0;
        /// <summary>
        /// Error messages
        /// </summary> 
        public const int ERROR_DATA_CAPTURE_FAILED = -999;
        public const int ERROR_INDEX_HW_ADC_OVERLOAD = 1011;
        public const int WARNING_INDEX_HW_ADC_OVERLOAD = 1084;
        public const double ADC_Clipping_DitherOff_dBm = -10.0;
        public const double ADC_Clipping_DitherOn_dBm = -10.0;

        private IDataDictionary m_data;
        private Hashtable m_platformDatabase;

        // Parameters
        private IBooleanParameter m_internalPreamp;
        private IEnumParameter m_internalPreampBand;
        private double m_internalPreampLowBandGain;
        private double m_internalPreampFullRangeGain;
        private double m_preampLowbandMaxFreq;
        private double m_preampMinFreq;
        private double m_preampMaxFreq;
        private bool m_preampHighbandExist;
        private bool m_isIFGainOffsetActive;

        private IRelativeAmplitudeParameter m_mAttenStep;

        /// <summary>
        /// Candidate settings produced by LoadRangeList and read by FindNearest and by the debug
        /// logger.
        /// </summary>
        private RangeList m_rangeList;
        private const double MIN_USER_MIXER_LEVEL = -100.0;

        /// <summary>
        /// Ascending IF gain values built by LoadIfGainTable; ValidMixerLevel takes the first entry
        /// as the minimum, the last as the maximum and the first gap as the gain increment.
        /// </summary>
        private double[] m_ifGainTable;
        private double m_referenceIFGain;

        /// <summary>
        /// Static varables must be initialized before any instance is Constructed in any fashion.
        /// </summary>
        static AutoRangingLegacyLte()
        {
            // When no system data service is available, the readonly limits keep their default of
            // 0, so the mechanical attenuation limit used by ValidMixerLevel becomes 0 dB.
            ISystemDataService service = InstrumentServiceProvider.GetService<ISystemDataService>();
            if (service != null)
            {
                Hashtable platformDatabase = service.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                MAX_M_ATTEN_VALUE = platformDatabase.SafeGet<double>("MaxMechAttenuation");
                MAX_E_ATTEN_VALUE = platformDatabase.SafeGet<double>("MaxElecAttenuation");
                m_singleAtten = platformDatabase.SafeGet<bool>("SingleAttenuator");
                if (m_singleAtten)
                {
                    MAX_TOTAL_ATTEN_VALUE = MAX_M_ATTEN_VALUE;
                    MIN_TOTAL_ATTEN_VALUE = 0.0;
                }
                else
                {
                    MAX_TOTAL_ATTEN_VALUE = MAX_M_ATTEN_VALUE + MAX_E_ATTEN_VALUE;
                    MIN_TOTAL_ATTEN_VALUE = 0.0;
                }
            }
        }

        public AutoRangingLegacyLte(IDataDictionary data)
        {
            m_data = data;
        }

        /// <summary>
        /// BindData must come first, since InitializeData reads the platform database hashtable and
        /// the attenuator step parameter that BindData fetches.
        /// </summary>
        public void Initialize()
        {
            BindData();
            InitializeData();
        }

        protected virtual void BindData()
        {
            m_platformDatabase = (Hashtable)m_data["PlatformDatabase"];
            
            m_mAttenStep = m_data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size");
            m_internalPreamp = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            m_internalPreampBand = m_data.SafeGet<IEnumParameter>("Internal Preamp Band");
        }

        protected virtual void InitializeData()
        {
            // These keys are read with unboxing casts, so a missing key or a non-double value
            // throws instead of falling back to a default.
            m_internalPreampLowBandGain = (double)m_platformDatabase[(object)"PreampLowBandGainDb"];
            m_internalPreampFullRangeGain = (double)m_platformDatabase[(object)"PreampHighBandGainDb"];
            m_preampLowbandMaxFreq = (double)m_platformDatabase[(object)"PreampLowBandMaxFreq"];
            m_preampMinFreq = (double)m_platformDatabase[(object)"PreampMinFreq"];
            m_preampMaxFreq = (double)m_platformDatabase[(object)"PreampMaxFreq"];

            m_preampHighbandExist = PreampBandUtilities.HighbandPreampExists(m_data);
            // The following settings are Instrument / Path specific
            m_isIFGainOffsetActive = IFPathStateHelpers.IsIFGainOffsetActive(m_data);
            
            // A fresh list is created each time, so a second Initialize call rebuilds the ranges
            // rather than appending to the old ones.
            m_rangeList = new RangeList();
            // The IF gain table has to exist before LoadRangeList, because its calls to
            // ValidMixerLevel index into the table.
            LoadIfGainTable();
            LoadRangeList();
        }

        /// <summary>
        /// Without an active IF path the defaults are min -100, max 100 and step 0, which ends in a
        /// single-entry table holding 100.
        /// </summary>
        private void LoadIfGainTable()
        {
            double maxIFGain = 100.0;
            double minIFGain = MIN_USER_MIXER_LEVEL;
            double ifGainStep = 0;
            ActiveIFDatabase activeIFPath = m_data["ActiveIFDB"] as ActiveIFDatabase;
            if (activeIFPath != null && activeIFPath.CurrentPath != null)
            {
                minIFGain = activeIFPath.CurrentPath.SafeGet<double>("MinIFGain");
                maxIFGain = activeIFPath.CurrentPath.SafeGet<double>("MaxIFGain");
                ifGainStep = activeIFPath.CurrentPath.SafeGet<double>("IFGainStep");
            }
            // A zero step or an empty span gives one entry equal to the maximum; ValidMixerLevel
            // then sees an increment of 0 and cannot trade attenuation for IF gain.
            if (maxIFGain == minIFGain || ifGainStep == 0.0)
            {
                m_ifGainTable = new double[1];
                m_ifGainTable[0] = maxIFGain;
            }
            else
            {
                // The entry count is truncated, so the last value can fall short of the maximum:
                // min 0, max 25 and step 10 give 2 entries past the first, so the table is {0, 10,
                // 20}.
                int entries = (int)((maxIFGain - minIFGain) / ifGainStep);
                m_ifGainTable = new double[entries + 1];
                double nextIFGain = minIFGain;
                for (int i = 0; i <= entries; i++)
                {
                    m_ifGainTable[i] = nextIFGain + (i * ifGainStep);
                }
            }
        }
        /// <summary>
        /// Steps the range from 30 (LIMIT_M_ATTEN_VALUE) down to -56 inclusive, and for each level
        /// adds up to two RangeInfo entries: one limited to the low-band preamp frequency and one
        /// to the full preamp frequency range.
        /// </summary>
        private void LoadRangeList()
        {
            var range = LIMIT_M_ATTEN_VALUE;
            const double rangeEnd = -56.0;

            // The mechanical attenuator step is also the range step, so it must be positive for
            // the loop to end; with a step of 2 the loop visits 30, 28, ..., -56, which is 44
            // levels.
            var stepSize = m_mAttenStep.MinValue;
            double origRange = range;
            bool isHighPowerBand = MAX_M_ATTEN_VALUE > LIMIT_M_ATTEN_VALUE + 20;
            if (isHighPowerBand)
            {
                range = 22.0;
            }

            // returned values
            double mixerLevel = 0.0;
            double rfAttn = 0.0;
            double ifGain = 0.0;
            double preampGain = 0.0;

            double rfPreampFreqMax = m_preampLowbandMaxFreq;
            PreampBand preampBand = PreampBand.Lowband;

            while (origRange >= rangeEnd)
            {
                // With the IF gain offset active, the starting mixer level is reset to 1 before
                // each low-band call; otherwise it carries over from the previous call's output.
                if (m_isIFGainOffsetActive)
                {
                    mixerLevel = 1.0;
                }

                rfPreampFreqMax = m_preampLowbandMaxFreq;
                // Only accepted settings become entries, so the list can have gaps where
                // ValidMixerLevel rejects a level.
                if (ValidMixerLevel(rfPreampFreqMax, origRange, ref mixerLevel, ref rfAttn, ref ifGain, ref preampGain, ref preampBand))
                {
                    RangeInfo rangeInfo = new RangeInfo
                    {
                        MAttenuation = rfAttn,
                        IfGain = ifGain,
                        RfPreampFreqMax = rfPreampFreqMax,                        
                        Range = origRange,
                        MixerLevel = mixerLevel,
                        RfPreampGain = preampGain,
                        PreampBand = preampBand,
                        IsPreampOn = (preampGain > 0),
                    };
                    m_rangeList.Ranges.Add(rangeInfo);
                }

                // This call starts from the mixer level that the low-band call just wrote, so
                // swapping the two calls can change the results.
                rfPreampFreqMax = m_preampMaxFreq;
                if (ValidMixerLevel(rfPreampFreqMax, origRange, ref mixerLevel, ref rfAttn, ref ifGain, ref preampGain, ref preampBand))
                {
                    RangeInfo rangeInfo = new RangeInfo
                    {
                        MAttenuation = rfAttn,
                        IfGain = ifGain,
                        RfPreampFreqMax = rfPreampFreqMax,
                        Range = origRange,
                        MixerLevel = mixerLevel,
                        RfPreampGain = preampGain,
                        PreampBand = preampBand,
                        IsPreampOn = (preampGain > 0),
                    };
                    m_rangeList.Ranges.Add(rangeInfo);
                }

                origRange -= stepSize;
            }
        }
        /// <summary>
        /// Computes mechanical attenuation, IF gain, preamp gain and band, and the adjusted mixer
        /// level for one range and frequency, writing them through the ref parameters. It returns
        /// false when any limit forced a clamp, and the outputs are written even then.
        /// </summary>
        private bool ValidMixerLevel(double frequency, double curRange, ref double userMixerLevel, ref double rfAttn, ref double ifGain, ref double preampGain, ref PreampBand preampBand)
        {
            const double TOLERANCE = 0.1;
            bool success = true;
            double rangeMixIn = 0.0;
            
            if (userMixerLevel < MIN_USER_MIXER_LEVEL)
            {
                userMixerLevel = MIN_USER_MIXER_LEVEL;
            }

            rfAttn = 70.0;
            ifGain = 0.0;
            preampGain = 0.0;

            // An empty IF gain table skips the search and accepts the level with 70 dB
            // attenuation, no IF gain and no preamp.
            if (m_ifGainTable.Length == 0)
            {
                userMixerLevel = 0.0;
                return true;
            }

            // Snaps the mixer level to the largest reference-minus-gain value not above it. The
            // table rises, so those values fall and the first match is the closest one below; if
            // none matches, the level is kept.
            for (int i = 0; i < m_ifGainTable.Length; i++)
            {
                if (userMixerLevel >= (m_referenceIFGain - m_ifGainTable[i]))
                {
                    userMixerLevel = m_referenceIFGain - m_ifGainTable[i];
                    break;
                }
            }

            double rfAvgMaxLimit = 0.0;
            double rfMinAttLimit = MIN_M_ATTEN_VALUE;
            double rfMaxAttLimit = MAX_M_ATTEN_VALUE;
            double mAttenStepLimit = m_mAttenStep.MinValue;
            double rfPreampGainLimit = -10.0;
            double internalPreampGain;
            double ifGainSrcLim = m_referenceIFGain;
            
            double rfMixerGainLim = m_referenceIFGain;
            double ifGainLim = m_ifGainTable[m_ifGainTable.Length - 1];
            double ifGainMin = 0;
            double minimumIFValue = m_ifGainTable[0];

            // The gap between the first two entries is the IF gain increment used by the loops
            // below; a one-entry table leaves it at 0, which stops the IF gain loops.
            if (m_ifGainTable.Length > 1)
            {
                ifGainMin = m_ifGainTable[1] - m_ifGainTable[0];
            }

            // Same band rule as FindNearest: high band only when a high-band preamp exists and the
            // frequency is above the low-band maximum, otherwise low band.
            if (m_preampHighbandExist && frequency > m_preampLowbandMaxFreq)
            {
                internalPreampGain = m_internalPreampFullRangeGain;
                preampBand = PreampBand.Highband;
            }
            else
            {
                internalPreampGain = m_internalPreampLowBandGain;
                preampBand = PreampBand.Lowband;
            }

            // Set total mixer gain
            rfMixerGainLim = ifGainSrcLim;
            ifGainSrcLim = rfMixerGainLim;
            // The starting attenuation is the range plus 10 dB, since rfPreampGainLimit is -10; a
            // range of -30 dBm gives -20 dB.
            rfAttn = curRange - rfPreampGainLimit;

            // Check to make sure there is gain set on the preamp when the
            // attenuation would fall below its lower limit
            if (MathUtil.IsDoubleLess(rfAttn + (ifGainLim - rfMixerGainLim) + TOLERANCE, rfMinAttLimit))
            {
                preampGain = internalPreampGain;
                rfAttn = rfAttn + preampGain;
            }

            // Raises IF gain one increment at a time and adds the same amount to the attenuation,
            // until the attenuation reaches the minimum or the IF gain reaches the table's top
            // entry.
            while (MathUtil.IsDoubleLess(rfAttn + TOLERANCE, rfMinAttLimit))
            {	/* Increase IF gain */
                if (rfMixerGainLim < ifGainLim && ifGainMin > 0)
                {
                    rfAttn = rfAttn + ifGainMin;	/* RF Attenuator */
                    rfMixerGainLim += ifGainMin;
                }
                else
                {
                    break;
                }
            }

            // Mirror of the loop above: while the attenuation exceeds the mechanical maximum,
            // lowers IF gain by one increment until it reaches the table's first entry.
            while (MathUtil.IsDoubleGreater(rfAttn - TOLERANCE, rfMaxAttLimit) && rfMixerGainLim > minimumIFValue && ifGainMin > 0)
            {	/* Decrease IF gain */
                rfAttn = rfAttn - ifGainMin;
                rfMixerGainLim -= ifGainMin;
            }

            ifGain = rfMixerGainLim;
            // Post-adjusted IF Gain--Refer back to m_referenceIFGain for array index
            rangeMixIn = ifGainSrcLim - rfMixerGainLim;

            // Reset target range at mixer to new one
            double rangeWOPreamp = userMixerLevel + rangeMixIn;
            rfAttn = curRange + preampGain - rfPreampGainLimit - rangeWOPreamp;

            // Force rfAtten value range to reside within limits
            // Handles preamp gain cases
            while (MathUtil.IsDoubleLess(rfAttn + TOLERANCE, rfMinAttLimit))
            {
                rfAttn = rfAttn + ifGainMin;
                success = rfAttn >= rfMinAttLimit;
                if (ifGainMin <= 0) break;
            }
            // With a zero step the limit cannot be reached, so the loop stops after one pass.
            while (MathUtil.IsDoubleGreater(rfAttn - TOLERANCE, rfMaxAttLimit))
            {
                success = false;
                rfAttn = rfAttn - ifGainMin;
                if (ifGainMin <= 0) break;
            }

            // Reset all gain factors based on corrected mechAttn
            userMixerLevel = curRange - rfAttn + preampGain - rfPreampGainLimit;
            // With the attenuation settled, the mixer level and IF gain are derived back from it;
            // the IF gain is the reference gain minus the mixer level.
            ifGain = ifGainSrcLim - userMixerLevel;

            // Check and correct IFGain within acceptable range
            if (MathUtil.IsDoubleLess(ifGain + TOLERANCE, minimumIFValue))
            {
                // An IF gain outside the table's first and last entries (with 0.1 dB tolerance)
                // fails the level and pins the mixer level to the nearest table edge.
                success = false;
                userMixerLevel = (ifGainSrcLim - minimumIFValue);
            }
            else if (MathUtil.IsDoubleGreater(ifGain - TOLERANCE, ifGainLim))
            {
                success = false;
                userMixerLevel = (ifGainSrcLim - ifGainLim);
            }

            // Update all gain values
            rangeMixIn = ifGainSrcLim - userMixerLevel;

            // Update all attenuator values
            rfAttn = curRange + preampGain - rfPreampGainLimit - userMixerLevel;

            // Rounds the attenuation to the attenuator step: to the nearest multiple (halves going
            // down) when that is within 1 dB, otherwise up. With step 2, 23 becomes 22; with step
            // 10, 14 rounds to 10, which is 4 dB away, so it goes up to 20.
            rfAvgMaxLimit = Math.Ceiling(rfAttn / mAttenStepLimit - 0.5) * mAttenStepLimit;
            if (Math.Abs(rfAvgMaxLimit - rfAttn) <= 1)
            {
                rfAttn = rfAvgMaxLimit;
            }
            else
            {
                rfAttn = Math.Ceiling(rfAttn / mAttenStepLimit) * mAttenStepLimit;
            }
            // Removes the IF gain shift made by the loops above from the mixer level that is
            // returned and stored in the RangeInfo.
            userMixerLevel = userMixerLevel - (ifGainSrcLim - rfMixerGainLim);

            double[] ifTable = m_ifGainTable;
            double val = ifTable[0];

            int index = 1;
            // Shrinking the target by 0.1% makes an exact table match select the entry below: with
            // the table {0, 10, 20, 30}, a target of 20 becomes 19.98, the scan stops at 20 and
            // the index steps back to 10.
            rangeMixIn *= 0.999; //Bias IF gain to lower value
            while ((val < rangeMixIn) && (index < ifTable.Length))
            {
                val = ifTable[index++];
            }
            // A target below the first entry yields entry 0 and one above the last yields the last
            // entry, because the step back is 1 when no value exceeded the target or when the scan
            // stopped at index 1.
            index -= (val > rangeMixIn && index > 1) ? 2 : 1;    // current value is too high, revert to last value which fell at or below input value
            
            ifGain = ifTable[index];

            return success;
        }
        /// <summary>
        /// find nearest range info object based on power and freq values
        /// here we should also consider the change of preamp band.
        /// for instance, when the freq changes, we should also get the 
        /// Preamp band info to identify the range is hit or not. 
        /// PreampBand is determined by freq,
        /// if freq is not above the preamp low band max freq, use lowband,
        /// otherwise using highband when a high band preamp exists.
        /// </summary>
        /// <param name="rangeInDbm"></param>
        /// <param name="currentFreq"></param>
        /// <returns></returns>
        public RangeInfo FindNearest(double rangeInDbm, double currentFreq)
        {
            RangeInfo returnRangeInfo = null;
            
            // relative mixer level should be found by the freq
            PreampBand band = PreampBand.Lowband;
            // Band choice follows whether a high band preamp exists.
            if(m_preampHighbandExist && currentFreq > m_preampLowbandMaxFreq)
            {
                band = PreampBand.Highband;
            }            

            // Ordered from the highest range down; when nothing matches (frequency below the
            // preamp minimum, above every entry's limit, or no entry in the band) the method
            // returns null.
            IEnumerable<RangeInfo> matchingRanges = m_rangeList.Ranges
                .Where(range => (currentFreq >= m_preampMinFreq) && (currentFreq <= range.RfPreampFreqMax) && (band == range.PreampBand))
                .OrderByDescending(range => range.Range);

            if (!matchingRanges.Any()) return null;
            // An exact hit is a range at or above the request by less than one attenuator step,
            // and list order puts the low-band-limited entry first when both qualify. Example:
            // with step 2, a request of 25.3 picks the range 26 entry.
            IEnumerable<RangeInfo> ranges = m_rangeList.Ranges
                .Where(range => (currentFreq >= m_preampMinFreq) && (currentFreq <= range.RfPreampFreqMax) 
                                && (((range.Range - rangeInDbm) >= 0) && (range.Range - rangeInDbm < m_mAttenStep.MinValue))
                                && (band == range.PreampBand))
                                .Select(range => range);

            if (ranges.Any())
            {
                returnRangeInfo = ranges.First();
            }
            else if (rangeInDbm > matchingRanges.First().Range)
            {
                // Requests above every candidate get the highest range.
                returnRangeInfo = matchingRanges.First();
            }
            else if (rangeInDbm < matchingRanges.Last().Range)
            {
                // Requests below every candidate get the lowest; a request that falls in a gap
                // between accepted levels returns null.
                returnRangeInfo = matchingRanges.Last();
            }

            return returnRangeInfo;
        }

        #region Helpers
        /// <summary>
        /// write range info into text file for debug purpose
        /// </summary>
        public void LogRangInfoListIntoFile()
        {
            // Writes the IF offset flag, the mechanical attenuation maximum and one line per range
            // entry to a fixed text file, replacing any previous contents; call it after
            // Initialize so that the list exists.
            System.IO.StreamWriter streamWriter = null;
            string fileName = @"C:\temp\ltea-rangInfo.txt";
            string line = null;

            using (streamWriter = new System.IO.StreamWriter(fileName))
            {
                try
                {                    
                    line = string.Format(" IsIfGainOffsetAvailable = {0} MaxMAtten = {1}", m_isIFGainOffsetActive, MAX_M_ATTEN_VALUE);
                    streamWriter.WriteLine(line);
                    foreach (var item in m_rangeList.Ranges)
                    {
                        line = string.Format("Range = {0}  MAtt = {1}  IfGain = {2}  PreampGain = {3}  Freq =  {4}  PreAmpBand = {5}  PreamOn = {6})",
                            item.Range, item.MAttenuation, item.IfGain, item.RfPreampGain, item.RfPreampFreqMax, item.PreampBand.ToString(), item.IsPreampOn);

                        streamWriter.WriteLine(line);
                    }
                }
                finally
                {
                    if (streamWriter != null)
                    {
                        streamWriter.Flush();
                        streamWriter.Close();
                    }
                }                
            }
        }
        #endregion
        #region Properties
        #endregion
    }
}
