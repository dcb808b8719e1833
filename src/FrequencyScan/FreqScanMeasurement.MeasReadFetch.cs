/*
 * Refines the marker frequency by zooming, converts limit deltas from dB to linear, and runs the
 * SCPI MEASure, READ and FETCh result paths, along with the setup of serializers, dependency info,
 * handlers and state factories. The three result commands share _fscMrfIndex, _isFscMrf, the
 * _waitMeasCompleted event and _MRFValue. Each stores the requested result index, raises the flag
 * and resets the event. It then either blocks in WaitMeasCompleted until the event is signaled or,
 * for FETCh with a valid measurement, builds _MRFValue at once. AddDataDictionaryToStateFactory
 * passes _markerDataHandler to the marker factory and the interface dictionary, so CreateHandlers
 * has to run before it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Drawing.Design;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Windows.Forms;

using BriroDor.Application;
using BriroDor.Serialize;
using BriroDor.UI;
using BriroDor.Utils;
using BriroDor.Dsp;
using BriroDor.MacUtilities;
using BriroDor.GPSA;
using BriroDor.Data;
using BriroDor.Types;
using BriroDor.Measurements.Misc;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;

using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using YUnitType = BriroDor.Types.YUnitType;

namespace BriroDor.Measurements.FrequencyScan
{
    public partial class FreqScanMeasurement : MeasurementBase, IBWCC, IEMIMeasurement
    {
        #region Private Methods

        /// <summary>
        /// Method: ZoomAlgorithm
        /// This algorithm computes the center frequency of the zoom measurement from MAM.
        /// Here it uses AmpRBW and FreqRBW tables to calculate the zoom command MAM frequency.
        /// </summary>
        private void ZoomAlgorithm()
        {
            // SelectedMarker is 1-based, and each _markerTraceArray entry holds a 1-based trace
            // number, so both are reduced by one before indexing; for example, marker 1 on trace 2
            // gives index 0 into _markerTraceArray and index 1 into _spectrumTraceArray.
            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            int selectedTraceArray = (int)_markerTraceArray[selectedMarker.Value - 1].Value - 1;
            int totalPoints = _resultTraceHolder.TotalNumberOfPoints;

            double X1, X2, X3;
            double delta1 = 0.0, delta3 = 0.0;
            double w1 = 0.0, w3 = 0.0;
            double w2 = 0.0;

            // FindBucketNumber maps the current MAM frequency to the index of its trace point,
            // which becomes the centre point X2 of the three-point zoom.
            int x2BucketNum = FindBucketNumber(_mamFreq.Value, 0);    //need to check this worst-case X value, don't use left edge.
            // When the bucket is the first or last point, the guarded block is skipped and
            // _mamFreq keeps its value.
            X2 = _traceX.Value[x2BucketNum];

            //cannot use the end point or left edge, will mess up this algorithm by going out of bounds of the array
            if (x2BucketNum > 0 && x2BucketNum < totalPoints - 1)
            {
                // X1 is the frequency step to the left neighbour, and delta1 is how far the centre
                // rises above that neighbour, clamped at zero so a falling edge adds nothing.
                X1 = _traceX.Value[x2BucketNum] - _traceX.Value[x2BucketNum - 1];
                delta1 = Math.Max(0, (_spectrumTraceArray[selectedTraceArray].Value[x2BucketNum] - _spectrumTraceArray[selectedTraceArray].Value[x2BucketNum - 1]));
                // Picks the RBW of the first range whose stop frequency lies above the left
                // neighbour; with stop frequencies {30e6, 1e9} and a neighbour at 50e6, i is 1. If
                // no range matches, w1 stays 0.
                for (int i = 0; i < _resultTraceHolder.RangeStopFreq.Length; i++)
                {
                    if (_traceX.Value[x2BucketNum - 1] < _resultTraceHolder.RangeStopFreq[i])
                    {
                        w1 = _resultTraceHolder.RangeRBWX[i];
                        break;
                    }
                }

                // Mirrors the left side: X3 is the step to the right neighbour, delta3 is the drop
                // from the centre to it, and w3 is that neighbour's range RBW. All six values then
                // go to EmiUtilities.PerformZoom, whose result overwrites _mamFreq.
                X3 = _traceX.Value[x2BucketNum + 1] - _traceX.Value[x2BucketNum];
                delta3 = Math.Max(0, (_spectrumTraceArray[selectedTraceArray].Value[x2BucketNum] - _spectrumTraceArray[selectedTraceArray].Value[x2BucketNum + 1]));
                for (int i = 0; i < _resultTraceHolder.RangeStopFreq.Length; i++)
                {
                    if (_traceX.Value[x2BucketNum + 1] < _resultTraceHolder.RangeStopFreq[i])
                    {
                        w3 = _resultTraceHolder.RangeRBWX[i];
                        break;
                    }
                }

                // updates mamFreq
                _mamFreq.Value = EmiUtilities.PerformZoom(X2, X1, w1, delta1, X3, w3, delta3);
            }
        }


        /// <summary>
        /// Method: GetLimitDelta
        /// This convert the delta to linear value based on the current Y unit
        /// </summary>
        private double GetLimitDelta(double deltaIndB, IAmplitudeUnitParameter unit)
        {
            // Voltage and current units use 20 dB per decade, so a 6 dB delta becomes 10^0.3,
            // about 1.995.
            if (EmiUtilities.GetYUnitType(unit) == YUnitType.Volt || EmiUtilities.GetYUnitType(unit) == YUnitType.Amp)
            {
                return Math.Pow(10, deltaIndB / 20.0);
            }

            // Watt units use 10 dB per decade, so a 3 dB delta becomes 10^0.3, about 1.995.
            if (EmiUtilities.GetYUnitType(unit) == YUnitType.PowerW)
            {
                return Math.Pow(10, deltaIndB / 10.0);
            }
            
            // Any other unit type gets the delta back unchanged, still in dB.
            return deltaIndB;
        }

        #endregion

        #region Measure Read Fetch

        /// <summary>
        /// MEASure path: makes this the current measurement and presets it from register state, so
        /// the sweep runs with preset settings before the caller blocks for the result.
        /// </summary>
        private void DoMeasCommand(int index)
        {
            System.Diagnostics.Trace.WriteLineIf(_debug.TraceInfo, "DoMeasCommand()", _name);
            this.ParentApplication.CurrentMeasurement = this;
            Preset(SaveRecallType.Register);
            // _fscMrfIndex and _isFscMrf are set and the completion event is reset before the
            // sweep is started, so a sweep that ends at once still builds the result and signals.
            _fscMrfIndex = index;
            _isFscMrf = true;
            _waitMeasCompleted.Reset();
            // Starts the sweep through the same handler as the INIT:IMM command, using the current
            // component.
            HandleInitImmediateScpi((int)InitImmediateComponent.Current);
            WaitMeasCompleted();
        }

        /// <summary>
        /// READ path: the same as MEASure but without the preset, so the existing settings are
        /// kept.
        /// </summary>
        private void DoReadCommand(int index)
        {
            System.Diagnostics.Trace.WriteLineIf(_debug.TraceInfo, "DoReadCommand()", _name);
            this.ParentApplication.CurrentMeasurement = this;
            _isFscMrf = true;
            _fscMrfIndex = index;;
            _waitMeasCompleted.Reset();
            HandleInitImmediateScpi((int)InitImmediateComponent.Current);
            WaitMeasCompleted();
        }

        /// <summary>
        /// Blocks with no timeout until the event is signaled. A null _MRFValue at that point is
        /// reported as SCPI error -230, and the flag is cleared only when a result exists.
        /// </summary>
        private void WaitMeasCompleted()
        {
            System.Diagnostics.Trace.WriteLineIf(_debug.TraceVerbose, "WaitMeasCompleted()", _name);
            _waitMeasCompleted.WaitOne();
            if (_MRFValue == null)
            {
                throw new InstrumentException(ScpiStatusNumber.INVALID_QUERY /* -230 */, Resources.NoValidResult, " Measurement data not available");
            }
            _isFscMrf = false;
        }

        /// <summary>
        /// FETCh path: returns data only for the current measurement; otherwise it raises the same
        /// -230 error as an empty result.
        /// </summary>
        private void DoFetchCommand(int index)
        {
            System.Diagnostics.Trace.WriteLineIf(_debug.TraceInfo, "DoFetchCommand()", _name);
            if (this.ParentApplication.CurrentMeasurement != this)
            {
                throw new InstrumentException(ScpiStatusNumber.INVALID_QUERY /* -230 */, Resources.NoValidResult, " Measurement data not available");  
            }
            _fscMrfIndex = index;
            _waitMeasCompleted.Reset();
            _isFscMrf = true;

            if (_measSM != null)
            {
                // A valid measurement needs no new sweep, so the result is built at once from the
                // OnUpdate delegate for the requested index. A missing delegate yields a null
                // result here without raising an error.
                if (_measSM.IsMeasValid == true)
                {
                    if (_measReadFetch.OnUpdate != null)
                        _MRFValue = _measReadFetch.OnUpdate(_fscMrfIndex);
                    else
                        _MRFValue = null;
                }
                else
                {

                    // While the measurement is not yet valid, FETCh waits for the running sweep to
                    // finish, just as READ does.
                    WaitMeasCompleted();
                }
                _isFscMrf = false;
            }

        }
        
        #endregion
       
        #region Serialization
        /// <summary>
        /// Registers one serializer per data container type in base.DataSerializers: limits, signal
        /// list, scan table, trace, HTML measurement result and logo image.
        /// </summary>
        private void SetSerializer()
        {
                // The 'as' cast is used only to reach EmiSignalListStateFactory for the signal
                // list serializer.
                IEMIReceiverApp parentApp = ParentApplication as IEMIReceiverApp;

                EmiLimitSerializer emiLimitSerializer = new EmiLimitSerializer(this);
                FreqScanLimitLineSerializer limitLineSerializer = new FreqScanLimitLineSerializer(emiLimitSerializer, this);
                base.DataSerializers.Add(LimitsDataContainerType, limitLineSerializer);

                FreqScanSignalListSerializer signalListSerializer = new FreqScanSignalListSerializer(this.SyncRoot, this, parentApp.EmiSignalListStateFactory);
                base.DataSerializers.Add(SignalListDataContainerType, signalListSerializer);

                // The scan table, trace and result serializers share the same sync root, data
                // dictionary, application SCPI name and the "FSCAN" label.
                FreqScanScanTableSerializer scanTableSerializer = new FreqScanScanTableSerializer(this.SyncRoot, (DataDictionary)DataDictionary, base.ParentApplication.ApplicationInfo.ScpiName, "FSCAN", this);
                base.DataSerializers.Add(ScanTableDataContainerType, scanTableSerializer);

                FreqScanTraceSerializer traceSerializer = new FreqScanTraceSerializer(this.SyncRoot, (DataDictionary)DataDictionary, base.ParentApplication.ApplicationInfo.ScpiName, "FSCAN", this);
                base.DataSerializers.Add(TraceDataContainerType, traceSerializer);
                
                // Only the result serializer is also kept in a field, _measResultSerializer, so it
                // stays reachable outside the collection.
                _measResultSerializer = new FreqScanMeasResultSerializer(this.SyncRoot, (DataDictionary)DataDictionary, base.ParentApplication.ApplicationInfo.ScpiName, "FSCAN", this);
                base.DataSerializers.Add(MeasResultHtmlDataContainerType, _measResultSerializer);
                
                FreqScanLogoImageSerializer logoImageSerializer = new FreqScanLogoImageSerializer(this);
                base.DataSerializers.Add(LogoImageDataContainerType, logoImageSerializer);
        }

        #endregion

        /// <summary>
        /// Adds a pure-superior dependency for each named parameter found in the data dictionary;
        /// names that are absent are skipped.
        /// </summary>
        private void AddPureSuperiorDepInfo(List<string> list)
        {
            foreach (string p in list)
            {
                if (DataDictionary.Contains(p))
                {
                    // Array parameters are recognised by their runtime type name and get the array
                    // form of the dependency info.
                    if (DataDictionary[p].GetType().Name.Contains("ParameterArray"))
                    {
                        DependencyResolver.Add(new PureSuperiorArrayDepInfo(DataDictionary, p));
                    }
                    else
                    {
                        // Scalar parameters are registered with hidden-state checking turned off.
                        DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, p, /*checkHidden:*/false));
                    }
                }
            }
        }

        /// <summary>
        /// Creates the marker and peak-search handlers over the data dictionary and gives the
        /// result trace holder an amplitude-correction handler.
        /// </summary>
        private void CreateHandlers()
        {
            _markerDataHandler = new FreqScanMarkerDataHandler(this, DataDictionary);
            _peakSearchDataHandler = new PeakSearchDataHandler(this, DataDictionary);

            // Create the handler for amplitude correction physics utility
            _resultTraceHolder.AmpcorHandler = new AmpcorHandler(BriroDor.Utils.AmpcorPhysicsUtil.AmpcorDefaultNumber);
        }

        /// <summary>
        /// Builds every state factory through one StateFactoryManager, each added with the flag
        /// true. Several are also kept in fields for later use.
        /// </summary>
        private void AddDataDictionaryToStateFactory()
        {
            StateFactoryManager stateFactoryManager = new StateFactoryManager(this.DataDictionary, this.ScpiExtender);
            // create map of StateFactories which require the RBW to be a function of span and the span index
            Hashtable rbwRelatedFactories = new
                System.Collections.Hashtable()
                {
                    {"Frequency Offset", true}
                };

            _traceDetStateFactory = new TraceDetStateFactory(this, this.DataDictionary, this.ScpiName);
            stateFactoryManager.Add(_traceDetStateFactory, true);

            _limitStateFactory = new LimitLinesStateFactory(this);
            stateFactoryManager.Add(_limitStateFactory, true);

            stateFactoryManager.Add(new MiscStateFactory(DataDictionary, this.ScpiName), true);
            // The frequency factory receives the map built above, whose only entry is "Frequency
            // Offset".
            stateFactoryManager.Add(new FrequencyStateFactory(this, this._parentApp, rbwRelatedFactories), true);
            stateFactoryManager.Add(new AmplitudeStateFactory(this.DataDictionary, this.ScpiName), true);
            /// Preselector params start
            stateFactoryManager.Add(new PreselectorParamStateFactory(DataDictionary), true);
            // The preselector event wiring is created right after its factory is added to the
            // manager.
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, base.EventsManager);
            /// Preselector params end.

            _measSetupStateFactory = new MeasSetupStateFactory(DataDictionary, ScpiName);
            stateFactoryManager.Add(_measSetupStateFactory, true);

            _bwStateFactory = new BWStateFactory(this.DataDictionary);
            stateFactoryManager.Add(_bwStateFactory, true);

            stateFactoryManager.Add(new ViewDisplayStateFactory(this.DataDictionary, this.ScpiName), true);

            //Import Export factory
            stateFactoryManager.Add(new ImportExportDataStateFactory(this.DataDictionary), true);

            // Trigger Parameter generation
            stateFactoryManager.Add(new TriggerParamFactory(this.DataDictionary, this.ScpiName, false), true);
            // Trigger events are wired after the trigger factory is added, and the trigger sources
            // below are then disabled in the same dictionary.
            _triggerParamEvents = new TriggerParamEvents(this.DataDictionary, base.EventsManager);

            stateFactoryManager.Add(new SpanStateFactory(), true);
            stateFactoryManager.Add(new UIParamStateFactory(this.DataDictionary), true);
            stateFactoryManager.Add(new MeasResultStateFactory(this.DataDictionary), true);
            IDataDictionary dd = this.DataDictionary;

            // Remove the gated for FSA. It can't support for FSA option. 
            // Disable unsupported trigger sources
            TriggerUtils.SetMeasurementSupportsTriggerSource(dd, TriggerSource.Gated, false);
            // Line, TTL and external-mixer triggers are marked unsupported along with Gated.
            TriggerUtils.SetMeasurementSupportsTriggerSource(dd, TriggerSource.Line, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(dd, TriggerSource.Ttl, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(dd, TriggerSource.ExternalMixer, false);
            // Marker To Factory 
            _markerToStateFactory = new MarkerToStateFactory(this, DataDictionary, ScpiName);
            stateFactoryManager.Add(_markerToStateFactory, true);

            _resultStateFactory = new ResultStateFactory(this, this.DataDictionary, TRACE_NUM, base.EventsManager);
            stateFactoryManager.Add(_resultStateFactory, true);           

            // The marker factory uses the _markerDataHandler built in CreateHandlers.
            _markerFactory = new MarkerStateFactory(this.ScpiName, _markerDataHandler, this.DataDictionary);
            stateFactoryManager.Add(_markerFactory, true);

            stateFactoryManager.Add(new PeakSearchStateFactory(this, this.DataDictionary, this.ScpiName, this.ScpiExtender), true);

            _mamMarkerStateFactory = new MAMarkerStateFactory(this, DataDictionary, ScpiName);
            stateFactoryManager.Add(_mamMarkerStateFactory, true);

            // The existing _ademodUi object is registered as a state factory like the others.
            stateFactoryManager.Add(_ademodUi, true);

            _rangeParameterStateFactory = new RangeParameterStateFactory(DataDictionary, ScpiName);
            stateFactoryManager.Add(_rangeParameterStateFactory, true);

            _rangePresetsFactory = new RangePresetStateFactory(DataDictionary);
            stateFactoryManager.Add(_rangePresetsFactory, true);

            _sweepControlFactory = new SweepControlStateFactory(this, this.ScpiExtender, base.EventsManager);
            stateFactoryManager.Add(_sweepControlFactory, true);
            
            _esuBwccFactory = new ESUBwccStateFactory(this);
            stateFactoryManager.Add(_esuBwccFactory, true);

            _esuLisnStateFactory = new ESULISNStateFactory(this, DataDictionary);
            stateFactoryManager.Add(_esuLisnStateFactory, true);

            _signalListFactory = new SignalListStateFactory(this);
            stateFactoryManager.Add(_signalListFactory, true);

            _mmemStateFactory = new MmemStateFactory(this);

            stateFactoryManager.Add(new PhaseNoiseOptionStateFactory(this.DataDictionary, string.Empty), true);
            
            ((System.Collections.Generic.Dictionary<System.Type, object>)base.InterfaceDictionary).Add(typeof(ICommonMarkerDataHandler), _markerDataHandler);

            // The EMI limit UI helper is created last, from the same data dictionary.
            EmiLimitUiFunctionality = new EmiLimitUiFunctionality(_dataDictionary);
        }
    }
}
