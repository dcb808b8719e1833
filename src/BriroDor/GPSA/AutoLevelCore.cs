/*
 * Picks a signal path, attenuation and reference level from one power measurement. Execute calls
 * the subclass's ConfigureAcquisition and MeasureInputPower, which must leave InputPower and
 * MaxPower in _results. It then filters _masterTable to bands holding the user span, scores each
 * with a ComparisonItem, and writes the winner's path and attenuation plus a computed reference
 * level back into _results. A subclass must fill _masterTable, _attenModel, _platformInfo and
 * _userState before Execute runs, because the filtering, scoring and reference level all read
 * them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Agilent.Physics;
using BriroDor.Dsp;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using Keysight.SA.Hooks;

namespace BriroDor.GPSA
{
    /**
     * This implementation is based around the push acquisition model, obtaining a provided action on data completion. The algorithm is:
     *  - acquire fixed-atten data and identify the input power level
     *    - construct a table of valid prospective compensation paths
     *    - evaluate each path, to determine which path will allow achievement of the highest possible referance level
     *  - configure sweep criteria to meet requirements
     *  - populate sweep parameters into block memory
     *  - execute sweep
     *
     * AutoLevel requires two traces, the first (1) configured to compute power of -user specified- width and frequency and the second (2) capturing the max power over
     * the input range.
     */
    public abstract class AutoLevelCore : DisposableBase
    {
        /// <summary>
        /// Passed by AutoLevelImpl to the sweep engine it creates.
        /// </summary>
        protected object _syncRoot;
        /// <summary>
        /// Instrument settings for the current run, set by the subclass before Execute. Span,
        /// centre, start/stop frequency, max mixer level and scale settings are read from it.
        /// </summary>
        protected SweepParms _userState;
        /// <summary>
        /// Every candidate band, both single and merged. Filled by the subclass and filtered on
        /// each run by ConstructPathTable.
        /// </summary>
        protected List<BandSpec> _masterTable;
        /// <summary>
        /// A subclass resets this before each acquisition, sets it when data arrives, and waits on
        /// it.
        /// </summary>
        protected ManualResetEvent _acqSync;
        /// <summary>
        /// When set, Execute returns after the power measurement without choosing a path.
        /// </summary>
        protected bool _aborted;

        protected const string _name = "AutoLevel";

        // handshake objects
        protected AutoLevelResults _results;

        // tracking
        protected bool _tableValidated;
        protected bool _platformSupported;

        // dependencies
        protected IAttenModel _attenModel;
        protected IPlatformInfo _platformInfo;
        protected BandPower _bandPower;

        private static TraceSwitch _debugSwitch = new DiagTraceSwitch(_name, "Generic Auto Level", "2");
        protected static TraceSwitch DebugSwitch
        {
            get { return _debugSwitch; }
        }

        /// <summary>
        /// Must prepare the acquisition used for the power measurement. Execute calls it before
        /// MeasureInputPower.
        /// </summary>
        protected abstract void ConfigureAcquisition();

        /// <summary>
        /// Must set _results.InputPower and _results.MaxPower. An InputPower of positive infinity
        /// tells Execute that the measurement overloaded.
        /// </summary>
        protected abstract void MeasureInputPower();

        protected AutoLevelCore(HwDataProvider hwDataProvider)
        {
            _syncRoot = new object();
            _masterTable = new List<BandSpec>();
            // Created signalled, so a wait made before any acquisition returns at once.
            _acqSync = new ManualResetEvent(true);
            _results = new AutoLevelResults();
            _bandPower = new BandPower(hwDataProvider);
        }

        /// <summary>
        /// Runs one auto-level pass. On every early return, Valid stays false, while AttenSettings,
        /// SigPath and ReferenceLevel keep whatever an earlier run left in them.
        /// </summary>
        protected void Execute()
        {
            if (!_tableValidated)
                ValidateMasterTable();

            // Cleared before measuring, so an abort, a lasting overload or a run with no usable
            // path leaves the result marked invalid.
            _results.Valid = false;
            ConfigureAcquisition();
            MeasureInputPower();

            // Infinity here means the subclass could not get a reading without overload.
            if (_aborted || _results.InputPower == double.PositiveInfinity)
                return;

            IReadOnlyList<BandSpec> availableSpecs = ConstructPathTable();
            IReadOnlyList<ComparisonItem> candidates = availableSpecs.Select(bs => new ComparisonItem(bs, _userState, _results, _attenModel, _platformInfo)).ToList();
            if (candidates.Count == 0)
                return;
            ComparisonItem bestCandidate = null;

            // The score is noise figure plus total attenuation, and lower wins. Starting at 900
            // means a candidate scoring above 900 cannot be picked, and that includes the infinite
            // score of a path the atten model rejected. With <=, a later candidate with an equal
            // score replaces an earlier one. Example: NF 8 with 10 dB atten scores 18 and beats NF
            // 20 with 0 dB, which scores 20.
            double minNf = 900;
            foreach (var item in candidates)
            {
                var nf = item.NoiseFigure + item.RequiredAtten.TotalAtten;
                if (nf <= minNf)
                {
                    bestCandidate = item;
                    minNf = nf;
                }
            }
            if (bestCandidate == null)
                return;
            _results.AttenSettings = bestCandidate.RequiredAtten;
            _results.SigPath = bestCandidate.Spec.SignalPath;

            _results.ReferenceLevel = ComputeReferenceLevel();
            _results.Valid = true;
        }

        /// <summary>
        /// Places the reference level a margin above the measured max power. The previous reference
        /// level is kept when the new one lands within a tolerance of it, so small changes leave it
        /// alone.
        /// </summary>
        protected double ComputeReferenceLevel()
        {
            double rVal;
            double prevRef = _userState.RefLevel;

            double newRef, mathTolerance;
            if (_userState.ScaleTypeLog)
            {
                // Log scale: the margin is half a division, capped at 2, and rounded by
                // Math.Round's round-half-to-even. At 10 dB/div the margin is 2, so max power -15
                // gives -13, and a previous -13.5 is within the 1.0 tolerance and is kept. At 1
                // dB/div the margin is 0.5, which rounds to 0, so the reference equals the max
                // power.
                double amtToReduceRef = Math.Round(Math.Min(0.5 * _userState.ScalePerDiv, 2));
                newRef = _results.MaxPower + amtToReduceRef;
                mathTolerance = 1.0;
            }
            else
            {
                // Linear scale: max power is converted from dB and raised by 5%. The old value is
                // kept if it lies within 3% of the linear value, and prevRef is compared to that
                // linear value as it stands.
                var linearScaleData = MathUtilities.DbToLinear(_results.MaxPower);
                var amtToReduceRef = linearScaleData * 0.05;
                newRef = linearScaleData + amtToReduceRef;
                mathTolerance = linearScaleData * 0.03;
            }
            if (Math.Abs(prevRef - newRef) < mathTolerance)
                rVal = prevRef;
            else
                rVal = newRef;

            return rVal;
        }

        protected void ValidateMasterTable()
        {
            _tableValidated = true;
        }

        /// <summary>
        /// Keeps, in master-table order, each band that holds the whole user span and passes
        /// PathIsValid. Because later equal scores win in Execute, this order breaks ties. Example:
        /// centre 5 GHz with span 2 GHz gives 4–6 GHz. That fits the 3.6–8.4 GHz bands and merged
        /// bands covering them, but not the 8.4–13.6 GHz band.
        /// </summary>
        protected IReadOnlyList<BandSpec> ConstructPathTable()
        {
            double halfSpan = _userState.Span / 2.0;
            double start = _userState.CenterFrequency - halfSpan;
            double stop = _userState.CenterFrequency + halfSpan;

            List<BandSpec> availableSpecs = new List<BandSpec>();
            foreach (BandSpec item in _masterTable)
            {
                if (item.CanContain(start, stop) && PathIsValid(item))
                    availableSpecs.Add(item);
            }
            return availableSpecs;
        }

        /**
         * static band specs are collected into combination bands
         */
        public class BandSpec
        {
            /// <summary>
            /// The overload limits default to 0 when not given.
            /// </summary>
            public BandSpec(PathSpec path, double minF, double maxF, double nfAtMin, double nfAtMax, double gainAtMin, double gainAtMax, double overloadAtStart = 0, double overloadAtStop = 0)
            {
                MinFreq = minF;
                MaxFreq = maxF;
                NoiseFigureAtMin = nfAtMin;
                NoiseFigureAtMax = nfAtMax;
                GainAtMinFreq = gainAtMin;
                GainAtMaxFreq = gainAtMax;
                SignalPath = path;
                OverloadAtStart = overloadAtStart;
                OverloadAtStop = overloadAtStop;
            }

            /// <summary>
            /// Copy constructor used by BuildPermutations, so that Extend changes the copy and
            /// leaves the table entry unchanged.
            /// </summary>
            public BandSpec(BandSpec src)
            {
                MinFreq = src.MinFreq;
                MaxFreq = src.MaxFreq;
                NoiseFigureAtMin = src.NoiseFigureAtMin;
                NoiseFigureAtMax = src.NoiseFigureAtMax;
                GainAtMinFreq = src.GainAtMinFreq;
                GainAtMaxFreq = src.GainAtMaxFreq;
                SignalPath = src.SignalPath;
                OverloadAtStart = src.OverloadAtStart;
                OverloadAtStop = src.OverloadAtStop;
            }

            /**
             * Build a set of permutations - Max range is from first item to second item, and includes all other elements.
             * Caller decides wether or not to include the components.
             */
            public static List<BandSpec> BuildPermutations(IList<BandSpec> discreteList)
            {
                // For each pair i < j, copies band i and extends it through bands i+1 to j, so the
                // input must be in ascending, adjacent frequency order. n bands give n(n-1)/2
                // merged bands; five give ten. A single band or an empty list gives none, and the
                // discrete bands themselves are not included.
                List<BandSpec> output = new List<BandSpec>();
                int length = discreteList.Count;
                if (length == 1)
                    return output;

                for (int i=0; i<length; i++)
                {
                    var baseSpec = discreteList[i];
                        
                    for (int j=i+1; j<length; j++)
                    {
                        var item = new BandSpec(baseSpec);
                        for (int k=i+1; k <= j; k++)
                            item.Extend(discreteList[k]);

                        if(_debug.TraceVerbose)
                            Trace.WriteLine($"Added new band: {item.SignalPath} {item.MinFreq/1e9} - {item.MaxFreq/1e9}");
                        output.Add(item);
                    }
                }
                return output;
            }

            private static TraceSwitch _debug = new TraceSwitch(nameof(BandSpec), nameof(BandSpec), "4");

            /** 
             * modify this instance to contain spec to another-- For NF & gain, compute the assumption of worst-case (max NF and Max gain) to be applied at all freqeuncies. 
             */
            private void Extend(BandSpec stop)
            {
                // Only the top end moves: MinFreq and the low-end values stay from the base band.
                // Each call overwrites the top-end values with the worst of the added band's two
                // ends (higher gain and noise figure, lower overload), so after a chain they come
                // from the last band added.
                MaxFreq = stop.MaxFreq;
                GainAtMaxFreq = Math.Max(stop.GainAtMinFreq, stop.GainAtMaxFreq);
                NoiseFigureAtMax = Math.Max(stop.NoiseFigureAtMin, stop.NoiseFigureAtMax);
                OverloadAtStop = Math.Min(stop.OverloadAtStart, stop.OverloadAtStop);
            }

            public bool CanContain(double start, double stop)
            {
                // Both ends are inclusive, so a span starting exactly at 3.6 GHz fits a band whose
                // MinFreq is 3.6 GHz.
                return start >= MinFreq && stop <= MaxFreq;
            }

            public double OverloadForRange(double userStart, double userStop)
            {
                // The smaller of the two end values is kept. It is narrowed to float, so callers
                // get single precision.
                return (float)Math.Min(MathUtilities.LinearInterpolation(MinFreq, MaxFreq, OverloadAtStart, OverloadAtStop, userStart),
                                       MathUtilities.LinearInterpolation(MinFreq, MaxFreq, OverloadAtStart, OverloadAtStop, userStop));
            }

            /// <summary>
            /// Worst-case (highest) noise figure over the span, taken from linear interpolation at
            /// the span's two ends. On a straight line those ends bound every point between them.
            /// The result is narrowed to float like OverloadForRange.
            /// </summary>
            public double NoiseFigureForRange(double userStart, double userStop)
            {
                return (float)Math.Max(MathUtilities.LinearInterpolation(MinFreq, MaxFreq, NoiseFigureAtMin, NoiseFigureAtMax, userStart),
                                       MathUtilities.LinearInterpolation(MinFreq, MaxFreq, NoiseFigureAtMin, NoiseFigureAtMax, userStop));
            }

            /// <summary>
            /// Highest interpolated gain at the span's two ends, also narrowed to float.
            /// </summary>
            public double GainForRange(double userStart, double userStop)
            {
                return (float)Math.Max(MathUtilities.LinearInterpolation(MinFreq, MaxFreq, GainAtMinFreq, GainAtMaxFreq, userStart),
                                       MathUtilities.LinearInterpolation(MinFreq, MaxFreq, GainAtMinFreq, GainAtMaxFreq, userStop));
            }

            public double MinFreq { get; set; }

            public double MaxFreq { get; set; }

            public double NoiseFigureAtMin { get; set; }

            public double NoiseFigureAtMax { get; set; }

            public double GainAtMinFreq { get; set; }

            public double GainAtMaxFreq { get; set; }

            public PathSpec SignalPath { get; set; }

            public double OverloadAtStart { get; set; }

            public double OverloadAtStop { get; set; }
        }

        /// <summary>
        /// Scores one band for the current run, using its noise figure over the user span and the
        /// attenuation needed to bring the measured input under the band's input limit.
        /// </summary>
        protected class ComparisonItem
        {
            public BandSpec Spec { get; set; }
            public double NoiseFigure { get; set; }
            public AttenSettings RequiredAtten { get; set; }

            public ComparisonItem(BandSpec sp, SweepParms userConfig, AutoLevelResults powerMeas, IAttenModel attenModel, IPlatformInfo platInfo)
            {
                Spec = sp;
                NoiseFigure = sp.NoiseFigureForRange(userConfig.StartFrequency, userConfig.StopFrequency);
                // requiredRefLevel holds the user's max mixer level. The input limit is the lower
                // of that value and the band's overload level over the span.
                var requiredRefLevel = userConfig.MaxMixerLevel;
                double maxInputLevel = Math.Min(requiredRefLevel, sp.OverloadForRange(userConfig.StartFrequency, userConfig.StopFrequency));
                // Example: input -5 dBm and total gain 20 dB, with limit min(-10, -8) = -10, give
                // ceil(-5 + 20 + 10) = 25 dB of attenuation requested from the atten model.
                var gain = sp.GainForRange(userConfig.StartFrequency, userConfig.StopFrequency);
                // The platform's IF high gain is added to the band gain before the attenuation is
                // worked out.
                gain += platInfo.IfHighGain(true);
                AttenSettings required;
                // Attenuation is rounded up to whole dB. When the limits can't be met the path
                // scores as infinite and is never chosen.
                if (!attenModel.RealizeAttenuation(userConfig, sp, Math.Ceiling(powerMeas.InputPower + gain - maxInputLevel), out required))
                    NoiseFigure = double.PositiveInfinity;
                RequiredAtten = required;
            }
        }

        /// <summary>
        /// Hook for subclasses to drop bands; the base accepts every band.
        /// </summary>
        protected virtual bool PathIsValid(BandSpec item)
        {
            return true;
        }
    }
}
