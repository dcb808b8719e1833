/*
 * Builds and configures the result parameters for a digital video EVM measurement: scalar numbers,
 * text fields taken from TPS decoding, bit and packet error counts, and float lists such as
 * constellation points, per-carrier traces and a spectrum. Most parameter objects are created by
 * the field initializers. The constructor then gives each one a lookup Key, a display format and a
 * save/recall category. The list setup first creates two 15-slot arrays. One array receives NaN
 * placeholders, and several fields of the other are then pointed at its slots, so they must be set
 * up in that order. None of the parameter values are written here apart from the results-updated
 * flag and the NaN placeholders.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using System.ComponentModel;

namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    /// <summary>
    /// Holds every result parameter of the measurement as private fields. Their configuration is
    /// fixed in the constructor, and nothing else in the class changes it afterwards.
    /// </summary>
    [DesignerCategory("")]
    public class ResultsStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Flag with the key "IsResultsUpdated". InitializeListParameters sets both its default and
        /// its current value to false, so a newly built factory reports no updated results.
        /// </summary>
        private IBooleanParameter m_IsResultsUpdated = new BooleanParameter();

        // Individual numeric results

        private IDoubleParameter ChannelPower = new DoubleParameter();
        /// <summary>
        /// Each result below is paired with an NAvg twin that has its own key and format. The NAvg
        /// twins of ChannelPower and dvbMER/dvbEVM carry no unit suffix, so only the plain values
        /// of those show units.
        /// </summary>
        private IDoubleParameter ChannelPowerNAvg = new DoubleParameter();
        private IDoubleParameter dvbMER = new DoubleParameter();
        private IDoubleParameter dvbMERNAvg = new DoubleParameter();
        private IDoubleParameter dvbEVM = new DoubleParameter();
        private IDoubleParameter dvbEVMNAvg = new DoubleParameter();
        private IDoubleParameter dvbSNR = new DoubleParameter();
        private IDoubleParameter dvbSNRNAvg = new DoubleParameter();
        private IDoubleParameter dvbPJ = new DoubleParameter();
        private IDoubleParameter dvbPJNAvg = new DoubleParameter();
        private IDoubleParameter dvbFrequencyError = new DoubleParameter();
        private IDoubleParameter dvbFrequencyErrorNAvg = new DoubleParameter();
        private IDoubleParameter dvbClockError = new DoubleParameter();
        private IDoubleParameter dvbClockErrorNAvg = new DoubleParameter();
        private IDoubleParameter dvbQE = new DoubleParameter();
        private IDoubleParameter dvbQENAvg = new DoubleParameter();
        private IDoubleParameter dvbAI = new DoubleParameter();
        private IDoubleParameter dvbAINAvg = new DoubleParameter();
        private IDoubleParameter dvbAIdB = new DoubleParameter();
        private IDoubleParameter dvbAIdBNAvg = new DoubleParameter();
        private IDoubleParameter dvbCS = new DoubleParameter();
        private IDoubleParameter dvbCSNAvg = new DoubleParameter();
        private IDoubleParameter dvbTPSPowerRatio = new DoubleParameter();
        private IDoubleParameter dvbTPSPowerRatioNAvg = new DoubleParameter();
        private IDoubleParameter dvbDataPowerRatio = new DoubleParameter();
        private IDoubleParameter dvbDataPowerRatioNAvg = new DoubleParameter();
        /// <summary>
        /// Peak values have no NAvg twin. Each peak is matched by one of the four integer positions
        /// below, for example dvbMERpk with dvbMERpkPos.
        /// </summary>
        private IDoubleParameter dvbMERpk = new DoubleParameter();
        private IDoubleParameter dvbEVMpk = new DoubleParameter();
        private IDoubleParameter dvbMagErms = new DoubleParameter();
        private IDoubleParameter dvbMagErmsNAvg = new DoubleParameter();
        private IDoubleParameter dvbMagEpk = new DoubleParameter();
        private IDoubleParameter dvbPErms = new DoubleParameter();
        private IDoubleParameter dvbPErmsNAvg = new DoubleParameter();
        private IDoubleParameter dvbPEpk = new DoubleParameter();
        /// <summary>
        /// Integer positions that use the "{0:D}" format and set no NanAllowed. dvbMEpkPos is
        /// registered under the key "dvbMagEpkPos", so a search by field name will not find its
        /// key.
        /// </summary>
        private IIntParameter dvbMERpkPos = new IntParameter();
        private IIntParameter dvbEVMpkPos = new IntParameter();
        private IIntParameter dvbMEpkPos = new IntParameter();
        private IIntParameter dvbPEpkPos = new IntParameter();
      	/// <summary>
      	/// These are single double values. They are separate from the EVMvsCarrier and MERvsCarrier
      	/// list fields, which are pointed at slots of m_ResultsVectors.
      	/// </summary>
      	private IDoubleParameter EVMvsData = new DoubleParameter();
   	    private IDoubleParameter EVMvsDataNAvg = new DoubleParameter();
    	private IDoubleParameter EVMvsPilot = new DoubleParameter();
    	private IDoubleParameter EVMvsPilotNAvg = new DoubleParameter();
      	private IDoubleParameter EVMvsTPS = new DoubleParameter();
  	    private IDoubleParameter EVMvsTPSNAvg = new DoubleParameter();
        private IDoubleParameter MERvsData = new DoubleParameter();
      	private IDoubleParameter MERvsDataNAvg = new DoubleParameter();
     	private IDoubleParameter MERvsPilot = new DoubleParameter();
    	private IDoubleParameter MERvsPilotNAvg = new DoubleParameter();
      	private IDoubleParameter MERvsTPS = new DoubleParameter();
        private IDoubleParameter MERvsTPSNAvg = new DoubleParameter();

        /// <summary>
        /// Text results read from TPS. Their keys drop the "dvb" prefix, so dvbTPSFrameNum is
        /// looked up as "TPSFrameNum".
        /// </summary>
        private IStringParameter dvbTPSOriginalBits = new StringParameter();
        private IStringParameter dvbTPSLengthIndicator = new StringParameter();
        private IStringParameter dvbTPSFrameNum = new StringParameter();
        private IStringParameter dvbTPSConstellation = new StringParameter();
        private IStringParameter dvbTPSInterleaver = new StringParameter();
        private IStringParameter dvbTPSHierInfo = new StringParameter();
        private IStringParameter dvbTPSCodeRateH = new StringParameter();
        private IStringParameter dvbTPSCodeRateL = new StringParameter();
        private IStringParameter dvbTPSGuardInterval = new StringParameter();
        private IStringParameter dvbTPSTransMode = new StringParameter();
        private IStringParameter dvbTPSCellIdentifier = new StringParameter();
        /// <summary>
        /// The only integer among the TPS fields. It sits next to the string dvbTPSCellIdentifier
        /// and has its own key, "TPSCellID".
        /// </summary>
        private IIntParameter    dvbTPSCellID = new IntParameter();
        private IStringParameter dvbTPSTimeSlicing = new StringParameter();
        private IStringParameter dvbTPSMPE = new StringParameter();

        /// <summary>
        /// Companion strings for the TPS fields. Their keys append "_lable" to the TPS key, and
        /// dvbTPSOriginalBits has no such companion.
        /// </summary>
        private IStringParameter dvbTPSLengthIndicator_lable = new StringParameter();
        private IStringParameter dvbTPSFrameNum_lable = new StringParameter();
        private IStringParameter dvbTPSConstellation_lable = new StringParameter();
        private IStringParameter dvbTPSInterleaver_lable = new StringParameter();
        private IStringParameter dvbTPSHierInfo_lable = new StringParameter();
        private IStringParameter dvbTPSCodeRateH_lable = new StringParameter();
        private IStringParameter dvbTPSCodeRateL_lable = new StringParameter();
        private IStringParameter dvbTPSGuardInterval_lable = new StringParameter();
        private IStringParameter dvbTPSTransMode_lable = new StringParameter();
        private IStringParameter dvbTPSCellIdentifier_lable = new StringParameter();
        private IStringParameter dvbTPSTimeSlicing_lable = new StringParameter();
        private IStringParameter dvbTPSMPE_lable = new StringParameter();

        /// <summary>
        /// Three string results whose keys match their field names. Unlike the numeric error counts
        /// further down, they set no format pattern that holds a placeholder.
        /// </summary>
        private IStringParameter DiviPreVitBer = new StringParameter();
        private IStringParameter DiviPreRsBer = new StringParameter();
        private IStringParameter DiviPostRsBer = new StringParameter();

        /// <summary>
        /// Error counts per stream (HP and LP) at three decoding stages. The stage before Viterbi
        /// has four values, adding a confidence level, while the two RS stages have three values
        /// each: error count, total count and rate.
        /// </summary>
        private IDoubleParameter dvbHPErrNumbeforeViterbi = new DoubleParameter();
        private IDoubleParameter dvbHPTotalNumbeforeViterbi = new DoubleParameter();
        private IDoubleParameter dvbHPBERbeforeViterbi = new DoubleParameter();
        private IDoubleParameter dvbHPConfidenceLevelBV = new DoubleParameter();

        private IDoubleParameter dvbLPErrNumbeforeViterbi = new DoubleParameter();
        private IDoubleParameter dvbLPTotalNumbeforeViterbi = new DoubleParameter();
        private IDoubleParameter dvbLPBERbeforeViterbi = new DoubleParameter();
        private IDoubleParameter dvbLPConfidenceLevelBV = new DoubleParameter();

        private IDoubleParameter dvbHPErrNumbeforeRS = new DoubleParameter();
        private IDoubleParameter dvbHPTotalNumbeforeRS = new DoubleParameter();
        private IDoubleParameter dvbHPBERbeforeRS = new DoubleParameter();

        private IDoubleParameter dvbLPErrNumbeforeRS = new DoubleParameter();
        private IDoubleParameter dvbLPTotalNumbeforeRS = new DoubleParameter();
        private IDoubleParameter dvbLPBERbeforeRS = new DoubleParameter();

        private IDoubleParameter  dvbHPErrNumafterRS = new DoubleParameter();
        private IDoubleParameter dvbHPTotalNumafterRS = new DoubleParameter();
        private IDoubleParameter dvbHPBERafterRS = new DoubleParameter();

        private IDoubleParameter  dvbLPErrNumafterRS = new DoubleParameter();
        private IDoubleParameter dvbLPTotalNumafterRS = new DoubleParameter();
        private IDoubleParameter dvbLPBERafterRS = new DoubleParameter();

        /// <summary>
        /// Packet counts and error rate per stream. The two total counts use keys with a "Res"
        /// prefix, but the error counts and rates do not.
        /// </summary>
        private IDoubleParameter dvbHPPacketErrNum = new DoubleParameter();        
        private IDoubleParameter dvbHPPacketNum = new DoubleParameter();
        private IDoubleParameter dvbHPPacketErrRate = new DoubleParameter();

        private IDoubleParameter dvbLPPacketErrNum = new DoubleParameter();
        private IDoubleParameter dvbLPPacketNum = new DoubleParameter();
        private IDoubleParameter dvbLPPacketErrRate = new DoubleParameter();

        /// <summary>
        /// Peak-to-peak spreads whose keys differ from their field names, for example pkToPkAmptd
        /// is keyed "PkToPkAmptdVsFreq".
        /// </summary>
        private IDoubleParameter pkToPkAmptd = new DoubleParameter();
        private IDoubleParameter pkToPkPhase = new DoubleParameter();
        private IDoubleParameter pkToPkGroupDelay = new DoubleParameter();

        // List results

        private SAListParameterArray<float> m_ResultsVectors;
        /// <summary>
        /// A 15-slot array whose every slot gets the same one-element NaN list in
        /// InitializeListParameters. Its key is "MEAS/READ/FETC Invalid Results".
        /// </summary>
        private SAListParameterArray<float> m_InvalidResults;

        /// <summary>
        /// Standalone lists created here. Each one gets a "Res"-prefixed key and the Custom
        /// save/recall type later, and none of them is tied to an array slot.
        /// </summary>
        private SAListParameter<float> IqRawData = new SAListParameter<float>();
        private SAListParameter<float> IqMeasData = new SAListParameter<float>();
        private SAListParameter<float> IqMeasPilot = new SAListParameter<float>();
        private SAListParameter<float> IqMeasTPS = new SAListParameter<float>();
        private SAListParameter<float> IqMeasI = new SAListParameter<float>();
        private SAListParameter<float> IqMeasQ = new SAListParameter<float>();
        private SAListParameter<float> IqRef = new SAListParameter<float>();
        private SAListParameter<float> IqRefI = new SAListParameter<float>();
        private SAListParameter<float> IqRefQ = new SAListParameter<float>();
        private SAListParameter<float> IqMeasCenterCarrier = new SAListParameter<float>();
        private SAListParameter<float> IqMeasCenterCarrierRef = new SAListParameter<float>();

        /// <summary>
        /// These stay null until InitializeListParameters assigns them slots of m_ResultsVectors.
        /// Reading them before the constructor finishes would therefore give null.
        /// </summary>
        private SAListParameter<float> IqMeas;
        private SAListParameter<float> EVMvsCarrier;
        private SAListParameter<float> MERvsCarrier;
        private SAListParameter<float> AmpvsCarrier;
        private SAListParameter<float> PhasevsCarrier;
        private SAListParameter<float> GDvsCarrier;
        private SAListParameter<float> AmpvsTime;
        private SAListParameter<float> Spectrum;       
        private SAListParameter<float> TPSOriginalBits_remote;
        private SAListParameter<float> MERvsTime;

        /// <summary>
        /// The one list of doubles rather than floats. It is keyed "ResMERXTime".
        /// </summary>
        private SAListParameter<double> MERXTime = new SAListParameter<double>();

        /// <summary>
        /// Standalone list that gets a SCPI command in InitializeListParameters. It is the only
        /// parameter in this class that is given one.
        /// </summary>
        private SAListParameter<float> MERvsCarrierOneSym = new SAListParameter<float>();

        /// <summary>
        /// Scalar with a "Res"-prefixed key. It is configured at the end of InitializeDataObjects,
        /// after the list-named results.
        /// </summary>
        private IDoubleParameter SpectrumRBW = new DoubleParameter();

        /// <summary>
        /// Both fields are aliases of slots 12 and 13. Their keys are "RefCFRTraceStore" and
        /// "CurrentCFRTraceStore", not their field names.
        /// </summary>
        private SAListParameter<float> PreviousAmpVsCarrier;
        private SAListParameter<float> CurrentAmpVsCarrier;
        private SAListParameter<float> CellIDRawData;

        /// <summary>
        /// Standalone list keyed "ResBebopStatePosV" that is given the Custom save/recall type.
        /// </summary>
        private SAListParameter<float> BebopStatePosV = new SAListParameter<float>();

        /// <summary>
        /// The two integers here use SaveRecallType.Application. Every other parameter whose type
        /// is set in this file uses Custom.
        /// </summary>
        private IIntParameter m_SymbolOffset = new IntParameter();
        private IIntParameter m_SymbolInterval = new IntParameter();

        /// <summary>
        /// The field initializers have already created the objects that InitializeDataObjects
        /// configures. The aliases and both arrays, however, only come into being in the second
        /// call.
        /// </summary>
        public ResultsStateFactory()
        {
            // Initial setting of individual values

            InitializeDataObjects();

            // Runs after the scalar setup. It creates m_ResultsVectors before indexing it, so the
            // alias assignments inside it depend on this order.
            InitializeListParameters();
           
        }

        /// <summary>
        /// Sets the Key, FormatString, SaveRecallType and NanAllowed of every scalar and text
        /// result. Where a unit applies it also sets FormattedValueSuffix. It neither reads nor
        /// writes any value.
        /// </summary>
        private void InitializeDataObjects()
        {
           
            //--------------------------------------------------------------------------

            // Results

            //--------------------------------------------------------------------------
            // ChannelPower           
            ChannelPower.FormatString = "{0:F2}";
            // The key is the name other code uses to find this result. For most results it repeats
            // the field name, but the exceptions are noted at their own lines.
            ChannelPower.Key = "ChannelPower";
            // "{0:F2}" rounds to two decimals, so a power of -23.4567 is formatted as -23.46, and
            // this suffix adds the dBm unit text.
            ChannelPower.FormattedValueSuffix = "dBm";           
            ChannelPower.SaveRecallType = SaveRecallType.Custom;
            ChannelPower.NanAllowed = true;

            //--------------------------------------------------------------------------

            // ChannelPower NAvg           

            ChannelPowerNAvg.FormatString = "{0:F2}";
            // The twin has the same two-decimal format but sets no suffix, so its formatted value
            // carries no unit.
            ChannelPowerNAvg.Key = "ChannelPowerNAvg";
            ChannelPowerNAvg.SaveRecallType = SaveRecallType.Custom;
            ChannelPowerNAvg.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbMER           

            dvbMER.FormatString = "{0:F2}";
            // Set with no suffix, like dvbEVM below, so the formatted number has no unit text.
            dvbMER.Key = "dvbMER";
            dvbMER.SaveRecallType = SaveRecallType.Custom;
            dvbMER.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbMERNAvg           

            dvbMERNAvg.FormatString = "{0:F2}";
            dvbMERNAvg.Key = "dvbMERNAvg";
            dvbMERNAvg.SaveRecallType = SaveRecallType.Custom;
            dvbMERNAvg.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbEVM           

            dvbEVM.FormatString = "{0:F2}";
            dvbEVM.Key = "dvbEVM";
            dvbEVM.SaveRecallType = SaveRecallType.Custom;
            dvbEVM.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbEVMNAvg           

            dvbEVMNAvg.FormatString = "{0:F2}";
            dvbEVMNAvg.Key = "dvbEVMNAvg";
            dvbEVMNAvg.SaveRecallType = SaveRecallType.Custom;
            dvbEVMNAvg.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbSNR          

            dvbSNR.FormatString = "{0:F2}";
            dvbSNR.Key = "dvbSNR";
            // The unit text here is "dB rms", and the NAvg twin below repeats the same suffix.
            dvbSNR.FormattedValueSuffix = "dB rms";           
            dvbSNR.SaveRecallType = SaveRecallType.Custom;
            dvbSNR.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbSNRNAvg           

            dvbSNRNAvg.FormatString = "{0:F2}";
            dvbSNRNAvg.Key = "dvbSNRNAvg";
            dvbSNRNAvg.FormattedValueSuffix = "dB rms";           
            dvbSNRNAvg.SaveRecallType = SaveRecallType.Custom;
            dvbSNRNAvg.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbPJ            

            dvbPJ.FormatString = "{0:F4}";
            // "{0:F4}" keeps four decimals, so 0.12346789 rad is formatted as 0.1235.
            dvbPJ.Key = "dvbPJ";
            dvbPJ.FormattedValueSuffix = "rad rms";           
            dvbPJ.SaveRecallType = SaveRecallType.Custom;
            dvbPJ.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbPJNAvg            

            dvbPJNAvg.FormatString = "{0:F4}";
            dvbPJNAvg.Key = "dvbPJNAvg";
            dvbPJNAvg.FormattedValueSuffix = "rad rms";           
            dvbPJNAvg.SaveRecallType = SaveRecallType.Custom;
            dvbPJNAvg.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbFrequencyError            

            dvbFrequencyError.FormatString = "{0:F2}";
            // The frequency error and clock error results, and their NAvg twins, all share two
            // decimals and the Hz suffix.
            dvbFrequencyError.Key = "dvbFrequencyError";
            dvbFrequencyError.FormattedValueSuffix = "Hz";           
            dvbFrequencyError.SaveRecallType = SaveRecallType.Custom;
            dvbFrequencyError.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbFrequencyErrorNAvg            

            dvbFrequencyErrorNAvg.FormatString = "{0:F2}";
            dvbFrequencyErrorNAvg.Key = "dvbFrequencyErrorNAvg";
            dvbFrequencyErrorNAvg.FormattedValueSuffix = "Hz";           
            dvbFrequencyErrorNAvg.SaveRecallType = SaveRecallType.Custom;
            dvbFrequencyErrorNAvg.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbClockError            

            dvbClockError.FormatString = "{0:F2}";
            dvbClockError.Key = "dvbClockError";
            dvbClockError.FormattedValueSuffix = "Hz";           
            dvbClockError.SaveRecallType = SaveRecallType.Custom;
            dvbClockError.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbClockErrorNAvg    

            dvbClockErrorNAvg.FormatString = "{0:F2}";
            dvbClockErrorNAvg.Key = "dvbClockErrorNAvg";
            dvbClockErrorNAvg.FormattedValueSuffix = "Hz";           
            dvbClockErrorNAvg.SaveRecallType = SaveRecallType.Custom;
            dvbClockErrorNAvg.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbQE   

            dvbQE.FormatString = "{0:F4}";
            // Four decimals with the "deg" unit. The NAvg twin matches it.
            dvbQE.Key = "dvbQE";
            dvbQE.FormattedValueSuffix = "deg";           
            dvbQE.SaveRecallType = SaveRecallType.Custom;
            dvbQE.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbQENAvg   

            dvbQENAvg.FormatString = "{0:F4}";
            dvbQENAvg.Key = "dvbQENAvg";
            dvbQENAvg.FormattedValueSuffix = "deg";           
            dvbQENAvg.SaveRecallType = SaveRecallType.Custom;
            dvbQENAvg.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbAI   

            dvbAI.FormatString = "{0:F4}";
            // The same quantity appears twice, as a percent here and in dB through dvbAIdB, and
            // each has its own NAvg twin.
            dvbAI.Key = "dvbAI";
            dvbAI.FormattedValueSuffix = "%";           
            dvbAI.SaveRecallType = SaveRecallType.Custom;
            dvbAI.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbAINAvg   

            dvbAINAvg.FormatString = "{0:F4}";
            dvbAINAvg.Key = "dvbAINAvg";
            dvbAINAvg.FormattedValueSuffix = "%";           
            dvbAINAvg.SaveRecallType = SaveRecallType.Custom;
            dvbAINAvg.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbAIdB   

            dvbAIdB.FormatString = "{0:F4}";
            dvbAIdB.Key = "dvbAIdB";
            dvbAIdB.FormattedValueSuffix = "dB";           
            dvbAIdB.SaveRecallType = SaveRecallType.Custom;
            dvbAIdB.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbAIdBNAvg   

            dvbAIdBNAvg.FormatString = "{0:F4}";
            dvbAIdBNAvg.Key = "dvbAIdBNAvg";
            dvbAIdBNAvg.FormattedValueSuffix = "dB";           
            dvbAIdBNAvg.SaveRecallType = SaveRecallType.Custom;
            dvbAIdBNAvg.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbCS   

            dvbCS.FormatString = "{0:F2}";
            // Two decimals here, but dvbCSNAvg below uses four. The same number therefore prints
            // with different precision in the two fields.
            dvbCS.Key = "dvbCS";
            dvbCS.FormattedValueSuffix = "dB";           
            dvbCS.SaveRecallType = SaveRecallType.Custom;
            dvbCS.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbCSNAvg   

            dvbCSNAvg.FormatString = "{0:F4}";
            dvbCSNAvg.Key = "dvbCSNAvg";
            dvbCSNAvg.FormattedValueSuffix = "dB";           
            dvbCSNAvg.SaveRecallType = SaveRecallType.Custom;
            dvbCSNAvg.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbTPSPowerRatio   

            dvbTPSPowerRatio.FormatString = "{0:F6}";
            // "{0:F6}" keeps six decimals, so 1.23456789 is formatted as 1.234568. Its NAvg twin
            // uses only two.
            dvbTPSPowerRatio.Key = "dvbTPSPowerRatio";
            dvbTPSPowerRatio.FormattedValueSuffix = "dB";           
            dvbTPSPowerRatio.SaveRecallType = SaveRecallType.Custom;
            dvbTPSPowerRatio.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbTPSPowerRatioNAvg   

            dvbTPSPowerRatioNAvg.FormatString = "{0:F2}";
            dvbTPSPowerRatioNAvg.Key = "dvbTPSPowerRatioNAvg";
            dvbTPSPowerRatioNAvg.FormattedValueSuffix = "dB";           
            dvbTPSPowerRatioNAvg.SaveRecallType = SaveRecallType.Custom;
            dvbTPSPowerRatioNAvg.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbDataPowerRatio   

            dvbDataPowerRatio.FormatString = "{0:F6}";
            dvbDataPowerRatio.Key = "dvbDataPowerRatio";
            dvbDataPowerRatio.FormattedValueSuffix = "dB";           
            dvbDataPowerRatio.SaveRecallType = SaveRecallType.Custom;
            dvbDataPowerRatio.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbDataPowerRatioNAvg   

            dvbDataPowerRatioNAvg.FormatString = "{0:F2}";
            dvbDataPowerRatioNAvg.Key = "dvbDataPowerRatioNAvg";
            dvbDataPowerRatioNAvg.FormattedValueSuffix = "dB";           
            dvbDataPowerRatioNAvg.SaveRecallType = SaveRecallType.Custom;
            dvbDataPowerRatioNAvg.NanAllowed = true;

            

            //--------------------------------------------------------------------------

            // dvbMagErms   

            dvbMagErms.FormatString = "{0:F2}";
            // The magnitude and phase error results set no suffix, so their formatted values have
            // no unit text.
            dvbMagErms.Key = "dvbMagErms";
            dvbMagErms.SaveRecallType = SaveRecallType.Custom;
            dvbMagErms.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbMagErmsNAvg   

            dvbMagErmsNAvg.FormatString = "{0:F2}";
            dvbMagErmsNAvg.Key = "dvbMagErmsNAvg";
            dvbMagErmsNAvg.SaveRecallType = SaveRecallType.Custom;
            dvbMagErmsNAvg.NanAllowed = true;

            // dvbPErms   

            dvbPErms.FormatString = "{0:F2}";
            dvbPErms.Key = "dvbPErms";
            dvbPErms.SaveRecallType = SaveRecallType.Custom;
            dvbPErms.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbPErmsNAvg 

            dvbPErmsNAvg.FormatString = "{0:F2}";
            dvbPErmsNAvg.Key = "dvbPErmsNAvg";
            dvbPErmsNAvg.SaveRecallType = SaveRecallType.Custom;
            dvbPErmsNAvg.NanAllowed = true;


            //--------------------------------------------------------------------------

            // dvbMERpk   

            dvbMERpk.FormatString = "{0:F2}";
            // The peak results and dvbPErms below share one format and set no suffix, and none of
            // them has an NAvg twin.
            dvbMERpk.Key = "dvbMERpk";
            dvbMERpk.SaveRecallType = SaveRecallType.Custom;
            dvbMERpk.NanAllowed = true;

            // dvbEVMpk   

            dvbEVMpk.FormatString = "{0:F2}";
            dvbEVMpk.Key = "dvbEVMpk";
            dvbEVMpk.SaveRecallType = SaveRecallType.Custom;
            dvbEVMpk.NanAllowed = true;

            // dvbMagEpk   

            dvbMagEpk.FormatString = "{0:F2}";
            dvbMagEpk.Key = "dvbMagEpk";
            dvbMagEpk.SaveRecallType = SaveRecallType.Custom;
            dvbMagEpk.NanAllowed = true;

            // dvbPEpk   

            dvbPEpk.FormatString = "{0:F2}";
            dvbPEpk.Key = "dvbPEpk";
            dvbPEpk.SaveRecallType = SaveRecallType.Custom;
            dvbPEpk.NanAllowed = true;
            
            //--------------------------------------------------------------------------
            // dvbMERpkPos
            dvbMERpkPos.FormatString = "{0:D}";
            // "{0:D}" formats the integer in decimal, so a position of 512 is formatted as "512".
            // A negative value keeps its minus sign.
            dvbMERpkPos.Key = "dvbMERpkPos";
            dvbMERpkPos.SaveRecallType = SaveRecallType.Custom;

            // dvbEVMpkPos
            dvbEVMpkPos.FormatString = "{0:D}";
            dvbEVMpkPos.Key = "dvbEVMpkPos";
            dvbEVMpkPos.SaveRecallType = SaveRecallType.Custom;

            // dvbMEpkPos
            dvbMEpkPos.FormatString = "{0:D}";
            // The key spells out "Mag" even though the field name abbreviates it.
            dvbMEpkPos.Key = "dvbMagEpkPos";
            dvbMEpkPos.SaveRecallType = SaveRecallType.Custom;

            // dvbPEpkPos
            dvbPEpkPos.FormatString = "{0:D}";
            dvbPEpkPos.Key = "dvbPEpkPos";
            dvbPEpkPos.SaveRecallType = SaveRecallType.Custom;


            //--------------------------------------------------------------------------
            // EVMvsData
            EVMvsData.FormatString = "{0:F2}";
            // The six EVM and six MER values split by data, pilot and TPS all use two decimals and
            // no suffix.
            EVMvsData.Key = "EVMvsData";
            EVMvsData.SaveRecallType = SaveRecallType.Custom;
            EVMvsData.NanAllowed = true;

            // EVMvsDataNAvg
            EVMvsDataNAvg.FormatString = "{0:F2}";
            EVMvsDataNAvg.Key = "EVMvsDataNAvg";
            EVMvsDataNAvg.SaveRecallType = SaveRecallType.Custom;
            EVMvsDataNAvg.NanAllowed = true;

            // EVMvsPilot
            EVMvsPilot.FormatString = "{0:F2}";
            EVMvsPilot.Key = "EVMvsPilot";
            EVMvsPilot.SaveRecallType = SaveRecallType.Custom;
            EVMvsPilot.NanAllowed = true;

            // EVMvsPilotNAvg
            EVMvsPilotNAvg.FormatString = "{0:F2}";
            EVMvsPilotNAvg.Key = "EVMvsPilotNAvg";
            EVMvsPilotNAvg.SaveRecallType = SaveRecallType.Custom;
            EVMvsPilotNAvg.NanAllowed = true;

            // EVMvsTPS
            EVMvsTPS.FormatString = "{0:F2}";
            EVMvsTPS.Key = "EVMvsTPS";
            EVMvsTPS.SaveRecallType = SaveRecallType.Custom;
            EVMvsTPS.NanAllowed = true;

            // EVMvsTPSNAvg
            EVMvsTPSNAvg.FormatString = "{0:F2}";
            EVMvsTPSNAvg.Key = "EVMvsTPSNAvg";
            EVMvsTPSNAvg.SaveRecallType = SaveRecallType.Custom;
            EVMvsTPSNAvg.NanAllowed = true;

            // MERvsData
            MERvsData.FormatString = "{0:F2}";
            MERvsData.Key = "MERvsData";
            MERvsData.SaveRecallType = SaveRecallType.Custom;
            MERvsData.NanAllowed = true;

            // MERvsDataNAvg
            MERvsDataNAvg.FormatString = "{0:F2}";
            MERvsDataNAvg.Key = "MERvsDataNAvg";
            MERvsDataNAvg.SaveRecallType = SaveRecallType.Custom;
            MERvsDataNAvg.NanAllowed = true;

            // MERvsPilot
            MERvsPilot.FormatString = "{0:F2}";
            MERvsPilot.Key = "MERvsPilot";
            MERvsPilot.SaveRecallType = SaveRecallType.Custom;
            MERvsPilot.NanAllowed = true;

            // MERvsPilotNAvg
            MERvsPilotNAvg.FormatString = "{0:F2}";
            MERvsPilotNAvg.Key = "MERvsPilotNAvg";
            MERvsPilotNAvg.SaveRecallType = SaveRecallType.Custom;
            MERvsPilotNAvg.NanAllowed = true;

            // MERvsTPS
            MERvsTPS.FormatString = "{0:F2}";
            MERvsTPS.Key = "MERvsTPS";
            MERvsTPS.SaveRecallType = SaveRecallType.Custom;
            MERvsTPS.NanAllowed = true;

            // MERvsTPSNAvg
            MERvsTPSNAvg.FormatString = "{0:F2}";
            MERvsTPSNAvg.Key = "MERvsTPSNAvg";
            MERvsTPSNAvg.SaveRecallType = SaveRecallType.Custom;
            MERvsTPSNAvg.NanAllowed = true;

            // TPSOriginalBits
            dvbTPSOriginalBits.FormatString = "";
            // Unlike the other TPS fields, this string has no "_lable" companion. The list slot 9
            // alias carries the separate key "ResTPS".
            dvbTPSOriginalBits.Key = "TPSOriginalBits";
            dvbTPSOriginalBits.SaveRecallType = SaveRecallType.Custom;

            // TPSLengthIndicator
            dvbTPSLengthIndicator.FormatString = "";
            dvbTPSLengthIndicator.Key = "TPSLengthIndicator";
            dvbTPSLengthIndicator.SaveRecallType = SaveRecallType.Custom;

            // TPSFrameNum
            dvbTPSFrameNum.FormatString = "";
            dvbTPSFrameNum.Key = "TPSFrameNum";
            dvbTPSFrameNum.SaveRecallType = SaveRecallType.Custom;

            // TPSConstellation
            dvbTPSConstellation.FormatString = "";
            dvbTPSConstellation.Key = "TPSConstellation";
            dvbTPSConstellation.SaveRecallType = SaveRecallType.Custom;

            // TPSInterleaver
            dvbTPSInterleaver.FormatString = "";
            dvbTPSInterleaver.Key = "TPSInterleaver";
            dvbTPSInterleaver.SaveRecallType = SaveRecallType.Custom;

            // TPSHierInfo
            dvbTPSHierInfo.FormatString = "";
            dvbTPSHierInfo.Key = "TPSHierInfo";
            dvbTPSHierInfo.SaveRecallType = SaveRecallType.Custom;

            // TPSCodeRateH
            dvbTPSCodeRateH.FormatString = "";
            dvbTPSCodeRateH.Key = "TPSCodeRateH";
            dvbTPSCodeRateH.SaveRecallType = SaveRecallType.Custom;

            // TPSCodeRateL
            dvbTPSCodeRateL.FormatString = "";
            dvbTPSCodeRateL.Key = "TPSCodeRateL";
            dvbTPSCodeRateL.SaveRecallType = SaveRecallType.Custom;

            // TPSGuardInterval
            dvbTPSGuardInterval.FormatString = "";
            dvbTPSGuardInterval.Key = "TPSGuardInterval";
            dvbTPSGuardInterval.SaveRecallType = SaveRecallType.Custom;

            // TPSTransMode
            dvbTPSTransMode.FormatString = "";
            dvbTPSTransMode.Key = "TPSTransMode";
            dvbTPSTransMode.SaveRecallType = SaveRecallType.Custom;

            // TPSCellIdentifier
            dvbTPSCellIdentifier.FormatString = "";
            dvbTPSCellIdentifier.Key = "TPSCellIdentifier";
            dvbTPSCellIdentifier.SaveRecallType = SaveRecallType.Custom;

            // TPSCellID
            dvbTPSCellID.FormatString = "{0:D}";
            // The integer cell ID uses "{0:D}", while the other TPS fields are strings.
            dvbTPSCellID.Key = "TPSCellID";
            dvbTPSCellID.SaveRecallType = SaveRecallType.Custom;

            // TPSTimeSlicing
            dvbTPSTimeSlicing.FormatString = "";
            dvbTPSTimeSlicing.Key = "TPSTimeSlicing";
            dvbTPSTimeSlicing.SaveRecallType = SaveRecallType.Custom;

            // TPSMPE
            dvbTPSMPE.FormatString = "";
            dvbTPSMPE.Key = "TPSMPE";
            dvbTPSMPE.SaveRecallType = SaveRecallType.Custom;

            // *******************************************************

            // TPSLengthIndicator_lable
            dvbTPSLengthIndicator_lable.FormatString = "";
            // Each label key is the matching TPS key with "_lable" appended.
            dvbTPSLengthIndicator_lable.Key = "TPSLengthIndicator_lable";
            dvbTPSLengthIndicator_lable.SaveRecallType = SaveRecallType.Custom;

            // dvbTPSFrameNum_lable
            dvbTPSFrameNum_lable.FormatString = "";
            dvbTPSFrameNum_lable.Key = "TPSFrameNum_lable";
            dvbTPSFrameNum_lable.SaveRecallType = SaveRecallType.Custom;

            // dvbTPSConstellation_lable
            dvbTPSConstellation_lable.FormatString = "";
            dvbTPSConstellation_lable.Key = "TPSConstellation_lable";
            dvbTPSConstellation_lable.SaveRecallType = SaveRecallType.Custom;

            // dvbTPSInterleaver_lable
            dvbTPSInterleaver_lable.FormatString = "";
            dvbTPSInterleaver_lable.Key = "TPSInterleaver_lable";
            dvbTPSInterleaver_lable.SaveRecallType = SaveRecallType.Custom;

            // dvbTPSHierInfo_lable
            dvbTPSHierInfo_lable.FormatString = "";
            dvbTPSHierInfo_lable.Key = "TPSHierInfo_lable";
            dvbTPSHierInfo_lable.SaveRecallType = SaveRecallType.Custom;

            // dvbTPSCodeRateH_lable
            dvbTPSCodeRateH_lable.FormatString = "";
            dvbTPSCodeRateH_lable.Key = "TPSCodeRateH_lable";
            dvbTPSCodeRateH_lable.SaveRecallType = SaveRecallType.Custom;

            // dvbTPSCodeRateL_lable
            dvbTPSCodeRateL_lable.FormatString = "";
            dvbTPSCodeRateL_lable.Key = "TPSCodeRateL_lable";
            dvbTPSCodeRateL_lable.SaveRecallType = SaveRecallType.Custom;

            // dvbTPSGuardInterval_lable
            dvbTPSGuardInterval_lable.FormatString = "";
            dvbTPSGuardInterval_lable.Key = "TPSGuardInterval_lable";
            dvbTPSGuardInterval_lable.SaveRecallType = SaveRecallType.Custom;

            // dvbTPSTransMode_lable
            dvbTPSTransMode_lable.FormatString = "";
            dvbTPSTransMode_lable.Key = "TPSTransMode_lable";
            dvbTPSTransMode_lable.SaveRecallType = SaveRecallType.Custom;

            // dvbTPSCellIdentifier_lable
            dvbTPSCellIdentifier_lable.FormatString = "";
            dvbTPSCellIdentifier_lable.Key = "TPSCellIdentifier_lable";
            dvbTPSCellIdentifier_lable.SaveRecallType = SaveRecallType.Custom;

            // dvbTPSTimeSlicing_lable
            dvbTPSTimeSlicing_lable.FormatString = "";
            dvbTPSTimeSlicing_lable.Key = "TPSTimeSlicing_lable";
            dvbTPSTimeSlicing_lable.SaveRecallType = SaveRecallType.Custom;

            // dvbTPSMPE_lable
            dvbTPSMPE_lable.FormatString = "";
            dvbTPSMPE_lable.Key = "TPSMPE_lable";
            dvbTPSMPE_lable.SaveRecallType = SaveRecallType.Custom;

            // *******************************************************
            
            // dvbHPErrNumbeforeViterbi            

            dvbHPErrNumbeforeViterbi.FormatString = "{0:E2}";
            // "{0:E2}" is scientific notation with two decimals, so a count of 123456 is formatted
            // as 1.23E+005. Counts and rates share this format.
            dvbHPErrNumbeforeViterbi.Key = "dvbHPErrNumbeforeViterbi";
            dvbHPErrNumbeforeViterbi.FormattedValueSuffix = "";           
            dvbHPErrNumbeforeViterbi.SaveRecallType = SaveRecallType.Custom;
            dvbHPErrNumbeforeViterbi.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbHPTotalNumbeforeViterbi            

            dvbHPTotalNumbeforeViterbi.FormatString = "{0:E2}";
            dvbHPTotalNumbeforeViterbi.Key = "dvbHPTotalNumbeforeViterbi";
            dvbHPTotalNumbeforeViterbi.FormattedValueSuffix = "";           
            dvbHPTotalNumbeforeViterbi.SaveRecallType = SaveRecallType.Custom;
            dvbHPTotalNumbeforeViterbi.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbHPBERbeforeViterbi          

            dvbHPBERbeforeViterbi.FormatString = "{0:E2}";
            dvbHPBERbeforeViterbi.Key = "dvbHPBERbeforeViterbi";
            dvbHPBERbeforeViterbi.FormattedValueSuffix = "";           
            dvbHPBERbeforeViterbi.SaveRecallType = SaveRecallType.Custom;
            dvbHPBERbeforeViterbi.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbHPConfidenceLevelBV            

            dvbHPConfidenceLevelBV.FormatString = "{0:F0}";
            // "{0:F0}" rounds to a whole number, so 95.4 is formatted as 95. The key adds a "Res"
            // prefix to the field name.
            dvbHPConfidenceLevelBV.Key = "ResdvbHPConfidenceLevelBV";
            dvbHPConfidenceLevelBV.FormattedValueSuffix = "";           
            dvbHPConfidenceLevelBV.SaveRecallType = SaveRecallType.Custom;
            dvbHPConfidenceLevelBV.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbLPErrNumbeforeViterbi            

            dvbLPErrNumbeforeViterbi.FormatString = "{0:E2}";
            dvbLPErrNumbeforeViterbi.Key = "dvbLPErrNumbeforeViterbi";
            dvbLPErrNumbeforeViterbi.FormattedValueSuffix = "";           
            dvbLPErrNumbeforeViterbi.SaveRecallType = SaveRecallType.Custom;
            dvbLPErrNumbeforeViterbi.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbLPTotalNumbeforeViterbi            

            dvbLPTotalNumbeforeViterbi.FormatString = "{0:E2}";
            dvbLPTotalNumbeforeViterbi.Key = "dvbLPTotalNumbeforeViterbi";
            dvbLPTotalNumbeforeViterbi.FormattedValueSuffix = "";           
            dvbLPTotalNumbeforeViterbi.SaveRecallType = SaveRecallType.Custom;
            dvbLPTotalNumbeforeViterbi.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbLPBERbeforeViterbi          

            dvbLPBERbeforeViterbi.FormatString = "{0:E2}";
            dvbLPBERbeforeViterbi.Key = "dvbLPBERbeforeViterbi";
            dvbLPBERbeforeViterbi.FormattedValueSuffix = "";           
            dvbLPBERbeforeViterbi.SaveRecallType = SaveRecallType.Custom;
            dvbLPBERbeforeViterbi.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbLPConfidenceLevelBV            

            dvbLPConfidenceLevelBV.FormatString = "{0:F0}";
            // The LP confidence level mirrors the HP one, with the same format and a
            // "Res"-prefixed key.
            dvbLPConfidenceLevelBV.Key = "ResdvbLPConfidenceLevelBV";
            dvbLPConfidenceLevelBV.FormattedValueSuffix = "";           
            dvbLPConfidenceLevelBV.SaveRecallType = SaveRecallType.Custom;
            dvbLPConfidenceLevelBV.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbHPErrNumbeforeRS

            dvbHPErrNumbeforeRS.FormatString = "{0:E2}";
            // Counts before RS are configured for HP first and then LP. Each has an error count, a
            // total count and a rate, all in E2 format.
            dvbHPErrNumbeforeRS.Key = "dvbHPErrNumbeforeRS";
            dvbHPErrNumbeforeRS.FormattedValueSuffix = "";           
            dvbHPErrNumbeforeRS.SaveRecallType = SaveRecallType.Custom;
            dvbHPErrNumbeforeRS.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbHPTotalNumbeforeRS            

            dvbHPTotalNumbeforeRS.FormatString = "{0:E2}";
            dvbHPTotalNumbeforeRS.Key = "dvbHPTotalNumbeforeRS";
            dvbHPTotalNumbeforeRS.FormattedValueSuffix = "";           
            dvbHPTotalNumbeforeRS.SaveRecallType = SaveRecallType.Custom;
            dvbHPTotalNumbeforeRS.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbHPBERbeforeRS          

            dvbHPBERbeforeRS.FormatString = "{0:E2}";
            dvbHPBERbeforeRS.Key = "dvbHPBERbeforeRS";
            dvbHPBERbeforeRS.FormattedValueSuffix = "";           
            dvbHPBERbeforeRS.SaveRecallType = SaveRecallType.Custom;
            dvbHPBERbeforeRS.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbLPErrNumbeforeRS            

            dvbLPErrNumbeforeRS.FormatString = "{0:E2}";
            dvbLPErrNumbeforeRS.Key = "dvbLPErrNumbeforeRS";
            dvbLPErrNumbeforeRS.FormattedValueSuffix = "";           
            dvbLPErrNumbeforeRS.SaveRecallType = SaveRecallType.Custom;
            dvbLPErrNumbeforeRS.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbLPTotalNumbeforeRS            

            dvbLPTotalNumbeforeRS.FormatString = "{0:E2}";
            dvbLPTotalNumbeforeRS.Key = "dvbLPTotalNumbeforeRS";
            dvbLPTotalNumbeforeRS.FormattedValueSuffix = "";           
            dvbLPTotalNumbeforeRS.SaveRecallType = SaveRecallType.Custom;
            dvbLPTotalNumbeforeRS.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbLPBERbeforeRS        

            dvbLPBERbeforeRS.FormatString = "{0:E2}";
            dvbLPBERbeforeRS.Key = "dvbLPBERbeforeRS";
            dvbLPBERbeforeRS.FormattedValueSuffix = "";           
            dvbLPBERbeforeRS.SaveRecallType = SaveRecallType.Custom;
            dvbLPBERbeforeRS.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbHPErrNumafterRS

            dvbHPErrNumafterRS.FormatString = "{0:E2}";
            // The after-RS group mirrors the before-RS group and differs only in its keys.
            dvbHPErrNumafterRS.Key = "dvbHPErrNumafterRS";
            dvbHPErrNumafterRS.FormattedValueSuffix = "";           
            dvbHPErrNumafterRS.SaveRecallType = SaveRecallType.Custom;
            dvbHPErrNumafterRS.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbHPTotalNumafterRS
                     
            dvbHPTotalNumafterRS.FormatString = "{0:E2}";
            dvbHPTotalNumafterRS.Key = "dvbHPTotalNumafterRS";
            dvbHPTotalNumafterRS.FormattedValueSuffix = "";           
            dvbHPTotalNumafterRS.SaveRecallType = SaveRecallType.Custom;
            dvbHPTotalNumafterRS.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbHPBERafterRS        

            dvbHPBERafterRS.FormatString = "{0:E2}";
            dvbHPBERafterRS.Key = "dvbHPBERafterRS";
            dvbHPBERafterRS.FormattedValueSuffix = "";           
            dvbHPBERafterRS.SaveRecallType = SaveRecallType.Custom;
            dvbHPBERafterRS.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbLPErrNumafterRS

            dvbLPErrNumafterRS.FormatString = "{0:E2}";
            dvbLPErrNumafterRS.Key = "dvbLPErrNumafterRS";
            dvbLPErrNumafterRS.FormattedValueSuffix = "";           
            dvbLPErrNumafterRS.SaveRecallType = SaveRecallType.Custom;
            dvbLPErrNumafterRS.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbLPTotalNumafterRS       

            dvbLPTotalNumafterRS.FormatString = "{0:E2}";
            dvbLPTotalNumafterRS.Key = "dvbLPTotalNumafterRS";
            dvbLPTotalNumafterRS.FormattedValueSuffix = "";           
            dvbLPTotalNumafterRS.SaveRecallType = SaveRecallType.Custom;
            dvbLPTotalNumafterRS.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbLPBERafterRS        

            dvbLPBERafterRS.FormatString = "{0:E2}";
            dvbLPBERafterRS.Key = "dvbLPBERafterRS";
            dvbLPBERafterRS.FormattedValueSuffix = "";           
            dvbLPBERafterRS.SaveRecallType = SaveRecallType.Custom;
            dvbLPBERafterRS.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbHPPacketErrNum            

            dvbHPPacketErrNum.FormatString = "{0:E2}";
            // Packet counts and rates use E2 scientific notation, so a packet total of 2500000 is
            // formatted as 2.50E+006.
            dvbHPPacketErrNum.Key = "dvbHPPacketErrNum";
            dvbHPPacketErrNum.FormattedValueSuffix = "";           
            dvbHPPacketErrNum.SaveRecallType = SaveRecallType.Custom;
            dvbHPPacketErrNum.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbHPPacketNum            

            dvbHPPacketNum.FormatString = "{0:E2}";
            // Of the packet results, only the two total counts, HP and LP, use keys with a "Res"
            // prefix.
            dvbHPPacketNum.Key = "ResdvbHPPacketNum";
            dvbHPPacketNum.FormattedValueSuffix = "";           
            dvbHPPacketNum.SaveRecallType = SaveRecallType.Custom;
            dvbHPPacketNum.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbHPPacketErrRate          

            dvbHPPacketErrRate.FormatString = "{0:E2}";
            dvbHPPacketErrRate.Key = "dvbHPPacketErrRate";
            dvbHPPacketErrRate.FormattedValueSuffix = "";           
            dvbHPPacketErrRate.SaveRecallType = SaveRecallType.Custom;
            dvbHPPacketErrRate.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbLPPacketErrNum            

            dvbLPPacketErrNum.FormatString = "{0:E2}";
            dvbLPPacketErrNum.Key = "dvbLPPacketErrNum";
            dvbLPPacketErrNum.FormattedValueSuffix = "";           
            dvbLPPacketErrNum.SaveRecallType = SaveRecallType.Custom;
            dvbLPPacketErrNum.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbLPPacketNum            

            dvbLPPacketNum.FormatString = "{0:E2}";
            dvbLPPacketNum.Key = "ResdvbLPPacketNum";
            dvbLPPacketNum.FormattedValueSuffix = "";           
            dvbLPPacketNum.SaveRecallType = SaveRecallType.Custom;
            dvbLPPacketNum.NanAllowed = true;

            //--------------------------------------------------------------------------

            // dvbLPPacketErrRate          

            dvbLPPacketErrRate.FormatString = "{0:E2}";
            dvbLPPacketErrRate.Key = "dvbLPPacketErrRate";
            dvbLPPacketErrRate.FormattedValueSuffix = "";           
            dvbLPPacketErrRate.SaveRecallType = SaveRecallType.Custom;
            dvbLPPacketErrRate.NanAllowed = true;

            //--------------------------------------------------------------------------

            // DiviPreVitBer            

            DiviPreVitBer.FormatString = "";
            // These three strings get a key and save/recall type but no NanAllowed, as NanAllowed
            // is set only on the doubles.
            DiviPreVitBer.Key = "DiviPreVitBer";
            DiviPreVitBer.SaveRecallType = SaveRecallType.Custom;
           
            //--------------------------------------------------------------------------

            // DiviPreRsBer            

            DiviPreRsBer.FormatString = "";
            DiviPreRsBer.Key = "DiviPreRsBer";
            DiviPreRsBer.SaveRecallType = SaveRecallType.Custom;

            //--------------------------------------------------------------------------

            // DiviPostRsBer            

            DiviPostRsBer.FormatString = "";
            DiviPostRsBer.Key = "DiviPostRsBer";
            DiviPostRsBer.SaveRecallType = SaveRecallType.Custom;

            //----------------------------------------------------------------------------

            // pkToPkAmptd            

            pkToPkAmptd.FormatString = "{0:F2}";
            // The peak-to-peak spreads use "VsFreq" keys, and their values are formatted to two
            // decimals.
            pkToPkAmptd.Key = "PkToPkAmptdVsFreq";
            pkToPkAmptd.SaveRecallType = SaveRecallType.Custom;
            pkToPkAmptd.NanAllowed = true;

            //----------------------------------------------------------------------------

            // pkToPkPhase            

            pkToPkPhase.FormatString = "{0:F2}";
            pkToPkPhase.Key = "PkToPkPhaseVsFreq";
            pkToPkPhase.SaveRecallType = SaveRecallType.Custom;
            pkToPkPhase.NanAllowed = true;


            //----------------------------------------------------------------------------

            // pkToPkGroupDelay            

            pkToPkGroupDelay.FormatString = "{0:F2}";
            pkToPkGroupDelay.Key = "PkToPkGroupDelayVsFreq";
            pkToPkGroupDelay.SaveRecallType = SaveRecallType.Custom;
            pkToPkGroupDelay.NanAllowed = true;
           
            //--------------------------------------------------------------------------

            // SpectrumRBW            

            SpectrumRBW.FormatString = "{0:F2}";
            // The RBW scalar is keyed "ResSpectrumRBW" and shows two decimals.
            SpectrumRBW.Key = "ResSpectrumRBW";
            SpectrumRBW.SaveRecallType = SaveRecallType.Custom;
            SpectrumRBW.NanAllowed = true;            
        }

        /// <summary>
        /// Creates both 15-slot arrays and fills the invalid array with NaN placeholders. It then
        /// keys the standalone lists and points the remaining list fields at fixed slots of
        /// m_ResultsVectors.
        /// </summary>
        private void InitializeListParameters()
        {
#region Default initalization of other values

            // Reset the bit for whether results are updated

            m_IsResultsUpdated.Key = "IsResultsUpdated";
            // DefaultValue and Value are both false, so the flag starts out cleared.
            m_IsResultsUpdated.DefaultValue = false;
            m_IsResultsUpdated.Value = false;




            // m_ResultsVectors is a list of result vectors that are re-calculated only when a

            // re-fetch is called, not by a screen update

            // ResultsVectors

            m_ResultsVectors = new SAListParameterArray<float>();
            // The key "MeasReadFetch" names the whole array. Several slots then get their own keys
            // through the aliases below.
            m_ResultsVectors.Key = "MeasReadFetch";
            // Size 15 matches the indices used below, 0 through 14. Only slots 2 through 14 are
            // given an alias field in this method.
            m_ResultsVectors.Size = 15;
            m_ResultsVectors.SaveRecallType = SaveRecallType.Custom;

            m_InvalidResults = new SAListParameterArray<float>();
            // The invalid array mirrors the result array's size so that every slot index has a
            // placeholder.
            m_InvalidResults.Key = "MEAS/READ/FETC Invalid Results";
            m_InvalidResults.Size = 15;
            m_InvalidResults.SaveRecallType = SaveRecallType.Custom;

            // One list holding a single NaN. The same object is assigned to each of the 15 slots
            // below.
            var invalidResult = new SAListValue<float>(new float[] { float.NaN });

            // Slots are filled one by one from 0 to 14. A size larger than 15 would leave the
            // extra slots without this placeholder.
            m_InvalidResults[0].Value = invalidResult;
            m_InvalidResults[1].Value = invalidResult;
            m_InvalidResults[2].Value = invalidResult;
            m_InvalidResults[3].Value = invalidResult;
            m_InvalidResults[4].Value = invalidResult;
            m_InvalidResults[5].Value = invalidResult;
            m_InvalidResults[6].Value = invalidResult;
            m_InvalidResults[7].Value = invalidResult;
            m_InvalidResults[8].Value = invalidResult;
            m_InvalidResults[9].Value = invalidResult;
            m_InvalidResults[10].Value = invalidResult;
            m_InvalidResults[11].Value = invalidResult;
            m_InvalidResults[12].Value = invalidResult;
            m_InvalidResults[13].Value = invalidResult;
            m_InvalidResults[14].Value = invalidResult;

            // now that the results vectors are configured, set pointers to the individual vectors

            this.IqMeasCenterCarrier.Key = "ResIqMeasCenterCarrier";
            this.IqMeasCenterCarrier.SaveRecallType = SaveRecallType.Custom;

            this.IqMeasCenterCarrierRef.Key = "ResIqMeasCenterCarrierRef";
            this.IqMeasCenterCarrierRef.SaveRecallType = SaveRecallType.Custom;

            this.IqRawData.Key = "ResIqRawData";
            this.IqRawData.SaveRecallType = SaveRecallType.Custom;

            // IqMeas holds the object returned for slot 2, and the key set on the next line is
            // applied to that slot's list.
            this.IqMeas = m_ResultsVectors[2];
            this.IqMeas.Key = "ResIqMeas";

            this.IqMeasData.Key = "ResIqMeasData";
            this.IqMeasData.SaveRecallType = SaveRecallType.Custom;

            this.IqMeasPilot.Key = "ResIqMeasPilot";
            this.IqMeasPilot.SaveRecallType = SaveRecallType.Custom;

            this.IqMeasTPS.Key = "ResIqMeasTPS";
            this.IqMeasTPS.SaveRecallType = SaveRecallType.Custom;

            this.IqMeasI.Key = "ResIqMeasI";
            this.IqMeasI.SaveRecallType = SaveRecallType.Custom;

            this.IqMeasQ.Key = "ResIqMeasQ";
            this.IqMeasQ.SaveRecallType = SaveRecallType.Custom;

            this.IqRef.Key = "ResIqRef";
            this.IqRef.SaveRecallType = SaveRecallType.Custom;

            this.IqRefI.Key = "ResIqRefI";
            this.IqRefI.SaveRecallType = SaveRecallType.Custom;

            this.IqRefQ.Key = "ResIqRefQ";
            this.IqRefQ.SaveRecallType = SaveRecallType.Custom;

            // Slot numbers do not follow the order of the fields. EVMvsCarrier is slot 11 while
            // MERvsCarrier is slot 3, so any change to the slots must keep these indices in step.
            this.EVMvsCarrier = m_ResultsVectors[11];
            this.MERvsCarrier = m_ResultsVectors[3];
            this.EVMvsCarrier.Key = "EVMvsCarrier";
            this.MERvsCarrier.Key = "MERvsCarrier";

            this.AmpvsCarrier = m_ResultsVectors[5];
            this.AmpvsCarrier.Key = "AmpvsCarrier";

            this.PhasevsCarrier = m_ResultsVectors[6];
            this.PhasevsCarrier.Key = "PhasevsCarrier";

            this.GDvsCarrier = m_ResultsVectors[7];
            this.GDvsCarrier.Key = "GDvsCarrier";
            
            this.AmpvsTime = m_ResultsVectors[8];
            this.AmpvsTime.Key = "AmpvsTime";

            this.Spectrum = m_ResultsVectors[4];
            this.Spectrum.Key = "Spectrum";

            // Slot 9 is keyed "ResTPS". It is a float list, distinct from the string parameter
            // with the key "TPSOriginalBits".
            this.TPSOriginalBits_remote = m_ResultsVectors[9];
            this.TPSOriginalBits_remote.Key = "ResTPS";

            this.MERvsTime = m_ResultsVectors[10];
            this.MERvsTime.Key = "MERvsTime";
            // Slots 12 and 13 hold the previous and current traces under their "CFRTraceStore"
            // keys.
            this.PreviousAmpVsCarrier= m_ResultsVectors[12];
            this.PreviousAmpVsCarrier.Key = "RefCFRTraceStore";
            this.CurrentAmpVsCarrier = m_ResultsVectors[13];
            this.CurrentAmpVsCarrier.Key = "CurrentCFRTraceStore";
            // Slot 14 is the last index the array size allows, and it is keyed "ResCellIDRawData".
            this.CellIDRawData = m_ResultsVectors[14];
            this.CellIDRawData.Key = "ResCellIDRawData";

            // This double list is configured outside the array, so it has no slot index.
            this.MERXTime.Key = "ResMERXTime";
            this.MERXTime.SaveRecallType = SaveRecallType.Custom;

            this.MERvsCarrierOneSym.Key = "MERvsCarrierOneSym";
            this.MERvsCarrierOneSym.SaveRecallType = SaveRecallType.Custom;

            // SCPI's mixed case marks the short form, so the command can also be sent as
            // DIAG:READ:EVM:MERV.
            this.SetScpiCommand(MERvsCarrierOneSym, "DIAGnostic:READ:EVM:MERVector");


            this.BebopStatePosV.Key = "ResBebopStatePosV";
            this.BebopStatePosV.SaveRecallType = SaveRecallType.Custom;

            // These two integers are set up last and use the Application save/recall type, not
            // Custom.
            m_SymbolInterval.Key = "SymbolInterval";
            m_SymbolInterval.SaveRecallType = SaveRecallType.Application;

            m_SymbolOffset.Key = "SymbolOffset";
            m_SymbolOffset.SaveRecallType = SaveRecallType.Application;


            #endregion
        }
    }
}
