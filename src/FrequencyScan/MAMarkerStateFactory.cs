/*
 * Builds the marker-zoom and measure-at-marker (M@M) parameters and actions for a frequency scan
 * measurement. It registers them in the shared data dictionary and attaches SCPI commands to
 * several of them. MarkerZoom narrows the start/stop span to a tenth of its width around a marker
 * and pushes the replaced span onto a small stack. That stack is made of two saved frequency
 * arrays indexed by m_markerZoomNum, and MarkerZoomOut pops it. MarkerZoom and CheckMarkerFullZoom
 * both map frequencies to trace point indices through the tuned-range tables of the measurement's
 * result trace holder, and call the span "full zoom" once about 10 points or fewer remain.
 * ConnectScpi adds a query-only MAMarker node whose handler refuses to run while a scan is active,
 * then selects the marker, runs measure-at-marker and returns three detector readings plus a
 * frequency.
 */
using System;
using System.Collections;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.NativeMemory.Arrays;
using Keysight.Ccl.Api.UI.UIAdapters;

using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;

using BriroDor.Instrument.Shared.Utils;


namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Derives from EmiMAMStateFactory and receives the same data dictionary and node name as its
    /// base; the dwell array _mamDetDwell, DefaultMAMDwell, _mamDetValue and _mamFrequency used
    /// below are not declared here and are reached through that base.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class MAMarkerStateFactory : EmiMAMStateFactory
    {
        /// <summary>
        /// Starts false; this class only initialises it and never changes it afterwards.
        /// </summary>
        private IBooleanParameter m_mamReady;
        private IBooleanParameter m_mamCenterPresel;
        /// <summary>
        /// Holds a detector number constrained to the range 1..3 by the constructor.
        /// </summary>
        private IIntParameter m_selectedDetector;
        private IFrequencyParameter m_mamRbw;
        private IFrequencyParameter m_mamRbwx;
        private IEnumParameter m_mamRbwType;
        private IAmplitudeParameter m_mamAmplitude;
        private IDoubleParameter m_mamMarkerPosition;
        private IEnumParameter m_mamMarkerTrace;
        private IEnumParameter m_averType;
        private IAmplitudeParameter m_maxRefValue;
        private IRelativeAmplitudeParameter m_mamAtten;
        private IEnumParameter m_mamIntPreampMode;
        private IBooleanParameter m_mamIntPreampState;
        private IEnumParameter m_mamIntPreampBand;
        private IEnumParameter m_mamRFInputPort;
        /// <summary>
        /// The three arrays below hold one entry per detector (FreqScanMeasurement.DETECTOR_NUM
        /// entries for attenuation and preamp, a fixed 3 for the mapping) and are hidden from the
        /// customer.
        /// </summary>
        private IRelativeAmplitudeParameterArray m_mamAttenArray;
        private IBooleanParameterArray m_mamIntPreampStateArray;
        private IIntParameterArray m_mamDetectorMapping;
        /// <summary>
        /// Actions run through their CallbackDelegate: MeasureAtMarker by MAMarkerQuery,
        /// MeasureAtMarkerSetMarker by MAMarkerCommand; neither gets a callback in the constructor.
        /// </summary>
        private ImmediateAction m_measureAtMarker;
        private ImmediateAction m_measureAtMarkerSetMarker;
        private ImmediateAction m_markerZoom;
        private ImmediateAction m_selectedMarkerZoom;
        private ImmediateAction m_markerZoomOut;
        /// <summary>
        /// Set by MarkerZoom after each zoom; while true, MarkerZoom refuses to zoom further and
        /// posts an execution error instead.
        /// </summary>
        private IBooleanParameter m_markerAtFullZoom;
        /// <summary>
        /// Zoom stack depth: the next free slot in m_markerZoomPrevStart/Stop and the number of
        /// spans MarkerZoomOut can restore; reset to 0 when MarkerZoom finds the marker outside the
        /// span.
        /// </summary>
        private IIntParameter m_markerZoomNum;
        /// <summary>
        /// Saved start and stop frequencies, one pair per zoom level, written by MarkerZoom and
        /// read back by MarkerZoomOut at the same index.
        /// </summary>
        private IFrequencyParameterArray m_markerZoomPrevStart;
        private IFrequencyParameterArray m_markerZoomPrevStop;
        /// <summary>
        /// Shared parameter dictionary; every method looks up spans, marker arrays, trace X data
        /// and stop flags here by key on each call rather than caching them.
        /// </summary>
        private IDataDictionary m_data;
        private FreqScanMeasurement m_freqScanMeas;
        private string m_measNode;
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;

        /// <summary>
        /// The cast of theMeas throws InvalidCastException for any measurement that is not a
        /// FreqScanMeasurement, so this factory only works with that measurement type.
        /// </summary>
        public MAMarkerStateFactory(BriroDor.Application.IMeasurement theMeas,
                                      IDataDictionary data, string measNode)
            : base(data, measNode)
        {
            m_data = data;
            m_freqScanMeas = (FreqScanMeasurement)theMeas;
            m_measNode = measNode;

            // The resource manager looked up here supplies the disabled-state message for the
            // dwell parameters.
            factory = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

            // The platform database must hold a boxed bool under PreselHwExists; unboxing a
            // missing (null) entry throws, so construction fails without it.
            Hashtable platformDatabase = m_data.SafeGet<Hashtable>("PlatformDatabase");
            bool preselHwExists = (bool)platformDatabase["PreselHwExists"];

            // Marker operation
            m_measureAtMarker = new ImmediateAction();
            // Registered without a callback; MAMarkerQuery calls CallbackDelegate.DynamicInvoke on
            // it, so a callback has to be attached through the MeasureAtMarker property before
            // that query runs.
            data.Add("MeasureAtMarker", m_measureAtMarker);

            // An indexed action: each SCPI suffix invocation calls MarkerZoom with that suffix as
            // the 1-based marker number.
            m_markerZoom = HppCclUtil.ImmediateActionArray(new HppCclUtil.Delegate_int(MarkerZoom));
            data.Add(NameStrings.MarkerZoom, m_markerZoom);
            SetScpiCommand(m_markerZoom, ":CALCulate:" + m_measNode + ":MARKer<" + 12 + ">:FUNCtion:ZOOM");

            // Front-panel counterpart of the indexed zoom; it zooms around whichever marker the
            // measurement's marker handler reports as selected.
            m_selectedMarkerZoom = new ImmediateAction();
            data.Add(NameStrings.SelectedMarkerZoom, m_selectedMarkerZoom);
            m_selectedMarkerZoom.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.TheMeasurementMustBeRunning);
            m_selectedMarkerZoom.CallbackDelegate = new ImmediateActionDelegate(SelectedMarkerZoom);

            m_markerZoomOut = new ImmediateAction();
            data.Add(NameStrings.MarkerZoomOut, m_markerZoomOut);
            m_markerZoomOut.CallbackDelegate = new ImmediateActionDelegate(MarkerZoomOut);
            SetScpiCommand(m_markerZoomOut, ":CALCulate:" + m_measNode + ":MARKer<" + ">:FUNCtion:ZOOM:OUT");

            // Not registered in the dictionary here and not saved or recalled; it starts false for
            // each new factory.
            m_markerAtFullZoom = new BooleanParameter();
            m_markerAtFullZoom.Key = NameStrings.MarkerAtFullZoom;
            m_markerAtFullZoom.DefaultValue = false;
            m_markerAtFullZoom.SaveRecallType = RecallType.NotRequired;

            // The depth counter and both saved-span arrays are Mandatory for save/recall, so a
            // recalled state can still zoom out to its earlier spans.
            m_markerZoomNum = new IntParameter();
            m_markerZoomNum.Key = NameStrings.MarkerZoomNum;
            m_markerZoomNum.DefaultValue = 0;
            m_markerZoomNum.Value = 0;
            m_markerZoomNum.MaxValue = 5;
            m_markerZoomNum.SaveRecallType = RecallType.Mandatory;

            m_markerZoomPrevStart = new FrequencyParameterArray();
            m_markerZoomPrevStart.Key = NameStrings.MarkerZoomOutPrevStart;
            m_markerZoomPrevStart.SaveRecallType = RecallType.Mandatory;
            // Stack capacity; MarkerZoom writes at index m_markerZoomNum before incrementing it,
            // so the depth can only grow while it is below this size.
            m_markerZoomPrevStart.Size = FreqScanMeasurement.MAX_ZOOM_NUM;

            m_markerZoomPrevStop = new FrequencyParameterArray();
            m_markerZoomPrevStop.Key = NameStrings.MarkerZoomOutPrevStop;
            m_markerZoomPrevStop.SaveRecallType = RecallType.Mandatory;
            m_markerZoomPrevStop.Size = FreqScanMeasurement.MAX_ZOOM_NUM;

            // Created without a callback or key; MAMarkerCommand invokes its CallbackDelegate
            // after setting the selected marker.
            m_measureAtMarkerSetMarker = new ImmediateAction();

            // Select detector for MAM trace measurement
            m_selectedDetector = new IntParameter();
            // Detector 1 is selected by default; MinValue and MaxValue keep the selection to
            // detectors 1 through 3.
            m_selectedDetector.DefaultValue = m_selectedDetector.Value = 1;
            m_selectedDetector.DisplayName = "Select Detector";
            m_selectedDetector.Key = NameStrings.SelectedDetector;
            m_selectedDetector.SaveRecallType = RecallType.Mandatory;
            m_selectedDetector.MinValue = 1;
            m_selectedDetector.MaxValue = 3;

            // MAM Parameters            
            m_mamReady = new BooleanParameter();
            m_mamReady.Key = NameStrings.MAMReady;
            m_mamReady.DefaultValue = false;
            m_mamReady.Value = false;

            m_mamCenterPresel = new BooleanParameter();
            m_mamCenterPresel.Key = "MAMCenterPresel";
            // Preselector centering defaults to on only when the platform database reports
            // preselector hardware.
            m_mamCenterPresel.DefaultValue = preselHwExists;
            SetScpiCommand(m_mamCenterPresel, ":CALCulate:" + measNode + ":MAMarker:PCENter");

            m_mamRbw = new FrequencyParameter();
            m_mamRbw.Key = NameStrings.MAMRbw;
            m_mamRbw.DefaultValue = 0;
            m_mamRbw.FormatString = "{0:A5}Hz";
            m_mamRbw.SaveRecallType = RecallType.Optional;
            
            
            m_mamRbwx = new FrequencyParameter();
            m_mamRbwx.Key = NameStrings.MAMRbwx;
            m_mamRbwx.DefaultValue = 0;
            m_mamRbwx.FormatString = "{0:A5}Hz";
            m_mamRbwx.SaveRecallType = RecallType.Optional;

            m_mamRbwType = new EnumParameter<SignalListEMCStd>(false);
            m_mamRbwType.Key = NameStrings.MAMRbwType;
            m_mamRbwType.DefaultValue = SignalListEMCStd.CISPR;
            m_mamRbwType.SaveRecallType = RecallType.Optional;

            m_mamAmplitude = new AmplitudeParameter();
            m_mamAmplitude.Key = NameStrings.MAMAmplitude;
            m_mamAmplitude.DefaultValue = 0;
            m_mamAmplitude.SaveRecallType = RecallType.Optional;

            m_mamMarkerPosition = new DoubleParameter();
            m_mamMarkerPosition.Key = NameStrings.MAMMarkerPosition;
            m_mamMarkerPosition.DefaultValue = 0;
            m_mamMarkerPosition.SaveRecallType = RecallType.Optional;

            // GUI parameter to allow selecting which Trace the measured MAM level is placed into
            m_mamMarkerTrace = new EnumParameter<MarkerTraceEnum>(false);
            m_mamMarkerTrace.Key = NameStrings.MAMMarkerTrace;
            m_mamMarkerTrace.DefaultValue = MarkerTraceEnum.Trace1; // Default uses Trace 1
            m_mamMarkerTrace.SaveRecallType = RecallType.Optional;

            // MAM Detector Dwell parameters
            for (int i = 0; i < FreqScanMeasurement.DETECTOR_NUM; i++)
            {
                _mamDetDwell[i].DisplayName = "Dwell Time";
                _mamDetDwell[i].Value = _mamDetDwell[i].DefaultValue = DefaultMAMDwell[i];
                _mamDetDwell[i].FormatString = "{0:A3}s";
                // Step keys move the dwell by 0.01 s and the knob by 0.001 s per tick; at 48 ticks
                // per revolution one full turn changes it by 0.048 s.
                _mamDetDwell[i].StepProvider = new ConstantStepProvider(0.01);
                _mamDetDwell[i].RpgProvider = new ConstantStepProvider(0.001);
                _mamDetDwell[i].RpgTicksPerRevolution = 48;
                _mamDetDwell[i].MinValue = 50e-06;        // PSA Front Panel minimum value is 50 us
                _mamDetDwell[i].MaxValue = 60;      // PSA Front Panel maximum value is currently 60 s
                // Message shown when the dwell is edited while disabled; it is the same resource
                // text MAMarkerQuery throws while a scan is still running.
                _mamDetDwell[i].DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.MeasurementRunning");
            }

            // MAM Average Type
            m_averType = new EnumParameter<AverageType>(true);
            m_averType.Key = BriroDor.Measurements.FrequencyScan.NameStrings.MAMAverageType;
            m_averType.DefaultValue = AverageType.Rms;
            m_averType.DisplayName = "Aver Type";

            // MAM unit and ref level parameter
            m_maxRefValue = new AmplitudeParameter();
            // Shares the measurement's Y-axis unit and impedance parameters, so the reference
            // level is shown in the current display unit while it is stored in dBm.
            m_maxRefValue.AmplitudeUnit = data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            m_maxRefValue.Impedance = data.SafeGet<IImpedanceParameter>("Impedance");
            m_maxRefValue.DefaultValue = m_maxRefValue.Value = 0;
            m_maxRefValue.InternalUnit = AntennaAmplitudeUnit.DecibelMilliwatt;
            m_maxRefValue.Key = NameStrings.MAMMaxReferenceLevel;

            // MAM attenuation
            m_mamAtten = new RelativeAmplitudeParameter();
            m_mamAtten.Key = NameStrings.MAMAttenuation;
            // A single M@M attenuation defaulting to 10; the per-detector copies in
            // m_mamAttenArray use the same default.
            m_mamAtten.Value = m_mamAtten.DefaultValue = 10;

            m_mamIntPreampMode = new EnumParameter<PreampMode>(true);
            m_mamIntPreampMode.Key = NameStrings.MAMIntPreampMode;
            m_mamIntPreampMode.Value = m_mamIntPreampMode.DefaultValue = PreampMode.Off;

            m_mamIntPreampState = new BooleanParameter();
            m_mamIntPreampState.Key = NameStrings.MAMIntPreampState;
            m_mamIntPreampState.Value = m_mamIntPreampState.DefaultValue = false;


            m_mamIntPreampBand = new EnumParameter<PreampBand>(true);
            m_mamIntPreampBand.Key = NameStrings.MAMIntPreampBand;
            m_mamIntPreampBand.Value = m_mamIntPreampBand.DefaultValue = PreampBand.Low;

            m_mamRFInputPort = new EnumParameter<RfInputPort>(true);
            m_mamRFInputPort.Key = NameStrings.MAMRFInputPort;
            m_mamRFInputPort.Value = m_mamRFInputPort.DefaultValue = RfInputPort.Rf;

            // Per-detector attenuation, each entry defaulting to 10, reachable only through the
            // diagnostic SCPI command attached below.
            m_mamAttenArray = new RelativeAmplitudeParameterArray();
            m_mamAttenArray.Key = NameStrings.DiagMAMAttenuationArray;
            m_mamAttenArray.Size = FreqScanMeasurement.DETECTOR_NUM;
            m_mamAttenArray.CustomerVisible = false;
            for (int i = 0; i < FreqScanMeasurement.DETECTOR_NUM; i++)
            {
                m_mamAttenArray[i].Value = m_mamAttenArray[i].DefaultValue = 10;
            }
            // The detector count is formatted into the suffix, so with a count of 3 the node reads
            // ":DIAGnostic:<node>:FINal:DETector<3>:ATTenuation".
            SetScpiCommand(m_mamAttenArray, string.Format(":DIAGnostic:" + measNode + ":FINal:DETector<{0}>:ATTenuation", FreqScanMeasurement.DETECTOR_NUM.ToString()), false, true, false);

            // Per-detector internal preamp state, all entries off by default, exposed through the
            // matching diagnostic GAIN command.
            m_mamIntPreampStateArray = new BooleanParameterArray();
            m_mamIntPreampStateArray.Key = NameStrings.DiagMAMIntPreampStateArray;
            m_mamIntPreampStateArray.Size = FreqScanMeasurement.DETECTOR_NUM;
            m_mamIntPreampStateArray.CustomerVisible = false;
            for (int i = 0; i < FreqScanMeasurement.DETECTOR_NUM; i++)
            {
                m_mamIntPreampStateArray[i].Value = m_mamIntPreampStateArray[i].DefaultValue = false;
            }
            SetScpiCommand(m_mamIntPreampStateArray, string.Format(":DIAGnostic:" + measNode + ":FINal:DETector<{0}>:GAIN", FreqScanMeasurement.DETECTOR_NUM.ToString()), false, true, false);


            // dynamic mapping for MAM detector settings
            m_mamDetectorMapping = new IntParameterArray();
            m_mamDetectorMapping.CustomerVisible = false;
            m_mamDetectorMapping.DisabledErrorMessage = "";
            m_mamDetectorMapping.Key = NameStrings.MAMDetectorMapping;
            m_mamDetectorMapping.SaveRecallType = RecallType.Mandatory;
            m_mamDetectorMapping.Size = 3;

            IIntParameter elem;
            for (int i = 0; i < 3; i++)
            {
                m_mamDetectorMapping[i].CustomerVisible = true;
                m_mamDetectorMapping[i].DisabledErrorMessage = "";
                m_mamDetectorMapping[i].DisplayName = "";
                m_mamDetectorMapping[i].FormatProvider = null;
                m_mamDetectorMapping[i].Key = "";
                elem = m_mamDetectorMapping[i];
                elem.DefaultValue = elem.Value = 0;
            }


        }

      
        /// <summary>
        /// Both FindNode results are used without null checks, so the marker and marker-function
        /// nodes must already exist in the tree when this runs.
        /// </summary>
        public void ConnectScpi(ScpiTree tree)
        {
            ScpiNode cmdNode = tree.FindNode(":CALCulate:" + m_measNode + ":MARKer");
            // Reuses the marker node's numeric suffix, so the marker number typed in the command
            // is the first value handed to the query delegate.
            NumericSuffixDataElement suffixNumber = cmdNode.NumericSuffix;

            // Prepare query action

            ScpiNumericParameter xValue = new ScpiNumericParameter(new DoubleDataElement(0.0, AccuracyFactory.Relative(5)));
            ScpiNumericParameter m_result1 = new ScpiNumericParameter(new DoubleDataElement(0.0, AccuracyFactory.Relative(5)));
            ScpiNumericParameter m_result2 = new ScpiNumericParameter(new DoubleDataElement(0.0, AccuracyFactory.Relative(5)));
            ScpiNumericParameter m_result3 = new ScpiNumericParameter(new DoubleDataElement(0.0, AccuracyFactory.Relative(5)));
            // The settings array lists the suffix first and then the four output elements,
            // matching MAMarkerQueryDelegate's parameter order; reordering either one mismatches
            // the values.
            QueryUIAction mamQuery = new QueryUIAction(
                        new MAMarkerQueryDelegate(MAMarkerQuery),
                        null,
                        new IScpiSetting[] { suffixNumber, 
                                            xValue.DataElement,
                                            m_result1.DataElement,
                                            m_result2.DataElement,
                                            m_result3.DataElement});

            // The null first argument leaves the node with no set form, so MAMarker can only be
            // used as a query.
            ScpiQuery query = new ScpiQuery(null, mamQuery, new ScpiParameter[] { xValue, m_result1, m_result2, m_result3 });

            ScpiNode funcNode = tree.FindNode(":CALCulate:" + m_measNode + ":MARKer:FUNCtion");
            funcNode.AddChild("MAMarker", null, query);

        }


        /// <summary>
        /// This is the UI command for Marker Zoom
        /// It zooms around the selected Marker
        /// </summary>
        public void SelectedMarkerZoom()
        {
            // The selected marker number is 1-based here; MarkerZoom subtracts one to index the
            // marker arrays.
            this.MarkerZoom(m_freqScanMeas.MarkerDataHandler.GetSelectedMarker());
        }

        /// <summary>
        /// Zoom span around Marker
        /// </summary>
        /// <param name="selectedMarker"></param>
        public void MarkerZoom(int selectedMarker)
        {
            // Any ArgumentOutOfRangeException raised inside the try block ends the zoom silently,
            // and changes already made to marker state or span stay in place.
            try
            {
                // Converts the 1-based marker number to an array index, e.g. marker 1 uses index
                // 0.
                int marker = selectedMarker - 1;

                if (m_markerAtFullZoom.Value)
                {
                    IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                    messageService.PostErrorMsg(ScpiStatusNumber.ExecutionError, ApplicationResourceHelper.GetMessage(CommonResources.TheMeasurementMustBeRunning));
                    return;
                }

                // Turns the marker on if it is off, so the zoom also makes the marker visible; if
                // the dictionary entry is missing or of another type, this step is skipped.
                IBooleanParameterArray makerState = m_data["MarkerState"] as IBooleanParameterArray;
                if (makerState != null && !makerState[marker].Value)
                {
                    makerState[marker].Value = true;
                }

                IDoubleParameterArray markerXStimulus = m_data["MarkerXValue"] as IDoubleParameterArray;
                IFrequencyParameter startFrequency = m_data.SafeGet<IFrequencyParameter>("Start Frequency");
                IFrequencyParameter stopFrequency = m_data.SafeGet<IFrequencyParameter>("Stop Frequency");
                // Added for FA MACS zooming
                IBooleanParameter startFreqState = m_data.SafeGet<IBooleanParameter>(NameStrings.StartFrequencyState);
                IBooleanParameter stopFreqState = m_data.SafeGet<IBooleanParameter>(NameStrings.StopFrequencyState);
                IIntParameter zoomNum = m_data.SafeGet<IIntParameter>(NameStrings.SignalZoomNum);

                // If cannot find the selected Marker, default marker zoom to full zoom
                if (markerXStimulus[marker].Value < startFrequency.Value || markerXStimulus[marker].Value > stopFrequency.Value)
                {
                    startFreqState.Value = true;
                    stopFreqState.Value = true;
                    m_markerZoomNum.Value = 0;
                    zoomNum.Value = 0;
                    if (markerXStimulus[marker].Value < startFrequency.Value || markerXStimulus[marker].Value > stopFrequency.Value)
                    {
                        markerXStimulus[marker].Value = (startFrequency.Value + stopFrequency.Value) / 2;
                    }
                }

                // Marker Zoom algorithm written to remove dependency on Markers
                // for checking state. Required for MACS and some of the other measurements
                // We first ensure that the Markers are ON for the specified channels before
                // executing zooming
                SAListParameter<double> xValue = m_data.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
                ScaleType scaleType = (ScaleType)m_data.SafeGet<IEnumParameter>(EMINameStrings.ScaleType).Value;

                // this code is in Front panel and sets the marker zoom range to the bounds if user zooms outside the bounds
                // it should not be reacheable since the zoom bounds are snapped to the measured width
                if (startFrequency.Value < xValue.Value[0])
                {
                    startFrequency.Value = xValue.Value[0];
                }
                if (stopFrequency.Value > xValue.Value[xValue.Value.Length - 1])
                {
                    stopFrequency.Value = xValue.Value[xValue.Value.Length - 1];
                }

                // zoom to a tenth of the current span, centered on the marker
                double startfreq = 0.1 * (stopFrequency.Value - startFrequency.Value) / 2;
                double start = markerXStimulus[marker].Value - startfreq;
                double stop = markerXStimulus[marker].Value + startfreq;

                // We don't allow to zoom in the region below the input range start/stop frequency
                if (start < startFrequency.Value)
                {
                    start = startFrequency.Value;
                    stop = startFrequency.Value + startfreq * 2;
                }
                if (stop > stopFrequency.Value)
                {
                    stop = stopFrequency.Value;
                    start = stopFrequency.Value - startfreq * 2;
                }

                // Save previous span in shadow array before zooming
                if (start != startFrequency.Value || stop != stopFrequency.Value)
                {
                    m_markerZoomPrevStart[m_markerZoomNum.Value].Value = startFrequency.Value;
                    m_markerZoomPrevStop[m_markerZoomNum.Value].Value = stopFrequency.Value;
                    m_markerZoomNum.Value++;
                }
                // Applies the new span before the full-zoom check, so the index mapping below
                // works on the zoomed start and stop.
                startFrequency.Value = start;
                stopFrequency.Value = stop;                



                // We added 0.1 check on the basis of the Hot spot marker zoom algorithm
                // At most, stopFrequencyIndex equals to SpanZoomInPoints - 1
                // for MACS, it should add 0.1 check instead of index range
                double zoomStartNum = markerXStimulus[marker].Value - 0.1 * (stop - start) / 2;
                double zoomStopNum = markerXStimulus[marker].Value + 0.1 * (stop - start) / 2;

                // Get the Tuned Range Channels info in ResultTraceInfoHoder to check from which frequency that Span is zoomed.
                double[] tunedRange_StartFreq = m_freqScanMeas.ResultTraceHolder.RangeStartFreq;
                double[] tunedRange_StopFreq = m_freqScanMeas.ResultTraceHolder.RangeStopFreq;
                int[] tunedRange_Points = m_freqScanMeas.ResultTraceHolder.RangePoints;
                int[] tunedRange_startIndex = m_freqScanMeas.ResultTraceHolder.RangeAccPoints;
                int zoomStartIndex = 0;
                int zoomStopIndex = 0;

                // uses the tuned range stuff and the x-axis values
                // which are the actual x-axis displayed (rather than the stored max)
                if (zoomStartNum < xValue.Value[0])
                {
                    zoomStartIndex = 0;
                }
                else if (zoomStartNum > xValue.Value[xValue.Value.Length - 1])
                {
                    zoomStartIndex = -1;
                }
                else
                {
                    for (int arrIndex = 0; arrIndex < tunedRange_StartFreq.Length; arrIndex++)
                    {
                        // Index = offset to the frequency divided by the range's point step,
                        // rounded away from zero, plus the range's first index; with a 100 to 200
                        // MHz range of 101 points starting at 0, 125 MHz maps to 25; a frequency
                        // on a shared boundary takes the last matching range, and one in no range
                        // leaves 0.
                        if (startFrequency.Value >= tunedRange_StartFreq[arrIndex] && startFrequency.Value <= tunedRange_StopFreq[arrIndex])
                        {
                            double tempZoomStartIndex = (startFrequency.Value - tunedRange_StartFreq[arrIndex])
                                / ((tunedRange_StopFreq[arrIndex] - tunedRange_StartFreq[arrIndex])
                                / (tunedRange_Points[arrIndex] - 1));
                            zoomStartIndex = (int)Math.Round(tempZoomStartIndex, MidpointRounding.AwayFromZero)
                                + tunedRange_startIndex[arrIndex];
                        }
                    }
                }

                // The stop side mirrors the start: past the end it is clamped to the last index,
                // before the first X value it becomes the -1 sentinel.
                if (zoomStopNum > xValue.Value[xValue.Value.Length - 1])
                {
                    zoomStopIndex = xValue.Value.Length - 1;
                }
                else if (zoomStopNum < xValue.Value[0])
                {
                    zoomStopIndex = -1;
                }
                else
                {
                    for (int arrIndex = 0; arrIndex < tunedRange_StartFreq.Length; arrIndex++)
                    {
                        if (stopFrequency.Value >= tunedRange_StartFreq[arrIndex] && stopFrequency.Value <= tunedRange_StopFreq[arrIndex])
                        {
                            double tempZoomStopIndex = (stopFrequency.Value - tunedRange_StartFreq[arrIndex])
                                / ((tunedRange_StopFreq[arrIndex] - tunedRange_StartFreq[arrIndex])
                                / (tunedRange_Points[arrIndex] - 1));
                            zoomStopIndex = (int)Math.Round(tempZoomStopIndex, MidpointRounding.AwayFromZero)
                                + tunedRange_startIndex[arrIndex];
                        }
                    }
                }

                // set to full zoom at this point if no more than 10 points displayed
                // 10 is the minimum allowed (also done in front panel)
                if ( zoomStopIndex - zoomStartIndex <= 10 || (zoomStartIndex == -1) || (zoomStopIndex == -1))
                {
                    m_markerAtFullZoom.Value = true;
                }
                else
                {
                    m_markerAtFullZoom.Value = false;
                }
            }
            catch (ArgumentOutOfRangeException)
            {
            }
        }
        /// <summary>
        /// To determine the Marker is at full zoom
        /// Enable and disable Marker Zoom UI command
        /// </summary>
        public void CheckMarkerFullZoom()
        {

            // the zoom state is updated upon switching between measurements,
            // or whenever the TraceX data has changed - i.e. device retune.
            // changing between analyzer and real-time only causes small
            // differences, so it is not necessary to check the zoom state
            // when this occurs. it is required that stop freq > start_freq
            SAListParameter<double> xValue = m_data.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            IFrequencyParameter stopFrequency 
                = m_data.SafeGet<IFrequencyParameter>("Stop Frequency");
            IFrequencyParameter startFrequency 
                = m_data.SafeGet<IFrequencyParameter>("Start Frequency");
            // Reads the full-zoom flag from the dictionary by key and updates it together with the
            // front-panel signal zoom flag, so both zoom paths agree.
            IBooleanParameter markerAtFullZoom = m_data.SafeGet<IBooleanParameter>(NameStrings.MarkerAtFullZoom);

            // for the Front Panel Zoom
            IBooleanParameter signalAtFullZoom = m_data.SafeGet<IBooleanParameter>(NameStrings.SignalAtFullZoom);
            IIntParameter zoomNum = m_data.SafeGet<IIntParameter>(NameStrings.SignalZoomNum);

            int zoomStartIndex = 0;
            int zoomStopIndex = 0;

            // With an empty trace nothing is computed and both flags keep their previous values.
            if (xValue.Value.Length != 0)
            {
                // The algorithm is based on the resultTraceHolder information
                // and the actual traceX data
                if (startFrequency.Value < xValue.Value[0])
                {
                    zoomStartIndex = 0;
                }
                else if (startFrequency.Value > xValue.Value[xValue.Value.Length - 1])
                {
                    zoomStartIndex = -1;
                }
                else
                {
                    // get the tuned range stuff (the original SPA algorithm)
                    double[] tunedRange_StartFreq = m_freqScanMeas.ResultTraceHolder.RangeStartFreq;
                    double[] tunedRange_StopFreq = m_freqScanMeas.ResultTraceHolder.RangeStopFreq;
                    int[] tunedRange_Points = m_freqScanMeas.ResultTraceHolder.RangePoints;
                    int[] tunedRange_startIndex = m_freqScanMeas.ResultTraceHolder.RangeAccPoints;
                    for (int arrIndex = 0; arrIndex < tunedRange_StartFreq.Length; arrIndex++)
                    {
                        if (startFrequency.Value >= tunedRange_StartFreq[arrIndex] && startFrequency.Value <= tunedRange_StopFreq[arrIndex])
                        {
                            double tempZoomStartIndex = (startFrequency.Value - tunedRange_StartFreq[arrIndex])
                                / ((tunedRange_StopFreq[arrIndex] - tunedRange_StartFreq[arrIndex])
                                / (tunedRange_Points[arrIndex] - 1));
                            zoomStartIndex = (int)Math.Round(tempZoomStartIndex, MidpointRounding.AwayFromZero)
                                + tunedRange_startIndex[arrIndex];
                        }
                    }
                }

                // SPA does the same thing for the zoom algorithms
                // for the zoom stop index
                if (stopFrequency.Value > xValue.Value[xValue.Value.Length - 1])
                {
                    zoomStopIndex = xValue.Value.Length - 1;
                }
                else if (stopFrequency.Value < xValue.Value[0])
                {
                    zoomStopIndex = -1;
                }
                else
                {
                    double[] tunedRange_StartFreq = m_freqScanMeas.ResultTraceHolder.RangeStartFreq;
                    double[] tunedRange_StopFreq = m_freqScanMeas.ResultTraceHolder.RangeStopFreq;
                    int[] tunedRange_Points = m_freqScanMeas.ResultTraceHolder.RangePoints;
                    int[] tunedRange_startIndex = m_freqScanMeas.ResultTraceHolder.RangeAccPoints;
                    for (int arrIndex = 0; arrIndex < tunedRange_StartFreq.Length; arrIndex++)
                    {
                        if (stopFrequency.Value >= tunedRange_StartFreq[arrIndex] && stopFrequency.Value <= tunedRange_StopFreq[arrIndex])
                        {
                            double tempZoomStopIndex = (stopFrequency.Value - tunedRange_StartFreq[arrIndex])
                                / ((tunedRange_StopFreq[arrIndex] - tunedRange_StartFreq[arrIndex])
                                / (tunedRange_Points[arrIndex] - 1));
                            zoomStopIndex = (int)Math.Round(tempZoomStopIndex, MidpointRounding.AwayFromZero)
                                + tunedRange_startIndex[arrIndex];
                        }
                    }
                }

                // In the sentinel branch, full zoom depends only on whether the whole trace has
                // fewer than 10 points, and matching sentinels on both ends also reset both zoom
                // counters.
                if ((zoomStartIndex == -1 && zoomStopIndex == -1) || (zoomStartIndex == -2 && zoomStopIndex == -2) || (zoomStartIndex == -1 && zoomStopIndex == -2) || (zoomStartIndex == -2 && zoomStopIndex == -1))
                {
                    // this check enables full zoom functionality everywhere
                    // to provide that front of page marker zoom equivalent to Marker.Zoom()
                    if (zoomStartIndex == -1 && zoomStopIndex == -1 || zoomStartIndex == -2 && zoomStopIndex == -2)
                    {
                        m_markerZoomNum.Value = 0;
                        zoomNum.Value = 0;
                    }

                    // We then make sure the span is available with at least 10 points
                    // set the values for both zoom and marker full zoom 
                    if (xValue.Value.Length < 10) // SPA does for MarkerAtFullZoom < 10
                    {
                        markerAtFullZoom.Value = true;
                        signalAtFullZoom.Value = true;
                    }
                    else
                    {
                        markerAtFullZoom.Value = false;
                        signalAtFullZoom.Value = false;
                    }
                }
                else
                {
                    // at this point, it should always be true that zoomStopIndex >= ZoomStartIndex
                    // because the data is flattened before this point is reached

                    // We then make sure the span is available with more then 10 points
                    if (zoomStopIndex - zoomStartIndex <= 10)
                    {
                        markerAtFullZoom.Value = true;
                        signalAtFullZoom.Value = true;
                    }
                    else
                    {
                        markerAtFullZoom.Value = false;
                        signalAtFullZoom.Value = false;
                    }
                }
            }
        }

        /// <summary>
        /// Restore the span saved before the previous marker zoom
        /// </summary>
        public void MarkerZoomOut()
        {
            // Zooms out one level: it decrements the depth and restores the span saved at that
            // slot.
            IFrequencyParameter startFrequency = m_data.SafeGet<IFrequencyParameter>("Start Frequency");
            IFrequencyParameter stopFrequency = m_data.SafeGet<IFrequencyParameter>("Stop Frequency");
            // Added for FA MACS zooming
            IBooleanParameter startFreqState = m_data.SafeGet<IBooleanParameter>(NameStrings.StartFrequencyState);
            IBooleanParameter stopFreqState = m_data.SafeGet<IBooleanParameter>(NameStrings.StopFrequencyState);

            // With no saved zoom levels there is nothing to restore and the span is left
            // unchanged.
            if (m_markerZoomNum.Value == 0)
            {
                return;
            }

            // Decrementing first makes the depth the index of the most recent saved span; after
            // two zooms, the first zoom-out restores slot 1, which is the span before the second
            // zoom.
            m_markerZoomNum.Value -= 1;

            // Leaving the last level does not read slot 0; it sets the start and stop state flags
            // instead, and the saved original span is left unused.
            if (m_markerZoomNum.Value == 0)
            {
                startFreqState.Value = true;
                stopFreqState.Value = true;
            }
            else
            {
                startFrequency.Value = m_markerZoomPrevStart[m_markerZoomNum.Value].Value;
                stopFrequency.Value = m_markerZoomPrevStop[m_markerZoomNum.Value].Value;
            }
        }


        #region Marker@Marker (Monitor Spectrum)
        /// <summary>
        /// Stores the suffix as the selected marker and then runs the set-marker action; a missing
        /// SelectedMarker entry or an unassigned callback throws, and DynamicInvoke wraps
        /// exceptions from the callback in TargetInvocationException.
        /// </summary>
        public void MAMarkerCommand(int suffix)
        {
            IIntParameter selectedMarker = m_data["SelectedMarker"] as IIntParameter;
            selectedMarker.Value = suffix;
            m_measureAtMarkerSetMarker.CallbackDelegate.DynamicInvoke();
        }

        /// <summary>
        /// Query handler behind the MAMarker SCPI node: r1 to r3 receive the three detector
        /// readings and r4 the M@M frequency.
        /// </summary>
        private void MAMarkerQuery(int suffix, out double r1, out double r2, out double r3, out double r4)
        {

            // Abort!!!!!! if FMStoped, or scan Stopped, or remeas stopped flags are not
            // true. These flags are set by the algorithm in the Finish/ProcessTrigger
            // Handle flags differently for FA : for FA MACS, ScanStopped is never set hence
            // added previously to solve the python problem(see QTP in June 05 EMISvr)
            IBooleanParameter fmStopped = m_data[NameStrings.IsFMStopped] as IBooleanParameter;
            IBooleanParameter scanStopped = m_data[NameStrings.IsScanStopped] as IBooleanParameter;
            IBooleanParameter remeasStopped = m_data[NameStrings.IsRemeasStopped] as IBooleanParameter;

            // Any of the three stop flags still false means a scan, final measurement or remeasure
            // is in progress, and the query fails with a settings-conflict error carrying the
            // measurement-running message.
            if (!fmStopped.Value || !scanStopped.Value || !remeasStopped.Value)
            {
                ISAResourceManagerFactory factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
                ISAResourceManager m_resources = factory.GetResourceManager("EMIReceiver");

                throw new InstrumentException(ScpiStatusNumber.SettingsConflict, new Exception(m_resources.GetMessage("EMIReceiver.MeasurementRunning").ToString()));
            }
            // The out parameters are assigned here and each one is overwritten with a measured
            // value further down.
            r1 = 1.2;
            r2 = 3.4;
            r3 = 5.6;
            r4 = 7.9;
            Console.WriteLine("MAMarker query invoked, Perform M@M with selected Marker set to: {0}", suffix);
            // Selects the marker before the measurement runs, so measure-at-marker acts on the
            // marker named by the query suffix.
            MAMarkerCommand(suffix);

            // Marks M@M as active and then runs the measure-at-marker callback synchronously; the
            // detector values read next are whatever that callback left in the inherited
            // parameters.
            IBooleanParameter mamActive = m_data["MAMActive"] as IBooleanParameter;
            mamActive.Value = true;
            m_measureAtMarker.CallbackDelegate.DynamicInvoke();

            string measAmpMam = "";
            // Takes the text before the first space of the formatted reading and parses it with
            // the current culture's number format, e.g. "-23.4 dBuV" yields -23.4.
            measAmpMam = this._mamDetValue[0].FormattedValue;
            string[] strarray = measAmpMam.Split(' ');
            r1 = Convert.ToDouble(strarray[0]) ;

            measAmpMam = this._mamDetValue[1].FormattedValue;
            strarray = measAmpMam.Split(' ');
            r2 = Convert.ToDouble(strarray[0]);

            measAmpMam = this._mamDetValue[2].FormattedValue;
            strarray = measAmpMam.Split(' ');
            r3 = Convert.ToDouble(strarray[0]);

            // Returns the M@M frequency as the fourth value without formatting or unit conversion.
            r4 = this._mamFrequency.Value * 1.0;
        }

        // Delegate definitions for SCPI functions
        public delegate void MAMarkerCommandDelegate(int suffix);

        /// <summary>
        /// Must match MAMarkerQuery and the settings order built in ConnectScpi: the suffix first,
        /// then four output values.
        /// </summary>
        public delegate void MAMarkerQueryDelegate(int suffix, out double r1, out double r2, out double r3, out double r4);

        /// <summary>
        /// Parameterless callback type used when the constructor wires SelectedMarkerZoom and
        /// MarkerZoomOut to their actions.
        /// </summary>
        public delegate void ImmediateActionDelegate();


        /// <summary>
        /// Exposes the action whose callback MAMarkerQuery runs after selecting the marker.
        /// </summary>
        public ImmediateAction MeasureAtMarker
        {
            get { return m_measureAtMarker; }
        }
        /// <summary>
        /// Exposes the action whose callback MAMarkerCommand runs after storing the selected
        /// marker.
        /// </summary>
        public ImmediateAction MeasureAtMarkerSetMarker
        {
            get { return m_measureAtMarkerSetMarker; }
        }
        #endregion
    }
}
