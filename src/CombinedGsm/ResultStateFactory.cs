/*
 * Builds the result objects that a combined GSM measurement fills with its numbers and traces.
 * They fall into four groups: per-slot phase/frequency error and EDGE EVM results (MA),
 * power-versus-time (PVT) results, ORFS offset results, and a zero-span trace with harmonics. The
 * constructor runs one define method per group. Each method creates typed parameter arrays and
 * gives each one a key, a size, a default, a save/recall type and, where needed, a display format
 * for every element. The PVT and ORFS methods also add each array to the supplied data dictionary
 * under its key, with one array per index and keys ending in _0 to _7. The MA and Evvador methods
 * only assign the fields. No code here reads or changes a result value after construction.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CombinedGsm
{
   
    /// <summary>
    /// An empty designer category keeps Visual Studio from opening this class in a designer view.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class ResultStateFactory : BriroDor.Application.StateFactoryBase
    {
        #region   Member Variables
        /// <summary>
        /// Trace list of doubles with 26 entries under the key ResultTraceArray.
        /// DefineDataObjectsMA creates it next to a float list of the same size.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;
        /// <summary>
        /// Float counterpart of m_traceArray, also sized 26, under its own key so the two lists can
        /// be told apart.
        /// </summary>
        private SAListParameterArray<float> m_traceArrayFloat;
        /// <summary>
        /// Integer trace length for the RF envelope. It has a lower bound of 0 and starts at that
        /// bound.
        /// </summary>
        private IIntParameter m_RfEnvTraceLength;
        /// <summary>
        /// Double that starts at 10.0. Unlike m_RfEnvTraceLength, it has no bound set.
        /// </summary>
        private IDoubleParameter m_MaxRfEnvPower;
        /// <summary>
        /// Amplitude displayed in dBm with two decimals. It starts at 10.0, the same default as
        /// m_MaxRfEnvPower.
        /// </summary>
        private IAmplitudeParameter m_YRefValue;
        /// <summary>
        /// The PFER fields from here through m_PferDetectedTsc each hold one value per slot.
        /// Average and maximum variants exist for each quantity, and each pair shares a type, a
        /// default and a format.
        /// </summary>
        private IDoubleParameterArray m_PferAvgRmsPhaseError;
        private IDoubleParameterArray m_PferAvgPeakPhaseError;
        private IDoubleParameterArray m_PferAvgPeakPhaseSymbol;
        private IFrequencyParameterArray m_PferAvgFrequencyError;
        private IDoubleParameterArray m_PferAvgIqOffset;
        private ITimeParameterArray m_PferAvgT0OffsetTime;
        /// <summary>
        /// Maximum-valued counterparts of the average PFER fields above, declared in the same order
        /// as their average partners.
        /// </summary>
        private IDoubleParameterArray m_PferMaxRmsPhaseError;
        private IDoubleParameterArray m_PferMaxPeakPhaseError;
        private IDoubleParameterArray m_PferMaxPeakPhaseSymbol;
        private IFrequencyParameterArray m_PferMaxFrequencyError;
        private IDoubleParameterArray m_PferMaxIqOffset;
        private ITimeParameterArray m_PferMaxT0OffsetTime;
        /// <summary>
        /// Per-slot training sequence code found by auto detection. It uses the same eight-slot
        /// layout as the other PFER results.
        /// </summary>
        private IDoubleParameterArray m_PferDetectedTsc;
        /// <summary>
        /// The EDGE fields from here through m_EdgeAMPMOffsetSym use the same one-element-per-slot
        /// layout as the PFER fields, with eight elements each.
        /// </summary>
        private IDoubleParameterArray m_EdgeEvm95th;
        private IDoubleParameterArray m_EdgeEvmRms;
        private IDoubleParameterArray m_EdgeEvmRmsMax;
        private IDoubleParameterArray m_EdgeEvmPeak;
        private IDoubleParameterArray m_EdgeEvmPeakMax;
        private IDoubleParameterArray m_EdgeEvmPeakSym;
        private IDoubleParameterArray m_EdgeMagErr;
        private IDoubleParameterArray m_EdgeMagErrMax;
        private IDoubleParameterArray m_EdgeMagPeak;
        private IDoubleParameterArray m_EdgeMagPeakMax;
        private IDoubleParameterArray m_EdgePhaseErr;
        private IDoubleParameterArray m_EdgePhaseErrMax;
        private IDoubleParameterArray m_EdgePhasePeak;
        private IDoubleParameterArray m_EdgePhasePeakMax;
        private IFrequencyParameterArray m_EdgeFreqErr;
        private IFrequencyParameterArray m_EdgeFreqErrMax;
        private IDoubleParameterArray m_EdgeIqOffset;
        private IDoubleParameterArray m_EdgeAmpDroop;
        private ITimeParameterArray m_EdgeT0Offset;
        private ITimeParameterArray m_EdgeAMPMOffset;
        private IDoubleParameterArray m_EdgeTsc;
        private IDoubleParameterArray m_EdgeT0OffsetSym;
        private IDoubleParameterArray m_EdgeAMPMOffsetSym;
        /// <summary>
        /// The PVT fields from here through m_CurrentMinPwr are arrays of eight parameter arrays,
        /// and the outer index matches the key suffix. Inner arrays hold 2 booleans for group
        /// results and 16 elements for everything else.
        /// </summary>
        private IBooleanParameterArray[] m_PvtGroupResult;
        private IIntParameterArray[] m_PvtTestResult;
        private IIntParameterArray[] m_EachOffsetSamples;
        private IIntParameterArray[] m_1stErrorPoint;
        private ITimeParameterArray[] m_1stErrorTime;
        /// <summary>
        /// PVT traces: the measured trace, then the upper and lower limit masks. Each outer array
        /// holds eight lists of 16 float entries.
        /// </summary>
        private SAListParameterArray<float>[] m_PvTResultTrace;
        private SAListParameterArray<float>[] m_UpperLimitMaskTrace;
        private SAListParameterArray<float>[] m_LowerLimitMaskTrace;
        /// <summary>
        /// PVT power values in dBm. Every element is bounded to -999 through 999.
        /// </summary>
        private IAmplitudeParameterArray[] m_AveragedPwr;
        private IAmplitudeParameterArray[] m_CurrentMaxPwr;
        private IAmplitudeParameterArray[] m_CurrentMinPwr;
        /// <summary>
        /// The ORFS fields from here through m_multiOffsetTransUpperDeltaResults cover modulation
        /// and transient results on the lower and upper side. Each side and kind is stored as
        /// relative (dB), absolute (dBm) and delta (dB) values, in eight arrays of 15 elements
        /// apiece.
        /// </summary>
        private IRelativeAmplitudeParameterArray[] m_multiOffsetModLowerRelResults;
        private IAmplitudeParameterArray[] m_multiOffsetModLowerAbsResults;
        private IRelativeAmplitudeParameterArray[] m_multiOffsetModLowerDeltaResults;
        private IRelativeAmplitudeParameterArray[] m_multiOffsetModUpperRelResults;
        private IAmplitudeParameterArray[] m_multiOffsetModUpperAbsResults;
        private IRelativeAmplitudeParameterArray[] m_multiOffsetModUpperDeltaResults;
        private IRelativeAmplitudeParameterArray[] m_multiOffsetTransLowerRelResults;
        private IAmplitudeParameterArray[] m_multiOffsetTransLowerAbsResults;
        private IRelativeAmplitudeParameterArray[] m_multiOffsetTransLowerDeltaResults;
        private IRelativeAmplitudeParameterArray[] m_multiOffsetTransUpperRelResults;
        private IAmplitudeParameterArray[] m_multiOffsetTransUpperAbsResults;
        private IRelativeAmplitudeParameterArray[] m_multiOffsetTransUpperDeltaResults;
        /// <summary>
        /// Trace list of doubles with a single entry under the key ZeroSpanTrace.
        /// </summary>
        private SAListParameterArray<double> m_zeroSpanTraceArray;
        /// <summary>
        /// Ten harmonic results. Each starts as NaN rather than as a numeric default.
        /// </summary>
        private IDoubleParameterArray m_harmonicsResults;
        #endregion

        #region   Constructor
        /// <summary>
        /// Creates and configures every result object in four steps and passes the fixed name
        /// "ResultStateFactory" to the base class. The dictionary is handed to the PVT, ORFS and
        /// Evvador steps. Across the PVT and ORFS steps it receives 184 entries: 11 PVT kinds times
        /// 8 gives 88, and 12 ORFS kinds times 8 gives 96.
        /// </summary>
        public ResultStateFactory(IDataDictionary data)
            : base("ResultStateFactory")
        {
            // The MA step takes no dictionary. Its objects are reachable only through the fields
            // it assigns.
            DefineDataObjectsMA();
            // The steps assign separate fields. Their call order matters only for the order in
            // which keys are added to data: all 88 PVT keys go in before any ORFS key.
            DefineDataObjectsPvt(data);
            DefineDataObjectsOrfs(data);
            DefineDataObjectsEvvador(data);
        }
        #endregion

        #region MA Data Objects         
        /* ===================================================================
         * Define the data objects needed be MA. 
         * ===================================================================
         */

        private void DefineDataObjectsMA()
        {


            // Trace lists in this file use the zero value of SaveRecallType, via
            // default(SaveRecallType). Scalar results and result arrays instead name
            // SaveRecallType.ParameterHasNotChanged.
            m_traceArray = new SAListParameterArray<double>();
            m_traceArray.Key = "ResultTraceArray";
            m_traceArray.Size = 26;
            m_traceArray.SaveRecallType = default(SaveRecallType);

            // Same layout as m_traceArray, but with float elements. The 26-entry size is repeated
            // as a literal, so both sizes must be changed together if they are meant to match.
            m_traceArrayFloat = new SAListParameterArray<float>();
            m_traceArrayFloat.Key = "ResultTraceArrayFloat";
            m_traceArrayFloat.Size = 26;
            m_traceArrayFloat.SaveRecallType = default(SaveRecallType);



            // Lower bound and default are both 0, so the starting value lies exactly on the bound.
            m_RfEnvTraceLength = new IntParameter();
            m_RfEnvTraceLength.Key = "RfEnvTraceLength";
            m_RfEnvTraceLength.MinValue = 0;
            m_RfEnvTraceLength.DefaultValue = 0;
            // Copies the default into the live value, so the first read returns 0 whatever initial
            // state the parameter type has. The next two scalars use the same pattern.
            m_RfEnvTraceLength.Value = m_RfEnvTraceLength.DefaultValue;
            m_RfEnvTraceLength.SaveRecallType = SaveRecallType.ParameterHasNotChanged;

            // Only a default is set here, with no minimum or maximum, so any double is accepted
            // later.
            m_MaxRfEnvPower = new DoubleParameter();
            m_MaxRfEnvPower.Key = "MaxRfEnvPower";
            m_MaxRfEnvPower.DefaultValue = 10.0;
            m_MaxRfEnvPower.Value = m_MaxRfEnvPower.DefaultValue;
            m_MaxRfEnvPower.SaveRecallType = SaveRecallType.ParameterHasNotChanged;


            // Amplitude reference value. It starts at 10.0 through the same copy-from-default step
            // as the two scalars above.
            m_YRefValue = new AmplitudeParameter();
            m_YRefValue.Key = "YRefValue";
            m_YRefValue.DefaultValue = 10.0;
            m_YRefValue.Value = m_YRefValue.DefaultValue;
            // Read as a .NET composite format, a value of 10.0 renders as "10.00dBm": two fixed
            // decimals followed by the literal unit text.
            m_YRefValue.FormatString = "{0:F2}dBm";
            m_YRefValue.SaveRecallType = SaveRecallType.ParameterHasNotChanged;

            // Size must be set before the loop below, because the loop runs to Size and indexes
            // elements 0 through 7. Every element then allows NaN, so a slot can carry NaN as well
            // as the -999.0 default.
            m_PferAvgRmsPhaseError = new DoubleParameterArray();
            m_PferAvgRmsPhaseError.Key = "Average RMS Phase Error";
            m_PferAvgRmsPhaseError.Size = 8;//max number of slot, should not be changed.
            m_PferAvgRmsPhaseError.DefaultValue = -999.0;
            m_PferAvgRmsPhaseError.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            // Visits each of the eight slot elements and sets per-element flags. The array-level
            // settings above do not include them.
            for (int i = 0; i < m_PferAvgRmsPhaseError.Size; i++)
            {
                m_PferAvgRmsPhaseError[i].NanAllowed = true;
                // Fixed-point with two decimals. For example, 1.256 renders as "1.26" and -999.0
                // as "-999.00".
                m_PferAvgRmsPhaseError[i].FormatString = "{0:F2}";
            }

            // Same shape as m_PferAvgRmsPhaseError. Only the key differs: eight slots, -999.0
            // default, NaN allowed, two decimals.
            m_PferAvgPeakPhaseError = new DoubleParameterArray();
            m_PferAvgPeakPhaseError.Key = "Average Peak Phase Error";
            m_PferAvgPeakPhaseError.Size = 8;//max number of slot, should not be changed.
            m_PferAvgPeakPhaseError.DefaultValue = -999.0;
            m_PferAvgPeakPhaseError.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_PferAvgPeakPhaseError.Size; i++)
            {
                m_PferAvgPeakPhaseError[i].NanAllowed = true;
                m_PferAvgPeakPhaseError[i].FormatString = "{0:F2}";
            }

            // Symbol position of the peak phase error. It uses the same double layout and
            // two-decimal format as the error values themselves.
            m_PferAvgPeakPhaseSymbol = new DoubleParameterArray();
            m_PferAvgPeakPhaseSymbol.Key = "Average Peak Phase Error Symbol Position";
            m_PferAvgPeakPhaseSymbol.Size = 8;//max number of slot, should not be changed.
            m_PferAvgPeakPhaseSymbol.DefaultValue = -999.0;
            m_PferAvgPeakPhaseSymbol.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_PferAvgPeakPhaseSymbol.Size; i++)
            {
                m_PferAvgPeakPhaseSymbol[i].NanAllowed = true;
                m_PferAvgPeakPhaseSymbol[i].FormatString = "{0:F2}";
            }

            // Frequency arrays start at -9.99e+09 rather than -999.0. Each element uses the A5
            // format with a literal Hz suffix.
            m_PferAvgFrequencyError = new FrequencyParameterArray();
            m_PferAvgFrequencyError.Key = "Average Frequency Error";
            m_PferAvgFrequencyError.Size = 8;//max number of slot, should not be changed.
            m_PferAvgFrequencyError.DefaultValue = -9.99e+09;
            m_PferAvgFrequencyError.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_PferAvgFrequencyError.Size; i++)
            {
                m_PferAvgFrequencyError[i].NanAllowed = true;
                m_PferAvgFrequencyError[i].FormatString = "{0:A5}Hz";
            }

            // Average I/Q origin offset per slot. It uses the shared double pattern: eight
            // elements, -999.0 default, NaN allowed, two decimals.
            m_PferAvgIqOffset = new DoubleParameterArray();
            m_PferAvgIqOffset.Key = "Average I/Q Origin Offset";
            m_PferAvgIqOffset.Size = 8;//max number of slot, should not be changed.
            m_PferAvgIqOffset.DefaultValue = -999.0;
            m_PferAvgIqOffset.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_PferAvgIqOffset.Size; i++)
            {
                m_PferAvgIqOffset[i].NanAllowed = true;
                m_PferAvgIqOffset[i].FormatString = "{0:F2}";
            }

            // Time array for the average T0 offset. Its elements use the A6 format followed by a
            // literal "s".
            m_PferAvgT0OffsetTime = new TimeParameterArray();
            m_PferAvgT0OffsetTime.Key = "Average T0 Offset";
            m_PferAvgT0OffsetTime.Size = 8;//max number of slot, should not be changed.
            m_PferAvgT0OffsetTime.DefaultValue = -999.0;
            m_PferAvgT0OffsetTime.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_PferAvgT0OffsetTime.Size; i++)
            {
                m_PferAvgT0OffsetTime[i].NanAllowed = true;
                m_PferAvgT0OffsetTime[i].FormatString = "{0:A6}s";
            }

            // First of the maximum-valued PFER arrays. Each one copies the default, NaN flag and
            // format of its average counterpart, so a change to one should be mirrored in the
            // other.
            m_PferMaxRmsPhaseError = new DoubleParameterArray();
            m_PferMaxRmsPhaseError.Key = "Maximum RMS Phase Error";
            m_PferMaxRmsPhaseError.Size = 8;//max number of slot, should not be changed.
            m_PferMaxRmsPhaseError.DefaultValue = -999.0;
            m_PferMaxRmsPhaseError.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_PferMaxRmsPhaseError.Size; i++)
            {
                m_PferMaxRmsPhaseError[i].NanAllowed = true;
                m_PferMaxRmsPhaseError[i].FormatString = "{0:F2}";
            }

            // Maximum peak phase error per slot. It keeps the same settings as
            // m_PferAvgPeakPhaseError.
            m_PferMaxPeakPhaseError = new DoubleParameterArray();
            m_PferMaxPeakPhaseError.Key = "Maximum Peak Phase Error";
            m_PferMaxPeakPhaseError.Size = 8;//max number of slot, should not be changed.
            m_PferMaxPeakPhaseError.DefaultValue = -999.0;
            m_PferMaxPeakPhaseError.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_PferMaxPeakPhaseError.Size; i++)
            {
                m_PferMaxPeakPhaseError[i].NanAllowed = true;
                m_PferMaxPeakPhaseError[i].FormatString = "{0:F2}";
            }

            // Maximum-side symbol position. It keeps the same settings as
            // m_PferAvgPeakPhaseSymbol.
            m_PferMaxPeakPhaseSymbol = new DoubleParameterArray();
            m_PferMaxPeakPhaseSymbol.Key = "Maximum Peak Phase Error Symbol Position";
            m_PferMaxPeakPhaseSymbol.Size = 8;//max number of slot, should not be changed.
            m_PferMaxPeakPhaseSymbol.DefaultValue = -999.0;
            m_PferMaxPeakPhaseSymbol.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_PferMaxPeakPhaseSymbol.Size; i++)
            {
                m_PferMaxPeakPhaseSymbol[i].NanAllowed = true;
                m_PferMaxPeakPhaseSymbol[i].FormatString = "{0:F2}";
            }

            // Maximum frequency error. Like the average array, it starts at -9.99e+09 and displays
            // with A5 plus "Hz".
            m_PferMaxFrequencyError = new FrequencyParameterArray();
            m_PferMaxFrequencyError.Key = "Maximum Frequency Error";
            m_PferMaxFrequencyError.Size = 8;//max number of slot, should not be changed.
            m_PferMaxFrequencyError.DefaultValue = -9.99e+09;
            m_PferMaxFrequencyError.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_PferMaxFrequencyError.Size; i++)
            {
                m_PferMaxFrequencyError[i].NanAllowed = true;
                m_PferMaxFrequencyError[i].FormatString = "{0:A5}Hz";
            }

            // Maximum I/Q origin offset. It keeps the same settings as m_PferAvgIqOffset.
            m_PferMaxIqOffset = new DoubleParameterArray();
            m_PferMaxIqOffset.Key = "Maximum I/Q Origin Offset";
            m_PferMaxIqOffset.Size = 8;//max number of slot, should not be changed.
            m_PferMaxIqOffset.DefaultValue = -999.0;
            m_PferMaxIqOffset.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_PferMaxIqOffset.Size; i++)
            {
                m_PferMaxIqOffset[i].NanAllowed = true;
                m_PferMaxIqOffset[i].FormatString = "{0:F2}";
            }

            // Maximum T0 offset as a time array. It uses the A6 format with "s", as the average
            // array does.
            m_PferMaxT0OffsetTime = new TimeParameterArray();
            m_PferMaxT0OffsetTime.Key = "Maximum T0 Offset";
            m_PferMaxT0OffsetTime.Size = 8;//max number of slot, should not be changed.
            m_PferMaxT0OffsetTime.DefaultValue = -999.0;
            m_PferMaxT0OffsetTime.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_PferMaxT0OffsetTime.Size; i++)
            {
                m_PferMaxT0OffsetTime[i].NanAllowed = true;
                m_PferMaxT0OffsetTime[i].FormatString = "{0:A6}s";
            }

            // The key here is a compact identifier, TscAutoDetected, unlike the spaced descriptive
            // keys of the PFER arrays above. Lookups must use the exact string.
            m_PferDetectedTsc = new DoubleParameterArray();
            m_PferDetectedTsc.Key = "TscAutoDetected";
            m_PferDetectedTsc.Size = 8;//max number of slot, should not be changed.
            m_PferDetectedTsc.DefaultValue = -999.0;
            m_PferDetectedTsc.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_PferDetectedTsc.Size; i++)
            {
                m_PferDetectedTsc[i].NanAllowed = true;
                // Uses the "{0:D}" format, where the other PFER arrays use two-decimal fixed
                // point.
                m_PferDetectedTsc[i].FormatString = "{0:D}";
            }

            //This group is for Edge Evm
            m_EdgeEvm95th = new DoubleParameterArray();
            // Start of the EDGE EVM group. These keys are compact identifiers, and any lookup must
            // use these exact strings.
            m_EdgeEvm95th.Key = "EdgeEvm95th";
            m_EdgeEvm95th.Size = 8;//max number of slot, should not be changed.
            m_EdgeEvm95th.DefaultValue = -999.0;
            m_EdgeEvm95th.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgeEvm95th.Size; i++)
            {
                m_EdgeEvm95th[i].NanAllowed = true;
                m_EdgeEvm95th[i].FormatString = "{0:F2}";
            }

            // RMS EVM per slot, paired with m_EdgeEvmRmsMax below. Both start at -999.0 and use
            // two decimals.
            m_EdgeEvmRms = new DoubleParameterArray();
            m_EdgeEvmRms.Key = "EdgeEvmRms";
            m_EdgeEvmRms.Size = 8;//max number of slot, should not be changed.
            m_EdgeEvmRms.DefaultValue = -999.0;
            m_EdgeEvmRms.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgeEvmRms.Size; i++)
            {
                m_EdgeEvmRms[i].NanAllowed = true;
                m_EdgeEvmRms[i].FormatString = "{0:F2}";
            }

            // Maximum-valued partner of m_EdgeEvmRms, with identical settings.
            m_EdgeEvmRmsMax = new DoubleParameterArray();
            m_EdgeEvmRmsMax.Key = "EdgeEvmRmsMax";
            m_EdgeEvmRmsMax.Size = 8;//max number of slot, should not be changed.
            m_EdgeEvmRmsMax.DefaultValue = -999.0;
            m_EdgeEvmRmsMax.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgeEvmRmsMax.Size; i++)
            {
                m_EdgeEvmRmsMax[i].NanAllowed = true;
                m_EdgeEvmRmsMax[i].FormatString = "{0:F2}";
            }

            // Peak EVM per slot, paired with m_EdgeEvmPeakMax and the symbol index in
            // m_EdgeEvmPeakSym.
            m_EdgeEvmPeak = new DoubleParameterArray();
            m_EdgeEvmPeak.Key = "EdgeEvmPeak";
            m_EdgeEvmPeak.Size = 8;//max number of slot, should not be changed.
            m_EdgeEvmPeak.DefaultValue = -999.0;
            m_EdgeEvmPeak.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgeEvmPeak.Size; i++)
            {
                m_EdgeEvmPeak[i].NanAllowed = true;
                m_EdgeEvmPeak[i].FormatString = "{0:F2}";
            }

            // Maximum-valued partner of m_EdgeEvmPeak, with identical settings.
            m_EdgeEvmPeakMax = new DoubleParameterArray();
            m_EdgeEvmPeakMax.Key = "EdgeEvmPeakMax";
            m_EdgeEvmPeakMax.Size = 8;//max number of slot, should not be changed.
            m_EdgeEvmPeakMax.DefaultValue = -999.0;
            m_EdgeEvmPeakMax.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgeEvmPeakMax.Size; i++)
            {
                m_EdgeEvmPeakMax[i].NanAllowed = true;
                m_EdgeEvmPeakMax[i].FormatString = "{0:F2}";
            }

            // Symbol index for the EVM peak. It is stored as a double and shown with two decimals,
            // like the values around it.
            m_EdgeEvmPeakSym = new DoubleParameterArray();
            m_EdgeEvmPeakSym.Key = "EdgeEvmPeakSym";
            m_EdgeEvmPeakSym.Size = 8;//max number of slot, should not be changed.
            m_EdgeEvmPeakSym.DefaultValue = -999.0;
            m_EdgeEvmPeakSym.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgeEvmPeakSym.Size; i++)
            {
                m_EdgeEvmPeakSym[i].NanAllowed = true;
                m_EdgeEvmPeakSym[i].FormatString = "{0:F2}";
            }

            // Magnitude error group: RMS and peak, each with a maximum-valued partner. All four
            // arrays share the -999.0 default.
            m_EdgeMagErr = new DoubleParameterArray();
            m_EdgeMagErr.Key = "EdgeMagErr";
            m_EdgeMagErr.Size = 8;//max number of slot, should not be changed.
            m_EdgeMagErr.DefaultValue = -999.0;
            m_EdgeMagErr.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgeMagErr.Size; i++)
            {
                m_EdgeMagErr[i].NanAllowed = true;
                m_EdgeMagErr[i].FormatString = "{0:F2}";
            }

            // Maximum-valued partner of m_EdgeMagErr, with identical settings.
            m_EdgeMagErrMax = new DoubleParameterArray();
            m_EdgeMagErrMax.Key = "EdgeMagErrMax";
            m_EdgeMagErrMax.Size = 8;//max number of slot, should not be changed.
            m_EdgeMagErrMax.DefaultValue = -999.0;
            m_EdgeMagErrMax.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgeMagErrMax.Size; i++)
            {
                m_EdgeMagErrMax[i].NanAllowed = true;
                m_EdgeMagErrMax[i].FormatString = "{0:F2}";
            }

            // Peak magnitude error per slot, paired with m_EdgeMagPeakMax below.
            m_EdgeMagPeak = new DoubleParameterArray();
            m_EdgeMagPeak.Key = "EdgeMagPeak";
            m_EdgeMagPeak.Size = 8;//max number of slot, should not be changed.
            m_EdgeMagPeak.DefaultValue = -999.0;
            m_EdgeMagPeak.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgeMagPeak.Size; i++)
            {
                m_EdgeMagPeak[i].NanAllowed = true;
                m_EdgeMagPeak[i].FormatString = "{0:F2}";
            }

            // Maximum-valued partner of m_EdgeMagPeak, with identical settings.
            m_EdgeMagPeakMax = new DoubleParameterArray();
            m_EdgeMagPeakMax.Key = "EdgeMagPeakMax";
            m_EdgeMagPeakMax.Size = 8;//max number of slot, should not be changed.
            m_EdgeMagPeakMax.DefaultValue = -999.0;
            m_EdgeMagPeakMax.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgeMagPeakMax.Size; i++)
            {
                m_EdgeMagPeakMax[i].NanAllowed = true;
                m_EdgeMagPeakMax[i].FormatString = "{0:F2}";
            }

            // The four phase error arrays are double arrays, but they start at -9.99e+09 like the
            // frequency arrays, not at -999.0.
            m_EdgePhaseErr = new DoubleParameterArray();
            m_EdgePhaseErr.Key = "EdgePhaseErr";
            m_EdgePhaseErr.Size = 8;//max number of slot, should not be changed.
            m_EdgePhaseErr.DefaultValue = -9.99e+09;
            m_EdgePhaseErr.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgePhaseErr.Size; i++)
            {
                m_EdgePhaseErr[i].NanAllowed = true;
                m_EdgePhaseErr[i].FormatString = "{0:F2}";
            }

            // Maximum-valued partner of m_EdgePhaseErr. It also starts at -9.99e+09.
            m_EdgePhaseErrMax = new DoubleParameterArray();
            m_EdgePhaseErrMax.Key = "EdgePhaseErrMax";
            m_EdgePhaseErrMax.Size = 8;//max number of slot, should not be changed.
            m_EdgePhaseErrMax.DefaultValue = -9.99e+09;
            m_EdgePhaseErrMax.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgePhaseErrMax.Size; i++)
            {
                m_EdgePhaseErrMax[i].NanAllowed = true;
                m_EdgePhaseErrMax[i].FormatString = "{0:F2}";
            }

            // Peak phase error per slot. It also starts at -9.99e+09.
            m_EdgePhasePeak = new DoubleParameterArray();
            m_EdgePhasePeak.Key = "EdgePhasePeak";
            m_EdgePhasePeak.Size = 8;//max number of slot, should not be changed.
            m_EdgePhasePeak.DefaultValue = -9.99e+09;
            m_EdgePhasePeak.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgePhasePeak.Size; i++)
            {
                m_EdgePhasePeak[i].NanAllowed = true;
                m_EdgePhasePeak[i].FormatString = "{0:F2}";
            }

            // Maximum-valued partner of m_EdgePhasePeak, with the same -9.99e+09 default.
            m_EdgePhasePeakMax = new DoubleParameterArray();
            m_EdgePhasePeakMax.Key = "EdgePhasePeakMax";
            m_EdgePhasePeakMax.Size = 8;//max number of slot, should not be changed.
            m_EdgePhasePeakMax.DefaultValue = -9.99e+09;
            m_EdgePhasePeakMax.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgePhasePeakMax.Size; i++)
            {
                m_EdgePhasePeakMax[i].NanAllowed = true;
                m_EdgePhasePeakMax[i].FormatString = "{0:F2}";
            }

            // EDGE frequency error as a frequency array. It uses the same default and A5-plus-Hz
            // format as the PFER frequency arrays.
            m_EdgeFreqErr = new FrequencyParameterArray();
            m_EdgeFreqErr.Key = "EdgeFreqErr";
            m_EdgeFreqErr.Size = 8;//max number of slot, should not be changed.
            m_EdgeFreqErr.DefaultValue = -9.99e+09;
            m_EdgeFreqErr.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgeFreqErr.Size; i++)
            {
                m_EdgeFreqErr[i].NanAllowed = true;
                m_EdgeFreqErr[i].FormatString = "{0:A5}Hz";
            }

            // Maximum-valued partner of m_EdgeFreqErr, with identical settings.
            m_EdgeFreqErrMax = new FrequencyParameterArray();
            m_EdgeFreqErrMax.Key = "EdgeFreqErrMax";
            m_EdgeFreqErrMax.Size = 8;//max number of slot, should not be changed.
            m_EdgeFreqErrMax.DefaultValue = -9.99e+09;
            m_EdgeFreqErrMax.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgeFreqErrMax.Size; i++)
            {
                m_EdgeFreqErrMax[i].NanAllowed = true;
                m_EdgeFreqErrMax[i].FormatString = "{0:A5}Hz";
            }

            // EDGE I/Q offset per slot. It uses the shared double pattern with a -999.0 default.
            m_EdgeIqOffset = new DoubleParameterArray();
            m_EdgeIqOffset.Key = "EdgeIqOffset";
            m_EdgeIqOffset.Size = 8;//max number of slot, should not be changed.
            m_EdgeIqOffset.DefaultValue = -999.0;
            m_EdgeIqOffset.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgeIqOffset.Size; i++)
            {
                m_EdgeIqOffset[i].NanAllowed = true;
                m_EdgeIqOffset[i].FormatString = "{0:F2}";
            }

            // Amplitude droop per slot. It uses the same -999.0 default and two-decimal format.
            m_EdgeAmpDroop = new DoubleParameterArray();
            m_EdgeAmpDroop.Key = "EdgeAmpDroop";
            m_EdgeAmpDroop.Size = 8;//max number of slot, should not be changed.
            m_EdgeAmpDroop.DefaultValue = -999.0;
            m_EdgeAmpDroop.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgeAmpDroop.Size; i++)
            {
                m_EdgeAmpDroop[i].NanAllowed = true;
                m_EdgeAmpDroop[i].FormatString = "{0:F2}";
            }

            // T0 offset as a time array with the A6-plus-"s" format. m_EdgeT0OffsetSym holds a
            // companion double value.
            m_EdgeT0Offset = new TimeParameterArray();
            m_EdgeT0Offset.Key = "EdgeT0Offset";
            m_EdgeT0Offset.Size = 8;//max number of slot, should not be changed.
            m_EdgeT0Offset.DefaultValue = -999.0;
            m_EdgeT0Offset.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgeT0Offset.Size; i++)
            {
                m_EdgeT0Offset[i].NanAllowed = true;
                m_EdgeT0Offset[i].FormatString = "{0:A6}s";
            }

            // AM/PM offset as a time array, also paired with a double companion,
            // m_EdgeAMPMOffsetSym.
            m_EdgeAMPMOffset = new TimeParameterArray();
            m_EdgeAMPMOffset.Key = "EdgeAMPMOffset";
            m_EdgeAMPMOffset.Size = 8;//max number of slot, should not be changed.
            m_EdgeAMPMOffset.DefaultValue = -999.0;
            m_EdgeAMPMOffset.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgeAMPMOffset.Size; i++)
            {
                m_EdgeAMPMOffset[i].NanAllowed = true;
                m_EdgeAMPMOffset[i].FormatString = "{0:A6}s";
            }

            // Training sequence code for EDGE. It uses the same "{0:D}" format as
            // m_PferDetectedTsc.
            m_EdgeTsc = new DoubleParameterArray();
            m_EdgeTsc.Key = "EdgeTsc";
            m_EdgeTsc.Size = 8;//max number of slot, should not be changed.
            m_EdgeTsc.DefaultValue = -999.0;
            m_EdgeTsc.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgeTsc.Size; i++)
            {
                m_EdgeTsc[i].NanAllowed = true;
                m_EdgeTsc[i].FormatString = "{0:D}";
            }

            // Companion to m_EdgeT0Offset, shown with four decimals instead of two. For example,
            // 0.5 renders as "0.5000".
            m_EdgeT0OffsetSym = new DoubleParameterArray();
            m_EdgeT0OffsetSym.Key = "EdgeT0OffsetSym";
            m_EdgeT0OffsetSym.Size = 8;//max number of slot, should not be changed.
            m_EdgeT0OffsetSym.DefaultValue = -999.0;
            m_EdgeT0OffsetSym.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgeT0OffsetSym.Size; i++)
            {
                m_EdgeT0OffsetSym[i].NanAllowed = true;
                m_EdgeT0OffsetSym[i].FormatString = "{0:F4}";
            }

            // Companion to m_EdgeAMPMOffset. It uses the same four-decimal format as
            // m_EdgeT0OffsetSym.
            m_EdgeAMPMOffsetSym = new DoubleParameterArray();
            m_EdgeAMPMOffsetSym.Key = "EdgeAMPMOffsetSym";
            m_EdgeAMPMOffsetSym.Size = 8;//max number of slot, should not be changed.
            m_EdgeAMPMOffsetSym.DefaultValue = -999.0;
            m_EdgeAMPMOffsetSym.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            for (int i = 0; i < m_EdgeAMPMOffsetSym.Size; i++)
            {
                m_EdgeAMPMOffsetSym[i].NanAllowed = true;
                m_EdgeAMPMOffsetSym[i].FormatString = "{0:F4}";
            }
        }
        #endregion

        #region PVT data objects

        /// <summary>
        /// Builds eleven kinds of PVT arrays, eight of each, and adds every array to data right
        /// after configuring it. Keys join a kind name and the outer index, for example
        /// "PvtGroupResult_0" through "PvtGroupResult_7". All 88 keys are distinct, so the entries
        /// added here do not collide with each other.
        /// </summary>
        private void DefineDataObjectsPvt(IDataDictionary data)
        {

            // A new array of eight references starts with every slot null. The loop below must
            // fill each slot before anything indexes into it.
            m_PvtGroupResult = new BooleanParameterArray[8];

            // The loop bound comes from the array length, so i runs 0 to 7 and sets both the
            // object and its key suffix.
            for (int i = 0; i < m_PvtGroupResult.Length; ++i)
            {
                m_PvtGroupResult[i] = new BooleanParameterArray();
                m_PvtGroupResult[i].Key = "PvtGroupResult_" + i.ToString();
                // Two boolean results per group entry. Each starts at false, the value the inline
                // comment defines.
                m_PvtGroupResult[i].Size = 2;
                m_PvtGroupResult[i].DefaultValue = false;  // Fail is the default value
                m_PvtGroupResult[i].SaveRecallType = SaveRecallType.ParameterHasNotChanged;
                // Add it in the dictionary
                data.Add(m_PvtGroupResult[i].Key, m_PvtGroupResult[i]);
            }

            // Sixteen integer test results per entry. Each starts at -1, the value the inline
            // comment defines.
            m_PvtTestResult = new IntParameterArray[8];

            for (int i = 0; i < m_PvtTestResult.Length; ++i)
            {
                m_PvtTestResult[i] = new IntParameterArray();
                m_PvtTestResult[i].Key = "PvtTestResult_" + i.ToString();
                // Sixteen elements per entry, the same count used by the other PVT arrays except
                // the two-element group results.
                m_PvtTestResult[i].Size = 16;
                m_PvtTestResult[i].DefaultValue = -1;   // Not Tested
                m_PvtTestResult[i].SaveRecallType = SaveRecallType.ParameterHasNotChanged;
                // Add it in the dictionary
                data.Add(m_PvtTestResult[i].Key, m_PvtTestResult[i]);
            }

            // Sixteen integers per entry with a -999 default. Unlike the other PVT arrays, Size is
            // set before Key, and no per-element format is applied.
            m_EachOffsetSamples = new IntParameterArray[8];

            for (int i = 0; i < m_EachOffsetSamples.Length; ++i)
            {
                m_EachOffsetSamples[i] = new IntParameterArray();
                m_EachOffsetSamples[i].Size = 16;
                m_EachOffsetSamples[i].Key = "EachOffsetSamples_" + i.ToString();


                m_EachOffsetSamples[i].DefaultValue = -999;
                m_EachOffsetSamples[i].SaveRecallType = SaveRecallType.ParameterHasNotChanged;
                // Add it in the dictionary
                data.Add(m_EachOffsetSamples[i].Key, m_EachOffsetSamples[i]);
            }

            // Sixteen integer first-error positions per entry, each formatted with "{0:D}". For
            // example, 42 renders as "42" and the default as "-999".
            m_1stErrorPoint = new IntParameterArray[8];

            for (int i = 0; i < m_1stErrorPoint.Length; ++i)
            {
                m_1stErrorPoint[i] = new IntParameterArray();
                m_1stErrorPoint[i].Key = "FirstErrorPoint_" + i.ToString();
                m_1stErrorPoint[i].Size = 16;
                m_1stErrorPoint[i].DefaultValue = -999;
                m_1stErrorPoint[i].SaveRecallType = SaveRecallType.ParameterHasNotChanged;
                // The inner loop walks the 16 elements of the array just built for index i. It
                // depends on Size having been set two lines earlier.
                for (int j = 0; j < m_1stErrorPoint[i].Size; j++)
                {
                    m_1stErrorPoint[i][j].FormatString = "{0:D}";
                }
                // Add it in the dictionary
                data.Add(m_1stErrorPoint[i].Key, m_1stErrorPoint[i]);
            }

            // Time counterpart of m_1stErrorPoint: sixteen elements with a -999.0 default,
            // displayed with the A3 format plus "s".
            m_1stErrorTime = new TimeParameterArray[8];

            for (int i = 0; i < m_1stErrorTime.Length; ++i)
            {
                m_1stErrorTime[i] = new TimeParameterArray();
                m_1stErrorTime[i].Key = "FirstErrorTime_" + i.ToString();
                m_1stErrorTime[i].Size = 16;
                m_1stErrorTime[i].DefaultValue = -999.0;
                m_1stErrorTime[i].SaveRecallType = SaveRecallType.ParameterHasNotChanged;
                for (int j = 0; j < m_1stErrorTime[i].Size; j++)
                {
                    m_1stErrorTime[i][j].FormatString = "{0:A3}s";
                }
                // Add it in the dictionary
                data.Add(m_1stErrorTime[i].Key, m_1stErrorTime[i]);
            }

            // Measured PVT traces: eight lists of 16 float entries. They have no default or
            // per-element format and use the zero-valued SaveRecallType, like the MA traces.
            m_PvTResultTrace = new SAListParameterArray<float>[8];


            for (int i = 0; i < m_PvTResultTrace.Length; ++i)
            {
                m_PvTResultTrace[i] = new SAListParameterArray<float>();
                m_PvTResultTrace[i].Key = "PvTResultTrace_" + i.ToString();
                m_PvTResultTrace[i].Size = 16;
                m_PvTResultTrace[i].SaveRecallType = default(SaveRecallType);
                data.Add(m_PvTResultTrace[i].Key, m_PvTResultTrace[i]);
            }

            // Upper limit masks. They have the same size, save/recall type and key pattern as
            // m_PvTResultTrace, with the prefix "UpperLimitMaskTrace_".
            m_UpperLimitMaskTrace = new SAListParameterArray<float>[8];


            for (int i = 0; i < m_UpperLimitMaskTrace.Length; ++i)
            {
                m_UpperLimitMaskTrace[i] = new SAListParameterArray<float>();
                m_UpperLimitMaskTrace[i].Key = "UpperLimitMaskTrace_" + i.ToString();
                m_UpperLimitMaskTrace[i].Size = 16;
                m_UpperLimitMaskTrace[i].SaveRecallType = default(SaveRecallType);
                data.Add(m_UpperLimitMaskTrace[i].Key, m_UpperLimitMaskTrace[i]);
            }

            // Lower limit masks. They match the upper masks except for the key prefix
            // "LowerLimitMaskTrace_".
            m_LowerLimitMaskTrace = new SAListParameterArray<float>[8];

            for (int i = 0; i < m_LowerLimitMaskTrace.Length; ++i)
            {
                m_LowerLimitMaskTrace[i] = new SAListParameterArray<float>();
                m_LowerLimitMaskTrace[i].Key = "LowerLimitMaskTrace_" + i.ToString();
                m_LowerLimitMaskTrace[i].Size = 16;
                m_LowerLimitMaskTrace[i].SaveRecallType = default(SaveRecallType);
                data.Add(m_LowerLimitMaskTrace[i].Key, m_LowerLimitMaskTrace[i]);
            }

            // Averaged power per entry. Each inner array has 16 elements bounded to -999 through
            // 999, and the default sits exactly on the lower bound.
            m_AveragedPwr = new AmplitudeParameterArray[8];


            for (int i = 0; i < m_AveragedPwr.Length; ++i)
            {
                m_AveragedPwr[i] = new AmplitudeParameterArray();
                m_AveragedPwr[i].Key = "AveragedPwr_" + i.ToString();
                m_AveragedPwr[i].Size = 16;//Sa use all 16 points. don't use min max from old test
                m_AveragedPwr[i].MaximumValue = 999.0;
                m_AveragedPwr[i].MinimumValue = -999.0;

                m_AveragedPwr[i].DefaultValue = -999.0;
                m_AveragedPwr[i].SaveRecallType = SaveRecallType.ParameterHasNotChanged;
                // Each element gets a dBm display format and a dBm internal unit, so the stored
                // unit and the shown suffix agree. For example, -12.345 shows as "-12.35dBm".
                for (int j = 0; j < m_AveragedPwr[i].Size; ++j)
                {
                    m_AveragedPwr[i][j].FormatString = "{0:F2}dBm";
                    m_AveragedPwr[i][j].InternalUnit = AntennaAmplitudeUnit.dBm;
                }
                // Add it in the dictionary
                data.Add(m_AveragedPwr[i].Key, m_AveragedPwr[i]);
            }

            // Maximum power per entry. It repeats the bounds, default, size and dBm settings of
            // m_AveragedPwr.
            m_CurrentMaxPwr = new AmplitudeParameterArray[8];

            for (int i = 0; i < m_CurrentMaxPwr.Length; ++i)
            {
                m_CurrentMaxPwr[i] = new AmplitudeParameterArray();
                m_CurrentMaxPwr[i].Key = "CurrentMaxPwr_" + i.ToString();
                m_CurrentMaxPwr[i].Size = 16;//Sa use all 16 points. don't use min max from old test
                m_CurrentMaxPwr[i].MaximumValue = 999.0;
                m_CurrentMaxPwr[i].MinimumValue = -999.0;
                m_CurrentMaxPwr[i].DefaultValue = -999.0;
                m_CurrentMaxPwr[i].SaveRecallType = SaveRecallType.ParameterHasNotChanged;
                // Same per-element dBm format and unit as in the averaged power loop.
                for (int j = 0; j < m_CurrentMaxPwr[i].Size; ++j)
                {
                    m_CurrentMaxPwr[i][j].FormatString = "{0:F2}dBm";
                    m_CurrentMaxPwr[i][j].InternalUnit = AntennaAmplitudeUnit.dBm;
                }
                // Add it in the dictionary
                data.Add(m_CurrentMaxPwr[i].Key, m_CurrentMaxPwr[i]);
            }

            // Minimum power per entry. It repeats the bounds, default, size and dBm settings of
            // m_AveragedPwr.
            m_CurrentMinPwr = new AmplitudeParameterArray[8];

            for (int i = 0; i < m_CurrentMinPwr.Length; ++i)
            {
                m_CurrentMinPwr[i] = new AmplitudeParameterArray();
                m_CurrentMinPwr[i].Key = "CurrentMinPwr_" + i.ToString();
                m_CurrentMinPwr[i].Size = 16;//Sa use all 16 points. don't use min max from old test
                m_CurrentMinPwr[i].MaximumValue = 999.0;
                m_CurrentMinPwr[i].MinimumValue = -999.0;
                m_CurrentMinPwr[i].DefaultValue = -999.0;
                m_CurrentMinPwr[i].SaveRecallType = SaveRecallType.ParameterHasNotChanged;
                // Same per-element dBm format and unit as the other two power loops.
                for (int j = 0; j < m_CurrentMinPwr[i].Size; ++j)
                {
                    m_CurrentMinPwr[i][j].FormatString = "{0:F2}dBm";
                    m_CurrentMinPwr[i][j].InternalUnit = AntennaAmplitudeUnit.dBm;
                }
                // Add it in the dictionary
                data.Add(m_CurrentMinPwr[i].Key, m_CurrentMinPwr[i]);
            }
        }
        #endregion

        #region ORFS data objects

        /// <summary>
        /// Builds the twelve ORFS result kinds: modulation and transient, lower and upper side,
        /// each as relative, absolute and delta arrays. Every kind has eight arrays of 15 elements,
        /// and each array is added to data under a key such as "MultiOffsetModLowerRelResults_3".
        /// That gives 96 entries.
        /// </summary>
        private void DefineDataObjectsOrfs(IDataDictionary data)
        {

            // Relative results, like the delta results, display in dB. Absolute results display in
            // dBm.
            m_multiOffsetModLowerRelResults = new RelativeAmplitudeParameterArray[8];

            for (int i = 0; i < m_multiOffsetModLowerRelResults.Length; ++i)
            {
                m_multiOffsetModLowerRelResults[i] = new RelativeAmplitudeParameterArray();
                m_multiOffsetModLowerRelResults[i].Key = "MultiOffsetModLowerRelResults_" + i.ToString();
                m_multiOffsetModLowerRelResults[i].DefaultValue = -999.0;
                m_multiOffsetModLowerRelResults[i].SaveRecallType = SaveRecallType.ParameterHasNotChanged;
                // Size is set here, but the loop below runs to the literal 15, not to Size. Both
                // values must stay equal whenever either is changed. The same holds for every ORFS
                // array.
                m_multiOffsetModLowerRelResults[i].Size = 15;
                for (int j = 0; j < 15; j++)
                {
                    // Two decimals plus a literal "dB". For example, -65.432 renders as
                    // "-65.43dB".
                    m_multiOffsetModLowerRelResults[i][j].FormatString = "{0:F2}dB";
                }
                // Add it in the dictionary
                data.Add(m_multiOffsetModLowerRelResults[i].Key, m_multiOffsetModLowerRelResults[i]);
            }

            // Absolute lower-side modulation results. The element format ends in "dBm" rather than
            // "dB".
            m_multiOffsetModLowerAbsResults = new AmplitudeParameterArray[8];

            for (int i = 0; i < m_multiOffsetModLowerAbsResults.Length; ++i)
            {
                m_multiOffsetModLowerAbsResults[i] = new AmplitudeParameterArray();
                m_multiOffsetModLowerAbsResults[i].Key = "MultiOffsetModLowerAbsResults_" + i.ToString();
                m_multiOffsetModLowerAbsResults[i].DefaultValue = -999.0;
                m_multiOffsetModLowerAbsResults[i].SaveRecallType = SaveRecallType.ParameterHasNotChanged;
                m_multiOffsetModLowerAbsResults[i].Size = 15;
                for (int j = 0; j < 15; j++)
                {
                    m_multiOffsetModLowerAbsResults[i][j].FormatString = "{0:F2}dBm";
                }
                // Add it in the dictionary
                data.Add(m_multiOffsetModLowerAbsResults[i].Key, m_multiOffsetModLowerAbsResults[i]);
            }

            // Delta lower-side modulation results. They use the dB format of the relative arrays.
            m_multiOffsetModLowerDeltaResults = new RelativeAmplitudeParameterArray[8];

            for (int i = 0; i < m_multiOffsetModLowerDeltaResults.Length; ++i)
            {
                m_multiOffsetModLowerDeltaResults[i] = new RelativeAmplitudeParameterArray();
                m_multiOffsetModLowerDeltaResults[i].Key = "MultiOffsetModLowerDeltaResults_" + i.ToString();
                m_multiOffsetModLowerDeltaResults[i].DefaultValue = -999.0;
                m_multiOffsetModLowerDeltaResults[i].SaveRecallType = SaveRecallType.ParameterHasNotChanged;
                m_multiOffsetModLowerDeltaResults[i].Size = 15;
                for (int j = 0; j < 15; j++)
                {
                    m_multiOffsetModLowerDeltaResults[i][j].FormatString = "{0:F2}dB";
                }
                // Add it in the dictionary
                data.Add(m_multiOffsetModLowerDeltaResults[i].Key, m_multiOffsetModLowerDeltaResults[i]);
            }


            // Upper-side modulation results, in the same relative, absolute and delta order as the
            // lower side.
            m_multiOffsetModUpperRelResults = new RelativeAmplitudeParameterArray[8];

            for (int i = 0; i < m_multiOffsetModUpperRelResults.Length; ++i)
            {
                m_multiOffsetModUpperRelResults[i] = new RelativeAmplitudeParameterArray();
                m_multiOffsetModUpperRelResults[i].Key = "MultiOffsetModUpperRelResults_" + i.ToString();
                m_multiOffsetModUpperRelResults[i].DefaultValue = -999.0;
                m_multiOffsetModUpperRelResults[i].SaveRecallType = SaveRecallType.ParameterHasNotChanged;
                m_multiOffsetModUpperRelResults[i].Size = 15;
                for (int j = 0; j < 15; j++)
                {
                    m_multiOffsetModUpperRelResults[i][j].FormatString = "{0:F2}dB";
                }
                // Add it in the dictionary
                data.Add(m_multiOffsetModUpperRelResults[i].Key, m_multiOffsetModUpperRelResults[i]);
            }

            // Absolute upper-side modulation results, displayed in dBm.
            m_multiOffsetModUpperAbsResults = new AmplitudeParameterArray[8];

            for (int i = 0; i < m_multiOffsetModUpperAbsResults.Length; ++i)
            {
                m_multiOffsetModUpperAbsResults[i] = new AmplitudeParameterArray();
                m_multiOffsetModUpperAbsResults[i].Key = "MultiOffsetModUpperAbsResults_" + i.ToString();
                m_multiOffsetModUpperAbsResults[i].DefaultValue = -999.0;
                m_multiOffsetModUpperAbsResults[i].SaveRecallType = SaveRecallType.ParameterHasNotChanged;
                m_multiOffsetModUpperAbsResults[i].Size = 15;
                for (int j = 0; j < 15; j++)
                {
                    m_multiOffsetModUpperAbsResults[i][j].FormatString = "{0:F2}dBm";
                }
                // Add it in the dictionary
                data.Add(m_multiOffsetModUpperAbsResults[i].Key, m_multiOffsetModUpperAbsResults[i]);
            }

            // Delta upper-side modulation results, displayed in dB.
            m_multiOffsetModUpperDeltaResults = new RelativeAmplitudeParameterArray[8];

            for (int i = 0; i < m_multiOffsetModUpperDeltaResults.Length; ++i)
            {
                m_multiOffsetModUpperDeltaResults[i] = new RelativeAmplitudeParameterArray();
                m_multiOffsetModUpperDeltaResults[i].Key = "MultiOffsetModUpperDeltaResults_" + i.ToString();
                m_multiOffsetModUpperDeltaResults[i].DefaultValue = -999.0;
                m_multiOffsetModUpperDeltaResults[i].SaveRecallType = SaveRecallType.ParameterHasNotChanged;
                m_multiOffsetModUpperDeltaResults[i].Size = 15;
                for (int j = 0; j < 15; j++)
                {
                    m_multiOffsetModUpperDeltaResults[i][j].FormatString = "{0:F2}dB";
                }
                // Add it in the dictionary
                data.Add(m_multiOffsetModUpperDeltaResults[i].Key, m_multiOffsetModUpperDeltaResults[i]);
            }

            // Transient results, lower side. They use the same three-way split and 15-element size
            // as the modulation results.
            m_multiOffsetTransLowerRelResults = new RelativeAmplitudeParameterArray[8];

            for (int i = 0; i < m_multiOffsetTransLowerRelResults.Length; ++i)
            {
                m_multiOffsetTransLowerRelResults[i] = new RelativeAmplitudeParameterArray();
                m_multiOffsetTransLowerRelResults[i].Key = "MultiOffsetTransLowerRelResults_" + i.ToString();
                m_multiOffsetTransLowerRelResults[i].DefaultValue = -999.0;
                m_multiOffsetTransLowerRelResults[i].SaveRecallType = SaveRecallType.ParameterHasNotChanged;
                m_multiOffsetTransLowerRelResults[i].Size = 15;
                for (int j = 0; j < 15; j++)
                {
                    m_multiOffsetTransLowerRelResults[i][j].FormatString = "{0:F2}dB";
                }
                // Add it in the dictionary
                data.Add(m_multiOffsetTransLowerRelResults[i].Key, m_multiOffsetTransLowerRelResults[i]);
            }

            // Absolute lower-side transient results, displayed in dBm.
            m_multiOffsetTransLowerAbsResults = new AmplitudeParameterArray[8];

            for (int i = 0; i < m_multiOffsetTransLowerAbsResults.Length; ++i)
            {
                m_multiOffsetTransLowerAbsResults[i] = new AmplitudeParameterArray();
                m_multiOffsetTransLowerAbsResults[i].Key = "MultiOffsetTransLowerAbsResults_" + i.ToString();
                m_multiOffsetTransLowerAbsResults[i].DefaultValue = -999.0;
                m_multiOffsetTransLowerAbsResults[i].SaveRecallType = SaveRecallType.ParameterHasNotChanged;
                m_multiOffsetTransLowerAbsResults[i].Size = 15;
                for (int j = 0; j < 15; j++)
                {
                    m_multiOffsetTransLowerAbsResults[i][j].FormatString = "{0:F2}dBm";
                }
                // Add it in the dictionary
                data.Add(m_multiOffsetTransLowerAbsResults[i].Key, m_multiOffsetTransLowerAbsResults[i]);
            }

            // Delta lower-side transient results, displayed in dB.
            m_multiOffsetTransLowerDeltaResults = new RelativeAmplitudeParameterArray[8];

            for (int i = 0; i < m_multiOffsetTransLowerDeltaResults.Length; ++i)
            {
                m_multiOffsetTransLowerDeltaResults[i] = new RelativeAmplitudeParameterArray();
                m_multiOffsetTransLowerDeltaResults[i].Key = "MultiOffsetTransLowerDeltaResults_" + i.ToString();
                m_multiOffsetTransLowerDeltaResults[i].DefaultValue = -999.0;
                m_multiOffsetTransLowerDeltaResults[i].SaveRecallType = SaveRecallType.ParameterHasNotChanged;
                m_multiOffsetTransLowerDeltaResults[i].Size = 15;
                for (int j = 0; j < 15; j++)
                {
                    m_multiOffsetTransLowerDeltaResults[i][j].FormatString = "{0:F2}dB";
                }
                // Add it in the dictionary
                data.Add(m_multiOffsetTransLowerDeltaResults[i].Key, m_multiOffsetTransLowerDeltaResults[i]);
            }


            // Transient results, upper side. They use the same relative, absolute and delta order
            // as the other groups.
            m_multiOffsetTransUpperRelResults = new RelativeAmplitudeParameterArray[8];

            for (int i = 0; i < m_multiOffsetTransUpperRelResults.Length; ++i)
            {
                m_multiOffsetTransUpperRelResults[i] = new RelativeAmplitudeParameterArray();
                m_multiOffsetTransUpperRelResults[i].Key = "MultiOffsetTransUpperRelResults_" + i.ToString();
                m_multiOffsetTransUpperRelResults[i].DefaultValue = -999.0;
                m_multiOffsetTransUpperRelResults[i].SaveRecallType = SaveRecallType.ParameterHasNotChanged;
                m_multiOffsetTransUpperRelResults[i].Size = 15;
                for (int j = 0; j < 15; j++)
                {
                    m_multiOffsetTransUpperRelResults[i][j].FormatString = "{0:F2}dB";
                }
                // Add it in the dictionary
                data.Add(m_multiOffsetTransUpperRelResults[i].Key, m_multiOffsetTransUpperRelResults[i]);
            }

            // Absolute upper-side transient results, displayed in dBm.
            m_multiOffsetTransUpperAbsResults = new AmplitudeParameterArray[8];

            for (int i = 0; i < m_multiOffsetTransUpperAbsResults.Length; ++i)
            {
                m_multiOffsetTransUpperAbsResults[i] = new AmplitudeParameterArray();
                m_multiOffsetTransUpperAbsResults[i].Key = "MultiOffsetTransUpperAbsResults_" + i.ToString();
                m_multiOffsetTransUpperAbsResults[i].DefaultValue = -999.0;
                m_multiOffsetTransUpperAbsResults[i].SaveRecallType = SaveRecallType.ParameterHasNotChanged;
                m_multiOffsetTransUpperAbsResults[i].Size = 15;
                for (int j = 0; j < 15; j++)
                {
                    m_multiOffsetTransUpperAbsResults[i][j].FormatString = "{0:F2}dBm";
                }
                // Add it in the dictionary
                data.Add(m_multiOffsetTransUpperAbsResults[i].Key, m_multiOffsetTransUpperAbsResults[i]);
            }

            // Delta upper-side transient results, the last of the 96 ORFS entries added to data.
            m_multiOffsetTransUpperDeltaResults = new RelativeAmplitudeParameterArray[8];

            for (int i = 0; i < m_multiOffsetTransUpperDeltaResults.Length; ++i)
            {
                m_multiOffsetTransUpperDeltaResults[i] = new RelativeAmplitudeParameterArray();
                m_multiOffsetTransUpperDeltaResults[i].Key = "MultiOffsetTransUpperDeltaResults_" + i.ToString();
                m_multiOffsetTransUpperDeltaResults[i].DefaultValue = -999.0;
                m_multiOffsetTransUpperDeltaResults[i].SaveRecallType = SaveRecallType.ParameterHasNotChanged;
                m_multiOffsetTransUpperDeltaResults[i].Size = 15;
                for (int j = 0; j < 15; j++)
                {
                    m_multiOffsetTransUpperDeltaResults[i][j].FormatString = "{0:F2}dB";
                }
                // Add it in the dictionary
                data.Add(m_multiOffsetTransUpperDeltaResults[i].Key, m_multiOffsetTransUpperDeltaResults[i]);
            }

        }

        #endregion

        #region Evvador data objects

        /// <summary>
        /// Creates the zero-span trace and the harmonics array and stores both only in fields.
        /// </summary>
        private void DefineDataObjectsEvvador(IDataDictionary data)
        {

            // A single-entry double list, using the zero-valued SaveRecallType like the other
            // traces.
            m_zeroSpanTraceArray = new SAListParameterArray<double>();
            m_zeroSpanTraceArray.Size = 1;
            m_zeroSpanTraceArray.Key = "ZeroSpanTrace";
            m_zeroSpanTraceArray.SaveRecallType = default(SaveRecallType);

            // Ten harmonic results. The NaN default is paired with NaN being allowed on every
            // element, so the starting value is one the elements accept.
            m_harmonicsResults = new DoubleParameterArray();
            m_harmonicsResults.Key = "HarmonicsResults";
            m_harmonicsResults.Size = 10;
            m_harmonicsResults.DefaultValue = double.NaN;
            m_harmonicsResults.SaveRecallType = SaveRecallType.ParameterHasNotChanged;
            // Enumerating the array yields its ten elements as IDoubleParameter. This loop uses
            // foreach rather than the indexed loops used elsewhere.
            foreach (IDoubleParameter px in m_harmonicsResults)
            {
                px.NanAllowed = true;
                // The A5 format with no unit suffix, unlike the frequency arrays, which append
                // "Hz" to the same format.
                px.FormatString = "{0:A5}";
            }
        }

        #endregion

    }
}
