using System;

namespace BriroDor.Measurements.IbemMeasurement {
    /// <summary>
    /// Shared limits and offsets for the in-band emission measurement; the frequency values are in
    /// Hz and the times in seconds.
    /// </summary>
    public class Constants {
        public const string SCPI_ROOT = "IBEMissions";
        public const int MaxAcqPoints = 4194304;
        // every frequency step has normal and residual trace
        public readonly static int TRACE_NUM = 2;
        // can not set more than this number of frequency steps 
        public const int MAX_NUM_OF_FREQUENCY_STEPS = 1;
        // the result values return from measurement engine, NaN means not valid
        public const double INVALID_RESULT_VALUE = double.NaN;
        public const int INVALID_RESULT_INT_VALUE = -1;
        public const int NUM_MARKERS = 12;
        // to pre-allocate the result array
        public const int NUM_SCPI_RESULTS = 3;
        /// <summary>
        /// Upper bound for a channel number, not a count of channels.
        /// </summary>
        public const int MAX_CHANNEL_NUM = 81;
        public const double MIN_LE_CENTER_FREQUENCY = 2.401e9;
        // guarantee no deta f outside filter BW in 1.6 mode, Not used, 
        public const double SPAN_SPACE = 2e6;
        // if Absolute Envelope Power Trigger is less than this value, Trigger Reset needed on Test Limits Pass & Fail Screen
        public const double RELATIVE_TRIGGER_RESET_THRESHOLD = 0.5;
        // converting volts squared to dbm with system impedance of 50 ohm
        public const double VOLTS_SQ_TO_0DBM_FOR_50OHM = 10.0;
        // to make it stable, use higher acquisition time than regular factor table
        public const double AUTO_ATTEN_DEFAULT_ACQ_TIME = 0.005;
        // integration bandwidth for RF Envelope, no response for rbw selection currently
        public const double RFENVELOPE_RBW = 1.0e6;  //The resolution bandwidth of the filter used in RF Burst Power and RF Envelope Power measurements (RBWEnv) is 1.0 MHz

        // integration bandwidth is 100 kHz, that is Span = 1 MHz,  (80M - 2MHz guard band)/1MHz = 78, 
        // in order to fully covert to the edge 79 steps needed, additional 2 steps to cover 79MHz, the last step Span = 80MHz-1MHz,
        // totally 80 steps needed for BT ibem
        // Starting frequency is 2 MHz below the lowest BR channel.The stepping interval is 2 MHz
        public const double HALF_INTEGRATION_BW = 50000;
        /// <summary>
        /// Twice HALF_INTEGRATION_BW; the two constants must change together, or start frequencies
        /// drift off the integration grid.
        /// </summary>
        public const double INTEGRATION_BW = 100000;
        /// <summary>
        /// One set point covers this much span, so NumSetPointDepInfo divides the span by it: 23
        /// MHz gives 23 points.
        /// </summary>
        public const double INTEGRATION_SPAN = 1.0e6;
        public const double Max_Span = 81e6;
        /// <summary>
        /// The regular start offset and the residual start offset differ by 100 kHz, one
        /// INTEGRATION_BW.
        /// </summary>
        public const double START_FREQ_OFFSET = .550e6;
        public const double RESUDAL_START_FREQ_OFFSET = .450e6;

        // SpecAn 3.23 in PSA, 3.38 in VSA
        public const double SWEEP_SAMPLE_INTERVAL = 3.5e-6;   // Needed for Spectrum analysis, Sample interval is converted to Nyquist bandwidth  
    }
}
