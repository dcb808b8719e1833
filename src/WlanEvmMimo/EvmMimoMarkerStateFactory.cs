using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Vsa;

namespace BriroDor.Measurements.WlanEvmMimo
{
    /// <summary>
    /// Create the MIMO marker subparameters for SCPI.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class EvmMimoMarkerStateFactory : StateFactoryBase
    {
        /// <summary>
        /// There is one parameter array per marker view, and each holds one element per marker.
        /// Integer arrays hold subcarrier positions, while the time and frequency arrays hold
        /// positions in their own units.
        /// </summary>
        IIntParameterArray _markerXFreqRespArray;
        ITimeParameterArray _markerXEqImplArray;
        IFrequencyParameterArray _markerXSemSpectrumArray;
        IIntParameterArray _markerXFlatnessArray;

        /// <summary>
        /// markerCount sets each array's Size and also the number written into the SCPI node. For
        /// example, 12 gives ":CALCulate:" + ScpiName + ":MARKer&lt;12&gt;", followed by the
        /// per-view suffix.
        /// </summary>
        public EvmMimoMarkerStateFactory(WlanEvmMimo meas, int markerCount)
            : base("EvmMimoMarkerStateFactory")
        {
            //
            // create the marker SCPI starter
            //
            string MimoMarkerStart = ":CALCulate:" + meas.ScpiName + ":MARKer<" + markerCount.ToString() + ">";

            //
            // create the MIMO Frequency Response marker SCPI
            // -USE A UNIQUE NAME.
            // -The Key only needs to by unique at this same level in the hierarchy tree.
            //
            _markerXFreqRespArray = new IntParameterArray();
            // The key comes from NameStrings and must differ from the keys of sibling arrays
            // registered by this factory.
            _markerXFreqRespArray.Key = NameStrings.MarkerXFreqResp;
            _markerXFreqRespArray.Size = markerCount;
            _markerXFreqRespArray.DefaultValue = 0;
            _markerXFreqRespArray.SaveRecallType = SaveRecallType.OptionsSame;
            for (int i = 0; i < markerCount; ++i)
            {
                // Element keys are "0", "1", and so on up to markerCount - 1, so a marker's
                // element is found by its index.
                _markerXFreqRespArray[i].Key = i.ToString();
                _markerXFreqRespArray[i].DefaultValue = 0;
                // The full int range is allowed, so no clamping is applied here to the subcarrier
                // position.
                _markerXFreqRespArray[i].MaxValue = int.MaxValue;
                _markerXFreqRespArray[i].MinValue = int.MinValue;
            }
            // SCPI
            this.SetScpiCommand(_markerXFreqRespArray, MimoMarkerStart + ":X:FRMimo:SUBCarrier");

            //
            // -USE A UNIQUE NAME.
            // -The Key only needs to by unique at this same level in the hierarchy tree.
            //
            // create the MIMO Equalizer Impulse Response marker SCPI
            _markerXEqImplArray = new TimeParameterArray();
            _markerXEqImplArray.Key = NameStrings.MarkerXEqImpl;
            _markerXEqImplArray.Size = markerCount;
            _markerXEqImplArray.DefaultValue = 0.0;
            _markerXEqImplArray.SaveRecallType = SaveRecallType.OptionsSame;
            for (int i = 0; i < markerCount; ++i)
            {
                _markerXEqImplArray[i].Key = i.ToString();
                _markerXEqImplArray[i].DefaultValue = 0.0;
                // The full double range is allowed here as well; only the default limits a fresh
                // marker.
                _markerXEqImplArray[i].MaxValue = double.MaxValue;
                _markerXEqImplArray[i].MinValue = double.MinValue;
                // The time and frequency arrays also set Value to the default explicitly, while
                // the two integer arrays set only DefaultValue.
                _markerXEqImplArray[i].Value = _markerXEqImplArray[i].DefaultValue;
            }
            // SCPI
            this.SetScpiCommand(_markerXEqImplArray, MimoMarkerStart + ":X:EIMimo:TIME");
            //
            // -USE A UNIQUE NAME.
            // -The Key only needs to by unique at this same level in the hierarchy tree.
            //
            // create the MIMO SEM marker SCPI
            _markerXSemSpectrumArray = new FrequencyParameterArray();
            _markerXSemSpectrumArray.Key = NameStrings.MarkerXSemSpect;
            _markerXSemSpectrumArray.Size = markerCount;
            // The default is 2412000000.0 Hz (2.412 GHz), set at both array and element level.
            // Keep the two values equal so a reset element matches the array default.
            _markerXSemSpectrumArray.DefaultValue = 2412000000.0;
            _markerXSemSpectrumArray.SaveRecallType = SaveRecallType.OptionsSame;
            for (int i = 0; i < markerCount; ++i)
            {
                _markerXSemSpectrumArray[i].Key = i.ToString();
                // This must equal the array-level default set above.
                _markerXSemSpectrumArray[i].DefaultValue = 2412000000.0;
                _markerXSemSpectrumArray[i].MaxValue = double.MaxValue;
                _markerXSemSpectrumArray[i].MinValue = double.MinValue;
                _markerXSemSpectrumArray[i].Value = _markerXSemSpectrumArray[i].DefaultValue;
            }
            // SCPI
            this.SetScpiCommand(_markerXSemSpectrumArray, MimoMarkerStart + ":X:SEMMimo:FREQuency");

            // create the MIMO Flatness marker SCPI
            //
            // -USE A UNIQUE NAME.
            // -The Key only needs to by unique at this same level in the hierarchy tree.
            //
            _markerXFlatnessArray = new IntParameterArray();
            _markerXFlatnessArray.Key = NameStrings.MarkerXFlatness;
            _markerXFlatnessArray.Size = markerCount;
            _markerXFlatnessArray.DefaultValue = 0;
            _markerXFlatnessArray.SaveRecallType = SaveRecallType.OptionsSame;
            for (int i = 0; i < markerCount; ++i)
            {
                _markerXFlatnessArray[i].Key = i.ToString();
                _markerXFlatnessArray[i].DefaultValue = 0;
                _markerXFlatnessArray[i].MaxValue = int.MaxValue;
                _markerXFlatnessArray[i].MinValue = int.MinValue;
            }
            //create the MIMO Flatness marker SCPI
            this.SetScpiCommand(_markerXFlatnessArray, MimoMarkerStart + ":X:FLMimo:SUBCarrier");
        }

        private delegate void VoidVoidDelegate();

    }
}
