namespace Keysight.SA.Measurements.PAvT
{
    using BriroDor.InstInterfaces;
    using BriroDor.Measurements;
    using Keysight.SA.Data;

    /// <summary>
    /// This class is used to convert from raw results to formatted results. The number of points and time are the two
    /// that were part of the initial data set. The phase and amplitude results could be refactored to use their own data
    /// objects after it has been decided how those results will be displayed, but for now this will work just fine.
    /// </summary>
    public class PAvTResultUtils
    {
        #region Data Members
        // statically created time and amplitude data object to use for converting data into formatted time strings
        private static TimeParameter _dummyTimeParamter;
        /// <summary>
        /// Shared by every call in the process. Each Get method overwrites its Value just before
        /// reading FormattedValue, so the parameter holds only the last value formatted.
        /// </summary>
        private static RelativeAmplitudeParameter _dummyRelAmpParamter;
        private static DoubleParameter _dummyPhaseParamter;
        #endregion // end of - Data Members

        #region Methods - Constructors
        /// <summary>
        /// Create the dummy parameters and set the appropriate format strings for each of the parameters
        /// </summary>
        static PAvTResultUtils()
        {
            // These parameters are created once when the type is first used, so the formatting
            // methods never build new parameter objects.
            PAvTResultUtils._dummyTimeParamter = new TimeParameter();
            PAvTResultUtils._dummyRelAmpParamter = new RelativeAmplitudeParameter();
            PAvTResultUtils._dummyPhaseParamter = new DoubleParameter();
            // The phase parameter has no unit-aware formatting of its own, so it gets an explicit
            // format string that matches the one on the "InitPhase" result parameter.
            _dummyPhaseParamter.FormatString = "{0:A5}";
        }
        #endregion // end of - Methods - Constructors

        #region Methods
        /// <summary>
        /// Get the list of Initial Phase and initial Amplitude from the data dictionary.  This is used to remove the
        /// need for a DoubleListParameter since there are currently no other uses for it.
        /// </summary>
        /// <param name="dict">Data dictionary used to retrieve the actual parameters from</param>
        /// <returns>{double initial Phase; double initial amp}</returns>
        public static SAListValue<float> GetInitialPhaseAndAmplitude(IDataDictionary dict)
        {
            // Order is fixed: index 0 is the initial phase and index 1 is the initial amplitude.
            // Both doubles are narrowed to float.
            float[] retVal = { (float)dict.SafeGet<IDoubleParameter>("InitPhase").Value, (float)dict.SafeGet<IAmplitudeParameter>("InitAmplitude").Value };
            return new SAListValue<float>(retVal);
        }

        /// <summary>
        /// Retrieve the single List Value that contains both the PAvT time results and the phase and amplitude results
        /// </summary>
        /// <param name="dict">Data dictionary to get the results from</param>
        /// <returns>{float fTime1; float fPhase1; float fAmp1; float fTime2; float fPhase2; float fAmp2; ...}</returns>
        public static NativeSingleListValue GetPAvTResultsList(IDataDictionary dict)
        {
            NativeSingleListValue time  = dict.SafeGet<NativeSingleListParameter>("TimeResults").Value;
            NativeSingleListValue phase = dict.SafeGet<NativeSingleListParameter>("PhaseResults").Value;
            NativeSingleListValue amp   = dict.SafeGet<NativeSingleListParameter>("AmplitudeResults").Value;

            // The time list sets the point count. The phase and amplitude lists must hold at least
            // this many entries, or the indexing below throws.
            int length = time.Length;
            // Three floats per point. For example, 2 points give 6 entries: t1, p1, a1, t2, p2,
            // a2. Zero points give an empty list.
            float[] combinedResults = new float[length * 3];   // will be interlieved as t1, p1, a1, t2, p2, a2 ...

            for (int i = 0; i < length; i++)
            {
                // The stride is 3, so point i takes slots 3i to 3i+2. Any reader of this list must
                // use the same order.
                combinedResults[3 * i]     = time[i];
                combinedResults[3 * i + 1] = phase[i];
                combinedResults[3 * i + 2] = amp[i];
            }
            
            return new NativeSingleListValue(combinedResults);
        }

        /// <summary>
        /// Retrieve the formatted time results data from the provided dictionary.  The formatting is dependent on the 
        /// DataSizer results, so it will scale properly for all values between GetTimeResultLowerBound() and GetTimeResultUpperBound();
        /// </summary>
        /// <param name="dict">Dictionary to retrieve vales from</param>
        /// <param name="index">Time index to get the formatted value for</param>
        public static string GetFormattedTimeResults(IDataDictionary dict, int index)
        {
            NativeSingleListValue results = dict.SafeGet<NativeSingleListParameter>("TimeResults").Value;
            // The index must be within the time list. The formatted text then follows the
            // TimeParameter's own scaling and units.
            _dummyTimeParamter.Value = results[index];
            return _dummyTimeParamter.FormattedValue;
        }

        /// <summary>
        /// Retrieve the formatted amplitude results data from the provided dictionary.  The formatting is dependent on the 
        /// DataSizer results, so it will scale properly for all values between GetAmplitudeResultLowerBound() and GetAmplitudeResultUpperBound();
        /// </summary>
        /// <param name="dict">Dictionary to retrieve vales from</param>
        /// <param name="index">Amplitude index to get the formatted value for</param>
        public static string GetFormattedRelAmpResults(IDataDictionary dict, int index)
        {
            NativeSingleListValue results = dict.SafeGet<NativeSingleListParameter>("AmplitudeResults").Value;
            // The value is interpreted as a relative amplitude, so it is formatted without an
            // absolute dBm unit.
            _dummyRelAmpParamter.Value = results[index];
            return _dummyRelAmpParamter.FormattedValue;
        }

        /// <summary>
        /// Retrieve the formatted phase results data from the provided dictionary.  The formatting is dependent on the 
        /// DataSizer results, so it will scale properly for all values between GetPhaseResultLowerBound() and GetPhaseResultUpperbound();
        /// </summary>
        /// <param name="dict">Dictionary to retrieve vales from</param>
        /// <param name="index">Phase index to get the formatted value for</param>
        public static string GetFormattedPhaseResults(IDataDictionary dict, int index)
        {
            NativeSingleListValue results = dict.SafeGet<NativeSingleListParameter>("PhaseResults").Value;
            // The formatting comes from the "{0:A5}" string set in the static constructor.
            _dummyPhaseParamter.Value = results[index];
            return _dummyPhaseParamter.FormattedValue;
        }

        #endregion // end of - Methods
    }
}
