/*
 * Holds fixed values for the flexible capture measurement. These are capacity limits for
 * sequences, marker values for results that are not set, buffer sizes for reading results back,
 * the text root SCPI_ROOT, and English label text for the step settings UI. The class has no state
 * and no methods, and every member is a const, so other code reads the values directly and no call
 * order applies.
 */
using System;
namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    /// <summary>
    /// The class has no access modifier, so it is internal to its assembly. Because every member is
    /// const, each value is copied into the code that uses it when that code compiles, so changing
    /// a value means rebuilding that code.
    /// </summary>
    class FlexCapConstants
    {
        #region FC constants
        public const string SCPI_ROOT = "WLSequence";

        public const int MAX_NUM_OF_RADIOSTANDS = 7;
        /// <summary>
        /// These limits are separate literals that happen to line up by multiplication. 45 bursts
        /// times 3 steps gives the 135 acquisitions, and 135 acquisitions times 3 steps gives the
        /// 405 analysis steps. Editing one of them does not update the others.
        /// </summary>
        public const int MAX_STEPS_PER_ACQUISITION = 3;
        public const int MAX_NUM_OF_ACQUISITIONS = 135;
        public const int MAX_NUM_OF_BURSTS = 45;
        public const int MAX_NUM_OF_ANALYSIS_STEPS = 405;
        public const int MAX_SUFFIX = 3;
                
        #endregion

        #region Common SA constants
        /// <summary>
        /// The frequency marker is a large negative double. The result markers are -999 in both int
        /// and double form, so int and double results each have a marker of their own type to
        /// compare against.
        /// </summary>
        public const double INVALID_FREQ_VALUE  = -9.99E+09;
        public const int INVALID_RESULT_INTVALUE = -999;
        public const double INVALID_RESULT_VALUE = -999.0;
        public const int RESULT_FORMAT = 1;
        public const string NULL_UNIT = "";
        public const string PPM_UNIT = "ppm";
        public const string PASS_STR = "Pass";
        public const string FAIL_STR = "Fail";
        public const string NOTTESTED_STR = "Not Tested";

        #endregion

        #region Meas Read constant
        /// <summary>
        /// The fetch sizes drop by a factor of ten at each level: 100 * 1024 = 102400 for total
        /// results, 10 * 1024 = 10240 per acquisition, and 1 * 1024 = 1024 per acquisition step.
        /// </summary>
        public const int NUM_MEAS_READ_FETCH_TOTAL_RESULTS = 100 * 1024;
        public const int NUM_MEAS_READ_FETCH_ACQ_RESULTS = 10 * 1024;
        public const int NUM_MEAS_READ_FETCH_ACQ_STEP_RESULTS = 1 * 1024;


        #endregion

        #region Common FC strings for display

        public const string StepInputRFIO1 = "RF I/O 1";
        public const string StepInputRFIO2 = "RF I/O 2";



        #region Format display constants
        /// <summary>
        /// For Step Format
        /// </summary>
        public const string StepFormatNone = "None";
        /// <summary>
        /// Each format label is distinct except "None", which StepTriggerOutputNone also uses.
        /// </summary>
        public const string StepFormatGSM = "GSM";
        public const string StepFormatEDGE = "EDGE";
        public const string StepFormatWCDMA = "WCDMA/HSPA";
        public const string StepFormat1XEVDO = "1xEVDO";
        public const string StepFormatCDMA2K = "cdma2000";
        public const string StepFormatLTE = "LTE";
        public const string StepFormatWLAN = "WLAN";
        #endregion

        #region Trigger display constants

        /// <summary>
        /// Several trigger labels repeat the same text. "Internal" is both StepTriggerInternal and
        /// StepTriggerOutputInt. "External 1" and "External 2" appear as input trigger, output
        /// trigger and trigger category labels. Matching on display text alone therefore cannot
        /// tell these apart.
        /// </summary>
        public const string StepTriggerFree = "Free Run";
        public const string StepTriggerVideo = "Video";
        public const string StepTriggerLine = "Line";
        public const string StepTriggerExternalA = "External 1";
        public const string StepTriggerExternalB = "External 2";
        public const string StepTriggerRfBurst = "RF Burst";
        public const string StepTriggerInternal = "Internal";

        public const string StepTriggerOutputNone = "None";
        public const string StepTriggerOutputInt = "Internal";
        public const string StepTriggerOutputA = "External 1";
        public const string StepTriggerOutputB = "External 2";

        /// <summary>
        /// The readonly fields for step trigger setting UI
        /// </summary>
        public const string StepTriggerLevelString = "Trigger Level";
        public const string StepNumberOfString = "Number of";
        public const string StepIntervalString = "Interval";
        public const string StepOffsetString = "Offset";
        public const string StepRecoveryString = "Recovery";
        
        #endregion

        #region Common other constants for Flex cap
        /// <summary>
        /// StepMeasString has the same text as StepMeasListStringOne, so either constant yields
        /// "Step Meas".
        /// </summary>
        public const string StepMeasString = "Step Meas";
        public const string SequenceNumberOfStepsString = "Number of Steps";
        public const string SequenceNumberOfSequencesString = "Number of Sequences";
        public const string SequencesString = "Sequences";

        /// <summary>
        /// Step frequency string
        /// </summary>
        public const string StepFrequencyString = "Step Frequency";


        /// <summary>
        /// Step # string
        /// </summary>
        public const string StepNumberString = "Step";

        /// <summary>
        /// Expected power string
        /// </summary>
        public const string StepExpPowString = "Step Exp Power";

        /// <summary>
        /// Measurement offset string
        /// </summary>
        public const string StepMeasOffsetString = "Step Meas Offset";
        
        /// <summary>
        /// Measurement interval string
        /// </summary>
        public const string StepMeasInternalString = "Step Meas Interval";

        /// <summary>
        /// Measurement recovery time string 
        /// </summary>
        public const string StepMeasRecoveryString = "Step Recovery Time";
        #endregion

        #region Constants for Step Parameters categories

        /// <summary>
        /// String readonly
        /// </summary>
        public const string StepFormatString = "Step Format";
        /// <summary>
        /// The Video, External 1, External 2 and RF Burst category labels repeat the trigger source
        /// labels above with identical text.
        /// </summary>
        public const string StepTriggerString = "Step Trigger";
        public const string StepOutputString = "Output";
        public const string StepTriggerOutputString = "Step Trigger Output";
        public const string StepVideoTriggerString = "Video";
        public const string StepExternalATriggerString = "External 1";
        public const string StepExternalBTriggerString = "External 2";
        public const string StepRFBurstTriggerString = "RF Burst";

        #endregion

        #region Constants for step measurement list UI
        /// <summary>
        /// Used for measurement item string drawing
        /// </summary>
        public const string StepMeasListStringOne = "Step Meas";

        /// <summary>
        /// String for bitmap
        /// </summary>
        public const string StepMeasListStringTwo = "List Bitmap";
    
        #endregion

        #region Constants for step input RF IO selection
        /// <summary>
        /// Like the other display strings, this is fixed English text. Changing it changes what any
        /// code comparing against it will match.
        /// </summary>
        public const string StepInputString = "Step Input";
    
        #endregion

        #endregion


    }
}
