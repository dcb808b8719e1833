/*
 * Provides static helpers that inspect and adjust EMI measurement state held in an
 * IDataDictionary, plus dependency classes for the limit parameters. The detector queries pair the
 * bargraph state array with the bargraph detector array by index and consider only active traces.
 * The RBW helpers use those queries to pick a 3 dB bandwidth table from the platform database
 * hashtable, then keep the RBW and Gaussian 3 dB RBW parameters at the same index of two parallel
 * tables. The dependency classes fill in limit display and amplitude values when limit settings
 * change, and only while the measurement is active.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;

using Common.DR;
using Microsoft.Win32;

using BriroDor.Application;
using BriroDor.Instrument.Shared;
using BriroDor.Types;
using BriroDor.Measurements;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Keysight.Dca.Hooks;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Static Helper class that can be called by measurements states
    /// </summary>
    public class StateHelpersBase
    {
		/// <summary>
		/// The three EMI detectors. IsDetectorEmi and AnyEmiDetector use this set, and the enable
		/// and disable logic in EnableEmiDetectors works on the same three members.
		/// </summary>
		public static readonly Detector[] EmiDetectors = { Detector.Q_Peak, Detector.Q_Average, Detector.Q_RMSAverage };
		/// <summary>
		/// The EMI detectors plus plain Peak. CheckNoOtherEmiOrPeakDetectorActive uses this set to
		/// decide whether a detector shares the active traces with a competing one.
		/// </summary>
		public static readonly Detector[] EmiOrPeakDetectors = { Detector.Q_Peak, Detector.Q_Average, Detector.Q_RMSAverage, Detector.Peak };
        public static readonly Detector[] EmiOrAverageDetectors = { Detector.Q_Peak, Detector.Q_Average, Detector.Q_RMSAverage };
        public static readonly Detector[] VbwBasedDetectors = { Detector.Peak, Detector.Sample , Detector.Normal };  
		
        /// <summary>
        /// Returns true when at least one active bargraph trace uses Q_Peak, Q_Average or
        /// Q_RMSAverage.
        /// </summary>
        public static bool AnyEmiDetector(IDataDictionary data)
        {
            return (IsDetectorActive(data, EmiDetectors));
        }

		/// <summary>
		/// Does a linear membership test against EmiOrPeakDetectors. The loop does not stop early,
		/// but the result is the same: true if any entry matches.
		/// </summary>
		public static bool IsDetectorEmiOrPeak(Detector det)
		{
		    bool isIn = false;
                   
            for (int i = 0; i < EmiOrPeakDetectors.Length; i++)
            {
                if (det == EmiOrPeakDetectors[i])
                {
                    isIn = true;
                }
            }

	        return isIn;
		}

        /// <summary>
        /// Does a linear membership test against EmiDetectors, so Peak, Sample and Normal return
        /// false.
        /// </summary>
        public static bool IsDetectorEmi(Detector det)
        {
            bool isIn = false;

            for (int i = 0; i < EmiDetectors.Length; i++)
            {
                if (det == EmiDetectors[i])
                {
                    isIn = true;
                }
            }

            return isIn;
        }        

		/// <summary>
		/// Walks the bargraph state array and reads a detector only for traces whose state is true.
		/// It returns true at the first such trace whose detector appears in dets. An empty dets
		/// array, or no active trace, gives false. The loop bound is the size of the state array.
		/// </summary>
		public static bool IsDetectorActive(IDataDictionary data, Detector[] dets)
		{
			IEnumParameterArray detectorParams = data.SafeGet<IEnumParameterArray>(Names.BargraphDetector);
    		IBooleanParameterArray traceActiveParams = data.SafeGet<IBooleanParameterArray>(Names.BargraphState);

			int size = traceActiveParams.Size;
            for (int i = 0; i < size; i++)
            {
                if (traceActiveParams[i].Value)
                {
                    Detector det = (Detector)detectorParams[i].Value;
                    for (int j = 0; j < dets.Length; j++)
                    {
                        if (det == dets[j])
                        {
                            return true;
                        }
                    }

                }

            }

			return false;
		}

        /// <summary>
        /// Works like IsDetectorActive for a single detector: true as soon as any active bargraph
        /// trace uses emiOrPeakDetector.
        /// </summary>
        public static bool CheckIsDetectorActive(IDataDictionary data, Detector emiOrPeakDetector)
        {
            IEnumParameterArray detectorParams = data.SafeGet<IEnumParameterArray>(Names.BargraphDetector);
            IBooleanParameterArray traceActiveParams = data.SafeGet<IBooleanParameterArray>(Names.BargraphState);

            int size = traceActiveParams.Size;
            for (int i = 0; i < size; i++)
            {
                if (traceActiveParams[i].Value)
                {
                    Detector det = (Detector)detectorParams[i].Value;
                    if (det == emiOrPeakDetector)
                    {
                        return true;
                    }                   
                }
            }

            return false;
        }      

        /// <summary>
        /// Returns true only when the given detector is on some active trace and no active trace
        /// uses Q_Peak. Example: active traces Q_RMSAverage and Q_Peak, queried with Q_RMSAverage,
        /// give false. Queried with Q_Peak itself, the Q_Peak flag can never be set, so the result
        /// equals CheckIsDetectorActive.
        /// </summary>
        public static bool CheckNoQPDIsDetectorActive(IDataDictionary data, Detector emiOrPeakDetector)
        {
            bool thisDetectorActive = false;
            bool qpdActive = false;
            IEnumParameterArray detectorParams = data.SafeGet<IEnumParameterArray>(Names.BargraphDetector);
            IBooleanParameterArray traceActiveParams = data.SafeGet<IBooleanParameterArray>(Names.BargraphState);

            int size = traceActiveParams.Size;
            for (int i = 0; i < size; i++)
            {
                if (traceActiveParams[i].Value)
                {
                    Detector det = (Detector)detectorParams[i].Value;
                    if (det == emiOrPeakDetector)
                    {
                        thisDetectorActive = true;
                    }

                    // The second test keeps the queried detector from counting as its own blocking
                    // Q_Peak.
                    if (det == Detector.Q_Peak && det != emiOrPeakDetector)
                    {
                        qpdActive = true;
                    }
                }
            }

            if ((thisDetectorActive == true) && (qpdActive == false))
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Returns true only when emiOrPeakDetector is on some active trace and no active trace
        /// uses a different member of EmiOrPeakDetectors. Example: active Peak and Q_Average
        /// traces, queried with Peak, give false. The same setup with the Q_Average trace inactive
        /// gives true, because inactive traces are skipped.
        /// </summary>
        public static bool CheckNoOtherEmiOrPeakDetectorActive(IDataDictionary data, Detector emiOrPeakDetector)
        {
            bool thisDetectorActive = false;
            bool othersActive = false;
            IEnumParameterArray detectorParams = data.SafeGet<IEnumParameterArray>(Names.BargraphDetector);
            IBooleanParameterArray traceActiveParams = data.SafeGet<IBooleanParameterArray>(Names.BargraphState);

            int size = traceActiveParams.Size;
            for (int i = 0; i < size; i++)
            {
                if (traceActiveParams[i].Value)
                {
                    Detector det = (Detector)detectorParams[i].Value;
                    if (det == emiOrPeakDetector)
                    {
                        thisDetectorActive = true;
                    }
                    
                    if (IsDetectorEmiOrPeak(det) && det != emiOrPeakDetector)
                    {
                        othersActive = true;
                    } 
                }
            }

            if ((thisDetectorActive == true) && (othersActive == false))
            {
                return true;
            }

            return false;
        }
       
        /// <summary>
        /// Snaps the RBW parameter to an entry of the RBW table, then sets the Gaussian 3 dB RBW to
        /// the entry at the same index of the matching 3 dB table. The two tables are therefore
        /// treated as parallel by index. The standard parameter picks CISPR or MIL tables.
        /// </summary>
        public static void SetRbwToRbwxForEmi(IDataDictionary data)
        {
            IFrequencyParameter rbwParameter = data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            IFrequencyParameter rbwxParameter = data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw");
            EmcStandard emcStandardState = (EmcStandard)data.SafeGet<IEnumParameter>(Names.EmcStandard).Value;

            Hashtable platformTable = data.SafeGet<Hashtable>(Names.PlatformDatabase);

            double[] rbwxTable;   
            double[] rbwTable;

            // Under CISPR, the 3 dB table is picked from the RBW value before it is snapped. The
            // comparisons are exact double equality, so only the precise values 200 Hz, 9 kHz and
            // 120 kHz reach the band-specific tables.
            if (emcStandardState == EmcStandard.Q_Cispr16_1_1_2012)
            {
                if (rbwParameter.Value == 200 || rbwParameter.Value == 9e3) 
                {
                    rbwxTable = GetCispr3dbBandABRbwTable(data);
                }
                else if (rbwParameter.Value == 120e3)
                {
                    rbwxTable = GetCispr3dbBandCDRbwTable(data);
                }
                else
                {
                    rbwxTable = GetCispr3dbRbwTable(data);
                }
                      
                rbwTable = (double[])platformTable[Names.RbwCisprTable];
            }
            else
            {
                rbwxTable = (double[])platformTable[Names.RbwMil3dbTable];
                rbwTable = (double[])platformTable[Names.RbwMilTable];
            }

            // GetIndexOfRbwTable maps the current RBW onto a position in rbwTable. That position
            // is reused for the 3 dB table below.
            int index = RbwStepProvider.GetIndexOfRbwTable(rbwTable, rbwParameter.Value);           	            

            rbwParameter.Value = rbwTable[index];

            // The clamp keeps the shared index inside the 3 dB table, which can be shorter.
            // Example: index 5 with a four-entry rbwxTable reads entry 3.
            if (index >= (rbwxTable.Length - 1))
            {
                index = (rbwxTable.Length - 1);
            }
            else if (index < 0)
            {
                index = 0;
            }

            rbwxParameter.Value = rbwxTable[index];
        }

        /// <summary>
        /// Does the reverse of SetRbwToRbwxForEmi. It snaps the Gaussian 3 dB RBW into its table
        /// and derives the RBW from the same index. Under CISPR, the band-specific 3 dB table is
        /// chosen from the current RBW value before that value is overwritten.
        /// </summary>
        public static void SetRbwxToRbwForEmi(IDataDictionary data)
        {
            IFrequencyParameter rbwParameter = data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            IFrequencyParameter rbwxParameter = data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw");
            IEnumParameter emcStandardParameter = data.SafeGet<IEnumParameter>(Names.EmcStandard);

            Hashtable platformTable = data.SafeGet<Hashtable>(Names.PlatformDatabase);
            
            double[] rbwxTable;
            double[] rbwTable;

            if ((EmcStandard)emcStandardParameter.Value == EmcStandard.Q_Cispr16_1_1_2012)
            {
                if (rbwParameter.Value == 200 || rbwParameter.Value == 9e3)
                {
                    rbwxTable = GetCispr3dbBandABRbwTable(data);
                }
                else if (rbwParameter.Value == 120e3)
                {
                    rbwxTable = GetCispr3dbBandCDRbwTable(data);
                }
                else
                {
                    rbwxTable = GetCispr3dbRbwTable(data);
                }

                rbwTable = (double[])platformTable[Names.RbwCisprTable];
            }
            else
            {
                rbwxTable = (double[])platformTable[Names.RbwMil3dbTable];
                rbwTable = (double[])platformTable[Names.RbwMilTable];
            }

            // This time the index is looked up in the 3 dB table, and the same clamp then fits it
            // into the RBW table.
            int index = RbwStepProvider.GetIndexOfRbwTable(rbwxTable, rbwxParameter.Value);
        
            rbwxParameter.Value = rbwxTable[index];

            if (index >= (rbwTable.Length - 1))
            {
                index = (rbwTable.Length - 1);
            }
            else if (index < 0)
            {
                index = 0;
            }

            rbwParameter.Value = rbwTable[index];
        }
        
        /// <summary>
        /// Chooses the general CISPR 3 dB table by detector. Peak alone among the EMI and peak
        /// detectors selects the peak table, and Q_RMSAverage alone selects the RMS-average table.
        /// Any other mix, including none of them active, falls back to the default CISPR 3 dB
        /// table. Peak is tested first, so that order decides when both tests could apply.
        /// </summary>
        public static double[] GetCispr3dbRbwTable(IDataDictionary data)
        {
            double[] rbwxTable;
            Hashtable platformTable = data.SafeGet<Hashtable>(Names.PlatformDatabase);
            //Bandwidth (Limits) based on detector1: Peak, Average, Avg with peak limit      

            if (CheckNoOtherEmiOrPeakDetectorActive(data, Detector.Peak))
            {
                rbwxTable = (double[])platformTable[Names.RbwCisprPeak3dbTable];
            }
            else if (CheckNoOtherEmiOrPeakDetectorActive(data, Detector.Q_RMSAverage))
            {
                rbwxTable = (double[])platformTable[Names.RbwCisprRmsAvg3dbTable];
            }
            else
            {
                rbwxTable = (double[])platformTable[Names.RbwCispr3dbTable];
            }

            return rbwxTable;
        }

        /// <summary>
        /// Used for the 200 Hz and 9 kHz RBWs. Any active Q_Peak trace selects the peak 3 dB table,
        /// whatever else is active. Otherwise any active Q_RMSAverage selects the RMS-average
        /// table, and everything else uses the default table.
        /// </summary>
        public static double[] GetCispr3dbBandABRbwTable(IDataDictionary data)
        {
            double[] rbwxTable;
            Hashtable platformTable = data.SafeGet<Hashtable>(Names.PlatformDatabase);
            //Bandwidth (Limits) based on detector2: Peak, Average, Avg with peak limit      

            if (CheckIsDetectorActive(data, Detector.Q_Peak))
            {
                rbwxTable = (double[])platformTable[Names.RbwCisprPeak3dbTable];
            }
            else if (CheckIsDetectorActive(data, Detector.Q_RMSAverage))
            {
                rbwxTable = (double[])platformTable[Names.RbwCisprRmsAvg3dbTable];
            }
            else
            {
                rbwxTable = (double[])platformTable[Names.RbwCispr3dbTable];
            }

            return rbwxTable;
        }

        /// <summary>
        /// Used for the 120 kHz RBW. Peak alone among the EMI and peak detectors selects the peak
        /// table. Q_RMSAverage selects the RMS-average table only when no Q_Peak trace is active,
        /// so a Q_Average trace beside it does not prevent that choice. The default table covers
        /// the remaining cases.
        /// </summary>
        public static double[] GetCispr3dbBandCDRbwTable(IDataDictionary data)
        {
            double[] rbwxTable;           
            Hashtable platformTable = data.SafeGet<Hashtable>(Names.PlatformDatabase);
            //Bandwidth (Limits) based on detector3: Peak, Only Avg, IF Avg + Peak
            if (CheckNoOtherEmiOrPeakDetectorActive(data, Detector.Peak))
            {
                rbwxTable = (double[])platformTable[Names.RbwCisprPeak3dbTable];
            }
            else if (CheckNoQPDIsDetectorActive(data, Detector.Q_RMSAverage))
            {
                rbwxTable = (double[])platformTable[Names.RbwCisprRmsAvg3dbTable];
            }
            else
            {
                rbwxTable = (double[])platformTable[Names.RbwCispr3dbTable];
            }

            return rbwxTable;
        }

		/// <summary>
		/// Copies the trace update flags and the bargraph detectors into newly allocated arrays
		/// returned through the out parameters. Later edits to the returned arrays do not write
		/// back to the parameters.
		/// </summary>
		public static void FetchDetectorStateArrays(IDataDictionary data,
				out bool[] traceActive, out Detector[] detectors)
		{
			IEnumParameterArray<Detector> detParameters = (IEnumParameterArray<Detector>)data[Names.BargraphDetector];
			// The activity flags come from the "Trace Update" parameter, not the bargraph state
			// parameter used by the other detector queries.
			IBooleanParameterArray traceStateParams = data.SafeGet<IBooleanParameterArray>("Trace Update");

			bool[] traceActiveLocal = new bool[traceStateParams.Size];
			Detector[] detectorsLocal = new Detector[detParameters.Size];

            // The loop bound is the length of the trace flag array, and each index fills both
            // arrays.
            for (int i = 0; i < traceActiveLocal.Length; i++)
			{
				traceActiveLocal[i] = traceStateParams[i].Value;
				detectorsLocal[i] = detParameters[i].Value;
			}

			traceActive = traceActiveLocal;
			detectors = detectorsLocal;
		}

		/// <summary>
		/// make sure enables/disables are consistent.  If peak detector is enable/disable, make
		/// sure others are also.  Should never allow for split default detector legacy detector 
		/// relationships.  (EM enables only)
		/// </summary>
		public static void EnableEmiDetectors(bool enable, IDataDictionary data)
		{		
			IEnumParameter<Detector> legacyDetectorParam = data.SafeGet<IEnumParameter<Detector>>(Names.LegacyDetector);
			IEnumParameterArray<Detector> bargraphDetectorParams = data.SafeGet<IEnumParameterArray<Detector>>(Names.BargraphDetector);	

			// The legacy Q_Peak member serves as the reference. Work happens only when its Enabled
			// flag differs from the request, so a repeated call with the same value changes
			// nothing.
			Keysight.SA.Data.EnumMemberInfo memberInfo = legacyDetectorParam.GetEnumMemberInfo(Detector.Q_Peak);

			if (memberInfo.Enabled != enable)
			{
				// Sets all three EMI members together, on the legacy detector and on every
				// bargraph detector element, so they stay in step with the reference flag.
				memberInfo.Enabled = enable;
                legacyDetectorParam.GetEnumMemberInfo(Detector.Q_Average).Enabled = enable;
                legacyDetectorParam.GetEnumMemberInfo(Detector.Q_RMSAverage).Enabled = enable;

				for (int i = 0; i < bargraphDetectorParams.Size; i++)
				{
					bargraphDetectorParams[i].GetEnumMemberInfo(Detector.Q_Peak).Enabled = enable;
					bargraphDetectorParams[i].GetEnumMemberInfo(Detector.Q_Average).Enabled = enable;
					bargraphDetectorParams[i].GetEnumMemberInfo(Detector.Q_RMSAverage).Enabled = enable;
				}
			}
		}

        /// <summary>
        /// Turns the decimal text of c into superscript digits. Each character's offset from '0'
        /// (code 48) indexes the digit string, so 25 becomes superscript two followed by
        /// superscript five. Only digit characters have an entry, so c is expected to be
        /// non-negative.
        /// </summary>
        public static string ToSuper(int c)
        {
            string source1 = c.ToString();
            return new string(source1.Select<char, char>((Func<char, char>)(x => "⁰¹²³⁴⁵⁶⁷⁸⁹"[(int)x - 48])).ToArray<char>());
        }

        /// <summary>
        /// Maps digits in the same way as ToSuper, but into subscript digits. For example, 10
        /// becomes subscript one followed by subscript zero.
        /// </summary>
        public static string ToSubscript(int c)
        {
            string source1 = c.ToString();
            return new string(source1.Select<char, char>((Func<char, char>)(x => "₀₁₂₃₄₅₆₇₈₉"[(int)x - 48])).ToArray<char>());
        }

        /// <summary>
        /// Encodes the text as UTF-16 and converts it to ASCII bytes. The .NET ASCII encoding
        /// replaces characters outside the ASCII range with '?', so for example a superscript digit
        /// comes back as '?'.
        /// </summary>
        public static string ConvertUnicode(string unicodeString)
        {
            Encoding ascii = Encoding.ASCII;
            Encoding unicode = Encoding.Unicode;

            // Convert the string into a byte[]. 
            byte[] unicodeBytes = unicode.GetBytes(unicodeString);

            // Perform the conversion from one encoding to the other. 
            byte[] asciiBytes = Encoding.Convert(unicode, ascii, unicodeBytes);

            // Convert the new byte[] into a char[] and then into a string. 
            char[] asciiChars = new char[ascii.GetCharCount(asciiBytes, 0, asciiBytes.Length)];
            // The char buffer was sized with GetCharCount, so it exactly holds the decoded
            // characters.
            ascii.GetChars(asciiBytes, 0, asciiBytes.Length, asciiChars, 0);

            string asciiString = new string(asciiChars);

            return asciiString;
        }

        /// <summary>
        /// Uses the "N" numeric format, which adds group separators and rounds to nDecimal places
        /// in the current culture. Under en-US, 1234.5 with 2 gives "1,234.50".
        /// </summary>
        public static string DisplayNDecimal(double dbValue, int nDecimal)
        {
            return dbValue.ToString("N" + nDecimal);
        }        
    }

	/// <summary>
	/// Wraps the RBW mode boolean parameter as a dependency object through the base class.
	/// </summary>
	public class RbwModeDepInfo : DataObjDepInfo
	{
		public RbwModeDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>(Names.RbwMode))
		{
		}
	}

    /// <summary>
    /// Keeps each bargraph limit amplitude equal to the selected limit line's value at the center
    /// frequency. The use-limit-line value 0 means no line, and value n refers to limit line n-1.
    /// </summary>
    public class UseLimitLineDepInfo : ParameterArrayDepInfo
    {
        public UseLimitLineDepInfo(IDataDictionary data, BriroDor.Application.IMeasurement meas)
            : base(data, BriroDor.Names.UseLimitLine, m_superiors, "UseLimitLineDepInfo")
        {
            m_meas = meas;
            m_centerFreq = _data.SafeGet<IFrequencyParameter>("Center Frequency UI");
            m_bargraphLimitDisplay = _data.SafeGet<IBooleanParameterArray>(BriroDor.Names.BargraphLimitDisplay);
            m_bargraphLimitAmplitude = _data.SafeGet<IAmplitudeParameterArray>(BriroDor.Names.BargraphLimitAmplitude);
            m_useLimitLine = _data.SafeGet<IEnumParameterArray>(BriroDor.Names.UseLimitLine);
        }

        /// <summary>
        /// Example: a use-limit-line value of 2 gives limit line index 1. A value of 0 gives -1,
        /// and the method returns without changing anything. Otherwise it turns on that element's
        /// limit display and sets its amplitude from the measurement.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            int limLineIndex = (int)m_useLimitLine[indexThatChanged].Value - 1;

            // The index is computed before the null and active checks, but it is not used unless
            // those checks pass.
            if (m_meas == null || !m_meas.IsActive || limLineIndex == -1)
            {
                return;
            }

            m_bargraphLimitDisplay[indexThatChanged].Value = true;
            m_bargraphLimitAmplitude[indexThatChanged].Value = ((IEMIMeasurement)m_meas).GetLimitYAtFreq(limLineIndex, m_centerFreq.Value);
            // Set Limit display and corresponding limit amplitude
        }

        /// <summary>
        /// Recomputes the amplitude of every element that has a limit line selected. Unlike
        /// ElementFirstChanged, it does not touch the limit display flags. The loop bound is the
        /// size of the limit display array.
        /// </summary>
        public override void Adjust()
        {
            if (m_meas == null || !m_meas.IsActive)
            {
                return;
            }

            for (int i = 0; i < m_bargraphLimitDisplay.Size; i++)
            {
                if ((int)m_useLimitLine[i].Value != 0) // if a limit line is enabled
                {
                    int limLineIndex = (int)m_useLimitLine[i].Value - 1;
                    m_bargraphLimitAmplitude[i].Value = ((IEMIMeasurement)m_meas).GetLimitYAtFreq(limLineIndex, m_centerFreq.Value);
                    // set limit amplitude from the limit line at the center frequency
                }
            }
        }

        // Members
        BriroDor.Application.IMeasurement m_meas;
        private IFrequencyParameter m_centerFreq;
        private IBooleanParameterArray m_bargraphLimitDisplay;
        private IAmplitudeParameterArray m_bargraphLimitAmplitude;
        private IEnumParameterArray m_useLimitLine;
        /// <summary>
        /// Passed to the base as this dependency's superiors: the center-frequency UI dependency's
        /// type name and the per-MHz state name.
        /// </summary>
        private static string[] m_superiors = new string[] {typeof(EMICenterFrequencyUIDepInfo).Name, BriroDor.Measurements.EMI.Names.PerMHzState};
    }

    /// <summary>
    /// This class handles dependencies for upper limit change
    /// </summary>
    public class EmiUpperDepInfo : ParameterArrayDepInfo
    {
        private IBooleanParameterArray m_limitDisplay;
        private BriroDor.Application.IMeasurement m_meas;

        public EmiUpperDepInfo(IDataDictionary data, BriroDor.Application.IMeasurement meas)
            : base(data, Names.LimitUpper, m_sups, "UpperDepInfo")
        {
            m_meas = meas;
            m_limitDisplay = data.SafeGet<IBooleanParameterArray>(Names.LimitDisplay);
        }

        /// <summary>
        /// Runs the base handling first. It then turns on the matching limit display only when the
        /// measurement is active and no state recall is in progress, so recalled display settings
        /// are not overridden.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            if (!m_meas.ParentApplication.IsStateRecalling && m_meas.IsActive)
            {
                m_limitDisplay[indexThatChanged].Value = true;
            }
        }

        // In case of per mhz limit, make sure limits cross correctly before entering limit crossing checks
        public override void Adjust()
        {
            // The swap runs only while the measurement is active. This keeps the upper and lower
            // limits ordered before any limit crossing checks.
            if (m_meas.IsActive)
            {
                PerMHzUtilities.SwapLimitsIfNeeded((IDataDictionary)_data);
            }
        }

        private static string[] m_sups = new string[] { BriroDor.Measurements.EMI.Names.PerMHzState };
    }

    /// <summary>
    /// Offers the same detector queries as StateHelpersBase, plus a CISPR 3 dB table lookup that
    /// takes an explicit detector instead of scanning the traces.
    /// </summary>
    public class EmiStateHelper
    {
        public static readonly Detector[] EmiDetectors = { Detector.Q_Peak, Detector.Q_Average, Detector.Q_RMSAverage };

        /// <summary>
        /// Returns true as soon as any active bargraph trace uses det. It returns false when no
        /// trace is active.
        /// </summary>
        public static bool IsCertainDetectorActive(IDataDictionary data, Detector det)
        {
            IBooleanParameterArray traceActiveParams = data.SafeGet<IBooleanParameterArray>(Names.BargraphState);
            IEnumParameterArray detectorParams = data.SafeGet<IEnumParameterArray>(Names.BargraphDetector);

            for (int i = 0; i < traceActiveParams.Size; i++)
            {
                if (traceActiveParams[i].Value)
                {
                    Detector det1 = (Detector)detectorParams[i].Value;
                    if (det1 == det)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true when any active bargraph trace uses one of the three EMI detectors. This
        /// matches StateHelpersBase.AnyEmiDetector.
        /// </summary>
        public static bool IsAnyEmiDetectorActive(IDataDictionary data)
        {
            IBooleanParameterArray traceActiveParams = data.SafeGet<IBooleanParameterArray>(Names.BargraphState);
            IEnumParameterArray detectorParams = data.SafeGet<IEnumParameterArray>(Names.BargraphDetector);

            for (int i = 0; i < traceActiveParams.Size; i++)
            {
                if (traceActiveParams[i].Value)
                {
                    Detector det1 = (Detector)detectorParams[i].Value;
                    for (int j = 0; j < EmiDetectors.Length; j++)
                    {
                        if (det1 == EmiDetectors[j])
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Chooses the table from the detector argument alone: Peak gives the peak 3 dB table,
        /// RMSAverage gives the RMS-average table, and any other value gives the default CISPR 3 dB
        /// table.
        /// </summary>
        public static double[] GetCispr3dbRbwTable(IDataDictionary data, DetectorMAM det)
        {
            double[] rbwxTable;            
            Hashtable platformTable = data.SafeGet<Hashtable>(Names.PlatformDatabase);            
            //Bandwidth (Limits) based on determinator: Peak, CAverage, Avg with peak limit
            if (det == DetectorMAM.Peak)
            {
                rbwxTable = (double[])platformTable[Names.RbwCisprPeak3dbTable];
            }
            else if (det == DetectorMAM.RMSAverage)
            {
                rbwxTable = (double[])platformTable[Names.RbwCisprRmsAvg3dbTable];                
            }
            else
            {
                rbwxTable = (double[])platformTable[Names.RbwCispr3dbTable];                
            }

            return rbwxTable;
        }
    }
}
