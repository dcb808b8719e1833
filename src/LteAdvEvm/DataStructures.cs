/*
 * Defines plain data holders for the LTE-Advanced EVM results, plus a static list of internal
 * trace names. The row-info classes bundle column widths, name and unit strings and display flags
 * for table-style result rows. The carrier config classes record per-carrier frequency, timing and
 * decode flags. All fields are public and none of the classes has behavior, so the code that fills
 * them is responsible for keeping them consistent. TracesDataNames holds names that have no
 * carrier tag, plus the per-carrier trace names for carrier 0.
 */
#region Using directives

using System;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using ValueType=System.Nullable<double>;
using System.Diagnostics;
using BriroDor.Graph.DrawEngine.Wpf;
using Keysight.Ccl.Api.UI.Scpi;

#endregion

namespace BriroDor.Measurements.LteAdvEvm
{
    #region < Trace Infos >

    /// <summary>
    /// Per-row formatting and scaling settings for a frame summary table. Compared with
    /// ComponentCarrierInfo, it adds IsUseRelPowerLevels and names its conversion field
    /// VoltsSqRmsToDbmForInput.
    /// </summary>
    public class FrameSummaryRowInfo
    {
        public int[] ColumnWidths;
        public int FirstValue_DataWidth;
        public bool IsRbAutoDetectDecodeBased;
        public bool IsPowerBoostNormalized = false;
        public bool IsRbAutoDetectPowerBased;
        public bool IsEvmReportedInDb;
        public bool IsUseRelPowerLevels;
        public double RsScaleFactor;
        public double RefPower;
        /// <summary>
        /// Names and Units are each a single string, not an array; the code that builds and reads
        /// them decides how entries are separated.
        /// </summary>
        public string Names;
        public string Units;
        public double VoltsSqRmsToDbmForInput;

    }

    /// <summary>
    /// Has the same layout fields as the frame summary rows, but no scaling or auto-detect flags.
    /// </summary>
    public class MimoInfoTableRowInfo
    {
        public int[] ColumnWidths;
        public int FirstValue_DataWidth;
        public string Names;
        public string Units;
    }

    /// <summary>
    /// Per-carrier counterpart of FrameSummaryRowInfo, with the same flags except relative power
    /// levels.
    /// </summary>
    public class ComponentCarrierInfo
    {
        public int[] ColumnWidths;
        public int FirstValue_DataWidth;
        public bool IsRbAutoDetectDecodeBased;
        public bool IsPowerBoostNormalized;
        public bool IsRbAutoDetectPowerBased;
        public bool IsEvmReportedInDb;
        public double RsScaleFactor;
        public double RefPower;
        public string Names;
        public string Units;
        public double VoltsSqToDbmForInput;
    }

    /// <summary>
    /// Configuration and decode status of one component carrier.
    /// TraceDataHelper.ExtractCarrierDecodeInfo fills the decode flags in place on a cached
    /// instance.
    /// </summary>
    public class ComponentCarrierConfgInfo
    {
        public double RefFreq;
        public double CenterFreq;
        public double FreqOffset;
        public double SubcarrierSpacing;
        public double SymbolTime;
        public int SubcarrierOccupied;
        public int NumSubcarriersPerRB;

        public int SymbolNumber;
        /// <summary>
        /// DL Decode Info 
        /// </summary>
        public bool IsPbchDecoded;
        /// <summary>
        /// Each decoded flag records whether the carrier's settings ask for that channel to be
        /// decoded, not whether decoding succeeded.
        /// </summary>
        public bool IsPcfichDecoded;
        public bool IsPhichDecoded;
        public bool IsPdcchDecoded;
        public bool IsPdschDecoded;
        public bool IsPwrPaDbValid;
        public string DownlinkDecodeInfoStaticNames;
        public string DownlinkDecodeInfoStaticUnits;

        /// <summary>
        /// UL Decode Info
        /// </summary>
        public string UplinkDecodeInfoStaticNames;
        public string UplinkDecodeInfoStaticUnits;
        public bool IsPucchDecoded;
        public bool IsPuschDecoded;
        /// <summary>
        /// Set only when the carrier's parameter set has the TDD ACK/NACK feedback mode parameter;
        /// otherwise it keeps its earlier value.
        /// </summary>
        public bool IsPuxchTddHarqAckBundling;
    }

