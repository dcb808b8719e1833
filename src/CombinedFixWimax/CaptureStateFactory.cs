/*
 * Builds the capture settings of a measurement as parameter objects: a burst count, burst type,
 * capture offset and burst index, six per-burst arrays of 36 entries each (center frequency,
 * attenuation, gate source, prefix, length and suffix time), and an arrival time uncertainty. The
 * constructor stores the data dictionary and then calls DefineDataObjects with the node root,
 * which sets keys, limits, defaults and step behaviour on each object. The center frequency limits
 * come from the PlatformDatabase hashtable in that dictionary, so the dictionary must hold it
 * before construction. Only four of the objects get a SCPI command, each formed by appending a
 * path to the node.
 */
namespace BriroDor.Measurements.CombinedFixWimax
{
    using System;
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;

    [System.ComponentModel.DesignerCategory("")]
    public class CaptureStateFactory : StateFactoryBase
    {
        #region Private Properties
        private IIntParameter m_burstCount;
        private IEnumParameter m_burstType;
        private ITimeParameter m_captureOffset;

        private IIntParameter m_burstIndex;
        private IFrequencyParameterArray m_BurstCenterFreqArray;
        private IRelativeAmplitudeParameterArray m_BurstEAttArray;
        private IEnumParameterArray m_BurstGateSourceArray;
        private ITimeParameterArray m_BurstPrefixTimeArray;
        private ITimeParameterArray m_BurstLengthTimeArray;
        private ITimeParameterArray m_BurstSuffixTimeArray;

        private ITimeParameter m_ATU;
        
        /// <summary>
        /// Shared data source, read only while the objects are defined, to fetch the frequency
        /// limits.
        /// </summary>
        private IDataDictionary m_data;
        #endregion

        public CaptureStateFactory (IDataDictionary data)
           : base("CaptureStateFactory")
        {
            // The field is assigned before DefineDataObjects runs because that method reads
            // PlatformDatabase through it; swapping the two lines would dereference a null field.
            m_data = data;
			// Root of every SCPI path built below; for example, the burst count becomes
			// [:SENSe]:CFWimax:CAPTure:BURSt:NUMBer.
			string node = "[:SENSe]:CFWimax";

            DefineDataObjects(node);
        }

