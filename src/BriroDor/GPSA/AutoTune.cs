/*
 * Tunes the spectrum display onto the strongest signal. Execute saves the input coupling,
 * image-protect settings, view menu and continuous mode, and then presets the application. It
 * writes the coupling and image-protect values back, stops the measurement and runs DoTune, then
 * restores the view menu and continuous mode and lifts the message suppression it set. DoTune
 * finds the largest trace point above -50 in a wide peak-detected sweep and centers a 500 MHz span
 * on it. It raises the reference level, then keeps narrowing the span to three times the measured
 * occupied bandwidth before setting the reference level, points and couplings for the final view.
 * AdjustFreqs and LOFreq keep start frequencies at or above a floor derived from RBW, span and
 * point count.
 */
using System;
using System.Diagnostics;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.SystemInternal;
using BriroDor.Types;
using BriroDor.MAC;
using BriroDor.Serialize;
using System.Collections;
using BriroDor.Utils;

namespace BriroDor.GPSA
{
    public class AutoTune: MeasMacro
    {
        public delegate void DoAutoTuneDelegate();

        //const
        GpsaEngine _engine;
        /// <summary>
        /// Limits for DoTune: the OBW zoom stops when two successive results differ by less than 5%
        /// or when the next span would be under 25 kHz. The first maximum search uses -50 as its
        /// gate and the final peak threshold is -90. OBW uses 95% power and -26 dB, and the
        /// reference level is set 5 above the marker.
        /// </summary>
        const double _exitRatio = 0.05;
        const double _exitSpan = 25e3;
        const double _initialThreshold = -50;
        const double _finalThreshold = -90;
        const double _obwPowerFraction = 95;
        const double _obwXdb = -26;
        const double _rlOverMarker = 5;

        IFrequencyParameter _spanP;
        IFrequencyParameter _startP;
        IFrequencyParameter _stopP;
        /// <summary>
        /// Lowest start frequency allowed: the larger of _acCoupleFreq and LOFreq, set in DoTune
        /// and recomputed by AdjustFreqs for each new span.
        /// </summary>
        double _minFreq;
        /// <summary>
        /// 0 under DC coupling, otherwise the start frequency present when DoTune begins, so
        /// AC-coupled tuning never starts below it.
        /// </summary>
        double _acCoupleFreq;
        bool _adjustYScale;
        IIntParameter _pointsP;
        IFrequencyParameter _rbwP;
        bool _useSpeedRule = true;
        
        /// <summary>
        /// The OBW and channel-power engines are created on the first DoTune, reused by later runs
        /// and disposed in Dispose.
        /// </summary>
        OccupiedBWCalcEngine _obw;

        ChannelPowerEngine _chp;

        /// <summary>
        /// Platform database that Execute reads for the "RFInputACCoupling" flag.
        /// </summary>
        Hashtable platformData;


        /// <summary>
        /// The parameters are looked up once, so DoTune's later assignments go straight into these
        /// dictionary entries.
        /// </summary>
        public AutoTune(MeasurementBase meas, GpsaEngine engine): base(meas, "AutoTune")
        {
            _engine = engine;
            _spanP = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
            _startP = _dataDictionary.SafeGet<IFrequencyParameter>("Start Frequency UI");
            _stopP = _dataDictionary.SafeGet<IFrequencyParameter>("Stop Frequency UI");
            _pointsP = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
            _rbwP = _dataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");

            ISystemDataService sds = InstrumentServiceProvider.GetService<ISystemDataService>();
            platformData = sds.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            
        }
        
