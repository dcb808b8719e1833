/*
 * Runs auto-level on a swept acquisition engine. The constructor hooks the engine's Aborted and
 * Completed events, builds the attenuation and platform models from the configuration table, and
 * fills the master band table. Execute(SweepParms) hands the instrument state to the engine and
 * runs the base algorithm. There, MeasureInputPower launches sweeps and blocks on _acqSync until
 * CompleteCallback stores input and max power and signals it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Agilent.Physics;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
    /** This implementation is based around the push acquisition model, obtaining a provided action on data completion. The algorithm is:
     *  - acquire fixed-atten data
     *  - identify the input power level
     *  - construct a table of valid prospective compensation paths
     *  - evaluate each path, to determine which path will allow achievement of the highest possible referance level

     *  - configure sweep criteria to meet requirements
     *  - populate sweep parameters into block memory
     *  - execute sweep
     */
    public class AutoLevelImpl : AutoLevelCore, IAutoLevel
    {
        private SweepEngine _acq;
        private Hashtable _cfg;
        private bool _running;
        private ManualResetEvent _abortSync;

        /// <summary>
        /// When no hwData is given, a provider is built from phys and passed to the base for its
        /// BandPower.
        /// </summary>
        public AutoLevelImpl(PhysicsRequestFactory phys, Hashtable platformConfig, IArrayManagerObserverImpl arrMan, HwDataProvider hwData = null) : base(hwData ?? new HwDataProvider(phys))
        {
             _acq = new SweepEngine(phys, platformConfig, arrMan, _syncRoot, 100001, null);
            _acq.Aborted += AbortCallback;
            _acq.Completed += CompleteCallback;
            _cfg = platformConfig;
            _abortSync = new ManualResetEvent(true);
            _attenModel = new XStandardAttenModel(platformConfig);
            _platformInfo = new PlatformInfo(platformConfig);
            ConstructMasterTable();
        }

        /// <summary>
        /// Event handlers are removed before the engine is disposed, so it no longer holds
        /// callbacks into this object. This runs only when disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _acq != null)
            {
                _acq.Aborted -= AbortCallback;
                _acq.Completed -= CompleteCallback;
                _acq.Dispose();
                _acq = null;
            }
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns the base's single _results object, so the next run overwrites what an earlier
        /// caller holds. Check Valid before using it.
        /// </summary>
        public AutoLevelResults Execute(SweepParms instrumentState)
        {
            // Only one run may be active at a time. _running is a plain field with no lock, and it
            // is cleared even if the base run throws.
            if (_running)
                throw new ApplicationException("AutoLevel already running");

            _running = true;
            try
            {
                _userState = instrumentState;

                // The engine takes its inputs block from the instrument state's data store.
                // ConfigureAcquisition then sets the measurement-specific fields through
                // _acq.Inputs.
                _acq.InputsBlock = instrumentState.DataStore;

                // Cleared here so that an Abort from an earlier run does not stop this one.
                _aborted = false;
                Execute();
            }
            finally
            {
                _running = false;
            }
            return _results;
        }

        /// <summary>
        /// The flag is set even when idle, but Execute clears it at the start of the next run.
        /// While running, it resets _abortSync, asks the engine to abort, then blocks until
        /// _acqSync is signalled.
        /// </summary>
        public void Abort()
        {
            _aborted = true;
            if (!_running)
                return;

            _abortSync.Reset();
            _acq.Abort();
            _acqSync.WaitOne();
        }

        /// <summary>
        /// Drops preamp paths whose stop frequency is below 3.6 GHz unless electrical attenuation
        /// is bypassed. Drops low-noise paths unless the preselector is in use.
        /// </summary>
        protected override bool PathIsValid(BandSpec item)
        {
            if (item.SignalPath == PathSpec.Preamp)
            {
                // bypass switch use to switch attenuator-based filter which create non-linear attenutation at .08 - 3.6 GHz
                if (!_userState.BypassElecAttenuation && _userState.StopFrequency < 3.6E9)
                    return false;
            }
            else if (item.SignalPath == PathSpec.LowNoise && !_userState.UsePreselector)
            {
                return false;
            }
            return true;
        }

        protected override void ConfigureAcquisition()
        {
            SweepParms inputs = _acq.Inputs;
            // One point per trace: trace 1 feeds the band-power reading and trace 2 holds the
            // peak.
            inputs.DataAmount = 1;
            inputs.Detector1 = BriroDor.Types.Detector.Average; // normal saturates on -20dBm/1kHz
            inputs.Detector2 = BriroDor.Types.Detector.Max;
            inputs.SimultaneousTraces = 2;
            inputs.VbwAvgType1 = AverageType.Off;
            inputs.VideoBW1 = 5e7; // 50MHz
            // RBW is a quarter of the span, capped at 8 MHz. A 10 MHz span gives 2.5 MHz; a 100
            // MHz span gives 8 MHz.
            inputs.ResolutionBW = Math.Min(8e6, inputs.Span/4.0);

            inputs.AutoTech = true;

            // With a Max or Normal user detector and more than 2 points, the sweep is shortened to
            // two point intervals of the user's sweep. Example: 1 s over 1001 points gives 2 ms.
            // Otherwise infinity makes the user's sweep time win the Min below.
            double minSweepCaptureTime = double.PositiveInfinity;
            if (_userState.Detector1 == BriroDor.Types.Detector.Max || _userState.Detector1 == BriroDor.Types.Detector.Normal)
                if (_userState.DataAmount > 2)
                    minSweepCaptureTime = _userState.SweepTime * 2 / (_userState.DataAmount - 1);

            double maxSweepTime = _userState.SweepTime;
            inputs.SweepTime = Math.Min(minSweepCaptureTime, maxSweepTime);

            inputs.UpdateInterval = 0.0;
            inputs.TriggerType = BriroDor.Types.TriggerSource.Free;
            inputs.GateState = false;
            inputs.BypassLowbandSwitch = false;

            inputs.PreampState = false;
            inputs.PreampMode = MAC.PhysicsEnums.PreAmpMode.Normal;
        }

        /// <summary>
        /// Repeats the sweep while CompleteCallback reports overload, raising mechanical
        /// attenuation by 20 dB each time. A timeout also ends the loop.
        /// </summary>
        protected override void MeasureInputPower()
        {
            bool keepTrying = true;
            int tryCount = 0;
            do
            {
                _acqSync.Reset();
                Trace.WriteLineIf(DebugSwitch.TraceVerbose, "Setup Acq", _name);
                _acq.Setup();
                Trace.WriteLineIf(DebugSwitch.TraceVerbose, "Launch Acq", _name);
                _acq.Execute();
                // The timeout is the sweep time plus 10 s. Example: a 2 ms sweep waits up to 10002
                // ms.
                bool complete = _acqSync.WaitOne((int)(_acq.Inputs.SweepTime * 1000) + 10000);
                if (!complete)
                    Trace.WriteLineIf(DebugSwitch.TraceWarning, "10 sec timeout on Acq", _name);

                // check for retrigger
                if (complete && _results.InputPower  == double.PositiveInfinity)
                {
                    var newAtten = _acq.Inputs.MechAttenuation + 20;
                    Trace.WriteLineIf(DebugSwitch.TraceWarning, "Overload, increasing Matten to " + newAtten, _name);

                    // The first two overloads raise attenuation (+20, then +40). The third exits
                    // with InputPower still infinite, so at most three sweeps run and Execute ends
                    // invalid.
                    if (tryCount >= 2)
                        break;

                    _acq.Inputs.MechAttenuation = newAtten;
                    tryCount++;
                }
                else
                {
                    keepTrying = false;
                }
            } while (keepTrying);

            // Records the mechanical attenuation of the last sweep, truncated to int.
            _results.AttenUsedForInputPower = (int)_acq.Inputs.MechAttenuation;

            if (DebugSwitch.TraceVerbose)
                Trace.WriteLine("Power measured " + _results.InputPower, _name);
        }

        private void AbortCallback(object sender, EventArgs args)
        {
            Trace.WriteLineIf(DebugSwitch.TraceInfo, "Abort confirmed", _name);
            _abortSync.Set();
        }

        /// <summary>
        /// Runs when the engine finishes a sweep. It stores either an overload marker or the band
        /// power, then releases whoever waits on _acqSync.
        /// </summary>
        private void CompleteCallback(object sender, EventArgs args)
        {
            Trace.WriteLineIf(DebugSwitch.TraceVerbose, "Acq Complete", _name);

            // check for overload; if so, reconfigure with more atten
            if (_acq.OverloadState)
            {
                _results.InputPower = double.PositiveInfinity;
            }
            else
            {
                // measure inputs using narrow resolution BW
                _bandPower.TraceData = _acq.Data[0];
                // Band power is measured on trace 1 over the user's own centre and span.
                _bandPower.XPosition = _userState.CenterFrequency;
                _bandPower.Width = _userState.Span;
                _bandPower.Execute();
                _results.InputPower = _bandPower.Result;
            }
            // The peak from trace 2 is stored even when the sweep overloaded.
            _results.MaxPower = ((IXYData)_acq.Data[1]).Y[0];
            _acqSync.Set();
        }

        /// <summary>
        /// Fills the master table in this order: preamp bands, merged preamp bands, normal bands,
        /// merged normal bands. Preamp bands are added only up to the configured PreampMaxFreq. For
        /// example, 8.4 GHz gives two bands and one merged band, while the five normal bands are
        /// always added and give ten merged bands.
        /// </summary>
        protected void ConstructMasterTable()
        {
            // paths which include a preamp
      
            float pre1 = (float)(double)_cfg["PreampLowBandGainDb"];
            // The configuration values are unboxed as double, so each must be stored as a boxed
            // double or the cast throws InvalidCastException.
            float pre2 = (float)(double)_cfg["PreampHighBandGainDb"];
            double preampMaxFreq = (double)_cfg["PreampMaxFreq"];
            var preampBands = new List<BandSpec>();

            // preampLow - provdes coverage to 3.6Ghz

            // B4612B properties based on test results which show EXC > -24dBm, and overload observation at 3.6 GHz with -8dBm and 40dB atten.
            if (preampMaxFreq >= 3.6E9)
                preampBands.Add(new BandSpec(PathSpec.Preamp, -80E6, 3.6E9, 11.4f, 7.5f, pre1, pre1, -8, -8));

            // preampHigh

            if (preampMaxFreq >= 8.4E9)
                preampBands.Add(new BandSpec(PathSpec.Preamp, 3.6E9, 8.4E9, 4.8f, 5.5f, pre2, pre2, -7, -7));

            if (preampMaxFreq >= 13.6E9)
                preampBands.Add(new BandSpec(PathSpec.Preamp, 8.4E9, 13.6E9, 5.5f, 8.3f, pre2, pre2, -7, -7));

            if (preampMaxFreq >= 17.1E9)
                preampBands.Add(new BandSpec(PathSpec.Preamp, 13.6E9, 17.1E9, 8.3f, 10.2f, pre2, pre2, -7, -7));

            if (preampMaxFreq >= 26.5E9)
                preampBands.Add(new BandSpec(PathSpec.Preamp, 17.1E9, 27E9, 10.2f, 13.4f, pre2, pre2, -7, -7));

            var preampPaths = BandSpec.BuildPermutations(preampBands);

            _masterTable.AddRange(preampBands);
            _masterTable.AddRange(preampPaths);

            // paths which do not include a preamp
            var normalBands = new List<BandSpec>();
            // Normal paths have zero gain, so only attenuation and noise figure set their score.
            normalBands.Add(new BandSpec(PathSpec.Normal, -80E6, 3.6E9, 15.7f, 21.5f, 0, 0, -8, -8));
            normalBands.Add(new BandSpec(PathSpec.Normal, 3.6E9, 8.4E9, 19, 19.5f, 0, 0, -7, -7));
            normalBands.Add(new BandSpec(PathSpec.Normal, 8.4E9, 13.6E9, 19.5f, 22, 0, 0, -7, -7));
            normalBands.Add(new BandSpec(PathSpec.Normal, 13.6E9, 17.1E9, 22, 25.5f, 0, 0, -7, -7));
            normalBands.Add(new BandSpec(PathSpec.Normal, 17.1E9, 27E9, 27.4f, 30.8f, 0, 0, -7, -7));
            _masterTable.AddRange(normalBands);

            var normalPaths = BandSpec.BuildPermutations(normalBands);
            _masterTable.AddRange(normalPaths);
        }
    }
}
