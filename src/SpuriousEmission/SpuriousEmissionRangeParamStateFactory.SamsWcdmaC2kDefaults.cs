/*
 * Builds the default table of spurious-emission measurement ranges for a measurement mode.
 * BuildDefaultValueTable switches on the mode and hands back whatever the matching builder
 * returns, without copying or checking it. The three builders here each construct a fresh list
 * from literals: enabled ranges come first, followed by disabled entries filled from the
 * c_Range...Def values or, in the C2K table, from fixed 2.5 GHz values. Each entry is a
 * RangeParameters object set through an object initializer. Any property that an initializer
 * leaves out keeps the value RangeParameters gives it.
 */
using BriroDor.Common;
using BriroDor.Utils;
using BriroDor.Data;
using System;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.GpsaTypes;
using BriroDor.Instrument;
using BriroDor.InstInterfaces;
using BriroDor.Measurement;
using BriroDor.Physics;
using BriroDor.Measurements;
using Agilent.TMFramework.InstrumentIO;

namespace BriroDor.Measurements.SpuriousEmission
{
    /// <summary>
    /// This state factory manages the Range Param
    /// </summary>
    public partial class SpuriousEmissionRangeParamStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Build the range parameter table
        /// </summary>
        /// <param name="measMode">measurement mode</param>
        /// <returns>default range table</returns>
        private IList<RangeParameters> BuildDefaultValueTable(MeasMode measMode)
        {
            // Each mode maps to exactly one builder. The SAMS, WCDMA and C2K builders create a new
            // list on every call, so the caller owns the returned table, and editing it does not
            // change the defaults handed out later.
            switch (measMode)
            {
                // SAMS is also the table returned for any mode without its own case, so an edit to
                // that table changes the fallback as well.
                case MeasMode.SAMS:
                    // Every enabled SAMS range has StartLimit 50 and StopLimit -50. The WCDMA and
                    // C2K tables instead use equal start and stop limits. The SAMS ranges are
                    // neither sorted nor contiguous. Range 1 (1.8935 to 1.9196 GHz) lies below
                    // range 0 (1.92 to 1.98 GHz), and range 4 (800 MHz to 1 GHz) comes after
                    // ranges at 2.1 and 2.175 GHz. Code that expects rising frequency with the
                    // range number cannot rely on this table.
                    return BuildDefaultValueTableForSAMS();

                // WCDMA has its own table of contiguous ranges from 9 kHz to 12.75 GHz, separate
                // from the SAMS table.
                case MeasMode.WCDMA:
                    // Unlike the SAMS builder, this table never assigns StartFrequencyUI or
                    // StopFrequencyUI, so those keep the RangeParameters defaults while
                    // StartFrequency and StopFrequency hold the real band edges. Sweep times are
                    // per range rather than a shared 1 ms. They are 1.11 s for 9 to 150 kHz, 2.34
                    // s for 150 kHz to 30 MHz, 0.762 s for 30 MHz to 1 GHz, 0.0086454667 s for 1
                    // to 2.1 GHz, and 0.0831428 s for 2.18 to 12.75 GHz. The three narrow ranges
                    // around 2.1 to 2.18 GHz stay at 1 ms.
                    return BuildDefaultValueTableForWCDMA();

                // Every case ends in its own return, so no break is needed, and control never
                // reaches a later case once a mode has matched.
                case MeasMode.WiMAXOFDMA:
                    // The list from this builder goes straight back to the caller. Its length,
                    // ordering and whether it is new on each call depend on that builder alone.
                    return BuildDefaultValueTableForWiMAXOFDMA();

                // TDSCDMA has a dedicated case, so it never falls into the default branch and
                // never produces the unsupported-mode report.
                case MeasMode.TDSCDMA:
                    // As with the other cases, the result is returned as is. This method adds
                    // nothing to the table and removes nothing from it.
                    return BuildDefaultValueTableForTDSCDMA();

                // CDMA2K maps to the C2K builder, whose enabled ranges cover 9 kHz to 5 GHz.
                case MeasMode.CDMA2K:
                    // Every enabled C2K range has a limit of -13. Sweep times are 1.107 s, 2.344
                    // s, 0.7616 s and 0.03211 s, and point counts are 601, 601, 9970 and 11750,
                    // from the lowest range to the highest. The 150 kHz to 30 MHz range keeps 601
                    // points here, although the WCDMA table sweeps the same span with the same 10
                    // kHz Rbw at 2985 points. Like the WCDMA builder, this one leaves
                    // StartFrequencyUI and StopFrequencyUI unset.
                    return BuildDefaultValueTableForC2K();

                // CDMA1XEVDO is a separate label from CDMA2K, so it does not receive the C2K table
                // above. Changing either table leaves the other mode's defaults as they are.
                case MeasMode.CDMA1XEVDO:
                    // The returned reference is the caller's to use. This method keeps no copy and
                    // does not cache the result between calls.
                    return BuildDefaultValueTableForCDMA1xEVDO();

                // DigitalVideo is matched explicitly. Removing this case would send the mode to
                // the default branch, which reports it as unsupported and substitutes the SAMS
                // table.
                case MeasMode.DigitalVideo:
                    // The table is passed on unchanged, just like the results of the other
                    // builders.
                    return BuildDefaultValueTableForDigitalVideo();
                // MSR and FDD LTE-Advanced fall through to the same builder, so a change to the
                // LTE table affects both modes.
                case MeasMode.MSR:
                // C# allows two case labels to share one section only when the first has no
                // statements of its own. Adding code under MSR would therefore require a separate
                // return for it, which would also stop the two modes from sharing a table.
                case MeasMode.FDDLTEADV:
                    // Both MSR and FDDLTEADV reach this single call, so each gets whatever
                    // BuildDefaultValueTableForLTE returns, on its own call.
                    return BuildDefaultValueTableForLTE();

                // TDD LTE-Advanced gets its own table rather than sharing the FDD one.
                case MeasMode.TDDLTEADV:
                    // Because this is a separate builder, edits to the FDD LTE table do not carry
                    // over to TDD LTE-Advanced, and the reverse holds too.
                    return BuildDefaultValueTableForLTETdd();

                // WLAN has its own entry. Without it, WLAN would take the default branch and be
                // measured against the SAMS ranges.
                case MeasMode.WLAN:
                    // This method does no validation of the returned table. Whatever the WLAN
                    // builder produces is what the caller receives.
                    return BuildDefaultValueTableForWLAN();

                // Vma is the last mode with an explicit case. Any other value of MeasMode,
                // including a number cast to the enum that matches no named member, goes to the
                // default branch. There, the condition passed to AssertUtil.DebugAssert is the
                // literal false, so the report is raised every time. For an unnamed numeric value,
                // ToString yields its digits rather than a name.
                case MeasMode.Vma:
                    // Vma's table is returned like the others, and none of these builders' results
                    // goes through the assert or the SAMS fallback.
                    return BuildDefaultValueTableForVma();

                // A mode with no case here, including one added to MeasMode without a matching
                // case, is reported through the assert and still receives the SAMS table, so the
                // caller gets a full table instead of null or an exception.
                default:
                    // The mode's name is appended to the detail text so the report shows which
                    // value had no case.
                    AssertUtil.DebugAssert("SpuriousEmissionRangeParamStateFactory::ConfigureComponent", false, "Unknow measurement mode", "Unsupported measurement mode: " + measMode.ToString(), null);
                    // Every path must return a value; without this return the method would not
                    // compile.
                    return BuildDefaultValueTableForSAMS();
            }
        }

