/*
 * Enables or disables entries of the trace-marker time-query array according to which spectrogram
 * and powergram views are on. Each view has a fixed slot in the TraceNumberDisplayTraces array (0
 * spectrogram, 1 powergram, 2 real-time spectrogram, 3 real-time powergram), and the value in that
 * slot picks which query entry is switched. The real-time views are optional and are skipped when
 * their parameters are absent.
 */
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;
using Common.DR;


namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Class that enables/disables the TRACe:TMARker<t>:Tquery:SPECtrogram/POWergram as needed
    /// </summary>
    public class TraceMarkerTimeQueryDepInfo :ParameterArrayDepInfo
    {
        private static string[] _superiors = {"SpectrogramViewDepInfo", 
                                              "PowergramViewDepInfo", 
                                              "RtPowergramViewDepInfo",
                                              "RtSpectrogramViewDepInfo"}; 
        private ITimeParameterArray _traceMarkerTimeQuery;
        private IBooleanParameter _spectrogramOn;
        private IBooleanParameter _powergramOn;
        private IBooleanParameter _rtSpectrogramOn;
        private IBooleanParameter _rtPowergramOn;
        /// <summary>
        /// Maps each view to the trace number it displays; these values are used directly as
        /// indexes into the query array, so they must lie within its size.
        /// </summary>
        private IIntParameterArray _traceNumberDisplayTrace;

        public TraceMarkerTimeQueryDepInfo(IDataDictionary dict)
            :base(dict, "TraceMarkerTimeQueries", _superiors)
        {
            _traceMarkerTimeQuery = _externalObj as ITimeParameterArray;
            _spectrogramOn = dict.SafeGet<IBooleanParameter>("SpectrogramResultState");
            _powergramOn = dict.SafeGet<IBooleanParameter>("PvtPowergram");
            // These two are null-checked in Adjust, where a missing one leaves the entry for slot
            // 2 or 3 as it was.
            _rtSpectrogramOn = dict.SafeGetIfExists<IBooleanParameter>("RtSpectrogramResultState");
            _rtPowergramOn = dict.SafeGetIfExists<IBooleanParameter>("RtPowergramResultState");
            _traceNumberDisplayTrace = _data.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
        }

        public override void Adjust()
        {
            // Example: if slot 0 holds 3 and the spectrogram is on, query entry 3 is enabled; when
            // the spectrogram turns off, that same entry is disabled.
            if (_spectrogramOn.Value)
            {
                _traceMarkerTimeQuery[_traceNumberDisplayTrace[0].Value].Enabled = true;
            }
            else
            {
                _traceMarkerTimeQuery[_traceNumberDisplayTrace[0].Value].Enabled = false;
            }
            if (_powergramOn.Value)
            {
                _traceMarkerTimeQuery[_traceNumberDisplayTrace[1].Value].Enabled = true;
            }
            else
            {
                _traceMarkerTimeQuery[_traceNumberDisplayTrace[1].Value].Enabled = false;
            }
            if (_rtSpectrogramOn != null)
            {
                if (_rtSpectrogramOn.Value)
                {
                    _traceMarkerTimeQuery[_traceNumberDisplayTrace[2].Value].Enabled = true;
                }
                else
                {
                    _traceMarkerTimeQuery[_traceNumberDisplayTrace[2].Value].Enabled = false;
                }
            }

            if (_rtPowergramOn != null)
            {
                if (_rtPowergramOn.Value)
                {
                    _traceMarkerTimeQuery[_traceNumberDisplayTrace[3].Value].Enabled = true;
                }
                else
                {
                    _traceMarkerTimeQuery[_traceNumberDisplayTrace[3].Value].Enabled = false;
                }
            }
        }
    }
}
