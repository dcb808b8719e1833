/*
 * Connects uplink ("Demod") and downlink ("Layer") resource-block error and power traces to the
 * shared Setup and Update core routines. Each wrapper differs only in the trace name string it
 * passes, so one core method serves several traces. SetupDownlinkDecodeInfo works differently: it
 * stores decoder names and units on the carrier's configuration and writes summary attributes into
 * the trace state.
 */
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using AgtVsaDataLib;

namespace BriroDor.Measurements.LteAdvEvm
{
    public partial class TraceDataHelper
    {
        /// <summary>
        /// Error magnitude over time is wired only for the uplink here. It goes through
        /// SetupRbErrorCore rather than the power core, with the same name string that its Update
        /// partner passes.
        /// </summary>
        public void SetupULRbErrorMagTime1(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            SetupRbErrorCore(trace, dataDictionary, bebopParam, ccIndex, "Demod RB Error Mag Time1");
        }

        public void UpdateULRbErrorMagTime1(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            UpdateRbErrorCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, "Demod RB Error Mag Time1");
        }

        /// <summary>
        /// A Setup method and its matching Update method must pass the identical name string,
        /// because that string is the only thing that tells the shared core which trace it is
        /// serving.
        /// </summary>
        public void SetupDLRbPowerSpectrum1(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            SetupRbPowerCore(trace, dataDictionary, bebopParam, ccIndex, "Layer RB Power Spectrum1");
        }

        public void UpdateDLRbPowerSpectrum1(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            UpdateRbPowerCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, "Layer RB Power Spectrum1");
        }

        public void SetupULRbPowerSpectrum1(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            SetupRbPowerCore(trace, dataDictionary, bebopParam, ccIndex, "Demod RB Power Spectrum1");
        }

        public void UpdateULRbPowerSpectrum1(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            UpdateRbPowerCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, "Demod RB Power Spectrum1");
        }

        public void SetupDLRbPowerTime1(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            SetupRbPowerCore(trace, dataDictionary, bebopParam, ccIndex, "Layer RB Power Time1");
        }

        public void UpdateDLRbPowerTime1(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            UpdateRbPowerCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, "Layer RB Power Time1");
        }

        public void SetupULRbPowerTime1(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            SetupRbPowerCore(trace, dataDictionary, bebopParam, ccIndex, "Demod RB Power Time1");
        }

        public void UpdateULRbPowerTime1(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            UpdateRbPowerCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, "Demod RB Power Time1");
        }


        public void SetupDownlinkDecodeInfo(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            // The carrier configuration is looked up by ccIndex, and the name and unit lists built
            // below are stored on that object.
            ComponentCarrierConfgInfo confg = ExtractCarrierDecodeInfo(dataDictionary, bebopParam, ccIndex);

            // The name and unit lists grow in step: each decoder added after the first appends one
            // name and one comma. Four names therefore give units ",,,", which is four empty unit
            // fields, so the field counts stay aligned.
            string staticNames = "PBCH Decoder";
            string units = "";

            staticNames += ",PCFICH Decoder";
            units += ",";

            staticNames += ",PDCCH Decoder";
            units += ",";

            staticNames += ",PDSCH Decoder";
            units += ",";

            confg.DownlinkDecodeInfoStaticNames = staticNames;
            confg.DownlinkDecodeInfoStaticUnits = units;

            IDataVector dataVector = trace.DataVector;

            IState state = trace.DataState;
            state["TrcLedBits"] = 32;
            state["DemodBitsPerSymbol"] = 1;
            state["YUnit"] = "";
            state["MeasData"] = false;

            // The counter is increased inside each call before get_SubKey uses it, so the four
            // subkeys use Idx 1 through 4, not 0 through 3.
            var optionsCounter = 0;
            // These entries follow the same decoder order as staticNames. The first field of each
            // entry names its decoder.
            state[state.get_SubKey("SummaryValueAttrib", "Idx", optionsCounter += 1)] = "PBCH Decoder ,,0,7,6,1";
            state[state.get_SubKey("SummaryValueAttrib", "Idx", optionsCounter += 1)] = "PCFICH Decoder,,0,1,12,2";
            state[state.get_SubKey("SummaryValueAttrib", "Idx", optionsCounter += 1)] = "PDCCH Decoder,,0,7,7,1";
            state[state.get_SubKey("SummaryValueAttrib", "Idx", optionsCounter += 1)] = "PDSCH Decoder,,0,1,33,2";
        }
    }
}