        private void DefineDataObjects(string node)
        {
            m_burstCount = new IntParameter();
            m_burstCount.Key = "BurstCount";
            m_burstCount.DisplayName = "Burst Number";
            // Count is limited to 1 through 36, matching the 36 entries in each per-burst array
            // below.
            m_burstCount.MaxValue = 36;
            m_burstCount.MinValue = 1;
            m_burstCount.DefaultValue = 1;
            // Value is set from DefaultValue, so the parameter starts at 1 burst.
            m_burstCount.Value = m_burstCount.DefaultValue;
            m_burstCount.SaveRecallType = 22;
            SetScpiCommand(m_burstCount, node + ":CAPTure:BURSt:NUMBer");

            // Enum values come from WlanModeParamFactory.BurstType, with STATIC as both default
            // and start value.
            m_burstType = new EnumParameter<WlanModeParamFactory.BurstType>(true);
            m_burstType.Key = "BurstType";
            m_burstType.DisplayName = "Burst Type";
            m_burstType.DefaultValue = WlanModeParamFactory.BurstType.STATIC;
            m_burstType.Value = m_burstType.DefaultValue;
            m_burstType.SaveRecallType = 22;
            SetScpiCommand(m_burstType, node + ":CAPTure:BURSt:TYPe", true, true);

            m_captureOffset = new TimeParameter();
            m_captureOffset.Key = "CaptureOffset";
            m_captureOffset.DisplayName = "Capture Offset";
            m_captureOffset.FormatString = "{0:A4}s";
            m_captureOffset.Accuracy = AccuracyFactory.Fixed(9);          
            m_captureOffset.DefaultValue = 0.0;
            // Offset ranges from 0 to 1 s and starts at 0; ordinary steps come from
            // SixPPDStepProvider, while the Rpg provider steps by a constant 1e-6 s.
            m_captureOffset.MaxValue = 1.0;
            m_captureOffset.MinValue = 0.0;
            m_captureOffset.StepProvider = new SixPPDStepProvider();
            m_captureOffset.RpgProvider = new ConstantStepProvider(1.0e-6);
            m_captureOffset.SaveRecallType = 22;
            SetScpiCommand(m_captureOffset, node + ":CAPTure:OFFSet");

            // Selects one burst within the same 1 through 36 range as the count; no display name
            // or SCPI command is attached here.
            m_burstIndex = new IntParameter();
            m_burstIndex.Key = "BurstIndex";
            m_burstIndex.MaxValue = 36;
            m_burstIndex.MinValue = 1;
            m_burstIndex.DefaultValue = 1;
            m_burstIndex.Value = m_burstIndex.DefaultValue;
            m_burstIndex.SaveRecallType = 22;

            // FreqMin and FreqMax must be stored as boxed doubles: the casts throw
            // InvalidCastException for another boxed type and NullReferenceException when a key is
            // missing.
            System.Collections.Hashtable host = m_data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            double FreqMin = (double)host["FreqMin"];
            double FreqMax = (double)host["FreqMax"];

            //BURSt Center Freq Array
            m_BurstCenterFreqArray = new FrequencyParameterArray();
            m_BurstCenterFreqArray.Key = "BurstCenterFreqArray";
            m_BurstCenterFreqArray.Size = 36;
            // Array-wide limits follow the platform's FreqMin to FreqMax range; each entry
            // defaults to 1 GHz.
            m_BurstCenterFreqArray.MaximumValue = FreqMax;
            m_BurstCenterFreqArray.MinimumValue = FreqMin;
            m_BurstCenterFreqArray.DefaultValue = 1.0e9;
            m_BurstCenterFreqArray.SaveRecallType = 22;

            // The loop bound reads Size, so Size must be set to 36 before this point or the
            // per-entry setup would cover a different count.
            for (int i = 0; i < m_BurstCenterFreqArray.Size; i++)
            {
                m_BurstCenterFreqArray[i].Accuracy = AccuracyFactory.Complex(11, 0);
                m_BurstCenterFreqArray[i].FormatString = "{0:A11}Hz";
                m_BurstCenterFreqArray[i].FormattedValue = "10.000000000 GHz";
                m_BurstCenterFreqArray[i].DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.CenterFreq;
                m_BurstCenterFreqArray[i].StepProvider = new LinearSequenceProvider(10.0);
                m_BurstCenterFreqArray[i].RpgProvider = new LinearSequenceProvider(1.0);
            }

            //BURSt Attenuation Array
            m_BurstEAttArray = new RelativeAmplitudeParameterArray();
            m_BurstEAttArray.Key = "BurstAttenuationArray";
            m_BurstEAttArray.Size = 36;
            m_BurstEAttArray.DefaultValue = 0.0;
            m_BurstEAttArray.SaveRecallType = 22;

            for (int i = 0; i < m_BurstEAttArray.Size; i++)
            {
                // Entries range from 0 to 20 dB with a constant step of 20, so a single step up
                // from the 0 default lands directly on the 20 dB maximum.
                m_BurstEAttArray[i].StepProvider = new ConstantStepProvider(20);
                m_BurstEAttArray[i].RpgProvider = new ConstantStepProvider(20);
                m_BurstEAttArray[i].Accuracy = AccuracyFactory.Fixed(0);
                m_BurstEAttArray[i].DefaultValue = 0.0;
                m_BurstEAttArray[i].Value = 0.0;
                m_BurstEAttArray[i].MaxValue = 20;
                m_BurstEAttArray[i].MinValue = 0;
                m_BurstEAttArray[i].FormattedValue = "0.00";
                m_BurstEAttArray[i].FormatString = "{0:F2}dB";
                m_BurstEAttArray[i].Accuracy = AccuracyFactory.Fixed(2);
            }
            
            // The enum array factory creates the array with None as its initial value; Size and
            // DefaultValue are then set like the other arrays.
            m_BurstGateSourceArray = EnumParameterArray<ListSweepGateSource>.EasyCreateEnumParameterArray(ListSweepGateSource.None, false);
            m_BurstGateSourceArray.Key = "BurstGateSourceArray";
            m_BurstGateSourceArray.Size = 36;
            m_BurstGateSourceArray.DefaultValue = ListSweepGateSource.None;
            m_BurstGateSourceArray.SaveRecallType = 22;
            
            m_BurstPrefixTimeArray = new TimeParameterArray();
            m_BurstPrefixTimeArray.Key = "BurstPrefixArray";
            m_BurstPrefixTimeArray.Size = 36;
            // Prefix limits of 0 to 1 s and the 0 default are set on the array as a whole;
            // stepping, format and accuracy are set per entry in the loop.
            m_BurstPrefixTimeArray.MaximumValue = 1.00;
            m_BurstPrefixTimeArray.MinimumValue = 0.0;
            m_BurstPrefixTimeArray.DefaultValue = 0.0;
            m_BurstPrefixTimeArray.SaveRecallType = 22;
            for (int i = 0; i < m_BurstPrefixTimeArray.Size; i++)
            {
                m_BurstPrefixTimeArray[i].StepProvider = new SixPPDStepProvider();
                m_BurstPrefixTimeArray[i].RpgProvider = new ConstantStepProvider(1.0e-6);
                m_BurstPrefixTimeArray[i].FormatString = "{0:A4}s";
                m_BurstPrefixTimeArray[i].Accuracy = AccuracyFactory.Fixed(9);
            }

             m_BurstLengthTimeArray = new TimeParameterArray();
             m_BurstLengthTimeArray.Key = "BurstLengthArray";
             m_BurstLengthTimeArray.Size = 36;
             m_BurstLengthTimeArray.DefaultValue = 1.00e-3;
             m_BurstLengthTimeArray.SaveRecallType = 22;
             for (int i = 0; i < m_BurstLengthTimeArray.Size; i++)
             {
                 // Length limits are set on each entry rather than on the array: from 1e-7 s (100
                 // ns) to 1 s, around the 1 ms array default.
                 m_BurstLengthTimeArray[i].MaxValue = 1;
                 m_BurstLengthTimeArray[i].MinValue = 1.0e-7;
                 m_BurstLengthTimeArray[i].FormatString = "{0:A4}s";
                 m_BurstLengthTimeArray[i].Accuracy = AccuracyFactory.Fixed(9);
                 m_BurstLengthTimeArray[i].StepProvider = new SixPPDStepProvider();
                 m_BurstLengthTimeArray[i].RpgProvider = new ConstantStepProvider(1.0e-6);
             }

             m_BurstSuffixTimeArray = new TimeParameterArray();
             m_BurstSuffixTimeArray.Key = "BurstSuffixArray";
             m_BurstSuffixTimeArray.Size = 36;
             // Suffix times use the same 0 to 1 s range, 0 default and per-entry step settings as
             // the prefix array.
             m_BurstSuffixTimeArray.MaximumValue = 1;
             m_BurstSuffixTimeArray.MinimumValue = 0;
             m_BurstSuffixTimeArray.DefaultValue = 0.0;
             m_BurstSuffixTimeArray.SaveRecallType = 22;
             for (int i = 0; i < m_BurstSuffixTimeArray.Size; i++)
             {
                 m_BurstSuffixTimeArray[i].StepProvider = new SixPPDStepProvider();
                 m_BurstSuffixTimeArray[i].RpgProvider = new ConstantStepProvider(1.0e-6);
                 m_BurstSuffixTimeArray[i].FormatString = "{0:A4}s";
                 m_BurstSuffixTimeArray[i].Accuracy = AccuracyFactory.Fixed(9);
             }

             //arrival time uncertainty start
             m_ATU = new TimeParameter();
             m_ATU.Key = "Arrival Time Uncertainty";
             m_ATU.FormatString = "{0:A4}s";
             m_ATU.Accuracy = AccuracyFactory.Fixed(9);
             m_ATU.DefaultValue = 0.0;
             // The uncertainty is capped at 3.6e-3 s, that is 3.6 ms, and starts from a 0 default.
             m_ATU.MaxValue = 3.6e-3;
             m_ATU.MinValue = 0;
             m_ATU.StepProvider = new SixPPDStepProvider();
             m_ATU.RpgProvider = new ConstantStepProvider(1.0e-6);
             m_ATU.DisplayName = "Arrival Time Uncertainty";
             m_ATU.SaveRecallType = 22;
             // The resulting command is [:SENSe]:CFWimax:CAPTure:ATUNcertain, passed with the same
             // two extra flags as the burst type command.
             SetScpiCommand(m_ATU, node + ":CAPTure:ATUNcertain", true, true);
            //arrival time uncertainty end

        }//end of DefineDataObjects
    }

}
