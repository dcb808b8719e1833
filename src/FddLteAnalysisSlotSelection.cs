/*
 * Maps each slot number from 0 to 19 to the name sent in SCPI commands and the name shown in the
 * GUI; both names are the slot number prefixed with TS.
 */
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

#pragma warning disable 1591 // Warning CS1591: Missing XML comment for publicly visible type or member

namespace BriroDor.Measurements
{
    /// <summary>
    /// Indicates the slot (0-19) for which results are shown.
    /// </summary>
    /// <remarks>Only used when SlotDetect is TS_NUMber.</remarks>
    public enum FddLteAnalysisSlotSelection
    {
        /// <summary>
        /// Only S0 sets a value explicitly, so each later member takes the previous value plus one
        /// and its value equals its slot number, for example S10 is 10.
        /// </summary>
        [ScpiName("TS0"), EnumGuiName("TS0")]S0 = 0,
        [ScpiName("TS1"), EnumGuiName("TS1")]S1,
        [ScpiName("TS2"), EnumGuiName("TS2")]S2,
        [ScpiName("TS3"), EnumGuiName("TS3")]S3,
        [ScpiName("TS4"), EnumGuiName("TS4")]S4,
        [ScpiName("TS5"), EnumGuiName("TS5")]S5,
        [ScpiName("TS6"), EnumGuiName("TS6")]S6,
        [ScpiName("TS7"), EnumGuiName("TS7")]S7,
        [ScpiName("TS8"), EnumGuiName("TS8")]S8,
        [ScpiName("TS9"), EnumGuiName("TS9")]S9,
        [ScpiName("TS10"), EnumGuiName("TS10")]S10,
        [ScpiName("TS11"), EnumGuiName("TS11")]S11,
        [ScpiName("TS12"), EnumGuiName("TS12")]S12,
        [ScpiName("TS13"), EnumGuiName("TS13")]S13,
        [ScpiName("TS14"), EnumGuiName("TS14")]S14,
        [ScpiName("TS15"), EnumGuiName("TS15")]S15,
        [ScpiName("TS16"), EnumGuiName("TS16")]S16,
        [ScpiName("TS17"), EnumGuiName("TS17")]S17,
        [ScpiName("TS18"), EnumGuiName("TS18")]S18,
        /// <summary>
        /// Adding or reordering members above this one would shift the values of S19 and any member
        /// after it.
        /// </summary>
        [ScpiName("TS19"), EnumGuiName("TS19")]S19
    }
}
