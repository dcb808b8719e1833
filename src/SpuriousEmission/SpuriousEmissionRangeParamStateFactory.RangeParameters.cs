/*
 * Holds the per-range spurious-emission settings, their defaults and bounds, and the code that
 * turns a table of ranges into parameter values. A table of RangeParameters rows, such as the
 * 20-row one BuildDefaultValueTableForVma returns, is first changed in place by CalibrateTable.
 * CalibrateTable checks it against the platform frequency limits in the data dictionary, may
 * disable rows and recomputes center and span. ApplyValuesToDataObjects then copies the table
 * column by column into the range parameter arrays, writing each row as both default and current
 * value, with some columns written only for certain measurement modes. The private helpers copy
 * parameter arrays into list parameters.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;

using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Graph;
using BriroDor.Vsa;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.SpuriousEmission
{
    public partial class SpuriousEmissionRangeParamStateFactory : StateFactoryBase
	{
        #region RangeParameters
        /// <summary>
        /// One row of a range table, one per spurious range. CalibrateTable edits rows in place, so
        /// anyone holding the same row objects sees the change. The UI frequency properties hold
        /// the start and stop shown with the frequency offset. CalibrateTable overwrites
        /// CenterFrequency and Span from start and stop.
        /// </summary>
        public class RangeParameters
        {
            public bool State { get; set; }
            public double StartFrequency { get; set; }
            public double StartFrequencyUI { get; set; }
            public double StopFrequency { get; set; }
            public double StopFrequencyUI { get; set; }
            public double CenterFrequency { get; set; }
            public double Span { get; set; }
            public double Rbw { get; set; }
            public bool RbwMode { get; set; }
            public double Vbw { get; set; }
            public bool VbwMode { get; set; }
            public double StartLimit { get; set; }
            public double StopLimit { get; set; }
            public double SweepTime { get; set; }
            public int Points { get; set; }
            public bool PointsMode { get; set; }
        }
        #endregion

        #region defaults declarations for the range parameters for features not provided by the measurement 
        /// <summary>
        /// Margin in Hz that CalibrateTable keeps inside the platform band. A stop is raised to at
        /// least FreqMin plus this value, and a start is lowered to at most FreqMax minus it.
        /// </summary>
        public static readonly double c_MinSpan = 10.0;
        /// <summary>
        /// Matches the number of rows BuildDefaultValueTableForVma returns, 20.
        /// </summary>
        public static readonly int c_NumberOfRanges = 20;
        public static readonly double c_RangeStartFrequencyDef = 1.5e9;

        public static readonly double c_RangeStopFrequencyDef = 2.5e9;
        /// <summary>
        /// Static readonly initializers run in textual order, so this line and the span below need
        /// the start and stop defaults declared above them. Here they give 2.0e9 and 1.0e9; moved
        /// above those lines, they would read zeros.
        /// </summary>
        public static readonly double c_RangeCenterFrequencyDef = (c_RangeStopFrequencyDef + c_RangeStartFrequencyDef) / 2.0;

        public static readonly double c_RangeSpanDef = c_RangeStopFrequencyDef - c_RangeStartFrequencyDef;
        public static readonly double c_RangeSpanMin = 0.0;

        /// <summary>
        /// Each Def, Min, Max group gives the default and the lower and upper bound of one range
        /// setting. The RBW and VBW values are in Hz, like the frequencies.
        /// </summary>
        internal static readonly double c_RangeRbwDef = 3.0e6;
        internal static readonly double c_RangeRbwMin = 1.0;
        internal static readonly double c_RangeRbwMax = 8.0e6;

        internal static readonly double c_RangeVbwDef = 300000;
        internal static readonly double c_RangeVbwMin = 1.0;
        internal static readonly double c_RangeVbwMax = 50.0e6;

        internal static readonly double c_RangePeakExcursionDef = 6.0;
        internal static readonly double c_RangePeakExcursionMin = 0.0;
        internal static readonly double c_RangePeakExcursionMax = 100.0;

        internal static readonly double c_RangePeakThresholdDef = -90.0;
        internal static readonly double c_RangePeakThresholdMin = -200.0;
        internal static readonly double c_RangePeakThresholdMax = 0.0;
        internal static readonly double c_RangeAttenuationDef = 10.0;
        internal static readonly double c_RangeAttenuationMin = 0.0;
        internal static readonly double c_RangeAttenuationMax = 70.0;
        /// <summary>
        /// The VMA table below uses this default only for ranges 6 to 20; range 5 is given 0.001
        /// directly.
        /// </summary>
        internal static readonly double c_RangeSweepTimeDef = 0.005;
        internal static readonly double c_RangeSweepTimeMin = 0.001;
        internal static readonly double c_RangeSweepTimeMax = 2000.0;

        /// <summary>
        /// The default of 601 points lies inside the 101 to 20001 bounds.
        /// </summary>
        internal static readonly int c_RangePointsDef = 601;
        internal static readonly int c_RangePointsMin = 101;
        internal static readonly int c_RangePointsMax = 20001;
        internal static readonly double c_RangeStartLimitDef = -50.0;
        internal static readonly double c_RangeStartLimitMin = -200.0;
        internal static readonly double c_RangeStartLimitMax = 50.0;
        internal static readonly double c_RangeStopLimitDef = -50.0;
        internal static readonly double c_RangeStopLimitMin = -200.0;
        internal static readonly double c_RangeStopLimitMax = 50.0;
        #endregion
        #region private region for VMA RangeParameterTable
        // For VMA measurement only 4 ranges are supported for Average SAA Spurious Test
        private IList<RangeParameters> BuildDefaultValueTableForVma()
        {
                // Ranges 1 to 4 are enabled, with bands 9 kHz to 150 kHz, 150 kHz to 30 MHz, 30
                // MHz to 1 GHz and 1 GHz to 12.75 GHz. Their VBW equals RBW, RbwMode is false, and
                // their limits are -36 except range 4 at -30. Ranges 5 to 20 are disabled, use the
                // class defaults with RbwMode true, and all share the same 1.5 GHz to 2.5 GHz
                // band. CenterFrequency and Span are not set here; CalibrateTable derives them.
                var defaultValueTable = new List<RangeParameters>()
            {
                // Spur Range 1
                new RangeParameters
                {
                    State = true, StartFrequency = 9.0e3, StopFrequency = 150.0e3, Rbw = 1.0e3, RbwMode = false, 
                    Vbw = 1.0e3, StartLimit = -36, StopLimit = -36, SweepTime = 0.001, PointsMode = true
                },
                // Spur Range 2
                new RangeParameters
                {
                    State = true, StartFrequency = 150.0e3, StopFrequency = 30.0e6, Rbw = 10.0e3, RbwMode = false, 
                    Vbw = 10.0e3, StartLimit = -36, StopLimit = -36, SweepTime = 0.001, PointsMode = true
                },
                // Spur Range 3
                new RangeParameters
                {
                    State = true, StartFrequency = 30.0e6, StopFrequency = 1.0e9, Rbw = 100.0e3, RbwMode = false, 
                    Vbw = 100.0e3, StartLimit = -36, StopLimit = -36, SweepTime = 0.001, PointsMode = true
                },
                // Spur Range 4
                new RangeParameters
                {
                    State = true, StartFrequency = 1.0e9, StopFrequency = 12.75e9, Rbw = 1.0e6, RbwMode = false, 
                    Vbw = 1.0e6, StartLimit = -30, StopLimit = -30, SweepTime = 0.001, PointsMode = true
                },
                // Spur Range 5
                new RangeParameters
                {
                    State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, 
                    Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = 0.001, PointsMode = true
                },
                // Spur Range 6
                new RangeParameters
                {
                    State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, 
                    Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, PointsMode = true
                },
                // Spur Range 7
                new RangeParameters
                {
                    State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, 
                    Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, PointsMode = true
                },
                // Spur Range 8
                new RangeParameters
                {
                    State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, 
                    Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, PointsMode = true
                },
                // Spur Range 9
                new RangeParameters
                {
                    State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, 
                    Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, PointsMode = true
                },
                // Spur Range 10
                new RangeParameters
                {
                    State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, 
                    Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, PointsMode = true
                },
                // Spur Range 11
                new RangeParameters
                {
                    State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, 
                    Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, PointsMode = true
                },
                // Spur Range 12
                new RangeParameters
                {
                    State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, 
                    Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, PointsMode = true
                },
                // Spur Range 13
                new RangeParameters
                {
                    State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, 
                    Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, PointsMode = true
                },
                // Spur Range 14
                new RangeParameters
                {
                    State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, 
                    Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, PointsMode = true
                },
                // Spur Range 15
                new RangeParameters
                {
                    State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, 
                    Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, PointsMode = true
                },
                // Spur Range 16
                new RangeParameters
                {
                    State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, 
                    Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, PointsMode = true
                },
                // Spur Range 17
                new RangeParameters
                {
                    State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, 
                    Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, PointsMode = true
                },
                // Spur Range 18
                new RangeParameters
                {
                    State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, 
                    Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, PointsMode = true
                },
                // Spur Range 19
                new RangeParameters
                {
                    State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, 
                    Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, PointsMode = true
                },
                // Spur Range 20
                new RangeParameters
                {
                    State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, 
                    Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, PointsMode = true
                }
            };
            // A new list and new rows are built on every call, so a caller can calibrate the
            // result in place without affecting any other table.
            return defaultValueTable;
        }
        #endregion
        #region RangeParameterTable methods

        /// <summary>
        /// Walks every row, enabled or not, clamping start and stop against the platform band. It
        /// disables a row whose two ends were both pushed the same way, then recomputes
        /// CenterFrequency and Span. Example with FreqMin 10e6 and FreqMax 3.6e9: VMA range 1 (9e3
        /// to 150e3) becomes 10e6 to 10,000,010 and is disabled. Range 4 (1e9 to 12.75e9) becomes
        /// 1e9 to 3.6e9 and stays enabled; without offset support it gets center 2.3e9 and span
        /// 2.6e9.
        /// </summary>
        public void CalibrateTable(IList<RangeParameters> defaultValueTable, IDataDictionary dataDictionary, bool supportFrequencyOffset)
        {
            // Get frequency range info from DD
            var platformDB = dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // Both entries are unboxed straight to double, so each must hold a boxed double. A
            // missing key returns null from the Hashtable, and unboxing null throws.
            double platformStartFreq = (double)platformDB["FreqMin"];
            double platformStopFreq = (double)platformDB["FreqMax"];
            double platformMinFreq = platformStartFreq;
            // These two inner bounds sit c_MinSpan inside the band. The stop is compared with the
            // lower one and the start with the upper one, while start and stop are checked against
            // the band edges themselves.
            double platformSpan50MHzStartFreq = platformStartFreq + c_MinSpan;
            double platformSpan50MHzStopFreq = platformStopFreq - c_MinSpan;
            double platformMaxFreq = platformStopFreq;
            
            // The low-side pass runs before the high-side pass for each row, and both use values
            // already changed earlier in the same row.
            foreach (RangeParameters range in defaultValueTable)
            {
                // Verify Start Frequency
                bool bClampStartLowLimit = false;
                // These flags record which ends were raised. They feed both the disable decision
                // and the choice of which UI frequencies to rewrite.
                bool bClampStopLowLimit = false;

                // Clamp Start Low Freq to Platform Limit if necessary
                if (range.StartFrequency < platformMinFreq)
                {
                    range.StartFrequency = platformMinFreq;
                    bClampStartLowLimit = true;
                }

                // Clamp Stop Low Freq to Platform Limit if necessary
                if (range.StopFrequency < platformSpan50MHzStartFreq)
                {
                    range.StopFrequency = platformSpan50MHzStartFreq;
                    bClampStopLowLimit = true;
                }

                // We clamped both start and stop frequencies up, so disable range
                if (bClampStartLowLimit && bClampStopLowLimit)
                {
                    // A row is disabled only when both ends were raised. Raising one end leaves
                    // State as it was, and this code only ever sets State to false, never back to
                    // true.
                    range.State = false;
                }

                // Verify Stop Frequency
                bool bClampStartHighLimit = false;
                bool bClampStopHighLimit = false;

                // Clamp Start High Freq to Platform Limit if necessary
                if (range.StartFrequency > platformSpan50MHzStopFreq)
                {
                    // This check sees a start that may already have been raised above, so one row
                    // can be adjusted on both sides in a single pass.
                    range.StartFrequency = platformSpan50MHzStopFreq;
                    bClampStartHighLimit = true;
                }

                // Clamp Stop High Freq to Platform Limit if necessary
                if (range.StopFrequency > platformMaxFreq)
                {
                    range.StopFrequency = platformMaxFreq;
                    bClampStopHighLimit = true;
                }

                // We clamped both start and stop frequencies down, so disable range
                if (bClampStartHighLimit && bClampStopHighLimit)
                {
                    // As on the low side, only clamping both ends disables the row; clamping just
                    // the stop, as with VMA range 4, keeps it enabled.
                    range.State = false;
                }

                // Inspect Freq Offset; Adjust UI frequency parameters
                double startFreq;
                double stopFreq;

                // With offset support, only the clamped ends get a new UI value: the clamped
                // frequency plus the current Frequency Offset value. An unclamped end keeps the UI
                // value the row already had. Example: a start raised to 10e6 with an offset of 1e6
                // gives StartFrequencyUI 11e6.
                if (supportFrequencyOffset)
                {
                    var freqOffset = dataDictionary.SafeGet<IFrequencyParameter>("Frequency Offset");
                    if (bClampStartLowLimit || bClampStartHighLimit)
                    {
                        range.StartFrequencyUI = range.StartFrequency + (freqOffset).Value;
                    }
                    if (bClampStopLowLimit || bClampStopHighLimit)
                    {
                        range.StopFrequencyUI = range.StopFrequency + (freqOffset).Value;
                    }
                }

                // With offset support, center and span follow the UI frequencies; without it they
                // follow the raw start and stop. The same pair feeds both results.
                startFreq = supportFrequencyOffset ? range.StartFrequencyUI : range.StartFrequency;
                stopFreq = supportFrequencyOffset ? range.StopFrequencyUI : range.StopFrequency;

                // Example without offset: start 1e9 and stop 3.6e9 give center 2.3e9 and span
                // 2.6e9.
                range.CenterFrequency = (startFreq + stopFreq) / 2;
                range.Span = stopFreq - startFreq;
            }
        }
        #endregion


        #region ApplyValuesToDataObjects
        /// <summary>
        /// Copies the table into the range parameter arrays, one column per array, row i into
        /// element i. State, start, stop, center, span, RBW, RBW mode, VBW, both limits and sweep
        /// time are written for every mode. VBW mode, points, points mode and the UI arrays are
        /// written only for the modes named below; for other modes those arrays keep whatever they
        /// held. Call it after CalibrateTable, since center and span come from the table as it
        /// stands.
        /// </summary>
        private void ApplyValuesToDataObjects(MeasMode measMode, IList<RangeParameters> defaultValueTable)
        {
            SetRangeStateArray(_rangeStateArray, defaultValueTable); 
            SetRangeStartFrequencyArray(_rangeStartFrequencyArray, defaultValueTable); 
            SetRangeStopFrequencyArray(_rangeStopFrequencyArray, defaultValueTable);

            if (measMode == MeasMode.MSR)
            {
                // For MSR, the UI center array is also filled from CenterFrequency. With offset
                // support, CalibrateTable derived that value from the UI frequencies.
                SetRangeStartFrequencyUIArray(_rangeStartFrequencyUIArray, defaultValueTable);
                SetRangeStopFrequencyUIArray(_rangeStopFrequencyUIArray, defaultValueTable);
                SetRangeCenterFrequencyArray(_rangeCenterFrequencyUIArray, defaultValueTable);
            }

            SetRangeCenterFrequencyArray(_rangeCenterFrequencyArray, defaultValueTable);
            SetRangeSpanArray(_rangeSpanArray, defaultValueTable);
            SetRangeRbwArray(_rangeRbwArray, defaultValueTable);
            SetRangeRbwModeArray(_rangeRbwModeArray, defaultValueTable);

            SetRangeVbwArray(_rangeVbwArray, defaultValueTable);

            // Only these four modes get the VBW mode column; every mode gets the VBW values above.
            switch (measMode)
            {
                case MeasMode.DigitalVideo:
                case MeasMode.MSR:
                case MeasMode.TDDLTEADV:
                case MeasMode.FDDLTEADV:
                    SetRangeVbwModeArray(_rangeVbwModeArray, defaultValueTable); 
                    break;
            }

            SetRangeStartLimitArray(_rangeStartLimitArray, defaultValueTable); 
            SetRangeStopLimitArray(_rangeStopLimitArray, defaultValueTable);
            SetRangeSweepTimeArray(_rangeSweepTimeArray, defaultValueTable);

            // The Points column is written only for these six modes, which are not the same set as
            // the points-mode modes below.
            switch (measMode)
            {
                case MeasMode.WCDMA:
                case MeasMode.SAMS:
                case MeasMode.WiMAXOFDMA:
                case MeasMode.TDSCDMA:
                case MeasMode.CDMA1XEVDO:
                case MeasMode.CDMA2K:
                    SetRangePointsArray(_rangePointsArray, defaultValueTable);
                    break;
            }

            // ADV measurements support Points Mode switch.
            if (measMode == MeasMode.MSR || measMode == MeasMode.WLAN || measMode == MeasMode.TDDLTEADV || measMode == MeasMode.FDDLTEADV)
            {
                SetRangePointsModeArray(_rangePointsModeArray, defaultValueTable); 
            }
        }

		/// <summary>
		/// This setter and each one below loop over the parameter array's Size, not the table's
		/// Count, so the table needs at least Size rows. Extra rows are ignored; with too few, the
		/// List indexer throws ArgumentOutOfRangeException. Every setter writes DefaultValue first
		/// and then Value with the same table entry.
		/// </summary>
		protected void SetRangeStateArray(IBooleanParameterArray rangeStateArray, IList<RangeParameters> defaultValueTable)
		{
			for (int i = 0; i < rangeStateArray.Size; i++)
			{
                rangeStateArray[i].DefaultValue = defaultValueTable[i].State;
                rangeStateArray[i].Value = defaultValueTable[i].State;
			}
		}
        protected void SetRangeStartFrequencyArray(IFrequencyParameterArray rangeStartFrequencyArray, IList<RangeParameters> defaultValueTable)
        {
            for (int i = 0; i < rangeStartFrequencyArray.Size; i++)
            {
                rangeStartFrequencyArray[i].DefaultValue = defaultValueTable[i].StartFrequency;
                rangeStartFrequencyArray[i].Value = defaultValueTable[i].StartFrequency;
            }
        }
        /// <summary>
        /// Reached from ApplyValuesToDataObjects only for MSR, as is the stop UI setter below.
        /// </summary>
        protected void SetRangeStartFrequencyUIArray(IFrequencyParameterArray rangeStartFrequencyUiArray, IList<RangeParameters> defaultValueTable)
        {
            for (int i = 0; i < rangeStartFrequencyUiArray.Size; i++)
            {
                rangeStartFrequencyUiArray[i].DefaultValue = defaultValueTable[i].StartFrequencyUI;
                rangeStartFrequencyUiArray[i].Value = defaultValueTable[i].StartFrequencyUI;
            }
        }
        protected void SetRangeStopFrequencyArray(IFrequencyParameterArray rangeStopFrequencyArray, IList<RangeParameters> defaultValueTable)
        {
            for (int i = 0; i < rangeStopFrequencyArray.Size; i++)
            {
                rangeStopFrequencyArray[i].DefaultValue = defaultValueTable[i].StopFrequency;
                rangeStopFrequencyArray[i].Value = defaultValueTable[i].StopFrequency;
            }
        }
        protected void SetRangeStopFrequencyUIArray(IFrequencyParameterArray rangeStopFrequencyUiArray, IList<RangeParameters> defaultValueTable)
        {
            for (int i = 0; i < rangeStopFrequencyUiArray.Size; i++)
            {
                rangeStopFrequencyUiArray[i].DefaultValue = defaultValueTable[i].StopFrequencyUI;
                rangeStopFrequencyUiArray[i].Value = defaultValueTable[i].StopFrequencyUI;
            }
        }
        /// <summary>
        /// Used for both the center array and, for MSR, the UI center array; each is filled from
        /// CenterFrequency.
        /// </summary>
        protected void SetRangeCenterFrequencyArray(IFrequencyParameterArray rangeCenterFrequencyArray, IList<RangeParameters> defaultValueTable)
        {
            for (int i = 0; i < rangeCenterFrequencyArray.Size; i++)
            {
                rangeCenterFrequencyArray[i].DefaultValue = defaultValueTable[i].CenterFrequency;
                rangeCenterFrequencyArray[i].Value = defaultValueTable[i].CenterFrequency;
            }
        }
		protected void SetRangeSpanArray(IFrequencyParameterArray rangeSpanArray, IList<RangeParameters> defaultValueTable)
		{
			for (int i = 0; i < rangeSpanArray.Size; i++)
			{
				rangeSpanArray[i].DefaultValue = defaultValueTable[i].Span;
				rangeSpanArray[i].Value = defaultValueTable[i].Span;
			}
		}
		protected void SetRangeRbwArray(IFrequencyParameterArray rangeRbwArray, IList<RangeParameters> defaultValueTable)
		{
			for (int i = 0; i < rangeRbwArray.Size; i++)
			{
                rangeRbwArray[i].DefaultValue = defaultValueTable[i].Rbw;
                rangeRbwArray[i].Value = defaultValueTable[i].Rbw;
			}
		}
		protected void SetRangeRbwModeArray(IBooleanParameterArray rangeRbwModeArray, IList<RangeParameters> defaultValueTable)
		{
			for (int i = 0; i < rangeRbwModeArray.Size; i++)
			{
                rangeRbwModeArray[i].DefaultValue = defaultValueTable[i].RbwMode;
                rangeRbwModeArray[i].Value = defaultValueTable[i].RbwMode;
			}
		}
        protected void SetRangeVbwArray(IFrequencyParameterArray rangeVbwArray, IList<RangeParameters> defaultValueTable)
        {
            for (int i = 0; i < rangeVbwArray.Size; i++)
            {
                rangeVbwArray[i].DefaultValue = defaultValueTable[i].Vbw;
                rangeVbwArray[i].Value = defaultValueTable[i].Vbw;
            }
        }
		protected void SetRangeVbwModeArray(IBooleanParameterArray rangeVbwModeArray, IList<RangeParameters> defaultValueTable)
		{
			for (int i = 0; i < rangeVbwModeArray.Size; i++)
			{
                rangeVbwModeArray[i].DefaultValue = defaultValueTable[i].VbwMode;
                rangeVbwModeArray[i].Value = defaultValueTable[i].VbwMode;
			}
		}
		protected void SetRangeStartLimitArray(IAmplitudeParameterArray rangeStartLimitArray, IList<RangeParameters> defaultValueTable)
		{
			for (int i = 0; i < rangeStartLimitArray.Size; i++)
			{
                rangeStartLimitArray[i].DefaultValue = defaultValueTable[i].StartLimit;
                rangeStartLimitArray[i].Value = defaultValueTable[i].StartLimit;
			}
		}
		protected void SetRangeStopLimitArray(IAmplitudeParameterArray rangeStopLimitArray, IList<RangeParameters> defaultValueTable)
		{
			for (int i = 0; i < rangeStopLimitArray.Size; i++)
			{
                rangeStopLimitArray[i].DefaultValue = defaultValueTable[i].StopLimit;
                rangeStopLimitArray[i].Value = defaultValueTable[i].StopLimit;
			}
		}
        protected void SetRangeSweepTimeArray(ITimeParameterArray rangeSweepTimeArray, IList<RangeParameters> defaultValueTable)
        {
            for (int i = 0; i < rangeSweepTimeArray.Size; i++)
            {
                rangeSweepTimeArray[i].DefaultValue = defaultValueTable[i].SweepTime;
                rangeSweepTimeArray[i].Value = defaultValueTable[i].SweepTime;
            }
        }
        /// <summary>
        /// Reached from ApplyValuesToDataObjects only for the six modes listed there.
        /// </summary>
        protected void SetRangePointsArray(IIntParameterArray rangePointsArray, IList<RangeParameters> defaultValueTable)
        {
            for (int i = 0; i < rangePointsArray.Size; i++)
            {
                rangePointsArray[i].DefaultValue = defaultValueTable[i].Points;
                rangePointsArray[i].Value = defaultValueTable[i].Points;
            }
        }
        protected void SetRangePointsModeArray(IBooleanParameterArray rangePointsModeArray, IList<RangeParameters> defaultValueTable)
        {
            for (int i = 0; i < rangePointsModeArray.Size; i++)
            {
                rangePointsModeArray[i].DefaultValue = defaultValueTable[i].PointsMode;
                rangePointsModeArray[i].Value = defaultValueTable[i].PointsMode;
            }
        }
        #endregion
        #region private functions

        /// <summary>
        /// Copies each element's current Value into a new bool array and wraps it in a ListValue.
        /// The list therefore holds the values at call time; later changes to the parameter array
        /// appear only after this runs again. An array of Size zero gives an empty list.
        /// </summary>
        private void SetBooleanArrayValueToList(IBooleanParameterArray fromArray, IListParameter toList)
		{
			int size = fromArray.Size;
			bool[] tempArray = new bool[size];

			for (int i = 0; i < size; i++)
			{
                tempArray[i] = fromArray[i].Value;
			}

            toList.Value = new ListValue(tempArray);
		}

		/// <summary>
		/// Builds the filter type list the same way from the filter type array. Each value is cast
		/// to FilterType, and an enum cast keeps numbers that match no named member as they are.
		/// </summary>
		private void SetRangeFilterTypeList()
		{
			int size = _rangeFilterTypeArray.Size;
            FilterType[] tempArray = new FilterType[size];

			for (int i = 0; i < size; i++)
			{
				tempArray[i] = (FilterType)_rangeFilterTypeArray[i].Value;
			}

            _rangeFilterTypeList.Value = new ListValue(tempArray);
		}
		/// <summary>
		/// Same copy for the first detector selections, cast to Detector1Selection.
		/// </summary>
		private void SetRangeDetector1List()
		{
			int size = _rangeDetector1Array.Size;
			Detector1Selection[] tempArray = new Detector1Selection[size];

			for (int i = 0; i < size; i++)
			{
                tempArray[i] = (Detector1Selection)_rangeDetector1Array[i].Value;
			}

            _rangeDetector1List.Value = new ListValue(tempArray);
		}
		/// <summary>
		/// Same copy for the second detector selections, cast to Detector2Selection.
		/// </summary>
		private void SetRangeDetector2List()
		{
			int size = _rangeDetector2Array.Size;
			Detector2Selection[] tempArray = new Detector2Selection[size];

			for (int i = 0; i < size; i++)
			{
                tempArray[i] = (Detector2Selection)_rangeDetector2Array[i].Value;
			}

            _rangeDetector2List.Value = new ListValue(tempArray);
		}
        /// <summary>
        /// Copies the current points values into the points list, read at call time like the other
        /// list helpers.
        /// </summary>
        private void SetRangePointsList()
        {
            int size = _rangePointsArray.Size;
            int[] tempArray = new int[size];

            for (int i = 0; i < size; i++)
            {
                tempArray[i] = _rangePointsArray[i].Value;
            }

            _rangePointsList.Value = new ListValue(tempArray);
        }
        #endregion
    }
}
