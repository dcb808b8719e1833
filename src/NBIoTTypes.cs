/*
 * Defines the NB-IoT enumerations for measurement settings, where each member pairs a SCPI token
 * with a GUI label through attributes. The numeric values are codes, not the quantities in the
 * labels. Some enums number their choices from 0 in list order, while others start at 1 or at
 * larger codes. For every count or offset label in this file except S0, casting the member to int
 * gives a number other than the one shown.
 */
using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    /// <summary>
    /// The values start at 1, so default(NBIoTPuschFormat), which is 0, matches no member. The same
    /// holds for the preamble format, sync antenna port and sync type enums below.
    /// </summary>
    public enum NBIoTPuschFormat
    {
        [ScpiName("F1")]
        [EnumGuiName("Format1")]
        Fmt1 = 1,
        [ScpiName("F2")]
        [EnumGuiName("Format2")]
        Fmt2 = 2,
        
    };

    /// <summary>
    /// The values 1003 and 1004 are codes kept as written. This enum's default value, 0, matches
    /// neither member.
    /// </summary>
    public enum NBIoTPuschModType
    {
        [ScpiName("BPSK")]
        [EnumGuiName("PI2BPSK")]
        BPSK = 1003,
        [ScpiName("QPSK")]
        [EnumGuiName("PI4QPSK")]
        QPSK = 1004,
    };

    /// <summary>
    /// The values are list positions, not offsets, and the offsets are not in ascending order. For
    /// example, S2 has value 4, so (int)NBIoTPrachSubCarrierOffset.S2 gives 4 while its label reads
    /// 2.
    /// </summary>
    public enum NBIoTPrachSubCarrierOffset
    {
        [ScpiName("S0")]
        [EnumGuiName("0")]
        S0 = 0,
        [ScpiName("S12")]
        [EnumGuiName("12")]
        S12 = 1,
        [ScpiName("S24")]
        [EnumGuiName("24")]
        S24 = 2,
        [ScpiName("S36")]
        [EnumGuiName("36")]
        S36 = 3,
        [ScpiName("S2")]
        [EnumGuiName("2")]
        S2 = 4,
        [ScpiName("S18")]
        [EnumGuiName("18")]
        S18 = 5,
        [ScpiName("S34")]
        [EnumGuiName("34")]
        S34 = 6
    };

    public enum NBIoTPrachPreambleFormat
    {
        [ScpiName("F0")]
        [EnumGuiName("PreambleFormat0")]
        Fmt0 = 1,
        [ScpiName("F1")]
        [EnumGuiName("PreambleFormat1")]
        Fmt1 = 2
    };

    /// <summary>
    /// A value v stands for 12*(v+1) subcarriers. For example, C36 has value 2, which gives 12*3 =
    /// 36.
    /// </summary>
    public enum NBIoTPrachNumSubcarriers
    {
        [ScpiName("C12")]
        [EnumGuiName("12")]
        C12 = 0,
        [ScpiName("C24")]
        [EnumGuiName("24")]
        C24 = 1,
        [ScpiName("C36")]
        [EnumGuiName("36")]
        C36 = 2,
        [ScpiName("C48")]
        [EnumGuiName("48")]
        C48 = 3
    };


    /// <summary>
    /// A value v stands for 2^v repetitions. For example, R16 has value 4, which gives 2^4 = 16,
    /// and R128 at value 7 gives 128.
    /// </summary>
    public enum NBIoTUlRepetition
    {
        [ScpiName("R1")]
        [EnumGuiName("1")]
        R1 = 0,
        [ScpiName("R2")]
        [EnumGuiName("2")]
        R2 = 1,
        [ScpiName("R4")]
        [EnumGuiName("4")]
        R4 = 2,
        [ScpiName("R8")]
        [EnumGuiName("8")]
        R8 = 3,
        [ScpiName("R16")]
        [EnumGuiName("16")]
        R16 = 4,
        [ScpiName("R32")]
        [EnumGuiName("32")]
        R32 = 5,
        [ScpiName("R64")]
        [EnumGuiName("64")]
        R64 = 6,
        [ScpiName("R128")]
        [EnumGuiName("128")]
        R128 = 7,

    };


    /// <summary>
    /// C1 to C6 have values 0 to 5, then counts 7 and 9 are skipped, so C8 is 6 and C10 is 7. The
    /// rule count = value + 1 holds only up to C6.
    /// </summary>
    public enum NBIoTPuschRUCount
    {
        [ScpiName("C1")]
        [EnumGuiName("1")]
        C1 = 0,
        [ScpiName("C2")]
        [EnumGuiName("2")]
        C2 = 1,
        [ScpiName("C3")]
        [EnumGuiName("3")]
        C3 = 2,
        [ScpiName("C4")]
        [EnumGuiName("4")]
        C4 = 3,
        [ScpiName("C5")]
        [EnumGuiName("5")]
        C5 = 4,
        [ScpiName("C6")]
        [EnumGuiName("6")]
        C6 = 5,
        [ScpiName("C8")]
        [EnumGuiName("8")]
        C8 = 6,
        [ScpiName("C10")]
        [EnumGuiName("10")]
        C10 = 7
    };

    /// <summary>
    /// T1 to T12 take values 0 to 3 in order, so the value is an index, not a tone count.
    /// </summary>
    public enum NBIoTRUTonesType
    {
        [ScpiName("T1")]
        [EnumGuiName("Tone1")]
        T1 = 0,
        [ScpiName("T3")]
        [EnumGuiName("Tone3")]
        T3 = 1,
        [ScpiName("T6")]
        [EnumGuiName("Tone6")]
        T6 = 2,
        [ScpiName("T12")]
        [EnumGuiName("Tone12")]
        T12 = 3
    };

    /// <summary>
    /// Fix15kHz is declared equal to S15K, so both names share value 1 and carry the same
    /// attributes. A reverse lookup from value 1 may return either name, but the SCPI token and
    /// label come out the same.
    /// </summary>
    public enum NBIoTSubCarrierSpacingMode
    {
        [ScpiName("S3K75")]
        [EnumGuiName("S3K75")]
        S3K75 = 0,
        [ScpiName("S15K")]
        [EnumGuiName("S15K")]
        S15K = 1,
        [ScpiName("S15K")]
        [EnumGuiName("S15K")]
        Fix15kHz = S15K
    };

    public enum NBIoTSyncSigAntennaPort
    {
        [ScpiName("P0")]
        [EnumGuiName("Port0")]
        Zero = 1,
        [ScpiName("P1")]
        [EnumGuiName("Port1")]
        One = 2,
        /// <summary>
        /// APORts follows the SCPI mixed-case convention, in which the uppercase part, APOR, is the
        /// accepted short form.
        /// </summary>
        [ScpiName("APORts")]
        [EnumGuiName("PortAll")]
        All = 3
    }

    public enum NBIoTSyncType
    {
        [ScpiName("PSS")]
        [EnumGuiName("NPSS")]
        NPSS = 1,
        [ScpiName("RS")]
        [EnumGuiName("NRS")]
        NRS = 2,
        [ScpiName("PRACh")]
        [EnumGuiName("NPRACH")]
        NPRACH = 3,
    }
}
