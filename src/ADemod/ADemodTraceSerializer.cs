/*
 * Exports one selected analog-demodulation trace, with its axis units and a table of instrument
 * settings, through the inherited TraceSerializerBase fields and AddMeasResult. AddResults
 * receives a trace index and first calls SetTraceTypeByIndex, which writes the matching enum value
 * into the dictionary's export-trace-type parameter. It then runs a switch with the same
 * index-to-trace mapping to attach the trace array and set the result string. There are two index
 * tables: 1 to 8 for every measurement other than "FMSTereo", and 1 to 26 for "FMSTereo".
 * GetDemodYUnit supplies the y unit of demodulated traces, and the reference-level key follows the
 * trace family, so both end up in the settings table built last.
 */
using System.Collections;

namespace BriroDor.Measurements.ADemod
{
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;
    using BriroDor.Types;


    /// <summary>
    /// Only need to attach AddResults function to TraceSerializerBase
    /// </summary>
    public class ADemodTraceSerializer : TraceSerializerBase
    {
        /// <summary>
        /// Results object read from the "Metrics" entry once, at construction; each case in
        /// AddResults pulls a different trace array from it.
        /// </summary>
        private ADemodResults _results;
        /// <summary>
        /// Fetched afresh on every SetTraceTypeByIndex call, so it refers to the parameter that
        /// matches the current measurement name.
        /// </summary>
        private IEnumParameter _traceType;
        /// <summary>
        /// Measurement name; both switches and GetDemodYUnit branch on it.
        /// </summary>
        private string _measName;
        /// <summary>
        /// Kept so SetTraceTypeByIndex can look up the export-trace-type parameters; the settings
        /// table reads the inherited _dataDictionary instead.
        /// </summary>
        private IDataDictionary _data;

        /// <summary>
        /// Hands everything to the base constructor, then keeps the results, the dictionary and the
        /// name, and turns on the inherited custom result string that AddResults fills through
        /// _measResultString. A "Metrics" entry of another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public ADemodTraceSerializer(object measSyncObject, string[] keys, DataDictionary data, string appName, string measName)
        : base(measSyncObject, keys, data, appName, measName)
        {
            _results = (ADemodResults)data["Metrics"];
            _data = data;
            _measName = measName;
            _useCustomResultString = true;

        }