        /// <summary>
        /// Build the default range table of 3GPP WCDMA RF TS 25.141 6GHz version
        /// </summary>
        /// <returns>default range table</returns>
        private IList<RangeParameters> BuildDefaultValueTableForSAMS()
        {
            // An entry's position in the list is its range number, matching the "range 0" to
            // "range 4" comments. Only those first five are enabled; the rest are switched-off
            // placeholders built from the c_Range...Def values. Inserting or removing an entry
            // shifts every later range number.
            var rangeTable = new List<RangeParameters>()
            {
                new RangeParameters()   // range 0 uplink frequency band operation
                { 
                    // StartFrequencyUI and StopFrequencyUI get the same values as StartFrequency
                    // and StopFrequency, so both copies start out equal. RbwMode is false wherever
                    // an explicit Rbw is given and true on the placeholders. Vbw is one tenth of
                    // Rbw in ranges 0 to 3: 1.2 MHz gives 120 kHz, 510 kHz gives 51 kHz and 100
                    // kHz gives 10 kHz. Range 4 pairs 4 MHz with 390 kHz. Every entry sweeps 601
                    // points, and the enabled ones take 1 ms.
                    State = true, 
		            StartFrequency= 1.920000e+009, 
		            StartFrequencyUI = 1.920000e+009, 
		            StopFrequency= 1.980000e+009, 
		            StopFrequencyUI = 1.980000e+009, 
		            Rbw= 1.200000e+006, 
		            RbwMode= false, 
		            Vbw= 120000, 
		            StartLimit= 5.000000e+001, 
		            StopLimit= -5.000000e+001, 
		            SweepTime= 1.000000e-003, 
		            Points=601
		        },
                new RangeParameters()   // range 1 downlink frequency band operation
                { 
                    State = true, 
		            StartFrequency= 1.893500e+009, 
		            StartFrequencyUI = 1.893500e+009, 
		            StopFrequency= 1.919600e+009, 
		            StopFrequencyUI = 1.919600e+009, 
		            Rbw= 510000, 
		            RbwMode= false, 
		            Vbw= 51000, 
		            StartLimit= 5.000000e+001, 
		            StopLimit= -5.000000e+001, 
		            SweepTime= 1.000000e-003, 
		            Points=601
		        },
                new RangeParameters()   // range 2 Bands I, II, III, IV and VI, Protection of the RF band of 2110 – 2170 MHz
                { 
                    State = true, 
		            StartFrequency= 2.100000e+009, 
		            StartFrequencyUI = 2.100000e+009, 
		            StopFrequency= 2.101500e+009, 
		            StopFrequencyUI = 2.101500e+009, 
		            Rbw= 100000, 
		            RbwMode= false, 
		            Vbw= 10000, 
		            StartLimit= 5.000000e+001, 
		            StopLimit= -5.000000e+001, 
		            SweepTime= 1.000000e-003, 
		            Points=601
		        },
                new RangeParameters()   // range 3 Band VII, Protection of the RF band of 2620 – 2690 MHz
                { 
                    State = true, 
		            StartFrequency= 2.175000e+009, 
		            StartFrequencyUI = 2.175000e+009, 
		            StopFrequency= 2.180000e+009, 
		            StopFrequencyUI = 2.180000e+009, 
		            Rbw= 100000, 
		            RbwMode= false, 
		            Vbw= 10000, 
		            StartLimit= 5.000000e+001, 
		            StopLimit= -5.000000e+001, 
		            SweepTime= 1.000000e-003, 
		            Points=601
		        },
                new RangeParameters()   // range 4 DD criteria for Band VII and Band VIII
                { 
                    State = true, 
		            StartFrequency= 8.000000e+008, 
		            StartFrequencyUI = 8.000000e+008, 
		            StopFrequency= 1.000000e+009, 
		            StopFrequencyUI = 1.000000e+009, 
		            Rbw= 4000000, 
		            RbwMode= false, 
		            Vbw= 390000, 
		            StartLimit= 5.000000e+001, 
		            StopLimit= -5.000000e+001, 
		            SweepTime= 1.000000e-003, 
		            Points=601
		        },
                new RangeParameters()
                { 
                    State = false, 
		            StartFrequency= c_RangeStartFrequencyDef, 
		            StartFrequencyUI = c_RangeStartFrequencyDef, 
		            StopFrequency= c_RangeStopFrequencyDef, 
		            StopFrequencyUI = c_RangeStopFrequencyDef, 
		            Rbw= c_RangeRbwDef, 
		            RbwMode= true, 
		            Vbw= c_RangeVbwDef, 
		            StartLimit= c_RangeStartLimitDef, 
		            StopLimit= c_RangeStopLimitDef, 
		            SweepTime= c_RangeSweepTimeDef, 
		            Points=601
		        },
                new RangeParameters()
                { 
                    State = false, 
		            StartFrequency= c_RangeStartFrequencyDef, 
		            StartFrequencyUI = c_RangeStartFrequencyDef, 
		            StopFrequency= c_RangeStopFrequencyDef, 
		            StopFrequencyUI = c_RangeStopFrequencyDef, 
		            Rbw= c_RangeRbwDef, 
		            RbwMode= true, 
		            Vbw= c_RangeVbwDef, 
		            StartLimit= c_RangeStartLimitDef, 
		            StopLimit= c_RangeStopLimitDef, 
		            SweepTime= c_RangeSweepTimeDef, 
		            Points=601
		        },
                new RangeParameters()
                { 
                    State = false, 
		            StartFrequency= c_RangeStartFrequencyDef, 
		            StartFrequencyUI = c_RangeStartFrequencyDef, 
		            StopFrequency= c_RangeStopFrequencyDef, 
		            StopFrequencyUI = c_RangeStopFrequencyDef, 
		            Rbw= c_RangeRbwDef, 
		            RbwMode= true, 
		            Vbw= c_RangeVbwDef, 
		            StartLimit= c_RangeStartLimitDef, 
		            StopLimit= c_RangeStopLimitDef, 
		            SweepTime= c_RangeSweepTimeDef, 
		            Points=601
		        },
                new RangeParameters()
                { 
                    State = false, 
		            StartFrequency= c_RangeStartFrequencyDef, 
		            StartFrequencyUI = c_RangeStartFrequencyDef, 
		            StopFrequency= c_RangeStopFrequencyDef, 
		            StopFrequencyUI = c_RangeStopFrequencyDef, 
		            Rbw= c_RangeRbwDef, 
		            RbwMode= true, 
		            Vbw= c_RangeVbwDef, 
		            StartLimit= c_RangeStartLimitDef, 
		            StopLimit= c_RangeStopLimitDef, 
		            SweepTime= c_RangeSweepTimeDef, 
		            Points=601
		        },
                new RangeParameters()
                { 
                    State = false, 
		            StartFrequency= c_RangeStartFrequencyDef, 
		            StartFrequencyUI = c_RangeStartFrequencyDef, 
		            StopFrequency= c_RangeStopFrequencyDef, 
		            StopFrequencyUI = c_RangeStopFrequencyDef, 
		            Rbw= c_RangeRbwDef, 
		            RbwMode= true, 
		            Vbw= c_RangeVbwDef, 
		            StartLimit= c_RangeStartLimitDef, 
		            StopLimit= c_RangeStopLimitDef, 
		            SweepTime= c_RangeSweepTimeDef, 
		            Points=601
		        },
                new RangeParameters()
                { 
                    State = false, 
		            StartFrequency= c_RangeStartFrequencyDef, 
		            StartFrequencyUI = c_RangeStartFrequencyDef, 
		            StopFrequency= c_RangeStopFrequencyDef, 
		            StopFrequencyUI = c_RangeStopFrequencyDef, 
		            Rbw= c_RangeRbwDef, 
		            RbwMode= true, 
		            Vbw= c_RangeVbwDef, 
		            StartLimit= c_RangeStartLimitDef, 
		            StopLimit= c_RangeStopLimitDef, 
		            SweepTime= c_RangeSweepTimeDef, 
		            Points=601
		        },
                new RangeParameters()
                { 
                    State = false, 
		            StartFrequency= c_RangeStartFrequencyDef, 
		            StartFrequencyUI = c_RangeStartFrequencyDef, 
		            StopFrequency= c_RangeStopFrequencyDef, 
		            StopFrequencyUI = c_RangeStopFrequencyDef, 
		            Rbw= c_RangeRbwDef, 
		            RbwMode= true, 
		            Vbw= c_RangeVbwDef, 
		            StartLimit= c_RangeStartLimitDef, 
		            StopLimit= c_RangeStopLimitDef, 
		            SweepTime= c_RangeSweepTimeDef, 
		            Points=601
		        },
                new RangeParameters()
                { 
                    State = false, 
		            StartFrequency= c_RangeStartFrequencyDef, 
		            StartFrequencyUI = c_RangeStartFrequencyDef, 
		            StopFrequency= c_RangeStopFrequencyDef, 
		            StopFrequencyUI = c_RangeStopFrequencyDef, 
		            Rbw= c_RangeRbwDef, 
		            RbwMode= true, 
		            Vbw= c_RangeVbwDef, 
		            StartLimit= c_RangeStartLimitDef, 
		            StopLimit= c_RangeStopLimitDef, 
		            SweepTime= c_RangeSweepTimeDef, 
		            Points=601
		        },
                new RangeParameters()
                { 
                    State = false, 
		            StartFrequency= c_RangeStartFrequencyDef, 
		            StartFrequencyUI = c_RangeStartFrequencyDef, 
		            StopFrequency= c_RangeStopFrequencyDef, 
		            StopFrequencyUI = c_RangeStopFrequencyDef, 
		            Rbw= c_RangeRbwDef, 
		            RbwMode= true, 
		            Vbw= c_RangeVbwDef, 
		            StartLimit= c_RangeStartLimitDef, 
		            StopLimit= c_RangeStopLimitDef, 
		            SweepTime= c_RangeSweepTimeDef, 
		            Points=601
		        },
                new RangeParameters()
                { 
                    State = false, 
		            StartFrequency= c_RangeStartFrequencyDef, 
		            StartFrequencyUI = c_RangeStartFrequencyDef, 
		            StopFrequency= c_RangeStopFrequencyDef, 
		            StopFrequencyUI = c_RangeStopFrequencyDef, 
		            Rbw= c_RangeRbwDef, 
		            RbwMode= true, 
		            Vbw= c_RangeVbwDef, 
		            StartLimit= c_RangeStartLimitDef, 
		            StopLimit= c_RangeStopLimitDef, 
		            SweepTime= c_RangeSweepTimeDef, 
		            Points=601
		        },
                new RangeParameters()
                { 
                    State = false, 
		            StartFrequency= c_RangeStartFrequencyDef, 
		            StartFrequencyUI = c_RangeStartFrequencyDef, 
		            StopFrequency= c_RangeStopFrequencyDef, 
		            StopFrequencyUI = c_RangeStopFrequencyDef, 
		            Rbw= c_RangeRbwDef, 
		            RbwMode= true, 
		            Vbw= c_RangeVbwDef, 
		            StartLimit= c_RangeStartLimitDef, 
		            StopLimit= c_RangeStopLimitDef, 
		            SweepTime= c_RangeSweepTimeDef, 
		            Points=601
		        },
                new RangeParameters()
                { 
                    State = false, 
		            StartFrequency= c_RangeStartFrequencyDef, 
		            StartFrequencyUI = c_RangeStartFrequencyDef, 
		            StopFrequency= c_RangeStopFrequencyDef, 
		            StopFrequencyUI = c_RangeStopFrequencyDef, 
		            Rbw= c_RangeRbwDef, 
		            RbwMode= true, 
		            Vbw= c_RangeVbwDef, 
		            StartLimit= c_RangeStartLimitDef, 
		            StopLimit= c_RangeStopLimitDef, 
		            SweepTime= c_RangeSweepTimeDef, 
		            Points=601
		        },
                new RangeParameters()
                { 
                    State = false, 
		            StartFrequency= c_RangeStartFrequencyDef, 
		            StartFrequencyUI = c_RangeStartFrequencyDef, 
		            StopFrequency= c_RangeStopFrequencyDef, 
		            StopFrequencyUI = c_RangeStopFrequencyDef, 
		            Rbw= c_RangeRbwDef, 
		            RbwMode= true, 
		            Vbw= c_RangeVbwDef, 
		            StartLimit= c_RangeStartLimitDef, 
		            StopLimit= c_RangeStopLimitDef, 
		            SweepTime= c_RangeSweepTimeDef, 
		            Points=601
		        },
                new RangeParameters()
                { 
                    State = false, 
		            StartFrequency= c_RangeStartFrequencyDef, 
		            StartFrequencyUI = c_RangeStartFrequencyDef, 
		            StopFrequency= c_RangeStopFrequencyDef, 
		            StopFrequencyUI = c_RangeStopFrequencyDef, 
		            Rbw= c_RangeRbwDef, 
		            RbwMode= true, 
		            Vbw= c_RangeVbwDef, 
		            StartLimit= c_RangeStartLimitDef, 
		            StopLimit= c_RangeStopLimitDef, 
		            SweepTime= c_RangeSweepTimeDef, 
		            Points=601
		        },
                new RangeParameters()
                { 
                    State = false, 
		            StartFrequency= c_RangeStartFrequencyDef, 
		            StartFrequencyUI = c_RangeStartFrequencyDef, 
		            StopFrequency= c_RangeStopFrequencyDef, 
		            StopFrequencyUI = c_RangeStopFrequencyDef, 
		            Rbw= c_RangeRbwDef, 
		            RbwMode= true, 
		            Vbw= c_RangeVbwDef, 
		            StartLimit= c_RangeStartLimitDef, 
		            StopLimit= c_RangeStopLimitDef, 
		            SweepTime= c_RangeSweepTimeDef, 
		            Points=601
		        }
            };

            // A new list is built on each call, so callers may change entries without affecting
            // another caller's table.
            return rangeTable;
        }

