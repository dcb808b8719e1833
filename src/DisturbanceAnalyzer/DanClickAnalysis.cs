/*
 * Turns counts gathered during a disturbance measurement into click rates, an Lq limit and a
 * pass/fail click-test result. Live counters such as clicks, continuous disturbances and total
 * data length arrive through the public setters, and GetClickRate and GetLq use them. DoAnalysis
 * copies them once into parallel analysis counters and applies the 600 ms rule and freezer-rule
 * adjustments. It then writes the Lq limit parameter, has the measurement's DistListDataHandler
 * count clicks above it, and runs DoClickRateAnalysisTest. The m_ranOnceTrue flag makes those
 * adjustments happen only on the first DoAnalysis after construction or DefaultParameters.
 * Settings come from the shared data dictionary and are copied to the measurement by
 * SyncAnalysisMetadata.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    public class DanClickAnalysis
    {
        #region Private Variables

        /// <summary>
        /// Shared parameter store that every setting here is read from; the click test also writes
        /// its result flag back into it.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Indexed parameter array: element 0 is the count GetRunningTime divides by 2000, and
        /// element 1 is the segment length used in GetDistTime.
        /// </summary>
        private IIntParameterArray m_currentSegment;

        /// <summary>
        /// Owning measurement; supplies DistListDataHandler for Lq counting and dist-list updates,
        /// and receives the analysis metadata.
        /// </summary>
        private DanMeasurement m_meas;

        /// <summary>
        /// Per-disturbance location list, indexed from zero by a one-based disturbance number in
        /// GetDistTime.
        /// </summary>
        private SAListParameter<int> m_distLocationParameter;
        /// <summary>
        /// Per-disturbance trace lengths, indexed the same way as m_distLocationParameter.
        /// </summary>
        private SAListParameter<int> m_traceLengthParameter;

        private int m_disturbanceArrayIndex;

        private IIntParameter m_totalSegment;

        public Action DataChanged;
        #endregion


        #region Public Variables
        private IIntParameter m_selectedDist;
        private IDoubleParameter m_danMaxDuration;
        private IAmplitudeParameter m_limit;
        private IAmplitudeParameter m_lqLimit;
        private IAmplitudeUnitParameter m_yAxisUnit;
        /// <summary>
        /// Amplitude unit cached from the y-axis unit parameter; limits are read and written in
        /// this unit, and DoAnalysis refreshes it before setting the Lq limit.
        /// </summary>
        private AntennaAmplitudeUnit unit;
        /// <summary>
        /// Selects the click-rate weighting: F1 or OFF gives 1, F66 gives 0.66 and F5 gives 0.5;
        /// any other value leaves the factor at 0, so the rate comes out as 0.
        /// </summary>
        private IEnumParameter m_factorF;
        private double m_distPeak;
        private double m_distQpd;
        private double m_distPeak2;
        private double m_distQpd2;
        private double m_offPeak;
        private double m_peak;
        private double m_analysisOffPeak;
        private double m_analysisPeak;
        //MACs
        private int m_clickCounted;
        /// <summary>
        /// Live count of continuous disturbances; DoAnalysis lowers it by one for the 600 ms rule
        /// and by one for each freezer case converted to clicks.
        /// </summary>
        private int m_contDistCounted;
        private double m_contDistTotalTime;

        //---Analysis variables---
        private double m_totalDataLength;
        private bool m_detectPeakDisturbance;
        private bool m_detectQpkDisturbance;
        private bool m_isClick;
        private bool m_detectPeakDisturbance2;
        private bool m_detectQpkDisturbance2;
        private double m_peakDuration;
        private double m_offPeakDuration;
        private double m_peakDuration2;
        private double m_offPeakDuration2;
        /// <summary>
        /// Reset only by the constructor; otherwise read and written through MacTraceCount.
        /// </summary>
        private int m_macTraceCount;
        private bool m_analysisDetectPeakDisturbance;
        private bool m_analysisDetectQpkDisturbance;
        private bool m_analysisIsClick;
        private bool m_analysisDetectPeakDisturbance2;
        private bool m_analysisDetectQpkDisturbance2;
        private double m_analysisPeakDuration;
        private double m_analysisOffPeakDuration;

        /// <summary>
        /// Analysis copy of the click count, taken from m_clickCounted on the first DoAnalysis and
        /// then raised by the rule conversions; GetAnalysisClickRate and the pass test divide by
        /// it.
        /// </summary>
        private int m_analysisClickCounted;
        private int m_analysisContDistCounted;
        /// <summary>
        /// Number of clicks above the analysis Lq limit, as reported by the dist-list handler in
        /// DoAnalysis.
        /// </summary>
        private int m_analysisLqClickCounted;
        private double m_analysisClickRate;
        private double m_analysisContDistTotalTime;
        private bool m_isOverload;
        private int m_clickLessThanTenMiliSecond;
        private int m_clickInTenToTwentyMiliSecond;
        /// <summary>
        /// Counted as clicks longer than twenty milliseconds; DoAnalysis adds one when the 600 ms
        /// rule is used, and any nonzero value blocks the early pass in DoClickRateAnalysisTest.
        /// </summary>
        private int m_clickMoveThanTwentyMiliSecond;
        private int m_clickMoreThanOrEqualToTwentyMiliSecond;
        private int m_clickLessThanOrEqualToTenMiliSecond;
        private int m_clickMoreThanTenToTwentyMiliSecond;
        private bool m_isFreezerRuleUsed;
        private bool m_isSixHundredMiliSecondRuleUsed;
        /// <summary>
        /// When set together with the 600 ms rule, DoAnalysis also subtracts
        /// m_bothRulePeaDurationTime from the analysis disturbance time.
        /// </summary>
        private bool m_isBothRuleApplied;
        private bool m_isSixHundredMiliSecondRuleUsed2;
        private double m_freezeRuleTotalTime;
        private double m_sixHundredMiliSecondRuleTotalTime;
        private double m_bothRulePeaDurationTime;

        private bool m_isTwoDisturbances;
        private bool m_isTwoDisturbances2;
        private int m_firstDisturbancePeakDuration;
        private int m_secondDisturbancePeakDuration;
        /// <summary>
        /// Number of freezer-rule candidates; GetNumOfFreezeDistConvertedToClick tries converting
        /// up to this many, each as two clicks.
        /// </summary>
        private int m_numOfFreezerRuleUsedCases;
        private int m_firstDisturbancePeakDuration2;
        private int m_secondDisturbancePeakDuration2;
        /// <summary>
        /// Click test outcome: 0 before any test, 1 for pass and 2 for fail.
        /// </summary>
        private int m_clickTestResult;
        #endregion


        private IDoubleParameter m_clickRateForLq;
        private IEnumParameter m_clickRateForLqType;

        #region Private Variables

        private int m_traceLength;
        private int m_distLocation;
        private int m_traceLength2;
        private int m_distLocation2;

        private int m_exceptionKey;
        private int m_freezeRuleKey;
        private int m_600msRuleKey;
        private int m_clickKey;
        private int m_600msRuleKey1;
        private int m_600msRuleKey2;

        /// <summary>
        /// True until DoAnalysis has run once; DefaultParameters sets it again. It keeps the count
        /// copies and rule adjustments in DoAnalysis from being applied twice.
        /// </summary>
        private bool m_ranOnceTrue;
        private int m_freezerExceptionCount;

        private double m_firstDistPeak;
        private double m_secondDistPeak;
        private double m_secondDistQpd;
        private double m_firstDistQpd;

        private int m_firstTraceLength;
        private int m_firstDistLocation;
        private int m_secondTraceLength;
        private int m_secondDistLocation;
        #endregion

        #region Private Variables
        private int m_dateNow;
        private int m_dateNow2;
        private int m_milisecond;
        private double m_timeNow;
        private double m_timeNow2;

        private bool m_potential600msRuleApplyClickFirst;
        private bool m_potential600msRuleApplyDistFirst;
        private bool m_potential600msRuleApplyClicksUsed;
        private bool m_600msRuleApplyClicksComeFirst;
        private bool m_600msRuleApplyDistComeFirst;
        private bool m_600msRuleApplyClicksOnly;

        private double m_potential600msRuleApplyClicksDuration;
        private double m_600msRuleApplyClicksDuration;

        private bool m_600msRuleClickFollowByDist;

        private double m_firstDistTime;
        private int m_firstDistDate;
        private int m_firstDistMilisecond;
        private IFrequencyParameter m_freq;
        private ITimeOfDayParameter m_duration;
        private IRelativeAmplitudeParameter m_atten;
        private IRelativeAmplitudeParameter m_correction;
        private IDoubleParameter m_clicRateLimit;
        private IEnumParameter m_freqRange;
        private IEnumParameter m_terminalType;
        private DanAnalysisMetaData m_analysisMetadata;
        private IBooleanParameter m_clickLimitState;
        #endregion

        #region Constructor
        /// <summary>
        /// Looks up every parameter by name once and keeps the references. SyncAnalysisMetadata
        /// runs at the end, so the frequency, duration, attenuation, correction, limit and other
        /// settings it reads are needed as soon as the object is built.
        /// </summary>
        public DanClickAnalysis(IDataDictionary data, DanMeasurement meas)
        {
            m_data = data;
            m_meas = meas;
            m_danMaxDuration = m_data[ NameStrings.DanMaxDuration] as IDoubleParameter;
            m_limit = m_data.SafeGet<IAmplitudeParameter>(NameStrings.Limit);
            m_yAxisUnit = m_data.SafeGet<IAmplitudeUnitParameter>(NameStrings.YAxisUnit);
            m_lqLimit = m_data[NameStrings.LqLimit] as IAmplitudeParameter;
            m_factorF = m_data[NameStrings.Factorf] as IEnumParameter;

            m_clickRateForLq = m_data[NameStrings.ClickRateLq] as IDoubleParameter;
            m_clickRateForLqType = m_data[NameStrings.ClickRateLqType] as IEnumParameter;
            m_clickLimitState = m_data[NameStrings.ClickLimitState] as IBooleanParameter;
            // The unit is read once here; DoAnalysis re-reads it so the Lq limit follows the
            // current y-axis unit.
            unit = ( (IParameter<AntennaAmplitudeUnit>)m_yAxisUnit).Value;
            m_freq = m_data[NameStrings.Frequency] as IFrequencyParameter;
            m_duration = m_data[NameStrings.Duration] as ITimeOfDayParameter;
            m_atten = m_data["Mechanical Atten"] as IRelativeAmplitudeParameter;
            m_correction = m_data[NameStrings.Correction] as IRelativeAmplitudeParameter;
            m_clicRateLimit = m_data[NameStrings.ClickLimit] as IDoubleParameter;
            m_freqRange = m_data[NameStrings.FrequencyRange] as IEnumParameter;
            m_terminalType = m_data[NameStrings.TerminalType] as IEnumParameter;
            
            m_totalSegment = m_data.SafeGet<IIntParameter>(NameStrings.TotalSegment);
            m_currentSegment = m_data[NameStrings.CurrentSegment] as IIntParameterArray;
            m_distLocationParameter = m_data[NameStrings.DistLocation] as SAListParameter<int>;
            m_traceLengthParameter = m_data[NameStrings.TraceLength] as SAListParameter<int>;
            m_selectedDist = m_data.SafeGet<IIntParameter>(NameStrings.SelectedDist);
            
            //MACs
            m_detectPeakDisturbance = false;
            m_detectQpkDisturbance = false;
            m_detectPeakDisturbance2 = false;
            m_detectQpkDisturbance2 = false;
            m_peakDuration = 0d;
            m_offPeakDuration = 0d;
            m_peakDuration2 = 0d;
            m_offPeakDuration2 = 0d;
            m_macTraceCount = 0;
            m_disturbanceArrayIndex = 0;
            m_clickCounted = 0;
            m_contDistCounted = 0;
            m_contDistTotalTime = 0;
            m_totalDataLength = 0;
            m_clickTestResult = 0;
          
            m_traceLength = 0;
            m_distLocation = 0;
            m_traceLength2 = 0;
            m_distLocation2 = 0;
            m_exceptionKey = 0;
            // The freeze-rule key starts at 100 and the 600 ms key at 1000; DefaultParameters
            // restores the same starting values.
            m_freezeRuleKey = 100;
            m_600msRuleKey = 1000;
            m_600msRuleKey1 = 0;
            m_600msRuleKey2 = 0;
            m_clickKey = 0;
            // Starting true lets the first DoAnalysis copy the live counts and apply the rule
            // adjustments.
            m_ranOnceTrue = true;

            m_freezerExceptionCount = 0;

            m_firstTraceLength = 0;
            m_firstDistLocation = 0;
            m_secondTraceLength = 0;
            m_secondDistLocation = 0;
            m_dateNow = 0;
            m_dateNow2 = 0;
            m_timeNow = 0;
            m_timeNow2 = 0;
            m_milisecond = 0;
            m_potential600msRuleApplyClicksDuration = 0;
            m_potential600msRuleApplyClickFirst = false;
            m_potential600msRuleApplyDistFirst = false;
            m_600msRuleApplyClicksDuration = 0;
            m_potential600msRuleApplyClicksUsed = false;
            m_600msRuleApplyClicksComeFirst = false;
            m_600msRuleApplyDistComeFirst = false;
            m_600msRuleClickFollowByDist = false;
            m_600msRuleApplyClicksOnly = false;


            SyncAnalysisMetadata();
        }
        #endregion

        #region Public Variables

        /// <summary>
        /// The class never increments these live counters itself, apart from the rule conversions
        /// in DoAnalysis, so the values come in through these setters.
        /// </summary>
        public int ClickCounted
        {
            get { return m_clickCounted; }
            set { m_clickCounted = value; }
        }
        public int ContDistCounted
        {
            get { return m_contDistCounted; }
            set { m_contDistCounted = value; }
        }
        public double ContDistTotalTime
        {
            get { return m_contDistTotalTime; }
            set { m_contDistTotalTime = value; }
        }
        public int DisturbanceArrayIndex
        {
            get { return m_disturbanceArrayIndex; }
            set { m_disturbanceArrayIndex = value; }
        }
        public bool DetectPeakDisturbance
        {
            get { return m_detectPeakDisturbance; }
            set { m_detectPeakDisturbance = value; }
        }
        public bool DetectPeakDisturbance2
        {
            get { return m_detectPeakDisturbance2; }
            set { m_detectPeakDisturbance2 = value; }
        }
        public bool DetectQpkDisturbance
        {
            get { return m_detectQpkDisturbance; }
            set { m_detectQpkDisturbance = value; }
        }
        public bool DetectQpkDisturbance2 
        {
            get { return m_detectQpkDisturbance2; }
            set { m_detectQpkDisturbance2 = value; }
        }
        public double PeakDuration
        {
            get { return m_peakDuration; }
            set { m_peakDuration = value; }
        }
        public double PeakDuration2
        {
            get { return m_peakDuration2; }
            set { m_peakDuration2 = value; }
        }
        public int MacTraceCount
        {
            get { return m_macTraceCount; }
            set { m_macTraceCount = value; }
        }
        public double OffPeakDuration
        {
            get { return m_offPeakDuration; }
            set { m_offPeakDuration = value; }
        }
        public double OffPeakDuration2
        {
            get { return m_offPeakDuration2; }
            set { m_offPeakDuration2 = value; }
        }
        public double TotalDataLength
        {
            get { return m_totalDataLength; }
            set { m_totalDataLength = value; }
        }
        public double DistPeak
        {
            get { return m_distPeak; }
            set { m_distPeak = value; }
        }
        public double DistQpd
        {
            get { return m_distQpd; }
            set { m_distQpd = value; }
        }
        public double DistPeak2
        {
            get { return m_distPeak2; }
            set { m_distPeak2 = value; }
        }
        public double DistQpd2
        {
            get { return m_distQpd2; }
            set { m_distQpd2 = value; }
        }
        public double OffPeak
        {
            get { return m_offPeak; }
            set { m_offPeak = value; }
        }
        public double Peak
        {
            get { return m_peak; }
            set { m_peak = value; }
        }
        public double AnalysisOffPeak
        {
            get { return m_analysisOffPeak; }
            set { m_analysisOffPeak = value; }
        }
        public double AnalysisPeak
        {
            get { return m_analysisPeak; }
            set { m_analysisPeak = value; }
        }
       
        public bool IsClick
        {
            get { return m_isClick; }
            set { m_isClick = value; }
        }
        public bool AnalysisDetectPeakDisturbance
        {
            get { return m_analysisDetectPeakDisturbance; }
            set { m_analysisDetectPeakDisturbance = value; }
        }
        public bool AnalysisDetectQpkDisturbance
        {
            get { return m_analysisDetectQpkDisturbance; }
            set { m_analysisDetectQpkDisturbance = value; }
        }
        public bool AnalysisDetectPeakDisturbance2
        {
            get { return m_analysisDetectPeakDisturbance2; }
            set { m_analysisDetectPeakDisturbance2 = value; }
        }
        public bool AnalysisDetectQpkDisturbance2
        {
            get { return m_analysisDetectQpkDisturbance2; }
            set { m_analysisDetectQpkDisturbance2 = value; }
        }
        public double AnalysisPeakDuration
        {
            get { return m_analysisPeakDuration; }
            set { m_analysisPeakDuration = value; }
        }
        public double AnalysisOffPeakDuration
        {
            get { return m_analysisOffPeakDuration; }
            set { m_analysisOffPeakDuration = value; }
        }
        public bool AnalysisIsClick
        {
            get { return m_analysisIsClick; }
            set { m_analysisIsClick = value; }
        }
        public int AnalysisClickCounted
        {
            get { return m_analysisClickCounted; }
            set { m_analysisClickCounted = value; }
        }
        public int AnalysisContDistCounted
        {
            get { return m_analysisContDistCounted; }
            set { m_analysisContDistCounted = value; }
        }
        public double AnalysisDistTotalTime
        {
            get { return m_analysisContDistTotalTime; }
            set { m_analysisContDistTotalTime = value; }
        }
        public double AnalysisClickRate
        {
            get { return m_analysisClickRate; }
            set { m_analysisClickRate = value; }
        }

        public int ClickLessThanTenMiliSecond
        {
            get { return m_clickLessThanTenMiliSecond; }
            set { m_clickLessThanTenMiliSecond = value; }
        }
        public int ClickInTenToTwentyMiliSecond
        {
            get { return m_clickInTenToTwentyMiliSecond; }
            set { m_clickInTenToTwentyMiliSecond = value; }
        }
        public int ClickMoveThanTwentyMiliSecond
        {
            get { return m_clickMoveThanTwentyMiliSecond; }
            set { m_clickMoveThanTwentyMiliSecond = value; }
        }
        public int ClickLessThanOrEqualToTenMiliSecond
        {
            get { return m_clickLessThanOrEqualToTenMiliSecond; }
            set { m_clickLessThanOrEqualToTenMiliSecond = value;}
        }
        public int ClickMoreThanOrEqualToTwentyMiliSecond
        {
            get { return m_clickMoreThanOrEqualToTwentyMiliSecond; }
            set { m_clickMoreThanOrEqualToTwentyMiliSecond = value; }
        }
        public int ClickMoreThanTenToTwentyMiliSecond
        {
            get { return m_clickMoreThanTenToTwentyMiliSecond; }
            set { m_clickMoreThanTenToTwentyMiliSecond = value;}
        }
        public bool IsOverload
        {
            get { return m_isOverload; }
            set {m_isOverload = value; }
        }
        public bool IsSixHundredMiliSecondRuleUsed
        {
            get { return m_isSixHundredMiliSecondRuleUsed; }
            set { m_isSixHundredMiliSecondRuleUsed = value; }
        }
        public bool IsSixHundredMiliSecondRuleUsed2
        {
            get { return m_isSixHundredMiliSecondRuleUsed2; }
            set { m_isSixHundredMiliSecondRuleUsed2 = value; }
        }
        public bool IsFreezerRuleUsed
        {
            get { return m_isFreezerRuleUsed; }
            set{m_isFreezerRuleUsed = value; }
        }

        
        public int AnalysisLqClickCounted
        {
            get { return m_analysisLqClickCounted; }
            set { m_analysisLqClickCounted = value; }
        }

        public int ClickTestResult
        {
            get { return m_clickTestResult; }
            set { m_clickTestResult = value; }
        }
        public int TraceLength
        {
            get { return m_traceLength; }
            set { m_traceLength = value;}
        }
        public int DistLocation
        {
            get { return m_distLocation; }
            set { m_distLocation = value;}
        }
        public int TraceLength2
        {
            get { return m_traceLength2; }
            set { m_traceLength2 = value;}
        }
        public int DistLocation2
        {
            get { return m_distLocation2; }
            set { m_distLocation2 = value;}
        }
        public double FreezeRuleTotalTime
        {
            get {return m_freezeRuleTotalTime; }
            set { m_freezeRuleTotalTime = value; }
        }
        public double SixHundredMiliSecondRuleTotalTime
        {
            get { return m_sixHundredMiliSecondRuleTotalTime; }
            set { m_sixHundredMiliSecondRuleTotalTime = value; }
        }
        public bool IsTwoDisturbances
        {
            get { return m_isTwoDisturbances; }
            set { m_isTwoDisturbances = value;  }
        }
        public bool IsTwoDisturbances2
        {
            get { return m_isTwoDisturbances2; }
            set { m_isTwoDisturbances2 = value;  }
        }
        public int FirstDisturbancePeakDuration
        {
            get { return m_firstDisturbancePeakDuration; }
            set { m_firstDisturbancePeakDuration = value;  }
        }
        public int FirstDisturbancePeakDuration2
        {
            get { return m_firstDisturbancePeakDuration2; }
            set { m_firstDisturbancePeakDuration2 = value;  }
        }
        public int SecondDisturbancePeakDuration
        {
            get { return m_secondDisturbancePeakDuration; }
            set { m_secondDisturbancePeakDuration = value; }
        }
        public int SecondDisturbancePeakDuration2
        {
            get { return m_secondDisturbancePeakDuration2; }
            set { m_secondDisturbancePeakDuration2 = value; }
        }
        public int NumOfFreezerRuleUsedCases
        {
            get { return m_numOfFreezerRuleUsedCases; }
            set { m_numOfFreezerRuleUsedCases = value;  }
        }
        public bool IsBothRuleApplied
        {
            get {return m_isBothRuleApplied; }
            set { m_isBothRuleApplied = value; }
        }
        public double BothRulePeaDurationTime
        {
            get { return m_bothRulePeaDurationTime; }
            set { m_bothRulePeaDurationTime = value;}
        }
        public int ExceptionKey
        {
            get { return m_exceptionKey; }
            set { m_exceptionKey = value; }
        }
        /// <summary>
        /// Key600msRule, Key1600msRule and Key2600msRule map to the differently named fields
        /// m_600msRuleKey, m_600msRuleKey1 and m_600msRuleKey2.
        /// </summary>
        public int Key600msRule
        {
            get { return m_600msRuleKey; }
            set { m_600msRuleKey = value; }
        }
        public int Key2600msRule
        {
            get { return m_600msRuleKey2; }
            set { m_600msRuleKey2 = value; }
        }
        public int ClickKey
        {
            get { return m_clickKey; }
            set { m_clickKey = value;  }
        }
        public int Key1600msRule
        {
            get { return m_600msRuleKey1;}
            set { m_600msRuleKey1 = value; }
        }
        public int FreezeRuleKey
        {
            get { return m_freezeRuleKey; }
            set {m_freezeRuleKey = value;}
        }
        public int FreezerExceptionCount
        {
            get { return m_freezerExceptionCount; }
            set { m_freezerExceptionCount = value; }
        }
        public double FirstDistPeak
        {
            get { return m_firstDistPeak; }
            set { m_firstDistPeak = value;  }
        }
        public double SecondDistPeak
        {
            get { return m_secondDistPeak; }
            set { m_secondDistPeak = value;}
        }
        public double FirstDistQpd
        {
            get { return m_firstDistQpd; }
            set { m_firstDistQpd = value;}
        }
        public double SecondDistQpd
        {
            get { return m_secondDistQpd; }
            set { m_secondDistQpd = value;}
        }
        public int FirstTraceLength
        {
            get { return m_firstTraceLength; }
            set { m_firstTraceLength = value;}
        }
        public int FirstDistLocation
        {
            get { return m_firstDistLocation; }
            set { m_firstDistLocation = value;}
        }
        public int SecondTraceLength
        {
            get { return m_secondTraceLength; }
            set { m_secondTraceLength = value;}
        }
        public int SecondDistLocation
        {
            get { return m_secondDistLocation; }
            set { m_secondDistLocation = value;}
        }
        public int DateNow
        {
            get { return m_dateNow; }
            set { m_dateNow = value; }
        }
        public int Milisecond
        {
            get { return m_milisecond; }
            set { m_milisecond = value; }
        }
        public double TimeNow
        {
            get { return m_timeNow; }
            set { m_timeNow = value; }
        }
        public int DateNow2
        {
            get { return m_dateNow2; }
            set { m_dateNow2 = value; }
        }
        public double TimeNow2
        {
            get { return m_timeNow2; }
            set { m_timeNow2 = value; }
        }
        public double FirstDistTime
        {
            get { return m_firstDistTime; }
            set { m_firstDistTime = value; }
        }
        public int FirstDistDate
        {
            get { return m_firstDistDate; }
            set { m_firstDistDate = value; }
        }
        public int FirstDistMilisecond
        {
            get { return m_firstDistMilisecond; }
            set { m_firstDistMilisecond = value;  }
        }
        public double Potential600msRuleApplyClicksDuration
        {
            get { return m_potential600msRuleApplyClicksDuration; }
            set { m_potential600msRuleApplyClicksDuration = value; }
        }
        public bool Potential600msRuleApplyClickFirst
        {
            get { return m_potential600msRuleApplyClickFirst; }
            set { m_potential600msRuleApplyClickFirst = value; }
        }
        public bool Potential600msRuleApplyDistFirst
        {
            get { return m_potential600msRuleApplyDistFirst; }
            set { m_potential600msRuleApplyDistFirst = value;  }
        }
        public double Rule600msApplyClicksDuration
        {
            get { return m_600msRuleApplyClicksDuration; }
            set { m_600msRuleApplyClicksDuration = value; }
        }
        public bool Potential600msRuleUsed
        {
            get { return m_potential600msRuleApplyClicksUsed; }
            set { m_potential600msRuleApplyClicksUsed = value; }
        }
        public bool Rule600msApplyClicksComeFirst
        {
            get { return m_600msRuleApplyClicksComeFirst; }
            set { m_600msRuleApplyClicksComeFirst = value;  }
        }
        public bool Rule600msApplyDistComeFirst
        {
            get { return m_600msRuleApplyDistComeFirst; }
            set { m_600msRuleApplyDistComeFirst = value; }
        }
        public bool Rule600msClickFollowByDist
        {
            get { return m_600msRuleClickFollowByDist; }
            set { m_600msRuleClickFollowByDist = value; }
        }
        public bool Rule600msApplyClicksOnly
        {
            get { return m_600msRuleApplyClicksOnly; }
            set { m_600msRuleApplyClicksOnly = value;}
        }
        #endregion

     
        /// <summary>
        /// Whole seconds of maximum duration minus whole seconds measured, formatted by GetTime; a
        /// negative difference is shown as 00:00:00.
        /// </summary>
        public string GetRemainingTime()
        {
            int remainingTime = (int)((IParameter<double>)m_danMaxDuration).Value - (int)GetMeasuredTime();
            return GetTime(remainingTime);
        }

        /// <summary>
        /// Same difference as GetRemainingTime without formatting, so the value can be negative
        /// once the measured time passes the maximum.
        /// </summary>
        public int GetRemainingTimeInInt()
        {
            int remainingTime = (int)((IParameter<double>)m_danMaxDuration).Value -(int)GetMeasuredTime();
            return remainingTime;
        }

        public string GetDurationTime()
        {
            return GetTime((int)GetRunningTime());
        }

        /// <summary>
        /// Measured seconds are the total data length divided by 2000, for example 120000 / 2000 =
        /// 60.
        /// </summary>
        public double GetMeasuredTime()
        {
            return m_totalDataLength / (2000);
        }

        /// <summary>
        /// Integer division: the segment count and 2000 are both ints, so the result is truncated
        /// to whole seconds before it becomes a double. For example, 5999 gives 2.
        /// </summary>
        public double GetRunningTime()
        {
            return ((IParameter<int>)((IIntParameterArray)m_data[NameStrings.CurrentSegment])[0]).Value / (2000);
        }

        /// <summary>
        /// Clears the live counters and flags and sets the peak and level fields to -1000, the same
        /// starting value the analysis peaks get. It leaves the analysis counters and rule state
        /// alone; DefaultParameters resets those.
        /// </summary>
        public void ResetParameters()
        {
            m_detectPeakDisturbance = false;
            m_detectQpkDisturbance = false;
            m_detectPeakDisturbance2 = false;
            m_detectQpkDisturbance2 = false;
            m_peakDuration = 0;
            m_offPeakDuration = 0;
            m_peakDuration2 = 0;
            m_offPeakDuration2 = 0;
            m_clickCounted = 0;
            m_contDistCounted = 0;
            m_contDistTotalTime = 0;
            m_totalDataLength = 0;
            m_isOverload = false;
            m_clickTestResult = 0;
            m_distPeak = -1000;
            m_distQpd = -1000;
            m_distPeak2 = -1000;
            m_distQpd2 = -1000;
            m_offPeak = -1000;
            m_peak = -1000;
            m_analysisOffPeak = -1000;
            m_analysisPeak = -1000;
            m_firstDistPeak = -1000;
            m_secondDistPeak = -1000;
            m_firstDistQpd = -1000;
            m_secondDistQpd = -1000;
            m_firstDistDate = 0;
            m_firstDistMilisecond = 0;
            m_firstDistTime = 0;
        }

        /// <summary>
        /// Clicks per minute from the live counters, scaled by factor F. It returns 0 when there
        /// are no clicks or no measured time. For example, 10 clicks in 120 s with F66 gives 60 *
        /// 10 / 120 * 0.66 = 3.3.
        /// </summary>
        public double GetClickRate()
        {
            double factor = 0;
            double clickRate = 0.0d;

            if (m_clickCounted != 0 && GetMeasuredTime() != 0)
            {
                if ((((IDataObject)m_factorF).Value).Equals(Factorf.F1) ||
                       (((IDataObject)m_factorF).Value).Equals(Factorf.OFF))
                {
                    factor = 1;
                }
                else if ((((IDataObject)m_factorF).Value).Equals(Factorf.F66))
                {
                    factor = 0.66;
                }
                else if ((((IDataObject)m_factorF).Value).Equals(Factorf.F5))
                {
                    factor = 0.5;
                }

                // The measured time is cast to int first, so fractional seconds are dropped from
                // the divisor.
                clickRate = 60 * ((double)m_clickCounted / (int)GetMeasuredTime()) * factor;

                return clickRate;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Same rate calculation as GetClickRate, but it uses the analysis click count and the
        /// running time from the current-segment parameter instead of the live count and data
        /// length.
        /// </summary>
        public double GetAnalysisClickRate()
        {
            double factor = 0;
            double clickRate = 0.0d;

            if (m_analysisClickCounted != 0 && GetRunningTime() != 0)
            {
                if ((((IDataObject)m_factorF).Value).Equals(Factorf.F1) ||
                       (((IDataObject)m_factorF).Value).Equals(Factorf.OFF))
                {
                    factor = 1;
                }
                else if ((((IDataObject)m_factorF).Value).Equals(Factorf.F66))
                {
                    factor = 0.66;
                }
                else if ((((IDataObject)m_factorF).Value).Equals(Factorf.F5))
                {
                    factor = 0.5;
                }

                clickRate = 60 * ((double)m_analysisClickCounted / (int)GetRunningTime()) * factor;

                return clickRate;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Finds how many freezer-rule cases can become clicks while keeping the weighted rate
        /// under 5 per minute. Each case adds two clicks. The loop keeps the last i that stays
        /// under 5, which is the largest such i when the factor is positive. For example, 8 clicks
        /// over 240 s with F1 and two cases gives 2.5 and then 3, so the result is 2. With 8 clicks
        /// over 120 s, the first case already reaches 5, so the result is 0.
        /// </summary>
        public void GetNumOfFreezeDistConvertedToClick(ref int numOfConvertedFreezeRule)
        {
            double factor = 0;
            double clickRate = 0.0d;
            // The out value is cleared first, so a call with no running time or no qualifying case
            // reports 0.
            numOfConvertedFreezeRule = 0;

            if (GetRunningTime() != 0)
            {
                if ((((IDataObject)m_factorF).Value).Equals(Factorf.F1) ||
                       (((IDataObject)m_factorF).Value).Equals(Factorf.OFF))
                {
                    factor = 1;
                }
                else if ((((IDataObject)m_factorF).Value).Equals(Factorf.F66))
                {
                    factor = 0.66;
                }
                else if ((((IDataObject)m_factorF).Value).Equals(Factorf.F5))
                {
                    factor = 0.5;
                }

                for (int i = 1; i < m_numOfFreezerRuleUsedCases + 1; i++)
                {
                    clickRate = 60 * ((double)(m_analysisClickCounted + (i * 2)) / GetRunningTime()) * factor;
                    //Don't need to convert the entire freezerRuleUsedCase to Click, if the
                    //clickRate is already overloaded, we'll just convert the exact number of freezeRuleUsed
                    //to click.
                    if (clickRate < 5)
                    {
                        numOfConvertedFreezeRule = i;
                    }
                }
            }
            else
            {
                numOfConvertedFreezeRule = 0;
            }
        }

        /// <summary>
        /// Lq is the rounded limit plus 20*log10(30/rate), never below the limit itself. The rate
        /// is the user-entered value when the Lq type is User, otherwise the live click rate. For
        /// example, limit 40 and rate 3 give 40 + 20 = 60. A rate above 30 makes the log term
        /// negative, so Max returns the limit, and a rate under 0.2 uses a fixed limit + 44.
        /// </summary>
        public double GetLq()
        {
            double lq = 0.0d;
            // The limit is rounded to a whole number in the current unit before the offset is
            // added, and the final Lq is rounded to one decimal.
            double thisLimit = System.Math.Round(m_limit.GetValue(unit),0);
            if((((IDataObject)m_clickRateForLqType).Value).Equals(ClickRateLqType.User))
            {
            if (((IParameter<double>)m_clickRateForLq).Value >= 0.2)
            {
                lq = System.Math.Max((thisLimit + 20 * System.Math.Log10(30 / ((IParameter<double>)m_clickRateForLq).Value)), thisLimit);
            }
            else
            {
                lq = thisLimit + 44;
            }

                return System.Math.Round(lq, 1);
            }
            else
            {	
            if (GetClickRate() >= 0.2)
            {
                lq = System.Math.Max((thisLimit + 20 * System.Math.Log10(30 / GetClickRate())), thisLimit);
            }
            else
            {
                lq = thisLimit + 44;
            }

            return System.Math.Round(lq, 1);
        }
        }

        /// <summary>
        /// Same formula as GetLq, but outside User mode it uses GetAnalysisClickRate; DoAnalysis
        /// writes this value into the Lq limit parameter.
        /// </summary>
        public double GetAnalysisLq()
        {
            double lq = 0.0d;

            double thisLimit = System.Math.Round(m_limit.GetValue(unit), 0);
            if ((((IDataObject)m_clickRateForLqType).Value).Equals(ClickRateLqType.User))
            {
                if (((IParameter<double>)m_clickRateForLq).Value >= 0.2)
                {
                    lq = System.Math.Max((thisLimit + 20 * System.Math.Log10(30 / ((IParameter<double>)m_clickRateForLq).Value)), thisLimit);
                }
                else
                {
                    lq = thisLimit + 44;
                }

                return System.Math.Round(lq, 1);
            }
            else
            {
                if (GetAnalysisClickRate() >= 0.2)
                {
                    lq = System.Math.Max((thisLimit + 20 * System.Math.Log10(30 / GetAnalysisClickRate())), thisLimit);
                }
                else
                {
                    lq = thisLimit + 44;
                }

                return System.Math.Round(lq, 1);
            }
        }


        /// <summary>
        /// Delegates to the dist-list handler, passing the Lq computed from the live click rate.
        /// </summary>
        public int GetClickOverLq()
        {
             return m_meas.DistListDataHandler.GetClickOverLq(GetLq());
        }
        /// <summary>
        /// Percentage of live clicks above Lq, truncated to an int and capped at 100. For example,
        /// 3 of 12 gives 25, and a handler count larger than the click count still gives 100.
        /// </summary>
        public int GetClickOverLqPercentage()
        {
            if (m_clickCounted == 0)
            {
                return 0;
            }
            else if((int)(((double)GetClickOverLq() / (double)m_clickCounted) * 100) > 100)
            {
                return 100;
            }
            else
            {
                return (int)(((double)GetClickOverLq() / (double)m_clickCounted) * 100);
            }
        }

        /// <summary>
        /// Percentage of analysis clicks above the analysis Lq, truncated to an int; it returns 0
        /// when no click is above Lq.
        /// </summary>
        public int GetAnalysisClickOverLqPercentage()
        {
            if (m_analysisLqClickCounted == 0)
            {
                return 0;
            }
            else
            {
                return (int)(((double)m_analysisLqClickCounted / (double)m_analysisClickCounted) * 100);
            }
        }

        /// <summary>
        /// Builds a fresh metadata struct from the current parameter values, with enum settings
        /// stored as their formatted text, and assigns it to the measurement; it runs at
        /// construction and after each DoAnalysis.
        /// </summary>
        public void SyncAnalysisMetadata()
        {
            m_analysisMetadata = default(DanAnalysisMetaData);
            m_analysisMetadata.centF = ((IParameter<double>)m_freq).Value;
            m_analysisMetadata.duration = (int)((IParameter<double>)m_duration).Value;
            m_analysisMetadata.atten = ((IParameter<double>)m_atten).Value;
            m_analysisMetadata.correction = ((IParameter<double>)m_correction).Value;
            m_analysisMetadata.clickRateLq = ((IParameter<double>)m_clickRateForLq).Value;
            m_analysisMetadata.factorF = ((IParameter)m_factorF).FormattedValue;
            m_analysisMetadata.clickRateLimit = ((IParameter<double>) m_clicRateLimit).Value;
            m_analysisMetadata.limit = ((IParameter<double>)m_limit).Value;
            m_analysisMetadata.freqRange = ((IParameter)m_freqRange).FormattedValue;
            m_analysisMetadata.terminalType = ((IParameter)m_terminalType).FormattedValue;
            m_analysisMetadata.clickRateLimitState = ((IParameter<bool>)m_clickLimitState).Value;
            m_analysisMetadata.clickRateLqState = ((IParameter)m_clickRateForLqType).FormattedValue;

            m_meas.AnalysisMetadata = m_analysisMetadata;
        }
        /// <summary>
        /// Runs the analysis step. On the first call since construction or DefaultParameters, it
        /// copies the live counts and applies the rule conversions. Every call then recomputes the
        /// Lq limit, counts clicks above it, runs the click test and refreshes the metadata.
        /// </summary>
        public void DoAnalysis()
        {
            int numOfConvertedFreezeRule = 0;
            //---IMPORTANT:---
            //The click that are counterd here have already taken into account the converted click from freezerRule.
            //Therefore they indicate the true #click considered.
            if (m_ranOnceTrue)
            {
                m_analysisContDistCounted = m_contDistCounted;
                m_analysisClickCounted = m_clickCounted;
                AnalysisDistTotalTime = m_contDistTotalTime;
                // The 600 ms rule turns one continuous disturbance into one long click, in both
                // the live and the analysis counters, and tells the dist list about the change.
                if (m_isSixHundredMiliSecondRuleUsed)
                {
                    m_clickMoveThanTwentyMiliSecond++;
                    m_analysisClickCounted += 1;
                    m_clickCounted += 1;
                    m_meas.DistListDataHandler.Update600msExceptionRuleToDistList();
                    // Both branches remove one disturbance; only the combined-rule case also takes
                    // its peak duration off the analysis disturbance time.
                    if (m_isBothRuleApplied)
                    {
                        m_analysisContDistCounted -= 1;
                        m_contDistCounted -= 1;
                        AnalysisDistTotalTime -= m_bothRulePeaDurationTime;

                    }
                    else
                    {
                        m_contDistCounted -= 1;
                        m_analysisContDistCounted -= 1;
                    }
                }
                // The freezer conversion runs after the 600 ms adjustment, so the analysis click
                // count it tests already includes that extra click.
                if (m_numOfFreezerRuleUsedCases > 0)
                {
                    GetNumOfFreezeDistConvertedToClick(ref numOfConvertedFreezeRule);
                    if (numOfConvertedFreezeRule > 0)
                    {
                        m_isFreezerRuleUsed = true;
                        // Each converted case adds two clicks and removes one disturbance, in both
                        // the live and the analysis counters.
                        m_analysisClickCounted += (2 * numOfConvertedFreezeRule);
                        m_analysisContDistCounted -= numOfConvertedFreezeRule;
                        m_clickCounted += (2 * numOfConvertedFreezeRule);
                        m_contDistCounted -= numOfConvertedFreezeRule;
                        m_meas.DistListDataHandler.UpdateFreezerExceptionRuleToDistList(numOfConvertedFreezeRule);
                    }
                    else
                    {
                        m_isFreezerRuleUsed = false;
                    }
                }
            }

            // The Lq is computed after the count adjustments, because GetAnalysisLq depends on
            // GetAnalysisClickRate and so on m_analysisClickCounted.
            unit = ( (IParameter<AntennaAmplitudeUnit>)m_yAxisUnit).Value;
            m_lqLimit.SetValue(unit, GetAnalysisLq());
            m_analysisDetectPeakDisturbance = false;
            m_analysisDetectQpkDisturbance = false;
            m_analysisPeakDuration = 0;
            m_analysisOffPeakDuration = 0;
            m_analysisLqClickCounted = 0;
            m_analysisDetectPeakDisturbance = false;
            m_analysisDetectQpkDisturbance = false;
            m_analysisDetectPeakDisturbance2 = false;
            m_analysisDetectQpkDisturbance2 = false;
            m_analysisPeakDuration = 0;
            m_analysisOffPeakDuration = 0;
            m_analysisOffPeak = -1000;
            m_analysisPeak = -1000;
            // Reads the Lq limit back from the parameter just set, so the handler counts against
            // the value as stored in the parameter.
            m_analysisLqClickCounted = m_meas.DistListDataHandler.GetAnalysisLq(((IParameter<double>)m_lqLimit).Value);

            // Cleared after the first pass so later calls reuse the adjusted counts instead of
            // converting again.
            m_ranOnceTrue = false;

      
            // The test needs the Lq click count from just above, since its last check uses the
            // percentage of clicks above Lq.
            DoClickRateAnalysisTest();

            SyncAnalysisMetadata();

       
        }

        /// <summary>
        /// Returns all analysis and rule state to its starting values, including the freeze-rule
        /// key at 100 and the 600 ms key at 1000. It also sets m_ranOnceTrue so the next DoAnalysis
        /// copies and adjusts the live counts again. The live counters are left alone.
        /// </summary>
        public void DefaultParameters()
        {
            m_analysisDetectPeakDisturbance = false;
            m_analysisDetectQpkDisturbance = false;
            m_analysisIsClick = false;
            m_analysisDetectPeakDisturbance2 = false;
            m_analysisDetectQpkDisturbance2 = false;
            m_analysisPeakDuration = 0;
            m_analysisOffPeakDuration = 0;

            m_analysisClickCounted = 0;
            m_analysisContDistCounted = 0;
            m_analysisClickRate = 0;
            m_analysisContDistTotalTime = 0;
            m_clickLessThanTenMiliSecond = 0;
            m_clickInTenToTwentyMiliSecond = 0;
            m_clickMoveThanTwentyMiliSecond = 0;
            m_clickMoreThanOrEqualToTwentyMiliSecond = 0;
            m_clickLessThanOrEqualToTenMiliSecond = 0;
            m_clickMoreThanTenToTwentyMiliSecond = 0;
            m_isTwoDisturbances = false;
            m_isTwoDisturbances2 = false;
            m_firstDisturbancePeakDuration = 0;
            m_secondDisturbancePeakDuration = 0;
            m_numOfFreezerRuleUsedCases = 0;
            m_firstDisturbancePeakDuration2 = 0;
            m_secondDisturbancePeakDuration2 = 0;
            m_isFreezerRuleUsed = false;
            m_isSixHundredMiliSecondRuleUsed = false;
            m_isBothRuleApplied = false;
            m_isSixHundredMiliSecondRuleUsed2 = false;
            m_freezeRuleTotalTime = 0;
            m_sixHundredMiliSecondRuleTotalTime = 0;
            m_bothRulePeaDurationTime = 0;
            m_analysisOffPeak = -1000;
            m_analysisPeak = -1000;
            m_freezeRuleKey = 100;
            m_600msRuleKey = 1000;
            m_exceptionKey = 0;
            m_ranOnceTrue = true;
            m_freezerExceptionCount = 0;
            
            m_potential600msRuleApplyClicksDuration = 0;
            m_potential600msRuleApplyClickFirst = false;
            m_potential600msRuleApplyDistFirst = false;
            m_600msRuleApplyClicksDuration = 0;
            m_potential600msRuleApplyClicksUsed = false;
            m_600msRuleApplyClicksComeFirst = false;
            m_600msRuleApplyDistComeFirst = false;
            m_600msRuleClickFollowByDist = false;
            m_600msRuleApplyClicksOnly = false;
            m_600msRuleKey1 = 0;
            m_600msRuleKey2 = 0;
            m_clickKey = 0;
        }

        public string GetOverloadStatus()
        {
            if (m_isOverload) { return "Yes"; }
            else { return "No"; }
        }

        public string GetSixHundredMiliSecondRuleUsedStatus()
        {
            if (m_isSixHundredMiliSecondRuleUsed) { return "Yes"; }
            else { return "No"; }
        }

        public string GetFreezerRuleUsedStatus()
        {
            if (m_isFreezerRuleUsed) { return "Yes"; }
            else { return "No"; }
        }

        /// <summary>
        /// Formats seconds as hours:minutes:seconds, with minutes and seconds padded to two digits.
        /// The hour always gets one leading "0", so 3725 gives "01:02:05" and 36000 gives
        /// "010:00:00". Negative input is treated as 0.
        /// </summary>
        public string GetTime(int timeValue)
        {
            if (timeValue < 0)
            {
                timeValue = 0;
            }
            string strHour;
            string strMinute;
            string strSecond;

            int iHour = timeValue / 3600;
            int iMinute = (timeValue - iHour * 3600) / 60;
            int iSecond = timeValue - iHour * 3600 - iMinute * 60;

            strHour = "0" + iHour.ToString();
            if (iMinute / 10 >= 1)
            {
                strMinute = iMinute.ToString();
            }
            else
            {
                strMinute = "0" + iMinute.ToString();
            }

            if (iSecond / 10 >= 1)
            {
                strSecond = iSecond.ToString();
            }
            else
            {
                strSecond = "0" + iSecond.ToString();
            }

            return (strHour + ":" + strMinute + ":" + strSecond);
        }

        /// <summary>
        /// Time of the disturbance chosen by the selected-dist parameter.
        /// </summary>
        public double GetSelectedDistTime()
        {
            return GetDistTime(((IParameter<int>)m_selectedDist).Value);
        }

        /// <summary>
        /// The selectedDist argument picks the list entries (one-based), but the guard checks the
        /// selected-dist parameter, so the method returns 0 whenever that parameter is not
        /// positive. For example, segment length 10000, trace length 8000, location 5000 and total
        /// 12000 give distStart 3000, lastTrace 9000, and (10000 - 2 - 9000) / 2000.0 = 0.499.
        /// </summary>
        public double GetDistTime(int selectedDist)
        {
            if (((IParameter<int>)m_selectedDist).Value > 0)
            {
                int segmentLength = ((IParameter<int>)m_currentSegment[1]).Value;
                int distStart = m_distLocationParameter.Value[selectedDist - 1] - (segmentLength - m_traceLengthParameter.Value[selectedDist - 1]);
                int lastTrace = ((IParameter<int>)m_totalSegment).Value - distStart;

                // Dividing by 2000.0 keeps the fraction, unlike the integer division in
                // GetRunningTime.
                return (segmentLength - 2 - lastTrace) / (2000.0);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first one that decides returns early. A rate of 30
        /// or more fails. A rate of 5 or less passes if there are no remaining disturbances, no
        /// long clicks and at least 90% of clicks are under 10 ms. Otherwise, remaining
        /// disturbances or overload fail. What is left passes when no more than 25% of clicks
        /// exceed Lq, so a rate of 12 with 3 of 12 clicks over Lq passes.
        /// </summary>
        private void DoClickRateAnalysisTest()
        {
            if (GetAnalysisClickRate() >= 30)
            {
                //fail
                m_clickTestResult = 2;
                return;
            }

            if ((GetAnalysisClickRate() <= 5) &&
                (m_analysisContDistCounted <= 0) &&
                (m_clickMoveThanTwentyMiliSecond <= 0) &&
                ((double)m_clickLessThanTenMiliSecond / m_analysisClickCounted >= 0.9))
            {
                //pass
                m_clickTestResult = 1;
                return;
            }

            if ((m_analysisContDistCounted > 0) ||
                (m_isOverload))
            {
                //fail
                m_clickTestResult = 2;
                return;
            }

            if (GetAnalysisClickOverLqPercentage() <= 25)
            {
                //pass
                m_clickTestResult = 1;
            }
            else
            {
                //fail
                m_clickTestResult = 2;
            }

            // The named boolean mirrors the result only on this last path; the early returns above
            // leave it unchanged.
            IBooleanParameter isHardwareLimitCalcFailed = m_data.SafeGet<IBooleanParameter>("Calculate Climits Fail");

            if (m_clickTestResult == 2)
            {
                ((IParameter<bool>)isHardwareLimitCalcFailed).Value = true;
            }
            else
            {
                ((IParameter<bool>)isHardwareLimitCalcFailed).Value = false;
            }
        }

      
      
    }
}
