/*
 * Holds the small value sets used by the Bluetooth measurements. Members with a ScpiName map to a
 * command keyword, and those that also have a GuiName get a display label. Members without these
 * attributes are plain numeric codes.
 */
using System.Windows.Forms;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.BluetoothEnums
{
    public enum FftMeasureMethod
    {
        [ScpiName("NORMal")]
        [GuiName("Normal")]
        Normal = 0,

        [ScpiName("FACP")]
        [GuiName("Fast ACP")]
        Fast = 1
    }
    //===================================================================
    //=============================================================CONSTANTS --> ENUMS
    public enum LimitTestResult
    {
        Fail = 0,
        Pass = 1,
        NoTest = 2
    }
    public enum MarkerFunctionType
    {
        /// <summary>
        /// Numbering starts at 1 and Off is 4, so a default (zero) value is not Off.
        /// </summary>
        [ScpiName("NOISe")]
        Noise = 1,
        [ScpiName("BPOWer")]
        BandPower = 2,
        [ScpiName("BDENsity")]
        BandDensity = 3,
        [ScpiName("OFF")]
        Off = 4
    }
    public enum MaskPositionType
    {
        Auto,
        Left,
        Center,
        Right
    }
    public enum MeasureMethod
    {
        [ScpiName("FFT")]
        [GuiName("FFT")]
        FFT = 0,
        /// <summary>
        /// Sweep is 2 and no member is 1, so casting 1 to MeasureMethod yields no named member.
        /// </summary>
        [ScpiName("SWEep")]
        [GuiName("Sweep")]
        Sweep = 2,
        /// <summary>
        /// From here down the members carry no keyword or label, so only the first two can be sent
        /// as a command or shown by name.
        /// </summary>
        SteppedBuckets = 3,
        LongRBW = 4,
        FScan = 5,
        Basic = 6,
        PERC_WITH_SLIDING_SWEEP = 7,
    }
    public enum XRefPosition
    {
        Left = 0,
        Center = 1,
        Right = 2
    }
    public enum eIFGain
    {
        Autorange = 0,
        High = 1,
        Low = 2
    }

    
}
