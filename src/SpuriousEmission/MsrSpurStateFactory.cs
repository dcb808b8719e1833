/*
 * Builds the per-range parameters used by the spurious-emission offset logic: a frequency-type
 * enum array, offset start and stop frequency arrays, and an offset-side enum array, each sized to
 * c_NumberOfRanges. Each enum array gets a companion list parameter bound to a SCPI command and
 * seeded from the array. The list dependency classes keep the list and array in sync afterward.
 * Frequency limits come from the platform database passed to the constructor.
 */
using System;
using System.Collections;
using Ccl = Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpuriousEmission
{
    class MsrSpurStateFactory : BriroDor.Application.StateFactoryBase
    {
        #region MsrSpur array configuration parameters
        
        // Frequency Type Array Parameters
        private IEnumParameterArray<FrequencyType> _frequencyType;
        /// <summary>
        /// The list is only a SCPI view of the enum array, so it is not saved or recalled; the
        /// array carries the state.
        /// </summary>
        private IListParameter _frequencyTypeList;

        // Offset Frequency Configurations Array Parameter
        private IFrequencyParameterArray _offsetStartFreq;
        private IFrequencyParameterArray _offsetStopFreq;
        private IEnumParameterArray<OffsetSide> _offsetSide;
        private IListParameter _offsetSideList;

        #endregion

        /// <summary>
        /// Create a new instance of the MsrSpur state factory that handles the management of the
        /// frequency type and offset frequency range array parameters
        /// </summary>
        /// <param name="pdb">the platform database holding the frequency limits</param>
        public MsrSpurStateFactory(Hashtable pdb)
            : base("MsrSpurStateFactory")
        {
            ///////////////////////////////////////////
            //* Frequency Type Array Parameters
            /////////////////////////////////////////
            _frequencyType = EnumParameterArray<FrequencyType>.EasyCreateEnumParameterArray(FrequencyType.Absolute, true);
            _frequencyType.Key = "MsrSpurFrequencyTypeArray";
            // Index-based dependency classes read this array by range index, so its size must
            // match c_NumberOfRanges.
            _frequencyType.Size = SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges;
            _frequencyType.DefaultValue = FrequencyType.Absolute;
            _frequencyType.SaveRecallType = SaveRecallType.StateOnly;
            _frequencyTypeList = new ListParameter();
            _frequencyTypeList.Key = "MsrSpurFrequencyTypeList";
            _frequencyTypeList.SaveRecallType = SaveRecallType.None;
            SetScpiCommand(_frequencyTypeList, "[:SENSe]:SPURious[:RANGe][:LIST]:FREQuency:TYPE");
            // The first array element serves as the list's element type, which works because all
            // elements share one enum type.
            _frequencyTypeList.ElementType = _frequencyType[0];
            // Seed the list from the array defaults so it is consistent before any dependency
            // runs.
            _frequencyTypeList.Value = ParameterUtility.GetListValueFromEnumParamArray<FrequencyType>(_frequencyType);
            

            ///////////////////////////////////////////
            //* Offset Frequency Configurations Array Parameters
            /////////////////////////////////////////
            _offsetStartFreq = new FrequencyParameterArray();
            _offsetStartFreq.Key = "MsrSpurOffsetStartFreqArray";
            _offsetStartFreq.Size = SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges;
            // pdb must hold boxed doubles under FreqMin and FreqMax; a missing key or another type
            // makes these casts throw.
            _offsetStartFreq.MinimumValue = (double)pdb["FreqMin"];
            // Start may go no higher than FreqMax - c_MinSpan and stop no lower than FreqMin +
            // c_MinSpan, which leaves room for the minimum span between them.
            _offsetStartFreq.MaximumValue = (double)pdb["FreqMax"] - SpuriousEmissionRangeParamStateFactory.c_MinSpan;
            // Array-wide default of 30 MHz; ranges 0 and 1 are overridden at the end of the
            // constructor.
            _offsetStartFreq.DefaultValue = 30000000.0;
            _offsetStartFreq.SaveRecallType = SaveRecallType.StateOnly;

            _offsetStopFreq = new FrequencyParameterArray();
            _offsetStopFreq.Key = "MsrSpurOffsetStopFreqArray";
            _offsetStopFreq.Size = SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges;
            _offsetStopFreq.MinimumValue = (double)pdb["FreqMin"] + SpuriousEmissionRangeParamStateFactory.c_MinSpan;
            _offsetStopFreq.MaximumValue = (double)pdb["FreqMax"];
            _offsetStopFreq.DefaultValue = 30e6;
            _offsetStopFreq.SaveRecallType = SaveRecallType.StateOnly;

            // One accuracy object is shared by every start and stop element.
            Keysight.Ccl.Api.UI.ComplexAccuracy complexAccuracy = AccuracyFactory.Complex(12, 0);
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
            {
                _offsetStartFreq[i].DisplayName = "Offset Start Freq";
                _offsetStartFreq[i].Accuracy = complexAccuracy;
                _offsetStartFreq[i].FormatString = "{0:A13}Hz";
                // Each start/stop pair gets knob and step providers built from the same pair, so
                // the behaviour of either value takes both into account.
                _offsetStartFreq[i].RpgProvider = new StartStopFrequencyRpgProvider(_offsetStartFreq[i], _offsetStopFreq[i]);
                _offsetStartFreq[i].StepProvider = new StartStopFrequencyStepProvider(_offsetStartFreq[i], _offsetStopFreq[i]);

                _offsetStopFreq[i].DisplayName = "Offset Stop Freq";
                _offsetStopFreq[i].Accuracy = complexAccuracy;
                _offsetStopFreq[i].FormatString = "{0:A13}Hz";
                _offsetStopFreq[i].RpgProvider = new StartStopFrequencyRpgProvider(_offsetStartFreq[i], _offsetStopFreq[i]);
                _offsetStopFreq[i].StepProvider = new StartStopFrequencyStepProvider(_offsetStartFreq[i], _offsetStopFreq[i]);
            }

            _offsetSide = EnumParameterArray<OffsetSide>.EasyCreateEnumParameterArray(OffsetSide.Positive, true);
            _offsetSide.Key = "MsrSpurOffsetSideArray";
            _offsetSide.Size = SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges;
            _offsetSide.DefaultValue = OffsetSide.Positive;
            _offsetSide.SaveRecallType = SaveRecallType.StateOnly;

            _offsetSideList = new ListParameter();
            _offsetSideList.Key = "MsrSpurOffsetSideList";
            _offsetSideList.SaveRecallType = SaveRecallType.None;
            SetScpiCommand(_offsetSideList, "[:SENSe]:SPURious[:RANGe][:LIST]:OFFSet:SIDE");
            _offsetSideList.ElementType = _offsetSide[0];
            _offsetSideList.Value = ParameterUtility.GetListValueFromEnumParamArray<OffsetSide>(_offsetSide);
            

            // Resulting defaults: range 0 offsets 10 to 20 MHz, range 1 offsets 20 to 30 MHz (stop
            // from the array default), and all other ranges 30 to 30 MHz.
            _offsetStartFreq[0].DefaultValue = 10000000.0;
            _offsetStartFreq[1].DefaultValue = 20000000.0;
            _offsetStopFreq[0].DefaultValue = 20000000.0;

            // Ranges 0 and 1 default to the negative side, so their stop frequency comes from the
            // operating band start minus the offset start.
            _offsetSide[0].DefaultValue = OffsetSide.Negative;
            _offsetSide[1].DefaultValue = OffsetSide.Negative;

        }
    }
}
