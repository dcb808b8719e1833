using System;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.NR5GEvm
{
    /// <summary>
    /// Factory for the states that deal with the Results of the meas
    /// </summary>
    public class ResultsStateFactory : StateFactoryBase
    {
        SAListParameterArray<float> _resultsVectors;            ///<Storage for all of the results vectors.
        SAListParameter<float> _iqRawDataEnvelopeV;             ///<Result vector - eighth item
        SAListParameter<float> _burstInfoV;                     ///<Result vector - ninth item
        SAListParameter<float> _iqMeasDataV;                    ///<Result vector - second item
        SAListParameter<float> _iMeasDataV;                     ///<Result vector - third item - list
        SAListParameter<float> _qMeasDataV;                     ///<Result vector - fourth item
        SAListParameter<float> _iqRefDataV;                     ///<Result vector - fifth item
        SAListParameter<float> _iRefDataV;                      ///<Result vector - sixth item - list
        SAListParameter<float> _qRefDataV;                      ///<Result vector - seventh item
        IDoubleParameter _rmsEvm;                               ///<Double Parameter to hold RMS EVM
        IDoubleParameter _peakEvm;                              ///<Double Parameter to hold Peak EVM
        IDoubleParameter _pilotEvm;                             ///<Double Parameter to hold Pilot EVM
        IDoubleParameter _dataEvm;                              ///<Double Parameter to hold Data EVM
        IDoubleParameter _pmblEvm;                              ///<Double Parameter to hold PMBL EVM
        IDoubleParameter _freqError;                            ///<Double Parameter to hold Frequency Error
        IDoubleParameter _symClkError;                          ///<Double Parameter to hold Symbol Clock Error
        IDoubleParameter _cpe;                                  ///<Double Parameter to hold CPE
        IDoubleParameter _syncCorrection;                       ///<Double Parameter to hold Sync Correcton
        IDoubleParameter _iqOffset;                             ///<Double Parameter to hold IQ Offset
        IDoubleParameter _iqQuadError;                          ///<Double Parameter to hold IQ Quad Error
        IDoubleParameter _iqGainImb;                            ///<Double Parameter to hold IQ Gain Imbalance
        IDoubleParameter _iqTimeSkew;                           ///<Double Parameter to hold IQ Time Skew
        ITimeParameter _rfEnvelopeTraceLength = new TimeParameter();  ///<Time Parameter to hold RF Envelope Trace Length
        /// <summary>
        ///Constructor
        /// </summary>
        public ResultsStateFactory(IDataDictionary state, String measNode)
            : base("ResultsStateFactory")
        {
            // The parameters are built here, so every field below is set once construction
            // finishes.
            CreateParameters();
        }
        /// <summary>
        /// Initialize all of the registered parameters
        /// </summary>
        private void CreateParameters()
        {
            //create the results vectors
            _resultsVectors = new SAListParameterArray<float>();
            // The keys in this file are the names results are looked up by. Renaming one cuts off
            // any reader that still uses the old name.
            _resultsVectors.Key = "ResultTraceArray";
            // The nine slots are used by position: 1 through 8 are bound to the vectors below.
            // Lowering the size would make those indexes fall outside the array.
            _resultsVectors.Size = 9;
            // Results come from a measurement run and are not saved or recalled with the
            // instrument state, so every result here uses SaveRecallType.None.
            _resultsVectors.SaveRecallType = SaveRecallType.None;

            // Each vector field refers to an element of the array by its index rather than to a
            // separate object. Changing an index moves that result to a different slot.
            _iqMeasDataV = _resultsVectors[1];
            _iqMeasDataV.Key = ("ResIqMeasDataV");
            _iqMeasDataV.SaveRecallType = SaveRecallType.None;

            //Note: So that the Results Trace controls can find the correct vectors based on checkpoint/timestamp,
            //        we need to have the decomposed IQ vectors contained in lists, even if it's just a single entry.
            _iMeasDataV = _resultsVectors[2];
            _iMeasDataV.Key = ("ResIMeasDataV");
            _iMeasDataV.SaveRecallType = SaveRecallType.None;

            _qMeasDataV = _resultsVectors[3];
            _qMeasDataV.Key = ("ResQMeasDataV");
            _qMeasDataV.SaveRecallType = SaveRecallType.None;

            _iqRefDataV = _resultsVectors[4];
            _iqRefDataV.Key = ("ResIqRefDataV");
            _iqRefDataV.SaveRecallType = SaveRecallType.None;

            _iRefDataV = _resultsVectors[5];
            _iRefDataV.Key = ("ResIRefDataV");
            _iRefDataV.SaveRecallType = SaveRecallType.None;

            _qRefDataV = _resultsVectors[6];
            _qRefDataV.Key = ("ResQRefDataV");
            _qRefDataV.SaveRecallType = SaveRecallType.None;

            _iqRawDataEnvelopeV = _resultsVectors[7];
            _iqRawDataEnvelopeV.Key = ("ResIqRawDataEnvelopeV");
            _iqRawDataEnvelopeV.SaveRecallType = SaveRecallType.None;

            _burstInfoV = _resultsVectors[8];
            _burstInfoV.Key = ("ResBurstInfoV");
            _burstInfoV.SaveRecallType = SaveRecallType.None;

            // This parameter is created where the field is declared, so it is the only one here
            // not built inside this method.
            _rfEnvelopeTraceLength.Key = "ResRfEnvelopeTraceLength";
            _rfEnvelopeTraceLength.FormatString = "{0:F3} s";
            // -999 is the sentinel for "no result yet". Value starts at the default so that an
            // unmeasured result reads as the sentinel and not as zero.
            _rfEnvelopeTraceLength.DefaultValue = (double)-999;
            _rfEnvelopeTraceLength.Value = _rfEnvelopeTraceLength.DefaultValue;
            _rfEnvelopeTraceLength.SaveRecallType = SaveRecallType.None;
            // NaN is allowed so a measurement can report a value it could not compute without
            // being rejected.
            _rfEnvelopeTraceLength.NanAllowed = true;

            // EVM:
            _rmsEvm = new DoubleParameter();
            _rmsEvm.Key = "ResRmsEvm";
            // Two decimal places, so a value such as 1.2345 is shown as 1.23.
            _rmsEvm.FormatString = "{0:F2}";
            _rmsEvm.DefaultValue = (double)-999;
            _rmsEvm.Value = _rmsEvm.DefaultValue;
            _rmsEvm.SaveRecallType = SaveRecallType.None;
            _rmsEvm.NanAllowed = true;

            _peakEvm = new DoubleParameter();
            _peakEvm.Key = "ResPkEvm";
            _peakEvm.FormatString = "{0:F2}";
            _peakEvm.DefaultValue = (double)-999;
            _peakEvm.Value = _peakEvm.DefaultValue;
            _peakEvm.SaveRecallType = SaveRecallType.None;
            _peakEvm.NanAllowed = true;

            _pilotEvm = new DoubleParameter();
            _pilotEvm.Key = "ResPilotEvm";
            _pilotEvm.FormatString = "{0:F2}";
            // Pilot EVM starts at -999.2 instead of -999, so this sentinel can be told apart from
            // the other -999 defaults. Both print as -999.20 with F2, so only the stored value
            // differs.
            _pilotEvm.DefaultValue = (double)-999.2;   // To differeniate between -999 we will use a value close to but not equal DefautValue.
            _pilotEvm.Value = _pilotEvm.DefaultValue;
            _pilotEvm.SaveRecallType = SaveRecallType.None;
            _pilotEvm.NanAllowed = true;

            _dataEvm = new DoubleParameter();
            _dataEvm.Key = "ResDataEvm";
            _dataEvm.FormatString = "{0:F2}";
            _dataEvm.DefaultValue = (double)-999;
            _dataEvm.Value = _dataEvm.DefaultValue;
            _dataEvm.SaveRecallType = SaveRecallType.None;
            _dataEvm.NanAllowed = true;

            _pmblEvm = new DoubleParameter();
            _pmblEvm.Key = "ResPbmlEvm";
            _pmblEvm.FormatString = "{0:F2}";
            _pmblEvm.DefaultValue = (double)-999;
            _pmblEvm.Value = _pmblEvm.DefaultValue;
            _pmblEvm.SaveRecallType = SaveRecallType.None;
            _pmblEvm.NanAllowed = true;

            // Stored as a frequency parameter but held through the double interface, and shown
            // with a Hz suffix, e.g. 12.5 is displayed as 12.50Hz.
            _freqError = new FrequencyParameter();
            _freqError.Key = "ResFreqError";
            _freqError.FormatString = "{0:F2}Hz";
            _freqError.DefaultValue = (double)-999;
            _freqError.Value = _freqError.DefaultValue;
            _freqError.SaveRecallType = SaveRecallType.None;
            _freqError.NanAllowed = true;

            _symClkError = new DoubleParameter();
            _symClkError.Key = "ResSymClkError";
            _symClkError.FormatString = "{0:F2}";
            _symClkError.DefaultValue = (double)-999;
            _symClkError.Value = _symClkError.DefaultValue;
            _symClkError.SaveRecallType = SaveRecallType.None;
            _symClkError.NanAllowed = true;

            //CPE
            _cpe = new DoubleParameter();
            _cpe.Key = "ResCpe";
            _cpe.FormatString = "{0:F2}";
            _cpe.DefaultValue = (double)-999;
            _cpe.Value = _cpe.DefaultValue;
            _cpe.SaveRecallType = SaveRecallType.None;
            _cpe.NanAllowed = true;

            // Sync Correction
            _syncCorrection = new DoubleParameter();
            _syncCorrection.Key = "ResSyncCorrection";
            _syncCorrection.FormatString = "{0:F2}";
            _syncCorrection.DefaultValue = (double)-999;
            _syncCorrection.Value = _syncCorrection.DefaultValue;
            _syncCorrection.SaveRecallType = SaveRecallType.None;
            _syncCorrection.NanAllowed = true;

            //IQ Offset
            _iqOffset = new RelativeAmplitudeParameter();
            _iqOffset.Key = "ResIqOffset";
            _iqOffset.FormatString = "{0:F2}dB";
            _iqOffset.DefaultValue = (double)-999;
            _iqOffset.Value = _iqOffset.DefaultValue;
            _iqOffset.SaveRecallType = SaveRecallType.None;
            _iqOffset.NanAllowed = true;

            _iqQuadError = new DoubleParameter();
            _iqQuadError.Key = "ResIqQuadError";
            _iqQuadError.FormatString = "{0:F2}";
            _iqQuadError.DefaultValue = (double)-999;
            _iqQuadError.Value = _iqQuadError.DefaultValue;
            _iqQuadError.SaveRecallType = SaveRecallType.None;
            _iqQuadError.NanAllowed = true;

            //Gain Imbalance
            _iqGainImb = new RelativeAmplitudeParameter();
            _iqGainImb.Key = "ResIqGainImb";
            _iqGainImb.FormatString = "{0:F2}dB";
            _iqGainImb.DefaultValue = (double)-999;
            _iqGainImb.Value = _iqGainImb.DefaultValue;
            _iqGainImb.SaveRecallType = SaveRecallType.None;
            _iqGainImb.NanAllowed = true;

            //IQ Time Skew
            _iqTimeSkew = new DoubleParameter();
            _iqTimeSkew.Key = "ResIqTimeSkew";
            _iqTimeSkew.FormatString = "{0:F2}";
            _iqTimeSkew.DefaultValue = (double)-999;
            _iqTimeSkew.Value = _iqTimeSkew.DefaultValue;
            _iqTimeSkew.SaveRecallType = SaveRecallType.None;
            _iqTimeSkew.NanAllowed = true;
        }
    }
}
