/*
 * Builds the default spurious-emission range tables for three cases: an LTE table, an LTE TDD
 * table and a WLAN table. Each private builder returns a new twenty-row list on every call, so
 * callers can change the result without affecting later defaults. In each table the leading rows
 * hold fixed hertz ranges with manual RBW and a flat limit, because start and stop limits are
 * always equal. The remaining rows are disabled placeholders that take their values from the
 * class's c_Range*Def constants. All three builders share those constants, so changing one changes
 * the placeholder rows of every table.
 */
using System.Collections.Generic;
using BriroDor.Application;

namespace BriroDor.Measurements.SpuriousEmission
{
    public partial class SpuriousEmissionRangeParamStateFactory : StateFactoryBase
    {
        /// <summary>
        /// This function is used to build default values for spurious emission lte range parameter table.
        /// </summary>
        private IList<RangeParameters> BuildDefaultValueTableForLTE()
        {
            // Rows one to seven are enabled and written as whole-hertz literals, running 9 kHz up
            // to 12.75 GHz. Row six stops at 2.1 GHz and row seven starts at 2.18 GHz, so no
            // enabled row covers 2.1 to 2.18 GHz. Row five, 1.92 to 1.98 GHz, narrows RBW to 100
            // kHz and tightens the limit to -96, against -30 on both neighbours. VBW is 4.7 times
            // RBW up to 1 GHz and 5 times above, for example 1 kHz gives 4700. Rows eight to
            // twenty are disabled, set RbwMode and VbwMode true, and keep the list at twenty rows.
            return new List<RangeParameters> {
                new RangeParameters{ State=true, StartFrequency=9000, StopFrequency=150000, Rbw=1.0E3, RbwMode=false, Vbw=4700, VbwMode=false, StartLimit=-36, StopLimit=-36, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=true, StartFrequency=150000, StopFrequency=30000000, Rbw=1.0E4, RbwMode=false, Vbw=47000, VbwMode=false, StartLimit=-36, StopLimit=-36, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=true, StartFrequency=30000000, StopFrequency=1000000000, Rbw=1.0E5, RbwMode=false, Vbw=470000, VbwMode=false, StartLimit=-36, StopLimit=-36, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=true, StartFrequency=1000000000, StopFrequency=1920000000, Rbw=1.0E6, RbwMode=false, Vbw=5000000, VbwMode=false, StartLimit=-30, StopLimit=-30, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=true, StartFrequency=1920000000, StopFrequency=1980000000, Rbw=1.0E5, RbwMode=false, Vbw=470000, VbwMode=false, StartLimit=-96, StopLimit=-96, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=true, StartFrequency=1980000000, StopFrequency=2100000000, Rbw=1.0E6, RbwMode=false, Vbw=5000000, VbwMode=false, StartLimit=-30, StopLimit=-30, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=true, StartFrequency=2180000000, StopFrequency=12750000000, Rbw=1.0E6, RbwMode=false, Vbw=5000000, VbwMode=false, StartLimit=-30, StopLimit=-30, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true},
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true},
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true }
            };
        }

        /// <summary>
        /// This function is used to build default values for TDD lte range parameter table.
        /// </summary>
        private IList<RangeParameters> BuildDefaultValueTableForLTETdd()
        {
            // Builds a fresh twenty-row TDD table on every call. Rows one and two keep the 9
            // kHz-150 kHz and 150 kHz-30 MHz settings of the FDD table but are switched off, so
            // the default sweep starts at 30 MHz. Rows three to seven are enabled and contiguous
            // from 30 MHz to 12.75 GHz. Rows five and six, 1.9-2.01 GHz and 2.01-2.025 GHz, carry
            // identical settings, 1 MHz RBW, 5 MHz VBW and a limit of -30, so that span is split
            // over two rows rather than one. This table has no tightened row like the -96 band of
            // the FDD table, so every enabled row above 1 GHz is held to -30. The frequency
            // literals are written in exponent form here, for example 1.275E10, which is
            // 12,750,000,000 Hz, the same stop as in the other tables. Rows eight to twenty are
            // the disabled default rows, built exactly as in the FDD table, and every row uses
            // c_RangeSweepTimeDef.
            return new List<RangeParameters> {
                new RangeParameters{ State=false, StartFrequency=9000, StopFrequency=150000, Rbw=1.0E3, RbwMode=false, Vbw=4700, VbwMode=false, StartLimit=-36, StopLimit=-36, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=150000, StopFrequency=3.0E7,Rbw=1.0E4, RbwMode=false, Vbw=47000, VbwMode=false, StartLimit=-36, StopLimit=-36, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=true, StartFrequency=3.0E7, StopFrequency=1.0E9, Rbw=1.0E5, RbwMode=false,Vbw=470000, VbwMode=false, StartLimit=-36, StopLimit=-36, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=true, StartFrequency=1.0E9, StopFrequency=1.9E9, Rbw=1.0E6, RbwMode=false, Vbw=5000000, VbwMode=false, StartLimit=-30, StopLimit=-30, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=true, StartFrequency=1.9E9, StopFrequency=2.01E9, Rbw=1.0E6, RbwMode=false, Vbw=5000000, VbwMode=false, StartLimit=-30, StopLimit=-30, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=true, StartFrequency=2.01E9, StopFrequency=2.025E9, Rbw=1.0E6, RbwMode=false, Vbw=5000000, VbwMode=false, StartLimit=-30, StopLimit=-30, SweepTime=c_RangeSweepTimeDef,PointsMode=true },
                new RangeParameters{ State=true, StartFrequency=2.025E9, StopFrequency=1.275E10, Rbw=1.0E6, RbwMode=false, Vbw=5000000, VbwMode=false, StartLimit=-30, StopLimit=-30, SweepTime=c_RangeSweepTimeDef, PointsMode=true },

                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true},
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true},
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true},
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true},
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true},
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, VbwMode=true, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true }
            };
        }

        /// <summary>
        /// This function is used to build default values for wifi range parameter table.
        /// </summary>
        private IList<RangeParameters> BuildDefaultValueTableForWLAN()
        {
            // Builds a fresh twenty-row WLAN table on every call. Only rows one to four are
            // enabled, and they tile 9 kHz to 12.75 GHz with no gap: 9 kHz-150 kHz, 150 kHz-30
            // MHz, 30 MHz-1 GHz and 1 GHz-12.75 GHz, each reading the frequency fields as hertz.
            // Unlike both cellular tables, VBW here equals RBW in every enabled row, so 1 kHz/1
            // kHz up to 1 MHz/1 MHz. None of the twenty rows assigns VbwMode, so every row keeps
            // whatever value the RangeParameters initializer gives it. Rows one to five use a
            // literal sweep time of 0.001. Rows six to twenty use c_RangeSweepTimeDef. Changing
            // that constant therefore moves only the last fifteen rows of this table, and changing
            // the literal means editing five places. The limit is -36 up to 1 GHz and -30 above
            // it. The disabled rows set RbwMode true, as in the other tables, and take their
            // frequencies, bandwidth and limits from the shared c_Range*Def constants.
            return new List<RangeParameters> {
                new RangeParameters{ State=true, StartFrequency=9000, StopFrequency=150000, Rbw=1.0E3, RbwMode=false, Vbw=1000, StartLimit=-36, StopLimit=-36, SweepTime=0.001, PointsMode=true },
                new RangeParameters{ State=true, StartFrequency=150000, StopFrequency=3.0E7,Rbw=1.0E4, RbwMode=false,Vbw=10000, StartLimit=-36, StopLimit=-36, SweepTime=0.001, PointsMode=true },
                new RangeParameters{ State=true, StartFrequency=3.0E7, StopFrequency=1.0E9, Rbw=1.0E5, RbwMode=false, Vbw=100000, StartLimit=-36, StopLimit=-36, SweepTime=0.001, PointsMode=true },
                new RangeParameters{ State=true, StartFrequency=1.0E9, StopFrequency=12750000000, Rbw=1.0E6, RbwMode=false, Vbw=1000000, StartLimit=-30, StopLimit=-30, SweepTime=0.001, PointsMode=true },

                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=0.001, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true},
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true},
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true},
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true},
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true},
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true},
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true},
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true},
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true},
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true },
                new RangeParameters{ State=false, StartFrequency=c_RangeStartFrequencyDef, StopFrequency=c_RangeStopFrequencyDef, Rbw=c_RangeRbwDef,
                    RbwMode=true, Vbw=c_RangeVbwDef, StartLimit=c_RangeStartLimitDef, StopLimit=c_RangeStopLimitDef, SweepTime=c_RangeSweepTimeDef, PointsMode=true }
            };
        }
    }
}