    /// <summary>
    /// Cross-carrier data: whether the carrier-aggregation in-band emission result is valid (false
    /// until set), the index of the carrier that is not allocated, and the start frequency of the
    /// reference carrier.
    /// </summary>
    public class CrossCarrierConfgInfo
    {
        public bool IsInbandEmissionForCAValid = false;
        public int NonAllocatedCCIndex;
        public double StartFreqOfRefCC;
    }

    /// <summary>
    /// Internal names of the traces
    /// </summary>
    public class TracesDataNames
    {
        /// <summary>
        /// These names have no CC tag, so TranslateToDisplayTraceName labels them as carrier 0. For
        /// example, "Spectrum1" becomes "Ch1 Spectrum (CC0)".
        /// </summary>
        public static readonly string[] TraceNames =
        {
            "Spectrum1",
            "Inst Spectrum1",
            "Raw Main Time1"
        };

        /// <summary>
        /// Every name here carries the tag CC0. TranslateToDisplayTraceName strips that tag from
        /// the text and moves it into a parenthesized suffix.
        /// </summary>
        public static readonly string[] CC0TraceDataNames =
        {
            "CC0 Inst Spectrum1",
            "CC0 Spectrum1",
            "CC0 Search Time1",
            "CC0 Time1",
            "CC0 Raw Main Time1",
            "Demod CC0 IQ Meas1",
            "Demod CC0 IQ Ref1",
            "Demod CC0 IQ Meas Time1",
            "Demod CC0 IQ Ref Time1",
            "Demod CC0 IQ Freq Meas1",
            "Demod CC0 IQ Freq Ref1",
            "Demod CC0 Detected Allocations Time1",
            "Demod CC0 Error Vector Time1",
            "Demod CC0 RMS Error Vector Time1",
            "Demod CC0 Error Vector Spectrum1",
            "Demod CC0 RMS Error Vector Spectrum1",
            "Demod CC0 Common Tracking Error1",
            "Demod CC0 RB Error Mag Spectrum1",
            "Demod CC0 RB Error Mag Time1",
            "Demod CC0 RB Power Spectrum1",
            "Demod CC0 RB Power Time1",
            "Layer CC0 IQ Meas1",
            "Layer CC0 IQ Ref1",
            "Layer CC0 IQ Meas Time1",
            "Layer CC0 IQ Ref Time1",
            "Layer CC0 IQ Freq Meas1",
            "Layer CC0 IQ Freq Ref1",
            "Layer CC0 Detected Allocations Time1",
            "Demod CC0 Antenna Beam Pattern 1",
            "Layer CC0 Error Vector Time1",
            "Layer CC0 RMS Error Vector Time1",
            "Layer CC0 Error Vector Spectrum1",
            "Layer CC0 RMS Error Vector Spectrum1",
            "Layer CC0 RB Error Mag Spectrum1",
            "Layer CC0 RB Error Mag Time1",
            "Layer CC0 RB Power Spectrum1",
            "Layer CC0 RB Power Time1",
            "Demod CC0 Freq Err Per Slot1",
            "Demod CC0 IQ Offset Per Slot1",
            "Demod CC0 In-band Emissions1",
            "Demod CC0 Error Summary1",
            "Demod CC0 Frame Summary1",
            "Demod CC0 Symbol Table1",
            "Layer CC0 Symbol Table1",
            "Demod CC0 Decoded Symbol Table1",
            "Demod CC0 CW0 Decoded Symbol Table1",
            "Demod CC0 DL Decode Info1",
            "Demod CC0 UL Decode Info1",
            "Layer CC0 UE-specific RS Weights1",
            "Demod CC0 Eq Chan Freq Resp1",
            "Demod CC0 Inst Eq Chan Freq Resp1",
            "Demod CC0 Eq Chan Freq Resp Diff1",
            "Demod CC0 Inst Eq Chan Freq Resp Diff1",
            "Demod CC0 Eq Impulse Response1",
            "Demod CC0 Per Slot Eq Chan Freq Resp1",
            "MIMO CC0 Info Table1",
            "MIMO CC0 Eq Chan Freq Resp1",
            "MIMO CC0 Eq Chan Freq Resp Diff1",
            "MIMO CC0 Eq Impulse Response1",
            "MIMO CC0 Common Tracking Error1"
        };
    }

    #endregion

}
