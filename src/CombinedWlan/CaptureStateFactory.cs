/*
 * Builds the capture-stage parameters for the combined WLAN measurement: how many bursts to
 * capture (1 to 36), the burst type, a capture offset, the selected burst index and an arrival
 * time uncertainty, plus six 36-slot arrays holding the per-burst center frequency, attenuation,
 * gate source, and prefix, length and suffix times. The constructor stores the shared data
 * dictionary before it builds the parameters, because the center-frequency bounds come from the
 * "PlatformDatabase" table in that dictionary. Most scalar parameters are bound to SCPI paths
 * under "[:SENSe]:CWLan:CAPTure", and all parameters are tagged for capture-level save and recall.
 */
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
namespace BriroDor.Measurements.CombinedWlan
{
    /// <summary>
    /// capture state factory
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class CaptureStateFactory : StateFactoryBase
    {
        #region private parameter
        /// <summary>
        /// Number of bursts to capture, 1 to 36, which matches the 36 slots of each per-burst
        /// array.
        /// </summary>
        private IIntParameter m_burstCount;
        private IEnumParameter m_burstType;
        private ITimeParameter m_captureOffset;
        /// <summary>
        /// Selected burst number, also 1 to 36; unlike the other scalars, it gets no SCPI command
        /// in this factory.
        /// </summary>
        private IIntParameter m_burstIndex;

        /// <summary>
        /// Per-burst center frequencies; the bounds come from the platform table at construction
        /// time, not from constants.
        /// </summary>
        private IFrequencyParameterArray m_BurstCenterFreqArray;
        private IRelativeAmplitudeParameterArray m_BurstEAttArray;
        private IEnumParameterArray m_BurstGateSourceArray;
        private ITimeParameterArray m_BurstPrefixTimeArray;
        private ITimeParameterArray m_BurstLengthTimeArray;
        private ITimeParameterArray m_BurstSuffixTimeArray;

        /// <summary>
        /// Shared data dictionary passed in by the caller; the only part read here is the platform
        /// table.
        /// </summary>
        private IDataDictionary m_data;
        private ITimeParameter m_ATU;
        /// <summary>
        /// Upper bound, in seconds, for burst prefix and burst length (88.5 ms); the suffix uses
        /// its own 1 s bound.
        /// </summary>
        private const double TimeMax = 88.5e-3;
        #endregion

        #region constructor
        /// <summary>
        /// CaptureStateFactory
        /// </summary>
        /// <param name="data">data</param>
        public CaptureStateFactory(IDataDictionary data) : base("CaptureStateFactory")
        {
            // Must be assigned before DefineDataObjects, which reads the platform table through
            // this field.
            m_data = data;
            // In SCPI syntax the bracketed keyword is optional, so for example the burst count can
            // be reached as ":CWLan:CAPTure:BURSt:NUMBer" with or without the ":SENSe" prefix.
            string node = "[:SENSe]:CWLan";
            DefineDataObjects(node);
        }
        #endregion

        #region private function
        /// <summary>
        /// Creates each capture parameter, sets its key, range, default and input steps, and
        /// registers the SCPI path for the scalars that have one.
        /// </summary>
        private void DefineDataObjects(string node)
        {
            m_burstCount = new IntParameter();
            m_burstCount.Key = "BurstCount";
            m_burstCount.MaxValue = 36;
            m_burstCount.MinValue = 1;
            m_burstCount.DefaultValue = 1;
            m_burstCount.Value = m_burstCount.DefaultValue;
            m_burstCount.DisplayName = "Burst Number";
            m_burstCount.SaveRecallType = DataObjectSaveRecallType.Capture;
            SetScpiCommand(m_burstCount, node + ":CAPTure:BURSt:NUMBer", true, true);

            // Enum parameter over the burst types, defaulting to STATIC.
            m_burstType = new EnumParameter<WlanModeParamFactory.BurstType>(true);
            m_burstType.Key = "BurstType";
            m_burstType.DefaultValue = WlanModeParamFactory.BurstType.STATIC;
            m_burstType.Value = m_burstType.DefaultValue;
            m_burstType.SaveRecallType = DataObjectSaveRecallType.Capture;
            SetScpiCommand(m_burstType, node + ":CAPTure:BURSt:TYPe", true, true);

            // Offset range is 0..1 s; this parameter has no explicit Value assignment, unlike the
            // others.
            m_captureOffset = new TimeParameter();
            m_captureOffset.Key = "CaptureOffset";
            m_captureOffset.FormatString = "{0:A3}s";
            m_captureOffset.DefaultValue = 0;
            m_captureOffset.MaxValue = 1;
            m_captureOffset.MinValue = 0;
            m_captureOffset.DisplayName = "Capture Offset";
            m_captureOffset.SaveRecallType = DataObjectSaveRecallType.Capture;
            SetScpiCommand(m_captureOffset, node + ":CAPTure:OFFSet", true, true);

            m_burstIndex = new IntParameter();
            m_burstIndex.Key = "BurstIndex";
            m_burstIndex.MaxValue = 36;
            m_burstIndex.MinValue = 1;
            m_burstIndex.DefaultValue = 1;
            m_burstIndex.Value = m_burstIndex.DefaultValue;
            m_burstIndex.SaveRecallType = DataObjectSaveRecallType.Capture;

            // Arrival time uncertainty is limited to 0..3.6 ms; its key is the spaced phrase
            // itself.
            m_ATU = new TimeParameter();
            m_ATU.Key = "Arrival Time Uncertainty";
            m_ATU.FormatString = "{0:A5}s";
            m_ATU.DefaultValue = 0;
            m_ATU.MaxValue = 3.6e-3;
            m_ATU.MinValue = 0;
            m_ATU.DisplayName = "Arrival Time Uncertainty";
            m_ATU.StepProvider = new ConstantStepProvider(1e-6);
            m_ATU.SaveRecallType = DataObjectSaveRecallType.Capture;
            m_ATU.StepProvider = new ConstantStepProvider(1e-3);
            m_ATU.RpgProvider = new ConstantStepProvider(1e-7);
            SetScpiCommand(m_ATU, node + ":CAPTure:ATUNcertain", true, true);

            // The table must hold boxed doubles under "FreqMin" and "FreqMax"; a missing key
            // yields null, and unboxing null or another numeric type throws here, so construction
            // fails.
            System.Collections.Hashtable table = m_data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            double freqMin = (double)table["FreqMin"];
            double freqMax = (double)table["FreqMax"];

            m_BurstCenterFreqArray = new FrequencyParameterArray();
            m_BurstCenterFreqArray.Key = "BurstCenterFreqArray";
            m_BurstCenterFreqArray.Size = 36;
            m_BurstCenterFreqArray.MaximumValue = freqMax;
            m_BurstCenterFreqArray.MinimumValue = freqMin;
            // The 2.412 GHz default must lie between the platform's FreqMin and FreqMax for it to
            // fall inside the bounds set just above.
            m_BurstCenterFreqArray.DefaultValue = 2.412e9;
            m_BurstCenterFreqArray.SaveRecallType = DataObjectSaveRecallType.Capture;
            // Each slot gets the same bounds and default as the array, plus 11-digit accuracy, a
            // Hz format and linear step and knob sequences.
            for (int i = 0; i < m_BurstCenterFreqArray.Size; i++)
            {
                m_BurstCenterFreqArray[i].MaxValue = freqMax;
                m_BurstCenterFreqArray[i].MinValue = freqMin;
                m_BurstCenterFreqArray[i].DefaultValue = 2.412e9;
                m_BurstCenterFreqArray[i].Accuracy = new Keysight.Ccl.Api.UI.ComplexAccuracy(11, 0);
                m_BurstCenterFreqArray[i].FormatString = "{0:A11}Hz";
                m_BurstCenterFreqArray[i].FormattedValue = "10.000000000 GHz";
                m_BurstCenterFreqArray[i].DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.CenterFreq;
                m_BurstCenterFreqArray[i].StepProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(10);
                m_BurstCenterFreqArray[i].RpgProvider = new Keysight.Ccl.Api.UI.LinearSequenceProvider(1);
            }

            // Per-burst attenuation in dB; no array-wide bounds are set, only the per-slot 0..20
            // range in the loop.
            m_BurstEAttArray = new RelativeAmplitudeParameterArray();
            m_BurstEAttArray.Key = "BurstAttenuationArray";
            m_BurstEAttArray.Size = 36;
            m_BurstEAttArray.DefaultValue = 0;
            m_BurstEAttArray.SaveRecallType = DataObjectSaveRecallType.Capture;
            for (int i = 0; i < m_BurstEAttArray.Size; i++)
            {
                // The step equals the full 0..20 range, so one step moves a slot from 0 to 20 or
                // back; the fixed accuracy of 0 shows whole numbers.
                m_BurstEAttArray[i].StepProvider = new ConstantStepProvider(20);
                m_BurstEAttArray[i].RpgProvider = new ConstantStepProvider(20);
                m_BurstEAttArray[i].Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
                m_BurstEAttArray[i].DefaultValue = 0;
                m_BurstEAttArray[i].Value = 0;
                m_BurstEAttArray[i].MaxValue = 20;
                m_BurstEAttArray[i].MinValue = 0;

            }

            // Gate source per burst, built through the array helper with None as the default; no
            // per-slot loop is needed here.
            m_BurstGateSourceArray = EnumParameterArray<ListSweepGateSource>.EasyCreateEnumParameterArray(ListSweepGateSource.None, true);
            m_BurstGateSourceArray.Key = "BurstGateSourceArray";
            m_BurstGateSourceArray.Size = 36;
            m_BurstGateSourceArray.DefaultValue = ListSweepGateSource.None;
            m_BurstGateSourceArray.SaveRecallType = DataObjectSaveRecallType.Capture;

            m_BurstPrefixTimeArray = new TimeParameterArray();
            m_BurstPrefixTimeArray.Key = "BurstPrefixArray";
            m_BurstPrefixTimeArray.Size = 36;
            m_BurstPrefixTimeArray.MaximumValue = TimeMax;
            m_BurstPrefixTimeArray.MinimumValue = 0;
            m_BurstPrefixTimeArray.DefaultValue = 0;
            m_BurstPrefixTimeArray.SaveRecallType = DataObjectSaveRecallType.Capture;
            // Prefix slots run from 0 to TimeMax, with a 1 ms step and a 0.1 µs knob increment.
            for (int i = 0; i < m_BurstPrefixTimeArray.Size; i++)
            {
                m_BurstPrefixTimeArray[i].MaxValue = TimeMax;
                m_BurstPrefixTimeArray[i].MinValue = 0;
                m_BurstPrefixTimeArray[i].DefaultValue = 0;
                m_BurstPrefixTimeArray[i].FormatString = "{0:A5}s";
                m_BurstPrefixTimeArray[i].StepProvider = new ConstantStepProvider(1e-3);
                m_BurstPrefixTimeArray[i].RpgProvider = new ConstantStepProvider(1e-7);
            }

            m_BurstLengthTimeArray = new TimeParameterArray();
            m_BurstLengthTimeArray.Key = "BurstLengthArray";
            m_BurstLengthTimeArray.Size = 36;
            m_BurstLengthTimeArray.MaximumValue = TimeMax;
            m_BurstLengthTimeArray.MinimumValue = 0;
            m_BurstLengthTimeArray.DefaultValue = 1e-3;
            m_BurstLengthTimeArray.SaveRecallType = DataObjectSaveRecallType.Capture;
            // Length slots have a 0.1 µs minimum, above the array-wide minimum of 0, so a slot
            // cannot be set to zero; the default is 1 ms.
            for (int i = 0; i < m_BurstLengthTimeArray.Size; i++)
            {
                m_BurstLengthTimeArray[i].MaxValue = TimeMax;
                m_BurstLengthTimeArray[i].MinValue = 1e-7;
                m_BurstLengthTimeArray[i].DefaultValue = 1e-3;
                m_BurstLengthTimeArray[i].FormatString = "{0:A5}s";
                m_BurstLengthTimeArray[i].StepProvider = new ConstantStepProvider(1e-3);
                m_BurstLengthTimeArray[i].RpgProvider = new ConstantStepProvider(1e-7);
            }

            m_BurstSuffixTimeArray = new TimeParameterArray();
            m_BurstSuffixTimeArray.Key = "BurstSuffixArray";
            m_BurstSuffixTimeArray.Size = 36;
            m_BurstSuffixTimeArray.MaximumValue = 1; // 1sec
            m_BurstSuffixTimeArray.MinimumValue = 0;
            m_BurstSuffixTimeArray.DefaultValue = 0;
            m_BurstSuffixTimeArray.SaveRecallType = DataObjectSaveRecallType.Capture;
            // Suffix slots use the same 0..1 s range, format and step sizes as the array bounds
            // above.
            for (int i = 0; i < m_BurstSuffixTimeArray.Size; i++)
            {
                m_BurstSuffixTimeArray[i].MaxValue = 1;
                m_BurstSuffixTimeArray[i].MinValue = 0;
                m_BurstSuffixTimeArray[i].DefaultValue = 0;
                m_BurstSuffixTimeArray[i].FormatString = "{0:A5}s";
                m_BurstSuffixTimeArray[i].StepProvider = new ConstantStepProvider(1e-3);
                m_BurstSuffixTimeArray[i].RpgProvider = new ConstantStepProvider(1e-7);
            }
        }
        #endregion
    }
}
