/*
 * Turns the shared measurement settings into an ordered list of labelled metadata entries, and
 * parses exported values back into settings. Initialize looks up parameter handles and adds the
 * entries; most of them pair a display label with a data-dictionary key. The "Input" and "RF
 * Calibrator" entries both come from the single "RF Signal Input" setting. The Parse override
 * keeps a flag between calls, so the "Input" entry must be parsed before "RF Calibrator" for the
 * calibrator's "Off" value to come back correctly. YUnitMetaData converts amplitude units to and
 * from the short unit strings used in files.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.GpsaEngine;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.InternalSource;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// common measurement meta data across all measurements
    /// </summary>
    public class MeasMetaDataCollection : MetaDataCollection
    {
        /// <summary>
        /// Parameter handles fetched by SafeGet in Initialize, not in the constructor, so they are
        /// unset until Initialize has run.
        /// </summary>
        IEnumParameter _rfSigInput;
        IEnumParameter _averageType;
        IEnumParameter _trigSrc;
        IIntParameter _phaseNoiseOpt;
        IEnumParameter _fftIfGain;
        IBooleanParameter _preampState;
        IEnumParameter _rbwFilterBW;
        IEnumParameterArray _detector;
        IAmplitudeUnitParameter _yUnit;
        IEnumParameter m_measResultType;
        IEnumParameterArray m_MarkerMode;
        IIntParameterArray m_MarkerTrace;
        IEnumParameterArray m_XAxisScale;
        ITimeFreqParameterArray m_XVal;
        IMarkerYParameterArray m_YVal;
        IEnumParameterArray m_MarkerFunction;
        ITimeFreqParameterArray m_FuncWidth;

        public MeasMetaDataCollection(IDataDictionary data)
            : base(data)
        {
        }        

        protected override void Initialize()
        {
            m_measResultType = DataDictionary.SafeGet<IEnumParameter>("GpsaMeasResultType");
            m_MarkerMode = DataDictionary.SafeGet<IEnumParameterArray>("MarkerMode");
            m_MarkerTrace = DataDictionary.SafeGet<IIntParameterArray>("MarkerTraceNum");
            m_XAxisScale = DataDictionary.SafeGet<IEnumParameterArray>("MarkerXReadOut");
            m_XVal = DataDictionary.SafeGet<ITimeFreqParameterArray>("MarkerX");
            m_YVal = DataDictionary.SafeGet<IMarkerYParameterArray>("MarkerY");
            m_MarkerFunction = DataDictionary.SafeGet<IEnumParameterArray>("MarkerFunction");
            m_FuncWidth = DataDictionary.SafeGet<ITimeFreqParameterArray>("MarkerWidth");
            _rfSigInput = DataDictionary.SafeGet<IEnumParameter>("RF Signal Input");
            _averageType = DataDictionary.SafeGet<IEnumParameter>("Average Type");
            _trigSrc = DataDictionary.SafeGet<IEnumParameter>("TriggerSource");
            _phaseNoiseOpt = DataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            _fftIfGain = DataDictionary.SafeGet<IEnumParameter>("FftIFGain");
            _preampState = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            _rbwFilterBW = DataDictionary.SafeGet<IEnumParameter>("Resolution Bandwidth Filter Bandwidth");
            _detector = DataDictionary.SafeGet<IEnumParameterArray>("Detector");
            _yUnit = DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            // The order of these Add calls is the order of the entries in the collection; each
            // entry here pairs a label with the data-dictionary key its value is read from.
            Add(new MetaData("Result Type", "GpsaMeasResultType", DataDictionary));
            Add(new MetaData("Ref Level", "YRefValue", DataDictionary));
            Add(new MetaData("Number of Points", "Sweep Points", DataDictionary));
            Add(new MetaData("Sweep Time", "Sweep Time", DataDictionary));
            Add(new MetaData("Start Frequency", "Start Frequency", DataDictionary));
            Add(new MetaData("Stop Frequency", "Stop Frequency", DataDictionary));
            int numTraces = (int)DataDictionary["NUM_TRACES"];
            Add(new MetaData("Average Count", "Average Counter", DataDictionary));
            Add(new MetaData("Average Type", "Average Type", DataDictionary));
            Add(new MetaData("RBW", "Resolution Band Width", DataDictionary));
            Add(new MetaData("RBW Filter", "Resolution Bandwidth Shape", DataDictionary));
            Add(new MetaData("RBW Filter BW", "Resolution Bandwidth Filter Bandwidth", DataDictionary));
            Add(new MetaData("VBW", "Video Bandwidth", DataDictionary));
            Add(new MetaData("Sweep Type", "Sweep Type", DataDictionary));
            // Unlike its neighbours, this entry carries the fixed value ScaleType.Linear instead
            // of a data-dictionary key.
            Add(new MetaData("X Axis Scale", ScaleType.Linear));
            Add(new MetaData("PreAmp State", "Internal Preamp", DataDictionary));
            Add(new MetaData("PreAmp Band", "Internal Preamp Band", DataDictionary));
            Add(new MetaData("Trigger Source", "TriggerSource", DataDictionary));
            Add(new MetaData("Trigger Level", "Trigger Level", DataDictionary));
            Add(new MetaData("Trigger Slope", "Trigger Slope", DataDictionary));
            Add(new MetaData("Trigger Delay", "Trigger Delay", DataDictionary));

            Add(new PhaseNoiseOptMetaData(DataDictionary));

            Add(new MetaData("Swept If Gain", "Swept IF Gain", DataDictionary));
            Add(new MetaData("FFT If Gain", "FftIFGain", DataDictionary));
            Add(new MetaData("RF Coupling", "Input Coupling", DataDictionary));
            Add(new MetaData("FFT Width", "FftWidth", DataDictionary));
            Add(new MetaData("Ext Ref", "Ext. FreqRef", DataDictionary));
            // SigInputMetaData is added just before RfCalMetaData, which puts "Input" ahead of "RF
            // Calibrator"; Parse relies on seeing "Input" first to set _extMixing.
            Add(new SigInputMetaData(DataDictionary));
            Add(new RfCalMetaData(DataDictionary));
            Add(new MetaData("Attenuation", "TotalAtten", DataDictionary));
            Add(new MetaData("Ref Level Offset", "ReferenceLevelOffsetUI", DataDictionary));
            Add(new MetaData("External Gain", "ExtGainPreampDb", DataDictionary));
            Add(new YUnitMetaData(DataDictionary));
        }
        /// <summary>
        /// Carries the result of parsing the "Input" entry over to the later "RF Calibrator" entry.
        /// It starts false, so if "RF Calibrator" is parsed with no "Input" before it, "Off"
        /// becomes RFSignalInput.RF.
        /// </summary>
        private bool _extMixing = false;
        protected override bool  Parse(MetaData metaData, string strValue, out Array result)
        {
            switch (metaData.Key)
            {
                case "Input":
                    // The text must match "Ext Mix" exactly, which is the string SigInputMetaData
                    // writes; any other value clears the flag. The value still goes through the
                    // normal base parsing afterwards.
                    _extMixing = strValue == "Ext Mix";
                    return base.Parse(metaData, strValue, out result);
                case "RF Calibrator":
                    RFSignalInput calOutput = RFSignalInput.RF;
                    // The entry with this key is expected to be the RfCalMetaData added in
                    // Initialize, since its constructor uses the "RF Calibrator" label.
                    bool isOK = (metaData as RfCalMetaData).Parse(strValue, _extMixing, out calOutput);
                    // A one-element array is returned even when parsing fails. In that case
                    // RfCalMetaData.Parse has left the value at RFSignalInput.RF.
                    result = new RFSignalInput[] { calOutput };
                    return isOK;
                default:
                    return base.Parse(metaData, strValue, out result);
            }
        }
    }

    /// <summary>
    /// Reports the "Input" entry as one of only two strings, taken from the shared "RF Signal
    /// Input" setting: ExtMix gives "Ext Mix", and every other value, calibrator sources included,
    /// gives "RF". The indexes argument is ignored, so the result always holds exactly one element.
    /// </summary>
    public class SigInputMetaData : MetaData
    {
        IEnumParameter _rfSigInput;

        public SigInputMetaData(IDataDictionary stateContainer)
            : base("Input", "RF")
        {
            _rfSigInput = stateContainer.SafeGet<IEnumParameter>("RF Signal Input");
        }
        protected override Array GetArrayValue(IEnumerable<int> indexes = null)
        {
            string[] val = new string[1];
            var sigInput = (RFSignalInput)_rfSigInput.Value;
            if (sigInput == RFSignalInput.ExtMix)
                val[0] = "Ext Mix";
            else
                val[0] = "RF";
            return val;
        }

    }

    /// <summary>
    /// Reports the "RF Signal Input" setting as a calibrator choice and parses it back.
    /// ConvertToString maps the three calibrator sources to "Comb", "4800M" and "50M", and
    /// everything else, RF and ExtMix included, to "Off". Parse reverses this. "Off" is ambiguous,
    /// so the caller's extMixing flag decides it. For example, ExtMix is written as Input "Ext Mix"
    /// with calibrator "Off", and parsing those two values back gives ExtMix again.
    /// </summary>
    public class RfCalMetaData : MetaData
    {
        public RfCalMetaData(IDataDictionary stateContainer)
            : base("RF Calibrator", "RF Signal Input", stateContainer)
        {
        }
        protected override string ConvertToString(object objVal)
        {
            var calSrc = (RFSignalInput)objVal;
            switch (calSrc)
            {
                case RFSignalInput.CalCombFordBB:
                    return "Comb";
                case RFSignalInput.Cal4p8GHz:
                    return "4800M";
                case RFSignalInput.Cal50MHz:
                    return "50M";
                default:
                    return "Off";
            }
        }

        public bool Parse(string stringValue, bool extMixing, out RFSignalInput result)
        {
            // Default result, kept if the fallback parse throws.
            result = RFSignalInput.RF;

            switch (stringValue)
            {
                case "Off":
                    result = extMixing ? RFSignalInput.ExtMix : RFSignalInput.RF;
                    break;
                case "50M":
                    result = RFSignalInput.Cal50MHz;
                    break;
                case "4800M":
                    result = RFSignalInput.Cal4p8GHz;
                    break;
                case "Comb":
                    result = RFSignalInput.CalCombFordBB;
                    break;
                default:
                    try
                    {
                        // Text that matches none of the short tokens is tried as an enum member
                        // name or number. Enum.Parse is case-sensitive here, and any text it
                        // rejects makes the method return false.
                        result = (RFSignalInput)Enum.Parse(typeof(RFSignalInput), stringValue);
                    }
                    catch (Exception) { return false; }
                    break;
            }
            return true;
        }
    }

    /// <summary>
    /// Converts between AntennaAmplitudeUnit values and the unit strings shown in files. Strings
    /// such as "dBuV/m" cannot be enum member names, which is why the mapping is spelled out.
    /// ConvertToObject falls back to Enum.Parse, which throws on unknown text, and ConvertToString
    /// falls back to the enum name.
    /// </summary>
    public class YUnitMetaData : MetaData
    {
        public YUnitMetaData(IDataDictionary stateContainer)
            : base("Y Axis Units", "Y Axis Unit", stateContainer)
        {
        }

        #region Overrides of MetaData
        protected override object ConvertToObject(string stringValue)
        {
            switch (stringValue)
            {
                case "dBm":
                    return AntennaAmplitudeUnit.DBm;
                case "dBmV":
                    return AntennaAmplitudeUnit.DBmV;
                case "dBmA":
                    return AntennaAmplitudeUnit.DBmA;
                case "A":
                    return AntennaAmplitudeUnit.A;
                case "dBuV":
                    return AntennaAmplitudeUnit.DBuV;
                case "dBuW":
                    return AntennaAmplitudeUnit.DBuW;
                case "dBpW":
                    return AntennaAmplitudeUnit.DBpW;
                case "dBuA":
                    return AntennaAmplitudeUnit.DBuA;
                case "dBuV/m":
                    return AntennaAmplitudeUnit.DBuVPerM;
                case "dBuA/m":
                    return AntennaAmplitudeUnit.DBuAPerM;
                case "dBpT":
                    return AntennaAmplitudeUnit.DBpT;
                case "dBG":
                    return AntennaAmplitudeUnit.DBG;
                case "dB":
                    return AntennaAmplitudeUnit.DB;
                default:
                    // This exception is not caught here, so it reaches whatever called the
                    // conversion.
                    return Enum.Parse(typeof(AntennaAmplitudeUnit), stringValue);
            }
        }

        protected override string ConvertToString(object objVal)
        {
            var unit = (AntennaAmplitudeUnit)objVal;
            switch (unit)
            {
                case AntennaAmplitudeUnit.DBm:
                    return "dBm";
                case AntennaAmplitudeUnit.DBmV:
                    return "dBmV";
                case AntennaAmplitudeUnit.DBmA:
                    return "dBmA";
                case AntennaAmplitudeUnit.A:
                    return "A";
                case AntennaAmplitudeUnit.DBuV:
                    return "dBuV";
                case AntennaAmplitudeUnit.DBuW:
                    return "dBuW";
                case AntennaAmplitudeUnit.DBpW:
                    return "dBpW";
                case AntennaAmplitudeUnit.DBuA:
                    return "dBuA";
                case AntennaAmplitudeUnit.DBuVPerM:
                    return "dBuV/m";
                case AntennaAmplitudeUnit.DBuAPerM:
                    return "dBuA/m";
                case AntennaAmplitudeUnit.DBpT:
                    return "dBpT";
                case AntennaAmplitudeUnit.DBG:
                    return "dBG";
                case AntennaAmplitudeUnit.DB:
                    return "dB";
            }
            // Reached only for enum values with no case above; it writes the member name, or the
            // number when the value is not a defined member.
            return unit.ToString();
        }
        #endregion
    }
}
