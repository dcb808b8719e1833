/*
 * Creates three frequency parameters that hold valid center frequencies for the IF path and for
 * the low and high RF paths. Their defaults are 16 GHz, 28 GHz and 58.32 GHz. Each is set up the
 * same way: 13-digit display, unlimited range, and storage in both hardware and upgraded
 * application state. None of them gets a SCPI command here.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.InternalSource;
using BriroDor.Types;
using Keysight.SA.Data;
using System.Collections;
using System.ComponentModel;


namespace BriroDor.Measurements {
	public class InternalCenterFreqStateFactory : StateFactoryBase {

        IFrequencyParameter _ifValidCf;
        IFrequencyParameter _rfLowValidCf;
        IFrequencyParameter _rfHighValidCf;
        Hashtable _platformDB;

        public InternalCenterFreqStateFactory(IDataDictionary dataDictionary)
            : base("InternalCenterFreqStateFactory")
        {
            // The platform database Hashtable is read from the data dictionary and kept in a
            // field.
            _platformDB = dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            double maxFreq = _platformDB.SafeGet<double>("FreqMax");

            _ifValidCf = new FrequencyParameter();
            _ifValidCf.FormatString = "{0:A13}Hz";
            _ifValidCf.Key = "IfValidCenterFrequency";
            _ifValidCf.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12);
            // The bounds span the whole double range, so no range limit is placed on these values
            // here.
            _ifValidCf.MaxValue = double.MaxValue;
            _ifValidCf.MinValue = double.MinValue;
            _ifValidCf.DefaultValue = 16.0e9;
            // Value is copied from DefaultValue, so the parameter starts at 16 GHz.
            _ifValidCf.Value = _ifValidCf.DefaultValue;
            _ifValidCf.SaveRecallType = SaveRecallType.Hardware | SaveRecallType.AppStateUpgrade;

            _rfLowValidCf = new FrequencyParameter();
            _rfLowValidCf.FormatString = "{0:A13}Hz";
            _rfLowValidCf.Key = "RfLowValidCenterFrequency";
            _rfLowValidCf.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12);
            _rfLowValidCf.MaxValue = double.MaxValue;
            _rfLowValidCf.MinValue = double.MinValue;
            _rfLowValidCf.DefaultValue = 28.0e9;
            _rfLowValidCf.Value = _rfLowValidCf.DefaultValue;
            _rfLowValidCf.SaveRecallType = SaveRecallType.Hardware | SaveRecallType.AppStateUpgrade;


            _rfHighValidCf = new FrequencyParameter();
            _rfHighValidCf.FormatString = "{0:A13}Hz";
            // The key is used exactly as written, including the HighLow wording, and any lookup
            // must match it.
            _rfHighValidCf.Key = "RfHighLowValidCenterFrequency";
            _rfHighValidCf.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12);
            _rfHighValidCf.MaxValue = double.MaxValue;
            _rfHighValidCf.MinValue = double.MinValue;
            _rfHighValidCf.DefaultValue = 58.32e9;
            _rfHighValidCf.Value = _rfHighValidCf.DefaultValue; 
            _rfHighValidCf.SaveRecallType = SaveRecallType.Hardware | SaveRecallType.AppStateUpgrade;

        }
    }
}
