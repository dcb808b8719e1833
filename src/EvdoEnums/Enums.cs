using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.FlexibleCaptureMeasurement;
using BriroDor.MAC;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements.EvdoEnums
{
    /// <summary>
    /// Class 'Enums from clr class 'SaMeasurement device adapter'
    /// </summary>
    public enum SyncType
    {
        /// <summary>
        /// Both sync choices map to distinct SCPI tokens; the member names differ from the tokens,
        /// so parse by attribute and not by name.
        /// </summary>
        [ScpiName("PILot")]
        Pilot,
        [ScpiName("APILot")]
        AuxPilot,
    };


    /// <summary>
    /// Class 'Enums from clr class 'SaMeasurement device adapter'
    /// </summary>
    public enum MacPosition
    {
        [ScpiName("FULL")]
        FULL,
        /// <summary>
        /// FIR and SEC map to the half-slot tokens HS1 and HS2, the same tokens AvgSlots uses for
        /// its first and second half slot.
        /// </summary>
        [ScpiName("HS1")]
        FIR,
        [ScpiName("HS2")]
        SEC
    }

    /// <summary>
    /// Members without explicit values number from 0 in order, so inserting a new choice shifts the
    /// values of every later member.
    /// </summary>
    public enum ActiveCodeChan
    {
        [ScpiName("AUTO")]
        Auto,
        [ScpiName("COMBination")]
        Combination,
        [ScpiName("PREDefined")]
        Predefined
    }


    public enum ActiveDataChan
    {
        [ScpiName("AUTO")]
        Auto,
        /// <summary>
        /// The member name Predef is shortened, but the token it sends is the full PREDefined.
        /// </summary>
        [ScpiName("PREDefined")]
        Predef
    }

    public enum AvgSlots
    {
        [ScpiName("HS1")]
        FirstHalfSlot,
        [ScpiName("HS2")]
        SecondHalfSlot,
        [ScpiName("FS")]
        Fullslot
    }

    public enum DataChanST23
    {
        /// <summary>
        /// Each member name matches its SCPI token exactly, including Q4Q2 and E4E2, which the name
        /// alone cannot tell from single options.
        /// </summary>
        [ScpiName("B4")]
        B4,
        [ScpiName("Q4")]
        Q4,
        [ScpiName("Q2")]
        Q2,
        [ScpiName("Q4Q2")]
        Q4Q2,
        [ScpiName("E4E2")]
        E4E2,
        [ScpiName("OFF")]
        Off
    }
    /// <summary>
    /// Class 'Enums from clr class 'SaMeasurement device adapter'
    /// </summary>
    public enum DataModScheme
    {
        [ScpiName("AUTO")]
        Auto,
        [ScpiName("QPSK")]
        QPSK,
        /// <summary>
        /// OPSK is a distinct token from QPSK; the two differ by one letter, so check both members
        /// when adding or matching schemes.
        /// </summary>
        [ScpiName("OPSK")]
        OPSK,
        [ScpiName("QAM")]
        QAM,
        [ScpiName("QAM64")]
        QAM64,
    }
    /// <summary>
    /// Class 'Enums from clr class 'SaMeasurement device adapter'
    /// </summary>
    public enum FreqErrorTolRange
    {
        [ScpiName("NARRow")]
        Narrow,
        [ScpiName("NORMal")]
        Normal,
        [ScpiName("WIDE")]
        Wide
    }

    /// <summary>
    /// Class 'Enums from clr class 'SaMeasurement device adapter'
    /// </summary>
    public enum MeasSlotType
    {
        [ScpiName("ACTive")]
        Active,
        [ScpiName("IDLE")]
        Idle,
    }

    /// <summary>
    /// Class 'Enums from clr class 'SaMeasurement device adapter'
    /// </summary>
    public enum MeasType
    {

        [ScpiName("RLOG")]
        RelativeLog,
        [ScpiName("RLINear")]
        RelativeLinear,
        [ScpiName("ALOG")]
        AbsoluteLog,
        [ScpiName("ALINear")]
        AbsoluteLinear,
    }

    /// <summary>
    /// Class 'Enums from clr class 'SaMeasurement device adapter'
    /// </summary>
    public enum PhysicalLayerSubType
    {
        /// <summary>
        /// SubType01 maps to SUB0, so one member and one token cover two subtype numbers.
        /// </summary>
        [ScpiName("SUB0")]
        SubType01,
        [ScpiName("SUB2")]
        SubType2,
        [ScpiName("SUB3")]
        SubType3,
    }

    /// <summary>
    /// Class 'Enums from clr class 'SaMeasurement device adapter'
    /// </summary>
    public enum TimingEstimation
    {
        [ScpiName("GLOBal")]
        Global,
        [ScpiName("CHANnel")]
        Channel,
    }

}