        /// <summary>
        /// The units and reference-level key chosen in the switch are read by the settings table,
        /// so the table has to stay after the switch.
        /// </summary>
        protected override void AddResults(string path, int index)
        {
            // Runs before the switch, so the export-trace-type parameter already names the trace
            // when AddMeasResult receives its data.
            SetTraceTypeByIndex(index);
            // Defaults suit the RF spectrum: Hz on x, dBm on y, first reference level. Each case
            // overrides only what differs, so index 1 and any unmatched index keep all three.
            string xAxisUnit = "Hz";
            string yAxisUnit = "dBm";
            string refLevel = "ReferenceLevel1";

            // Exact, case-sensitive match: only "FMSTereo" selects the 26-entry table, and every
            // other name uses the 8-entry one.
            if (_measName != "FMSTereo") //FM, PM or AM
            {
                switch (index)
                {
                    // Cases 2 to 5 are the demodulated time traces (plain, average, max, min). All
                    // of them switch x to seconds, take y from GetDemodYUnit and share
                    // ReferenceLevel2.
                    case 2:
                        AddMeasResult(1, _results.DemodTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        // The result string is the enum member's name, so renaming a member
                        // changes the exported label.
                        _measResultString = MarkerTrace.Demod.ToString();
                        break;

                    case 3:
                        AddMeasResult(1, _results.DemodAvgTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace.DemodAvg.ToString();
                        break;

                    case 4:
                        AddMeasResult(1, _results.DemodMaxTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace.DemodMax.ToString();
                        break;

                    case 5:
                        AddMeasResult(1, _results.DemodMinTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace.DemodMin.ToString();
                        break;

                    // Spectrum traces keep Hz and dBm and only move to ReferenceLevel3.
                    case 6:
                        AddMeasResult(1, _results.AFSpectrumY);
                        refLevel = "ReferenceLevel3";
                        _measResultString = MarkerTrace.AfSpectrum.ToString();
                        break;

                    // The RF envelope is a time trace, so x becomes seconds, but y stays dBm
                    // because GetDemodYUnit is not called; it reports ReferenceLevel4.
                    case 7:
                        AddMeasResult(1, _results.RfEnvelopeTrace_Copy);
                        xAxisUnit = "S";
                        refLevel = "ReferenceLevel4";
                        _measResultString = MarkerTrace.RfEnvelope.ToString();
                        break;
                    // The raw demodulated trace uses demodulation units like cases 2 to 5, but
                    // with its own ReferenceLevel5 key.
                    case 8:
                        AddMeasResult(1, _results.DemodRawDataTrace_Copy);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel5";
                        _measResultString = MarkerTrace.DemodRaw.ToString();
                        break;

                    // Index 1, and any index outside 2 to 8 such as 0 or 9, lands here and exports
                    // the RF spectrum with the defaults untouched.
                    case 1:
                    default:
                        AddMeasResult(1, _results.RFSpectrumY);
                        _measResultString = MarkerTrace.RfSpectrum.ToString();
                        break;
                }

            }
            
            else  //FM Stereo
            {
                // After index 1 come five blocks of five: 2 to 6 MPX, 7 to 11 mono, 12 to 16
                // stereo, 17 to 21 left and 22 to 26 right, each ordered demod, average, max, min,
                // spectrum. For example, index 18 gives LDemodAvgTraceY with x in seconds, y in Hz
                // (FMSTereo) and ReferenceLevel2.
                switch (index)
                {
                    case 2:
                        AddMeasResult(1, _results.DemodTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace_Stereo.MPXDemod.ToString();
                        break;

                    case 3:
                        AddMeasResult(1, _results.DemodAvgTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace_Stereo.MPXDemodAvg.ToString();
                        break;

                    case 4:
                        AddMeasResult(1, _results.DemodMaxTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace_Stereo.MPXDemodMax.ToString();
                        break;

                    case 5:
                        AddMeasResult(1, _results.DemodMinTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace_Stereo.MPXDemodMin.ToString();
                        break;

                    case 6:
                        AddMeasResult(1, _results.AFSpectrumY);
                        refLevel = "ReferenceLevel3";
                        _measResultString = MarkerTrace_Stereo.MPXSpectrum.ToString();
                        break;

                    // Unlike the 8-entry table, index 7 here is the mono demod trace rather than
                    // the RF envelope; the RF envelope and raw demod traces have no index in this
                    // table.
                    case 7:
                        AddMeasResult(1, _results.MonoDemodTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace_Stereo.MonoDemod.ToString();
                        break;

                    case 8:
                        AddMeasResult(1, _results.MonoDemodAvgTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace_Stereo.MonoDemodAvg.ToString();
                        break;

                    case 9:
                        AddMeasResult(1, _results.MonoDemodMaxTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace_Stereo.MonoDemodMax.ToString();
                        break;

                    case 10:
                        AddMeasResult(1, _results.MonoDemodMinTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace_Stereo.MonoDemodMin.ToString();

                        break;

                    case 11:
                        AddMeasResult(1, _results.MonoSpectrumY);
                        refLevel = "ReferenceLevel3";
                        _measResultString = MarkerTrace_Stereo.MonoSpectrum.ToString();
                        break;

                    case 12:
                        AddMeasResult(1, _results.StereoDemodTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace_Stereo.StereoDemod.ToString();
                        break;

                    case 13:
                        AddMeasResult(1, _results.StereoDemodAvgTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace_Stereo.StereoDemodAvg.ToString();
                        break;

                    case 14:
                        AddMeasResult(1, _results.StereoDemodMaxTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace_Stereo.StereoDemodMax.ToString();
                        break;

                    case 15:
                        AddMeasResult(1, _results.StereoDemodMinTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace_Stereo.StereoDemodMin.ToString();
                        break;

                    case 16:
                        AddMeasResult(1, _results.StereoSpectrumY);
                        refLevel = "ReferenceLevel3";
                        _measResultString = MarkerTrace_Stereo.StereoSpectrum.ToString();
                        break;

                    case 17:
                        AddMeasResult(1, _results.LDemodTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace_Stereo.LeftDemod.ToString();
                        break;

                    case 18:
                        AddMeasResult(1, _results.LDemodAvgTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace_Stereo.LeftDemodAvg.ToString();
                        break;

                    case 19:
                        AddMeasResult(1, _results.LDemodMaxTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace_Stereo.LeftDemodMax.ToString();
                        break;

                    case 20:
                        AddMeasResult(1, _results.LDemodMinTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace_Stereo.LeftDemodMin.ToString();
                        break;

                    case 21:
                        AddMeasResult(1, _results.LSpectrumY);
                        refLevel = "ReferenceLevel3";
                        _measResultString = MarkerTrace_Stereo.LeftSpectrum.ToString();
                        break;

                    case 22:
                        AddMeasResult(1, _results.RDemodTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace_Stereo.RightDemod.ToString();
                        break;

                    case 23:
                        AddMeasResult(1, _results.RDemodAvgTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace_Stereo.RightDemodAvg.ToString();
                        break;

                    case 24:
                        AddMeasResult(1, _results.RDemodMaxTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace_Stereo.RightDemodMax.ToString();
                        break;

                    case 25:
                        AddMeasResult(1, _results.RDemodMinTraceY);
                        xAxisUnit = "S";
                        yAxisUnit = GetDemodYUnit();
                        refLevel = "ReferenceLevel2";
                        _measResultString = MarkerTrace_Stereo.RightDemodMin.ToString();
                        break;

                    case 26:
                        AddMeasResult(1, _results.RSpectrumY);
                        refLevel = "ReferenceLevel3";
                        _measResultString = MarkerTrace_Stereo.RightSpectrum.ToString();
                        break;

                    // Index 1 and anything outside 2 to 26 export the RF spectrum with the default
                    // units and ReferenceLevel1.
                    case 1:
                    default:
                        AddMeasResult(1, _results.RFSpectrumY);
                        _measResultString = MarkerTrace.RfSpectrum.ToString();
                        break;
                }
            }
            
            //--- Add CustomParams to the trace data dump
            var customParams = new Hashtable(26);
            // Twenty-eight settings go in under display labels. Hashtable.Add throws on a repeated
            // key, so every label must stay unique. The 26 given to the constructor is only an
            // initial capacity, and the table grows past it. Hashtable keeps no insertion order,
            // so enumeration will not follow the order below.
            customParams.Add("External Gain", _dataDictionary.SafeGet("ExtGainDb"));         
            customParams.Add("RF Calibrator", _dataDictionary.SafeGet("Input Aref"));       
            customParams.Add("Input Z Correction", _dataDictionary.SafeGet("InputZCorrection"));        
            customParams.Add("PreAmp Band", _dataDictionary.SafeGet("Internal Preamp Band"));       
            customParams.Add("PreAmp State", _dataDictionary.SafeGet("Internal Preamp"));       
            customParams.Add("Trigger Delay", _dataDictionary.SafeGet("Trigger Delay"));
            customParams.Add("Trigger Slope", _dataDictionary.SafeGet("Trigger Slope"));
            customParams.Add("Trigger Level", _dataDictionary.SafeGet("Trigger Level"));
            customParams.Add("Trigger Source", _dataDictionary.SafeGet("TriggerSource"));         
            customParams.Add("AF Res Bandwidth", _dataDictionary.SafeGet("AFResBW"));        
            customParams.Add("AF Stop Freq", _dataDictionary.SafeGet("AFStopFreq"));         
            customParams.Add("AF Start Freq", _dataDictionary.SafeGet("AFStartFreq"));       
            customParams.Add("Sweep Time", _dataDictionary.SafeGet("Sweep Time"));
            customParams.Add("Demod Time", _dataDictionary.SafeGet("DemodTime"));
            customParams.Add("RF Res Bandwidth", _dataDictionary.SafeGet("Resolution Band Width"));
            customParams.Add("RF Span", _dataDictionary.SafeGet("Span"));
            // Reads whichever reference-level key the switch picked, for example "ReferenceLevel3"
            // for any spectrum trace, so the reported level follows the exported trace.
            customParams.Add("Ref Level", _dataDictionary.SafeGet(refLevel));
            customParams.Add("RF Coupling", _dataDictionary.SafeGet("Input Coupling"));
            customParams.Add("Attenuation", _dataDictionary.SafeGet("Mechanical Atten"));
            customParams.Add("LPF", _dataDictionary.SafeGet("LPFilter"));
            customParams.Add("HPF", _dataDictionary.SafeGet("HPFilter"));
            customParams.Add("BPF", _dataDictionary.SafeGet("BPFilter"));
            customParams.Add("Average Count", _dataDictionary.SafeGet("Average Number"));
            customParams.Add("Average State", _dataDictionary.SafeGet("Average State"));
            customParams.Add("Channel BW", _dataDictionary.SafeGet("ChannelBW"));
            // Unlike the other settings, the center frequency comes from the results metrics, not
            // from the dictionary.
            customParams.Add("Center Frequency", _results.Metrics.CenterFrequency);
            // Both units are the values left by the switch, for example S and rad for a PM demod
            // trace, or Hz and dBm for the RF spectrum.
            customParams.Add("Y Axis Unit", yAxisUnit);
            customParams.Add("X Axis Unit", xAxisUnit);
            // Sets the inherited flag and table on every call, so each call replaces the previous
            // call's table rather than merging with it.
            _useCustomParams = true;
            _customParams = customParams;
            
        }

        /// <summary>
        /// Writes the enum value for the given index into the dictionary's export-trace-type
        /// parameter, using the same mapping as AddResults so the parameter names the trace being
        /// exported. Non-stereo measurements use "ExportTraceType" with MarkerTrace values, and
        /// "FMSTereo" uses "ExportTraceType_Stereo" with MarkerTrace_Stereo values.
        /// </summary>
        private void SetTraceTypeByIndex(int index)
        {
            if (_measName != "FMSTereo")
            {
                // Fetched anew on each call, so a change of measurement name never reuses the
                // other table's parameter.
                _traceType = _data.SafeGet<IEnumParameter>("ExportTraceType");
                switch (index)
                {
                    case 2:
                        _traceType.Value = MarkerTrace.Demod;
                        break;

                    case 3:
                        _traceType.Value = MarkerTrace.DemodAvg;
                        break;

                    case 4:
                        _traceType.Value = MarkerTrace.DemodMax;
                        break;

                    case 5:
                        _traceType.Value = MarkerTrace.DemodMin;
                        break;

                    case 6:
                        _traceType.Value = MarkerTrace.AfSpectrum;
                        break;

                    case 7:
                        _traceType.Value = MarkerTrace.RfEnvelope;
                        break;

                    case 8:
                        _traceType.Value = MarkerTrace.DemodRaw;
                        break;

                    // Same fallback as AddResults: index 1 or any unmatched index selects
                    // RfSpectrum.
                    case 1:
                    default:
                        _traceType.Value = MarkerTrace.RfSpectrum;
                        break;
                }

            }
            else
            {
                _traceType = _data.SafeGet<IEnumParameter>("ExportTraceType_Stereo");
                switch (index)
                {
                    case 2:
                        _traceType.Value = MarkerTrace_Stereo.MPXDemod;
                        break;

                    case 3:
                        _traceType.Value = MarkerTrace_Stereo.MPXDemodAvg;
                        break;

                    case 4:
                        _traceType.Value = MarkerTrace_Stereo.MPXDemodMax;
                        break;

                    case 5:
                        _traceType.Value = MarkerTrace_Stereo.MPXDemodMin;
                        break;

                    case 6:
                        _traceType.Value = MarkerTrace_Stereo.MPXSpectrum;
                        break;

                    case 7:
                        _traceType.Value = MarkerTrace_Stereo.MonoDemod;
                        break;

                    case 8:
                        _traceType.Value = MarkerTrace_Stereo.MonoDemodAvg;
                        break;

                    case 9:
                        _traceType.Value = MarkerTrace_Stereo.MonoDemodMax;
                        break;

                    case 10:
                        _traceType.Value = MarkerTrace_Stereo.MonoDemodMin;
                        break;

                    case 11:
                        _traceType.Value = MarkerTrace_Stereo.MonoSpectrum;
                        break;

                    case 12:
                        _traceType.Value = MarkerTrace_Stereo.StereoDemod;
                        break;

                    case 13:
                        _traceType.Value = MarkerTrace_Stereo.StereoDemodAvg;
                        break;

                    case 14:
                        _traceType.Value = MarkerTrace_Stereo.StereoDemodMax;
                        break;

                    case 15:
                        _traceType.Value = MarkerTrace_Stereo.StereoDemodMin;
                        break;

                    case 16:
                        _traceType.Value = MarkerTrace_Stereo.StereoSpectrum;
                        break;

                    case 17:
                        _traceType.Value = MarkerTrace_Stereo.LeftDemod;
                        break;

                    case 18:
                        _traceType.Value = MarkerTrace_Stereo.LeftDemodAvg;
                        break;

                    case 19:
                        _traceType.Value = MarkerTrace_Stereo.LeftDemodMax;
                        break;

                    case 20:
                        _traceType.Value = MarkerTrace_Stereo.LeftDemodMin;
                        break;

                    case 21:
                        _traceType.Value = MarkerTrace_Stereo.LeftSpectrum;
                        break;

                    case 22:
                        _traceType.Value = MarkerTrace_Stereo.RightDemod;
                        break;

                    case 23:
                        _traceType.Value = MarkerTrace_Stereo.RightDemodAvg;
                        break;

                    case 24:
                        _traceType.Value = MarkerTrace_Stereo.RightDemodMax;
                        break;

                    case 25:
                        _traceType.Value = MarkerTrace_Stereo.RightDemodMin;
                        break;

                    case 26:
                        _traceType.Value = MarkerTrace_Stereo.RightSpectrum;
                        break;

                    // Unmatched stereo indices select the stereo enum's RfSpectrum member.
                    case 1:
                    default:
                        _traceType.Value = MarkerTrace_Stereo.RfSpectrum;
                        break;
                }
            }
        }

        /// <summary>
        /// Picks the y unit for demodulated traces from the measurement name: "FM" and "FMSTereo"
        /// give Hz, "PM" gives rad, and every other name, AM included, gives %. Every branch
        /// overwrites the initial Hz.
        /// </summary>
        private string GetDemodYUnit()
        {
            string yUnit ="Hz";
            if ((_measName == "FM") || (_measName == "FMSTereo"))
            {
                yUnit = "Hz";
            }

            else if (_measName == "PM")
            {
                yUnit = "rad";
            }
            
            else
            {
                yUnit = "%";
            }

            return yUnit;
        }
    }
}
