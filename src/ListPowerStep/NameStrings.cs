namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>
    /// Keys for looking up parameters in the data dictionary. A renamed value breaks every SafeGet
    /// that uses it, including the literal strings in DoCompress.
    /// </summary>
    public class NameStrings
    {
        public const string DataAcqMode = "DataAcqMode"; // IEnumParameter LPST SA MAIN
        
        public const string AdcDitherState = "LPS_AdcDither";              //  IBooleanParameter               *LPST SA MAIN SaveRecal
        public const string AdcDitherAuto = "LPS_AdcDitherAuto";            //  IBooleanParameter               *LPST SA MAIN SaveRecal
        public const string AcqPoints = "LPS_ActualAcqPoints";              //  IIntParameter                   *LPST SA MAIN Trace/Result
        public const string MaxPwr = "LPS_MaxPwr";                  // IAmplitudeParameter
        public const string MinPwr = "LPS_MinPwr";                  // IAmplitudeParameter
        public const string MeanPwr = "LPS_MeanPwr";                    // IAmplitudeParameter

        public const string MeanCurrentPwr = "LPS_MeanCurrentPwr";      // IAmplitudeParameter
        public const string PeakToMean = "LPS_PeakToMean";              // IRelativeAmplitudeParameter
        public const string MaxCurrentRfEnvPwr = "LPS_MaxCurrentRfEnvPwr";          // IAmplitudeParameter


        public const string CommonImpedance = "LPS_CommonImpedance";    // IEnumParameter                  *LPST SA MAIN
        public const string XRefLevel_RfEnv = "LPS_XRefLevel_RfEnv";   //  ITimeParameter Ref Level        *LPST SA MAIN
        public const string XScalePerDiv_RfEnv = "LPS_XScalePerDiv_RfEnv";  //  ITimeParameter Scale per div    *LPST SA MAIN
        public const string XRefPosition_RfEnv = "LPS_XRefPosition_RfEnv";  //  IDoubleParameter Ref Position   *LPST SA MAIN
        public const string XAutoScale_RfEnv = "LPS_XAutoScale_RfEnv";      //  IBooleanParameter Auto Scale    *LPST SA MAIN
        public const string YRefLevel_RfEnv = "LPS_YRefLevel_RfEnv";   //  ITimeParameter Ref Level        *LPST SA MAIN
        public const string YScalePerDiv_RfEnv = "LPS_YScalePerDiv_RfEnv";  //  ITimeParameter Scale per div    *LPST SA MAIN
        public const string YRefPosition_RfEnv = "LPS_YRefPosition_RfEnv";  //  IDoubleParameter Ref Position   *LPST SA MAIN
        public const string YAutoScale_RfEnv = "LPS_YAutoScale_RfEnv";      //  IBooleanParameter Auto Scale    *LPST SA MAIN
        public const string DoYAutoScale_RfEnv = "LPS_DoYAutoScale_RfEnv";  //  IBooleanParameter Auto Scale    *LPST Dynamic

        public const string BarStateArray = "LPS_BarStateArray";  // IBooleanParameterArray
        public const string BarXStartArray = "LPS_BarXStartArray"; // ITimeParameterArray
        /// <summary>
        /// The width is derived from MeasCalcTime rounded to whole samples, not copied from it
        /// directly.
        /// </summary>
        public const string BarWidth = "LPS_BarWidth"; // ITimeParameter  ( meascalctime )
        
        public const string ViewType = "LPS_ViewType";                      //  IEnumParameter                  *LPST SA MAIN
        public const string ViewTypeNum = "LPS_ViewTypeNum";                //  IIntParameter                   *LPST SA MAIN

        public const string LPSViewContainer = "LPS_ViewContainer"; // IAdapterViewContainer
        public const string RfEnvelopeView = "LPS_RfEnvelopeView";  // ITraceView
        public const string RfEnvelopeControl = "LPS_RfEnvelopeControl";
        public const string RfEnvelopeTextControl = "LPS_RfEnvelopeTextControl";
        public const string RfEnvelopeGraph = "LPS_RfEnvelopeGraph";
        public const string RfEnvelopeTextGraph = "LPS_RfEnvelopeTextGraph";

        public const string ResultTableView = "LPS_ResultTableView";    // ITableView
        public const string ResultTableControl = "LPS_ResultTableControl";

        public const string TraceResultEnable = "TraceResultEnable"; // enable control of trace result
        /// <summary>
        /// This is a format string. The {0} placeholder must be filled, for example with
        /// string.Format, before use.
        /// </summary>
        public const string StepPowerResultEnable = "StepPowerResultEnable{0}"; // IBooleanParameter
        public const string MeasResultCalcType = "MeasResultCalcType"; // IBooleanParameter

        public const string InfoBw = "LPS_InfoBw";                       //IDoubleParameter                *LPST SA MAIN
        public const string IFFilterShape = "LPS_IFFilterType";                    //IEnumParameter                  *LPST SA MAIN
        /// <summary>
        /// Value 0 selects automatic gain, which enables the auto-range check in the results
        /// generator.
        /// </summary>
        public const string IFGain = "LPS_IFGain";					        //  IEnumParameter                   *LPST SA MAIN default 0:auto
        /// <summary>
        /// Hardware gain state, toggled automatically when the IF gain is in auto.
        /// </summary>
        public const string IFGainHW = "LPS_IFGainHW";					        //  IBooleanParameter 
        public const string IFFlatnessOnOff = "LPS_IFFlatnessOnOff";         // IBooleanParameter
        public const string PreAdcFilterBw = "LPS_PreAdcFilterBw";                //IDoubleParameter                *LPST SA MAIN 
        public const string PreAdcFilterBwOnOff = "LPS_PreAdcFilterBwOnOff";                //IBooleanParameter                *LPST SA MAIN 

        // READ Only Spec Line
        public const string FreqRpg = "FreqRpg";
        /// <summary>
        /// The spec-line keys below are also looked up by literal strings in DoCompress, so they
        /// must stay the same as those literals.
        /// </summary>
        public const string NumOfSweep = "NumOfSweep";  
        public const string MeasStepTime = "MeasStepTime";
        public const string MeasCalcTime = "MeasCalcTime";
        public const string MeasCalcListOffset = "MeasCalcListOffset";
        public const string FreqIndex = "FreqIndex";
        /// <summary>
        /// Holds the step count per sweep entry. Each count should be at most 100, both to fit the
        /// step buffers and to keep bar indices within an entry.
        /// </summary>
        public const string NumOfStepsArray = "NumOfStepsArray";
        public const string SweepFreqArray = "SweepFreqArray";
        public const string SweepEAttArray = "SweepEAttArray";
        public const string SweepStateArray = "SweepStateArray";
        public const string SweepTimeArray = "SweepTimeArray";
        public const string SweepGateSourceArray = "SweepGateSourceArray";
        public const string SweepGateRecoveryTimeArray = "SweepGateRecoveryTimeArray";
        public const string TotalSweepPoints = "TotalSweepPoints";
        public const string CheckHwAccListSweep = "CheckHwAccListSweep";
        public const string LpstGateHoldoff = "LpstGateHoldoff";
        public const string LpstGateHoldoffType = "LpstGateHoldoffType";

        public const string SampleInterval = "LPS_SampleInterval";
        public const string SampleRate = "LPS_SampleRate";
        public const string CaptureTime = "LPS_CaptureTime";
        public const string Used_CaptureTime = "LPS_Used_CaptureTime";
        public const string StartTime = "LPS_StartTime";
        public const string StopTime = "LPS_StopTime";        
        public const string DeltaTime = "LPS_DeltaTime";

        public const string RawIQDataTrace = "LPS_RawIQDataTrace";
        public const string RfEnvelopeTrace = "LPS_RfEnvelopeTrace";
        public const string RfEnvTraceLength = "LPS_RfEnvTraceLength";


        /// <summary>
        /// Per-sweep lists of step results in dB, filled from the RMS, max and min blocks.
        /// </summary>
        public const string ResultRMS = "ResultRMS";
        public const string ResultMAX = "ResultMAX";
        public const string ResultMIN = "ResultMIN";
        public const string ResultSDEV = "ResultSDEV";
    }
}
