namespace BriroDor.Measurements.RLRhoCdma1xev
{
    public class Constants
    {
        public const int NUM_OF_SLOTS_IN_FLAME = 16;
        public const double FRAME_INTERVAL_IN_SEC = 1.0 / 37.5;
        /// <summary>
        /// 1/37.5 s divided by 16 slots gives 1/600 s, about 1.667 ms per slot.
        /// </summary>
        public const double SLOT_INTERVAL_IN_SEC = FRAME_INTERVAL_IN_SEC / NUM_OF_SLOTS_IN_FLAME;

        public const int NUM_OF_MERGIN_SLOTS = 4;
        public const int NUM_OF_MAX_SLOTS = NUM_OF_SLOTS_IN_FLAME * 2;

        public const int MERGIN_POINTS = 100;

        /// <summary>
        /// 36 slots at 1/600 s each is 0.06 s, or 2.25 frames of 16 slots.
        /// </summary>
        public const double MAX_ACQUISITION_TIME = 36 * SLOT_INTERVAL_IN_SEC; //2.25 frames (0.06 sec)            
        public const double DEFAULT_SAMPLING_RATE = 7.5e+06;
        /// <summary>
        /// 0.06 s at 7.5e6 samples/s gives 450000 points, plus a 100-point margin for 450100.
        /// </summary>
        public const int MAX_ACQUISITION_POINTS = (int)(MAX_ACQUISITION_TIME * DEFAULT_SAMPLING_RATE) + MERGIN_POINTS;

        public const int INVALID_ACQUISITION_POINTS = 12500;

        public const int PtsPerChip = 8;
        public const int ComboPoints = 6;

        public const int MaxTotalSlotsNum = 16; //<--Max capture slots

        public const int NumSlotsOfFrame = 16;
        public const int NumChipsOfSlot = 2048;
        /// <summary>
        /// 2048 / 2 gives 1024 chips per half slot.
        /// </summary>
        public const int NumChipsOfHalfSlot = NumChipsOfSlot / 2;

        public const double SLOT_INTERVAL = 1.0 / 600; //Frame Interval = 1/37.5 [sec], Slot Interval = 1/(37.5 * 16) = 1/600 [sec]

        public const int NUM_OF_MEAS_TRACES = 6; //I and Q Triggered Traces, Amp Demod Trace, and X I and Q Untriggered Traces

        public const int MAX_CODE_LENGTH = 1 << 7; //128 chips

        /// <summary>
        /// Default acquisition time for preset and trigger mode changing
        /// </summary>
        public const double AUTO_ATTEN_DEFAULT_ACQ_TIME = 1e-3; //[sec] 1 millisecond
        
        // for trigger delay test limits
        public const double RATIO_USEC_TO_SEC = 1.0E-06;
        public const double INVALID_TIMEOFFSET_VALUE = 3.84E+06;

        public const int MAX_CAPTURE_INTERVAL = 1;  //'<--Default 1 frame interval; Max 1 frame interval
        public const double PEAK_SEARCH_PERIOD_IN_SEC = 1e-3; //1ms


    }
}