        /// <summary>
        /// Only the engines that DoTune created are disposed; the null checks cover a macro that
        /// never ran.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_obw != null) _obw.Dispose();
                if (_chp != null) _chp.Dispose();
            }
            base.Dispose(disposing);
        }

        public void Execute()
        {
            // default for continuous mode
            bool oldContState = _parent.ContinuousMode.Value;

            // set Input Coupling here, but then put original state back before exiting
            IEnumParameter ip = _dataDictionary.SafeGet<IEnumParameter>("Input Coupling");
            InputCoupling orig_coupling = (InputCoupling)ip.Value;

            IEnumParameter isP = _dataDictionary.SafeGet<IEnumParameter>("ImageProtect");
            SWPreselectionEnum orig_imageprotect = (SWPreselectionEnum)isP.Value;

            IBooleanParameter ipsboolP = _dataDictionary.SafeGet<IBooleanParameter>("ImageProtectState");
            bool imageProtectState = ipsboolP.Value;

            // When the platform reports no AC coupling on the RF input, DC is what gets written
            // back after the preset, whatever coupling was set before.
            if (!(bool)platformData["RFInputACCoupling"])
            {
                orig_coupling = InputCoupling.DC;
            }

            // set view menu to preselect here, but then put original state back before exiting
            IEnumParameter vmP = _dataDictionary.SafeGet<IEnumParameter>("ViewMenu");
            GpsaViewMenu orig_vm = (GpsaViewMenu)vmP.Value;

            // need to suppress these messages during a tune
            _dataDictionary["SuppressPointChangeMessage"] = true;
            // Both flags are cleared at the end of Execute; DoTune catches its own exceptions, so
            // the clearing is still reached when DoTune fails.
            _dataDictionary["SuppressAllAutoMessage"] = true;

            // Run a preset to get the instrument into a decent state while we do the
            // autotune. We'll restore most of it afterwards.
            _parent.ParentApplication.Preset(true);

            // Now restore the input coupling mode, image protect enum and boolean.
            ip.Value = orig_coupling;
            // Writing these three values after the preset keeps the saved values instead of
            // whatever the preset left.
            ipsboolP.Value = imageProtectState;
            isP.Value = orig_imageprotect;

            // Determine whether we need to set sweep to Preselect for Freq < 3.6 GHz
            IBooleanParameter sigIDP = _dataDictionary.SafeGet<IBooleanParameter>("SigID");
            IEnumParameter rfsignalinputP = _dataDictionary.SafeGet<IEnumParameter>("RF Signal Input");
            IEnumParameter rfInputPortP = _dataDictionary.SafeGet<IEnumParameter>("RF Input Port");

            // The signal-ID mode is forced to preselector preset only when signal ID is on and the
            // input is external or the port is the open path.
            if (sigIDP.Value && (((RFSignalInput)rfsignalinputP.Value == RFSignalInput.External) ||
                                 ((RfInputPort)rfInputPortP.Value == RfInputPort.OpenPath)))
            {
                IEnumParameter sigIDModeP = _dataDictionary.SafeGet<IEnumParameter>("SigIDMode");
                sigIDModeP.Value = SigIDMode.PreselectorPreset;
            }

            // Stop all activity
            _parent.Abort();
            _parent.WaitMeasureDone();

            DoTune();

            // restore view menu, but wait for OnSettingChanged to actually change
            // menu before we go on to send the restart command
            if ((GpsaViewMenu)vmP.Value != orig_vm)
                vmP.Value = orig_vm;
            // The sleep plus WaitForMeasIdle (at most about 1500 one-millisecond polls) gives the
            // view change time to settle before continuous mode is set back.
            System.Threading.Thread.Sleep(50);

            WaitForMeasIdle();

            // now set user's continuous mode back
            _parent.ContinuousMode.Value = oldContState;

            // back to normal
            _dataDictionary["SuppressPointChangeMessage"] = false;
            _dataDictionary["SuppressAllAutoMessage"] = false;
        }

        /// <summary>
        /// Engines are created on first use and attached to the parent's array manager observer;
        /// the OBW percentage and X dB settings are reapplied on every run.
        /// </summary>
        protected void DoTune()
        {
            if (_obw == null)
            {
                _obw = new OccupiedBWCalcEngine();
                _obw.AddParentArrayManagerObserver(_parent.ArrayManagerObserver);
            }
            if (_chp == null)
            {
                _chp = new ChannelPowerEngine();
                _chp.AddParentArrayManagerObserver(_parent.ArrayManagerObserver);
            }
            _obw.OBWPercentagePwr = _obwPowerFraction;
            _obw.Xdb = _obwXdb;
            
            try
            {
                IAutoCoupleAction ac = (IAutoCoupleAction)_dataDictionary["AutoCoupleAction"];

                IEnumParameter inpC = _dataDictionary.SafeGet<IEnumParameter>("Input Coupling");
                IMarkerYParameterArray markerAry = _dataDictionary.SafeGet<IMarkerYParameterArray>("MarkerY");
                IMarkerYParameter marker = markerAry[0];
                IEnumParameterArray detAry = _dataDictionary.SafeGet<IEnumParameterArray>("Detector");
                IEnumParameter det = detAry[0];
                IAmplitudeParameter yrefP = _dataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
                IPeakSearchFunctionality ps = (IPeakSearchFunctionality)_dataDictionary["PeakSearchFunctionality"];
                IEnumParameter eml = _dataDictionary.SafeGet<IEnumParameter>(BriroDor.Names.EmcStandard);


                // The coupling sets the lower frequency bound: none under DC, otherwise the start
                // frequency left by Execute's preset.
                if ((InputCoupling)inpC.Value == InputCoupling.DC)
                {
                    _acCoupleFreq = 0.0;
                }
                else
                {
                    _acCoupleFreq = _startP.Value;
                }

                // Survey sweep settings are a 1 MHz RBW, 10001 points and the peak detector, so
                // each display point holds the highest sample in its bucket.
                _rbwP.Value = 1.0e6;
                _pointsP.Value = 10001;

                det.Value = Detector.Peak;

                // Calculate minimum freq
                double loCycleTolerance = LOFreq(_rbwP.Value, _spanP.Value, _pointsP.Value);
                _minFreq = Math.Max(_acCoupleFreq, loCycleTolerance);

                _startP.Value = _minFreq;
                TakeSweep();
                double maxX, maxY;
                // CalcMax uses a strict threshold. If no point exceeds -50, the measurement is
                // preset and DoTune returns without tuning, and Execute still restores the saved
                // state.
                bool b = CalcMax(_initialThreshold, out maxX, out maxY, _engine.UserTraces[0].Result);
                if (b == false)
                {
                    _parent.Preset(SaveRecallType.Measurement);
                    WaitForMeasIdle();
                    return;
                }
                // Centers a 500 MHz span on the strongest point; near the floor, AdjustFreqs
                // raises the start, so the shown span is narrower.
                AdjustFreqs(maxX, 5.0e8);

                int nInteration = 5;
                ps.DoSearch(1, PeakSearchType.AllPeaks);

                // Raises the reference level to marker + 5 while the marker is above it, at most
                // five times. Example: a marker of -3 with a reference of -10 gives a new
                // reference of 2, then a sweep and search reread the marker.
                while(marker.Value > yrefP.Value)
                {
                    // adjust ref value
                    double newref = marker.Value+_rlOverMarker;
                    Debug.WriteLineIf(_debug.TraceVerbose, String.Format("Ref value: {0}, new ref: {1}", yrefP.Value, newref), _name);
                    yrefP.Value = newref;
                    TakeSweep();
                    ps.DoSearch(1, PeakSearchType.AllPeaks);
                    nInteration--;
                    if (nInteration == 0) break;
                }


                // Set detector to normal            
                det.Value = Detector.Normal;

                // RbwMode is set true except under the CISPR EMC standard.
                if ((EmcStandard)eml.Value != EmcStandard.Cispr)
                {
                    _values.SetBool("RbwMode", true);
                }
                // The zoom loop uses 2001 points; with the speed rule, the sweep below gives the
                // loop a trace taken with these settings.
                _pointsP.Value = 2001;

                // See whether speed rule is there
                if (_useSpeedRule)
                {
                    SweepTypeAutoRuleEnumParam str = (SweepTypeAutoRuleEnumParam)_dataDictionary["SweepTypeRule"];
                    str.Value = SwpTypeAutoRule.Speed;
                    TakeSweep();
                }

                // Zoom in on OBW with shrinking span until
                // last two OBW calcs are within 5% or
                // span equals 25 kHz
                double old_obw = 0.0, new_obw;
                // Each pass measures OBW on the current trace, then narrows the span to three
                // times that OBW around its center and sweeps again. The loop exits when the ratio
                // test passes, when the span would fall below 25 kHz (25 kHz is then used) or
                // after 20 passes.
                nInteration = 20;
                while (true)
                {

                    ISpectrum sp = _engine.UserTraces[0].Result;
                    _obw.TraceData = sp.Y;
                    _obw.TraceDataLength = sp.NumPoints;
                    _obw.TraceStartFrequency = sp.StartFreq;
                    _obw.TraceStopFrequency = sp.StopFreq;
                    double rbw = _rbwP.Value;
                    _obw.NoiseBW = rbw * _engine.HwData.GetNoiseBWFactor(RbwShape.Gaussian, rbw);
                    _obw.Setup();
                    _obw.Execute();
                    new_obw = _obw.OccupiedBW;
                    if(_debug.TraceVerbose)
                    {
                        string msg = string.Format("OBW Calc: Start {0} Stop {1} OBW = {2}, CentOBW = {3} (MHZ)",
                                                    _obw.TraceStartFrequency/1.0e6,
                                                    _obw.TraceStopFrequency/1.0e6,
                                                    _obw.OccupiedBW/1.0e6,
                                                    _obw.CenterOfOBWRange/1.0e6);
                        Debug.WriteLine(msg);
                    }
                    // The first pass has no previous result, so the ratio is only computed once
                    // old_obw is nonzero. Example: 2.00 MHz then 2.06 MHz gives 0.03, under 0.05,
                    // so the loop stops without resweeping.
                    if (old_obw != 0.0)
                    {
                        double dfrac = Math.Abs(new_obw-old_obw)/old_obw;
                        if(_debug.TraceVerbose) Debug.WriteLine(String.Format("OBW Ratio: {0}", dfrac));
                        if (Math.Abs(new_obw - old_obw) / old_obw < _exitRatio)
                            {
                                break;
                             }
                    }
                    old_obw = new_obw;
                    double newspan = 3.0 * new_obw;
                    if (_debug.TraceVerbose) Debug.WriteLine(String.Format("New span: {0}", newspan));
                    // Example: an OBW of 6 kHz gives 18 kHz, below 25 kHz, so the span becomes 25
                    // kHz around the OBW center and the loop ends without another sweep.
                    if (newspan < _exitSpan)
                    {
                        AdjustFreqs(_obw.CenterOfOBWRange, _exitSpan);
                        break;
                    }

                    AdjustFreqs(_obw.CenterOfOBWRange, newspan);

                    TakeSweep();

                    if (--nInteration <= 0) break;
                }
                // The failure is only logged; tuning goes on with the last span that was set.
                if (nInteration <= 0)
                {
                    Trace.WriteLineIf(_debug.TraceError, "OBW zoom loop failed", _name);
                }

                // Channel power is integrated across the whole displayed span of the last sweep,
                // centered on the trace center.
                ISpectrum spa = _engine.UserTraces[0].Result;
                _chp.TraceData = spa.Y;
                _chp.TraceDataLength = spa.NumPoints;
                _chp.TraceStartFrequency = spa.StartFreq;
                _chp.TraceStopFrequency = spa.StopFreq;
                _chp.IbwCenterFrequency = spa.CenterFreq;
                _chp.IntegrationBW = spa.Span;
                _chp.ResolutionBW = spa.Rbw;
                // The noise bandwidth is the RBW times the hardware's Gaussian noise-bandwidth
                // factor, as in the OBW loop.
                _chp.NoiseBW = spa.Rbw * _engine.HwData.GetNoiseBWFactor(RbwShape.Gaussian, spa.Rbw);
                _chp.PsdBW = spa.Span;
                _chp.Setup();
                _chp.Execute();

                if (_debug.TraceVerbose)
                {
                    Debug.WriteLine(string.Format("Channel Power Results: Start {0} Stop {1} CP={2} PSD={3} (DBM)",
                                                _chp.TraceStartFrequency / 1.0e6,
                                                _chp.TraceStopFrequency / 1.0e6,
                                                _chp.ChannelPower,
                                                _chp.PowerSpectralDensity));
                }
                // find Max marker to use for peak threshold
                _values.SetDouble("PeakThreshold", _finalThreshold);
                ps.DoSearch(1, PeakSearchType.PlusNext);

                // A NaN marker value is replaced by -1000 so that the channel power decides the
                // reference level below.
                double peak = marker.Value;
                if (double.IsNaN(peak))
                    peak = -1000.0;

                // set to +10 from the higher of peak or CP
                yrefP.Value = Math.Ceiling(Math.Max(_chp.ChannelPower, peak+10.0));
                _pointsP.Value = 1001;
                // Points drop to 1001, then one auto-couple pass runs and center-span mode is
                // switched on before the final sweep and peak search.
                ac.DoAutoCouple(CoupleType.SingleCouple);

                // set the CenterSpan mode
                IBooleanParameter stpP = _dataDictionary.SafeGet<IBooleanParameter>("CenterSpanMode");
                stpP.Value = true;

                TakeSweep();
                ps.DoSearch(1, PeakSearchType.PlusNext);

                _values.SetBool("PeakThreshLineState", false);

                // set  y scale per div
                if (_adjustYScale)
                {
                    // The per-division scale is the distance from the reference level to the trace
                    // minimum divided by 10, rounded up: a reference of -20 and a minimum of -97
                    // give 7.7, so 8.
                    double miny = _engine.UserTraces[0].Result.MinY();
                    double scale = yrefP.Value - miny;
                    double perdiv = Math.Ceiling(scale / 10.0);
                    if (_debug.TraceVerbose) Debug.WriteLine(String.Format("miny: {0} scale {1} perdiv {2}", miny, scale, perdiv));
                    IDoubleParameter yp = _dataDictionary.SafeGet<IDoubleParameter>("YScalePerDiv");
                    yp.Value = perdiv;
                }
            }
            catch (Exception e)
            {
                ReportFailure(e);
            }
        }

        private void AdjustFreqs(double cf, double span)
        {
            // Start is clamped to the floor but stop is not, so near the floor the span ends up
            // narrower than requested: a cf of 100 MHz with a 500 MHz span gives start max(-150
            // MHz, floor) and stop 350 MHz.
            double hs = span / 2.0;
            
            double start = cf - hs;
            double stop = cf + hs;
            
            // new set min should work here for both lower freq and really small lo cycle
            _minFreq = Math.Max(_acCoupleFreq, LOFreq(_rbwP.Value, span, _pointsP.Value));
            start = Math.Max(start, _minFreq);
            _startP.Value = start;
            _stopP.Value = stop;
        }

        static double LOFreq(double rbw, double span, double points)
        {
            // The floor grows with RBW, span and point spacing. Example: an RBW of 1 MHz, a 500
            // MHz span and 10001 points give 2.5 MHz + 50 kHz + 100 kHz = 2.65 MHz. Math.Max keeps
            // the divisor at least 1 for 0 or 1 points.
            return 2.5 * rbw + 0.0001 * span + 2 * span / Math.Max(1.0, points - 1.0);
        }

        /// <summary>
        /// Calculate the max point in a trace
        /// </summary>
        static bool CalcMax(double threshold, out double maxX, out double maxY, ISpectrum trace)
        {
            // Because the tests are strict, the first of equal maxima wins. When no point exceeds
            // the threshold, the result is false and both outputs stay at double.MinValue.
            maxX = double.MinValue;
            maxY = double.MinValue;
            bool retval = false;

            double[] td = trace.Y;
            double[] tx = trace.X;
            int n = trace.NumPoints;
            for (int i = 0; i < n; i++)
            {
                if (td[i] > threshold && td[i] > maxY)
                {
                    maxY = td[i];
                    maxX = tx[i];
                    retval = true;
                }
            }

            return retval;
        }
    }
}