        /// <summary>
        /// Build the default range table of 3GPP WCDMA RF TS 25.141 10 MHz version
        /// </summary>
        /// <returns>default range table</returns>
        private IList<RangeParameters> BuildDefaultValueTableForWCDMA()
        {
            // The eight enabled ranges, 0 to 7, are contiguous, because each stop frequency equals
            // the next start. The boundaries run 9 kHz, 150 kHz, 30 MHz, 1 GHz, 2.1 GHz, 2.1774
            // GHz, 2.18 GHz and 12.75 GHz. Moving one boundary means changing both neighbouring
            // entries. Rbw steps up a decade per range below 1 GHz (1 kHz, 10 kHz, 100 kHz) and
            // stays at 1 MHz above it. Vbw is always one tenth of Rbw. Ranges 8 to 19 are
            // switched-off placeholders.
            var rangeTable = new List<RangeParameters>()
            {
                new RangeParameters()   
                { 
                    // Points follow span divided by Rbw where that quotient is large. For example,
                    // 30 MHz to 1 GHz at 100 kHz gives 970 MHz / 100 kHz = 9700. Likewise, 1 to
                    // 2.1 GHz at 1 MHz gives 1100, 2.18 to 12.75 GHz gives 10570, and 150 kHz to
                    // 30 MHz at 10 kHz gives 2985. Where the quotient is small, 601 is used
                    // instead: 9 kHz to 150 kHz at 1 kHz would be 141. StartLimit equals StopLimit
                    // in every range, so each limit is flat. The limit is -36 below 1 GHz and -30
                    // from 1 GHz up. It is -25 at 2.1 GHz and from 2.1774 to 2.18 GHz, and -15
                    // between 2.1 and 2.1774 GHz.
                    State = true, 
                    StartFrequency= 9000, 
                    StopFrequency= 1.500000e+005, 
                    Rbw= 1000, 
                    RbwMode= false, 
                    Vbw= 100, 
                    StartLimit= -36, 
                    StopLimit= -36, 
                    SweepTime= 1.110000
                    , Points=601
                },
                new RangeParameters()   
                { 
                    State = true, 
                    StartFrequency= 1.500000e+005, 
                    StopFrequency= 3.000000e+007, 
                    Rbw= 10000, 
                    RbwMode= false, 
                    Vbw= 1000, 
                    StartLimit= -36, 
                    StopLimit= -36, 
                    SweepTime= 2.340000
                    , Points=2985
                },
                new RangeParameters()   
                { 
                    State = true, 
                    StartFrequency= 3.000000e+007, 
                    StopFrequency= 1.000000e+009, 
                    Rbw= 100000, 
                    RbwMode= false, 
                    Vbw= 10000, 
                    StartLimit= -36, 
                    StopLimit= -36, 
                    SweepTime= 0.762000
                    , Points=9700
                },
                new RangeParameters()   
                { 
                    State = true, 
                    StartFrequency= 1.000000e+009, 
                    StopFrequency= 2.100000e+009, 
                    Rbw= 1000000, 
                    RbwMode= false, 
                    Vbw= 100000, 
                    StartLimit= -30, 
                    StopLimit= -30, 
                    SweepTime= 0.008645466667
                    , Points=1100
                },
                new RangeParameters()   
                { 
                    State = true, 
                    StartFrequency= 2.100000e+009, 
                    StopFrequency= 2.100000e+009, 
                    Rbw= 1000000, 
                    RbwMode= false, 
                    Vbw= 100000, 
                    StartLimit= -25, 
                    StopLimit= -25, 
                    SweepTime= 1.000000e-003
                    , Points=601
                },
                new RangeParameters()   
                { 
                    State = true, 
                    StartFrequency= 2.100000e+009, 
                    StopFrequency= 2.177400e+009, 
                    Rbw= 1000000, 
                    RbwMode= false, 
                    Vbw= 100000, 
                    StartLimit= -15, 
                    StopLimit= -15, 
                    SweepTime= 1.000000e-003
                    , Points=601
                },
                new RangeParameters()   
                { 
                    State = true, 
                    StartFrequency= 2.177400e+009, 
                    StopFrequency= 2.180000e+009, 
                    Rbw= 1000000, 
                    RbwMode= false, 
                    Vbw= 100000, 
                    StartLimit= -25, 
                    StopLimit= -25, 
                    SweepTime= 1.000000e-003
                    , Points=601
                },
                new RangeParameters()   
                { 
                    State = true, 
                    StartFrequency= 2.180000e+009, 
                    StopFrequency= 1.275000e+010, 
                    Rbw= 1000000, 
                    RbwMode= false, 
                    Vbw= 100000, 
                    StartLimit= -30, 
                    StopLimit= -30, 
                    SweepTime= 0.0831428
                    , Points=10570
                },
                new RangeParameters()
                { 
                    State = false, 
                    StartFrequency= c_RangeStartFrequencyDef, 
                    StopFrequency= c_RangeStopFrequencyDef, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters() 
                { 
                    State = false, 
                    StartFrequency= c_RangeStartFrequencyDef, 
                    StopFrequency= c_RangeStopFrequencyDef, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()
                { 
                    State = false, 
                    StartFrequency= c_RangeStartFrequencyDef, 
                    StopFrequency= c_RangeStopFrequencyDef, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()
                { 
                    State = false, 
                    StartFrequency= c_RangeStartFrequencyDef, 
                    StopFrequency= c_RangeStopFrequencyDef, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()
                { 
                    State = false, 
                    StartFrequency= c_RangeStartFrequencyDef, 
                    StopFrequency= c_RangeStopFrequencyDef, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()
                { 
                    State = false, 
                    StartFrequency= c_RangeStartFrequencyDef, 
                    StopFrequency= c_RangeStopFrequencyDef, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()
                { 
                    State = false, 
                    StartFrequency= c_RangeStartFrequencyDef, 
                    StopFrequency= c_RangeStopFrequencyDef, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()
                { 
                    State = false, 
                    StartFrequency= c_RangeStartFrequencyDef, 
                    StopFrequency= c_RangeStopFrequencyDef, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()
                { 
                    State = false, 
                    StartFrequency= c_RangeStartFrequencyDef, 
                    StopFrequency= c_RangeStopFrequencyDef, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()
                { 
                    State = false, 
                    StartFrequency= c_RangeStartFrequencyDef, 
                    StopFrequency= c_RangeStopFrequencyDef, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()
                { 
                    State = false, 
                    StartFrequency= c_RangeStartFrequencyDef, 
                    StopFrequency= c_RangeStopFrequencyDef, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()
                { 
                    State = false, 
                    StartFrequency= c_RangeStartFrequencyDef, 
                    StopFrequency= c_RangeStopFrequencyDef, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                }
            };

            // A new list is built on each call, so callers may change entries without affecting
            // another caller's table.
            return rangeTable;
        }
    
        /// <summary>
        /// Build the default range table of C2K D/U Product Type Band Class 0
        /// </summary>
        /// <returns>default range table</returns>
        private IList<RangeParameters> BuildDefaultValueTableForC2K()
        {
            // Only ranges 0 to 3 are enabled. They run contiguously from 9 kHz to 5 GHz, with Rbw
            // rising a decade per range from 1 kHz to 1 MHz and Vbw one tenth of Rbw. Ranges 4 to
            // 19 are off and preset to 2.5 GHz for both start and stop. Ranges 4 to 6 keep an
            // explicit 1 MHz Rbw and 100 kHz Vbw with RbwMode false. Range 7 onward uses the
            // c_Range...Def bandwidths with RbwMode true.
            var rangeTable = new List<RangeParameters>()
            {
                new RangeParameters()   
                { 
                    // StartLimit equals StopLimit on every enabled range, so each one is checked
                    // against a flat -13 line.
                    State = true, 
                    StartFrequency= 9000, 
                    StopFrequency= 1.500000e+005, 
                    Rbw= 1000, 
                    RbwMode= false, 
                    Vbw= 100, 
                    StartLimit= -13, 
                    StopLimit= -13, 
                    SweepTime= 1.107000
                    , Points=601
                },
                new RangeParameters()   
                { 
                    State = true, 
                    StartFrequency= 1.500000e+005, 
                    StopFrequency= 3.000000e+007, 
                    Rbw= 10000, 
                    RbwMode= false, 
                    Vbw= 1000, 
                    StartLimit= -13, 
                    StopLimit= -13, 
                    SweepTime= 2.344000
                    , Points=601
                },
                new RangeParameters()   
                { 
                    State = true, 
                    StartFrequency= 3.000000e+007, 
                    StopFrequency= 1.000000e+009, 
                    Rbw= 100000, 
                    RbwMode= false, 
                    Vbw= 10000, 
                    StartLimit= -13, 
                    StopLimit= -13, 
                    SweepTime= 0.761600
                    , Points=9970
                },
                new RangeParameters()   
                { 
                    State = true, 
                    StartFrequency= 1.000000e+009, 
                    StopFrequency= 5.000000e+009, 
                    Rbw= 1000000, 
                    RbwMode= false, 
                    Vbw= 100000, 
                    StartLimit= -13, 
                    StopLimit= -13, 
                    SweepTime= 0.032110
                    , Points=11750
                },
                new RangeParameters()   
                { 
                    State = false, 
                    StartFrequency= 2.5e+009, 
                    StopFrequency= 2.500000e+009, 
                    Rbw= 1000000, 
                    RbwMode= false, 
                    Vbw= 100000, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()   
                { 
                    State = false, 
                    StartFrequency= 2.500000e+009, 
                    StopFrequency= 2.500000e+009, 
                    Rbw= 1000000, 
                    RbwMode= false, 
                    Vbw= 100000, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()   
                { 
                    State = false, 
                    StartFrequency= 2.500000e+009, 
                    StopFrequency= 2.500000e+009, 
                    Rbw= 1000000, 
                    RbwMode= false, 
                    Vbw= 100000, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()   
                { 
                    State = false, 
                    StartFrequency= 2.500000e+009, 
                    StopFrequency= 2.500000e+009, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()   
                { 
                    State = false, 
                    StartFrequency= 2.500000e+009, 
                    StopFrequency= 2.500000e+009, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()   
                { 
                    State = false, 
                    StartFrequency= 2.500000e+009, 
                    StopFrequency= 2.500000e+009, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()   
                { 
                    State = false, 
                    StartFrequency= 2.500000e+009, 
                    StopFrequency= 2.500000e+009, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()   
                { 
                    State = false, 
                    StartFrequency= 2.5e+009, 
                    StopFrequency= 2.500000e+009, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()   
                { 
                    State = false, 
                    StartFrequency= 2.500000e+009, 
                    StopFrequency= 2.500000e+009, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()   
                { 
                    State = false, 
                    StartFrequency= 2.500000e+009, 
                    StopFrequency= 2.500000e+009, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()   
                { 
                    State = false, 
                    StartFrequency= 2.500000e+009, 
                    StopFrequency= 2.500000e+009, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()
                { 
                    State = false, 
                    StartFrequency= 2.500000e+009, 
                    StopFrequency= 2.500000e+009, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()
                { 
                    State = false, 
                    StartFrequency= 2.500000e+009, 
                    StopFrequency= 2.500000e+009, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()
                { 
                    State = false, 
                    StartFrequency= 2.500000e+009, 
                    StopFrequency= 2.500000e+009, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()
                { 
                    State = false, 
                    StartFrequency= 2.500000e+009, 
                    StopFrequency= 2.500000e+009, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                },
                new RangeParameters()
                { 
                    State = false, 
                    StartFrequency= 2.500000e+009, 
                    StopFrequency= 2.500000e+009, 
                    Rbw= c_RangeRbwDef, 
                    RbwMode= true, 
                    Vbw= c_RangeVbwDef, 
                    StartLimit= c_RangeStartLimitDef, 
                    StopLimit= c_RangeStopLimitDef, 
                    SweepTime= c_RangeSweepTimeDef
                    , Points=601
                }
            };

            // A new list is built on each call, so callers may change entries without affecting
            // another caller's table.
            return rangeTable;
        }    
    }
}
