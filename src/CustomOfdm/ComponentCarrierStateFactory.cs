/*
 * Creates the per-component-carrier settings for the custom OFDM measurement. Three enum choices
 * drive import and save/recall of demod info and are not saved themselves, and the selected
 * carrier is saved per measurement. Four arrays, sized to maxNumberOfComponentCarriers, hold each
 * carrier's frequency offset, measure state, information bandwidth and spectrum inversion. Each
 * array is bound to a SCPI node whose suffix range is built from that same count. The bandwidth
 * limit and step behaviour depend on the PlatformDatabase table in the data dictionary and on
 * whether arbitrary sample rate is active when the constructor runs.
 */
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using System.Collections;

namespace BriroDor.Measurements.CustomOfdm
{
    public class ComponentCarrierStateFactory : StateFactoryBase
    {
        IEnumParameter _importComponentCarrier;
        IEnumParameter _recallDemodInfoDataType;
        IEnumParameter _saveDemodInfoDataType;
        IBooleanParameterArray _measureCarrierArray;
        IFrequencyParameterArray _ccFreqOffsetArray;
        IFrequencyParameterArray _infoBwArray;
        IBooleanParameterArray _invertSpecArray;
        IEnumParameter _selectedCc;

        /// <summary>
        /// maxNumberOfComponentCarriers sets both the size of each array and the upper SCPI suffix.
        /// A value of N gives elements 0..N-1 and suffix range &lt;0,N-1&gt;.
        /// </summary>
        public ComponentCarrierStateFactory(IDataDictionary data, int maxNumberOfComponentCarriers) : base("ComponentCarrierStateFactory")
        {
            _importComponentCarrier = new EnumParameter<CustomOfdmComponentCarrier>(true);
            _importComponentCarrier.Key = "ImportComponentCarrier";
            _importComponentCarrier.DefaultValue = CustomOfdmComponentCarrier.CC0;
            _importComponentCarrier.Value = _importComponentCarrier.DefaultValue;
            // SaveRecallType.None keeps the import, recall and save choices out of saved state, so
            // a recall does not change them.
            _importComponentCarrier.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            _recallDemodInfoDataType = new EnumParameter<SaveRecallDemodInfoDataType>(true);
            _recallDemodInfoDataType.Key = "RecallDemodInfoDataType";
            _recallDemodInfoDataType.DefaultValue = SaveRecallDemodInfoDataType.CcSetup;
            _recallDemodInfoDataType.Value = _recallDemodInfoDataType.DefaultValue;
            _recallDemodInfoDataType.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;

            _saveDemodInfoDataType = new EnumParameter<SaveRecallDemodInfoDataType>(true);
            _saveDemodInfoDataType.Key = "SaveDemodInfoDataType";
            _saveDemodInfoDataType.DefaultValue = SaveRecallDemodInfoDataType.PilotIq;
            _saveDemodInfoDataType.Value = _saveDemodInfoDataType.DefaultValue;
            _saveDemodInfoDataType.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            // CcSetup is the default for recall but is disabled as a save choice, so it cannot be
            // picked when saving demod info. PilotIq is the save default instead.
            _saveDemodInfoDataType.Members[SaveRecallDemodInfoDataType.CcSetup].DefaultEnableState = false;
            _saveDemodInfoDataType.Members[SaveRecallDemodInfoDataType.CcSetup].Enabled = false;
            // previous selected CC
            _selectedCc = new EnumParameter<CustomOfdmComponentCarrier>(true);
            _selectedCc.Key = "SelectedComponentCarrier";
            _selectedCc.DefaultValue = CustomOfdmComponentCarrier.CC0;
            _selectedCc.Value = _selectedCc.DefaultValue;
            _selectedCc.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementSpecific;

            // These step objects are shared by every element of the offset and bandwidth arrays:
            // 100e3 per step and 10e3 for the RpgProvider.
            FixedProvider stepProvider = StepFactory.Fixed(100e+3);
            FixedProvider rpgProvider = StepFactory.Fixed(10e+3);

            _ccFreqOffsetArray = new FrequencyParameterArray();
            _ccFreqOffsetArray.Key = "ComponentCarrierFreqOffsetArray";
            _ccFreqOffsetArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementSpecific;
            _ccFreqOffsetArray.Size = maxNumberOfComponentCarriers;
            _ccFreqOffsetArray.DefaultValue = 0.0;
            // Each carrier offset is limited to ±3.5e9 around the centre and starts at 0.
            _ccFreqOffsetArray.MaximumValue = 3.5e+09;
            _ccFreqOffsetArray.MinimumValue = -3.5e+09;
            foreach (IFrequencyParameter iFParam in _ccFreqOffsetArray)
            {
                iFParam.Value = 0.0;
                iFParam.StepProvider = stepProvider;
                iFParam.RpgProvider = (INumericStepProvider)rpgProvider;
                iFParam.DisplayName = "Freq Offset";
            }

            // For example, 8 carriers give "[:SENSe]:OFDM:CCARrier<0,7>:FREQuency:OFFSet", so each
            // array element has its own suffix.
            string scpiCCFreqOffset = "[:SENSe]:OFDM:CCARrier<0," + (maxNumberOfComponentCarriers - 1).ToString() + ">:FREQuency:OFFSet";
            SetScpiCommand(_ccFreqOffsetArray, scpiCCFreqOffset, true, true, true);

            _measureCarrierArray = new BooleanParameterArray();
            _measureCarrierArray.Key = "MeasureCarrier";
            _measureCarrierArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementSpecific;
            _measureCarrierArray.Size = maxNumberOfComponentCarriers;
            // The array-level default of true is overridden per element below. Every element
            // defaults to false, and element 0 is then set back to true, so only the first carrier
            // is measured by default.
            _measureCarrierArray.DefaultValue = true;
            foreach (IBooleanParameter iBParam in _measureCarrierArray)
            {
                iBParam.Value = false;
                iBParam.DefaultValue = false;
            }
            _measureCarrierArray[0].Value = true;
            _measureCarrierArray[0].DefaultValue = true;

            string scpiMeasCarrierState = "[:SENSe]:OFDM:CCARrier<0," + (maxNumberOfComponentCarriers - 1).ToString() + ">[:STATe]";
            SetScpiCommand(_measureCarrierArray, scpiMeasCarrierState, true, true, true);

            // The platform table supplies both the bandwidth maximum and the RbwFlattopTable used
            // for the step sequence below.
            Hashtable ht = data.SafeGet<Hashtable>("PlatformDatabase");

            _infoBwArray = new FrequencyParameterArray();
            _infoBwArray.Key = "ComponentCarrierBWArray";
            _infoBwArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementSpecific;
            _infoBwArray.Size = maxNumberOfComponentCarriers;
            _infoBwArray.DefaultValue = 100e+6;
            // The upper bandwidth limit comes from the platform table, while the lower limit is
            // fixed at 1e3 and the default at 100e6.
            _infoBwArray.MaximumValue = InfoBwUtils.GetMaxInfoBW(ht);
            _infoBwArray.MinimumValue = 1e+3;

            foreach (IFrequencyParameter iFParam in _infoBwArray)
            {
                iFParam.Value = 100e+6;
                iFParam.StepProvider = stepProvider;
                iFParam.RpgProvider = (INumericStepProvider)rpgProvider;
                iFParam.DisplayName = "System BW";
                // The flattop table is read and extended for every element, and each element gets
                // the same resulting sequence.
                double[] pbands = (double[])ht["RbwFlattopTable"];
                double[] extendedPbands = InfoBwUtils.ExtendSequenceForBBIQ(pbands, ht, CommonPPDSequence.sixPPD);
                ExplicitSequenceProvider flatTopStepProvider = new ExplicitSequenceProvider(new ExplicitSequence(extendedPbands));

                // This test runs once in the constructor, so a later change to arbitrary sample
                // rate does not switch these providers. The fixed step providers set just above
                // are always replaced by one of the two branches.
                if (!IFPathStateHelpers.IsArbitrarySampleRateActive(data))
                {
                    // Without arbitrary sample rate, stepping, the RpgProvider and typed entries
                    // all snap to the extended flattop sequence, so only bandwidths in that list
                    // can be set.
                    iFParam.StepProvider = flatTopStepProvider;
                    iFParam.RpgProvider = flatTopStepProvider;
                    iFParam.EntryQuantizer = flatTopStepProvider;
                }
                else
                {
                    // With arbitrary sample rate, bandwidth steps follow the SixPPD and Rpg24PPD
                    // sequences. A null EntryQuantizer leaves typed values unsnapped within the
                    // min/max limits.
                    iFParam.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                    iFParam.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
                    iFParam.EntryQuantizer = null;
                }
            }

            string scpiCCInfoBW = "[:SENSe]:OFDM:CCARrier<0," + (maxNumberOfComponentCarriers - 1).ToString() + ">:BANDwidth";
            SetScpiCommand(_infoBwArray, scpiCCInfoBW, true, true, true);

            _invertSpecArray = new BooleanParameterArray();
            _invertSpecArray.Key = "ComponentCarrierInvertSpectrumArray";
            _invertSpecArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementSpecific;
            _invertSpecArray.Size = maxNumberOfComponentCarriers;
            _invertSpecArray.DefaultValue = false;

            foreach (IBooleanParameter iBParam in _invertSpecArray)
            {
                iBParam.Value = false;
                iBParam.DefaultValue = false;
                // Every element gets the same key "DemodFlexOfdmMirrorFreq", which differs from
                // the array's own key.
                iBParam.Key = "DemodFlexOfdmMirrorFreq";
            }

            string scpiInvertCCSpectrum = "[:SENSe]:OFDM:CCARrier<0," + (maxNumberOfComponentCarriers - 1).ToString() + ">:SPECtrum:INVert";
            SetScpiCommand(_invertSpecArray, scpiInvertCCSpectrum, true, true, true);
        }
    }
}
