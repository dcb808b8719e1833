/*
 * Computes the automatic gate holdoff time. The constructor builds one swept-buckets physics
 * request that is kept for the object's lifetime. Whenever Adjust runs with the GateHoldoffAuto
 * flag set, the Set*Value helpers copy span, frequency, sweep, detector, bandwidth, gate and LO
 * settings from the data dictionary into that request. The request's PreviewSettings result is
 * then read, and its AutoGateHoldOffValueSec is written back to the GateHoldoff time parameter.
 * FirstChange clears the auto flag, which stops Adjust from overwriting the value. Most helpers
 * are protected virtual, so a subclass can source a setting differently.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Instrument;
using Agilent.SAPhysics;
using Agilent.SAPhysics.SweptBuckets;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.GPSA;
using Agilent.Physics;
using Keysight.SA.Data;
using BriroDor.MAC.PhysicsEnums;



namespace BriroDor.Measurements{
    public class GateHoldoffDepInfo : DataObjDepInfo{
        
        /// <summary>
        /// Created once in the constructor and reused by every Adjust call, so a field that a
        /// helper skips (missing parameter, unmapped enum value) keeps whatever it was last set to.
        /// </summary>
        protected SweptBucketsRequest m_request;
        /// <summary>
        /// superiors goes straight to the base constructor; the dictionary is kept in _data so the
        /// helpers can look up the other measurement settings later.
        /// </summary>
        public GateHoldoffDepInfo(IDataDictionary dict, string[] superiors) : base(dict.SafeGet("GateHoldoff") as ITimeParameter, superiors){
            _data = dict;
            IPhysicsRequestFactories physicsRequestFactoryWrapper = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            PhysicsRequestFactory sAPhysicsRequestFactory = (PhysicsRequestFactory)physicsRequestFactoryWrapper.SAPhysicsRequestFactory;
            // Asks the platform's SA physics factory for a "SweptBuckets" request; either cast
            // throws InvalidCastException if the service hands back a different type.
            m_request = (SweptBucketsRequest)sAPhysicsRequestFactory.ConstructRequest("SweptBuckets");            
        }

        /// <summary>
        /// Clearing GateHoldoffAuto makes later Adjust calls return before touching the holdoff
        /// value, so a value set directly is not replaced by the computed one; a missing flag is
        /// simply ignored.
        /// </summary>
        public override void FirstChange(){
            IBooleanParameter data = _data.SafeGet("GateHoldoffAuto") as IBooleanParameter;
            if (data != null)
            {
                data.Value = false;
            }            
        }

        public override void Adjust(){
            // get it
            ITimeParameter data = _externalObj as ITimeParameter;
            // if no data, return
            if (data == null)
            {
                return;
            }

            // if no control, return
            IBooleanParameter control = _data.SafeGet("GateHoldoffAuto") as IBooleanParameter;
            if (control == null)
            {
                return;
            }

            // if existed and value set to True,
            if (control.Value)
            {
                // get the value from sa data
                SetSpanValue();
                // Each helper writes its own distinct request fields and reads only the
                // dictionary, so their order among themselves does not matter, but all of them
                // must finish before PreviewSettings so the preview sees the current settings.
                SetCenterFrequencyValue();
                // SWEEP POINTS
                SetSweepPointsValue();
                SetSweepTimeValue();
                SetDetectorValue();
                SetVbwValue();
                SetRbwShapeValue();
                SetRbwValue();
                // gate
                SetGateMethodValue();
                SetGateControlValue();
                SetGateDelayValue();
                SetGateLengthValue();
                // lo mode
                SetLoModeValue();

                CompleteEventArgs results;
                // When the IoUtils flag disables the preview, a default-constructed
                // CompleteEventArgs supplies the value written below, and the filled request is
                // never evaluated.
                if (IoUtils.IsSwappedBucketsPreviewDisabled)
                {
                    results = new CompleteEventArgs();
                }
                else
                {
                    // Evaluates the request as filled above; only AutoGateHoldOffValueSec from the
                    // returned results is used.
                    results = m_request.PreviewSettings();
                }
                // set result to Timing
                data.Value = results.AutoGateHoldOffValueSec;
            }
        }

        /// <summary>
        /// Leaves the request's Span as it was when the dictionary has no Span frequency parameter;
        /// the other simple setters below follow the same pattern.
        /// </summary>
        protected virtual void SetSpanValue(){
            IFrequencyParameter span = _data.SafeGet("Span") as IFrequencyParameter;
            if (span != null){
                m_request.Span = span.Value;
            }
        }

        protected virtual void SetCenterFrequencyValue(){
            IFrequencyParameter centerFreq = _data.SafeGet("Center Frequency") as IFrequencyParameter;
            if (centerFreq != null){
                m_request.CenterFrequency = centerFreq.Value;
            }
        }

        /// <summary>
        /// The sweep point count is carried in the request's DataAmount field.
        /// </summary>
        protected virtual void SetSweepPointsValue(){
            IIntParameter sweepPoints = _data.SafeGet("Sweep Points") as IIntParameter;
            if (sweepPoints != null){
                m_request.DataAmount = sweepPoints.Value;
            }
        }

        protected virtual void SetSweepTimeValue()
        {
            ITimeParameter sweepTime = _data.SafeGet("Sweep Time") as ITimeParameter;
            if (sweepTime != null)
            {
                m_request.SweepTime = sweepTime.Value;
            }
        }

        // set the detector value and number of detectors
        protected virtual void SetDetectorValue(){
            // A scalar Detector parameter means a single detector for the whole measurement;
            // otherwise Detector is treated as a per-trace array.
            IEnumParameter detector = GetDetector();
            if (detector != null){
                Detector dectorEnum = (Detector)detector.Value;
                m_request.NumDetectors = 1;
                m_request.DetectorMode1 = ConvertDetectorType(dectorEnum);
            }
            else
            {
                // Per-trace case: only traces whose Trace Update flag is true contribute, and
                // indexing assumes the trace array has at least as many entries as the detector
                // array. If Detector is neither a scalar nor an array, the request's detector
                // fields keep their previous values.
                IEnumParameterArray detectors = GetDetectorArray();
                if (detectors != null){
                    IBooleanParameterArray traces = GetTraceUpdateArray();
                    if (traces == null) return;

                    // ListDictionary keys collapse duplicates and enumerate in insertion order, so
                    // NumDetectors is the number of distinct detectors in use. Example: updated
                    // traces using Normal, Normal and Sample give a count of 2, DetectorMode1
                    // Normal and DetectorMode2 Sample.
                    ListDictionary detectionModes = new ListDictionary();
                    for (int i = 0; i < detectors.Size; i++){
                        if (traces[i].Value) {
                            detectionModes[(Detector)detectors[i].Value] = true;
                        }
                    }
                    m_request.NumDetectors = detectionModes.Count;
                    // Fills up to three detector slots in order and stops at the first missing
                    // entry; with no updated traces the count becomes 0 and no slot is written.
                    var iter = detectionModes.GetEnumerator();
                    //set each of the detector mode
                    if (iter.MoveNext())
                    {
                        m_request.DetectorMode1 = ConvertDetectorType((Detector)iter.Key);
                    }
                    else { return; }
                    
                    if (iter.MoveNext())
                    {
                        m_request.DetectorMode2 = ConvertDetectorType((Detector)iter.Key);
                    }
                    else { return; }

                    if (iter.MoveNext())
                    {
                        m_request.DetectorMode3 = ConvertDetectorType((Detector)iter.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the dictionary indexer instead of SafeGet; the as-cast yields null when the stored
        /// object is an array parameter, which sends SetDetectorValue down the array path.
        /// </summary>
        protected virtual IEnumParameter GetDetector()
        {
            return _data["Detector"] as IEnumParameter;
        }

        protected virtual IEnumParameterArray GetDetectorArray()
        {
            return _data["Detector"] as IEnumParameterArray;
        }

        /// <summary>
        /// One boolean per trace; SetDetectorValue uses it to skip traces that are not being
        /// updated.
        /// </summary>
        protected virtual IBooleanParameterArray GetTraceUpdateArray()
        {
            return _data.SafeGet("Trace Update") as IBooleanParameterArray;
        }
                
        /// <summary>
        /// Only the request's first video bandwidth field is set.
        /// </summary>
        protected virtual void SetVbwValue(){
            IFrequencyParameter vbw = _data.SafeGet("Video Bandwidth") as IFrequencyParameter;
            if (vbw != null){
                m_request.VideoBW1 = vbw.Value;
            }
        }

        /// <summary>
        /// The enum behind this parameter can be either FilterType or RbwShape, so the runtime type
        /// of its value picks which switch applies. Both Kaiser-Bessel variants collapse to a
        /// single request type; unlisted values or any other enum type leave RBWType unchanged.
        /// </summary>
        protected virtual void SetRbwShapeValue(){
            IEnumParameter rbwShape = _data.SafeGet("Resolution Bandwidth Shape") as IEnumParameter;
            if (rbwShape != null){
                Type rbwShapeType = ((IDataObject)rbwShape).Value.GetType();
                if (rbwShapeType == typeof(FilterType))
                {
                    switch ((FilterType)((IDataObject)rbwShape).Value){
                        case FilterType.Gaussian:
                            m_request.RBWType = RBWType.Gaussian;
                            break;
                        case FilterType.Flattop:
                            m_request.RBWType = RBWType.Flattop;
                            break;
                        default:
                            break;
                    }
                }
                else if (rbwShapeType == typeof(RbwShape))
                {
                    switch ((RbwShape)((IDataObject)rbwShape).Value)
                    {
                        case RbwShape.Gaussian:
                            m_request.RBWType = RBWType.Gaussian;
                            break;
                        case RbwShape.Flattop:
                            m_request.RBWType = RBWType.Flattop;
                            break;
                        case RbwShape.KaiserBessel_30dB:
                        case RbwShape.KaiserBessel_44dB:
                            m_request.RBWType = RBWType.KaiserBessel;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Prefers AcpResolutionBandwidthHW and falls back to "Resolution Band Width" only when the
        /// first lookup does not give a frequency parameter.
        /// </summary>
        protected virtual void SetRbwValue(){
            IFrequencyParameter rBWHW = _data["AcpResolutionBandwidthHW"] as IFrequencyParameter;
            if (rBWHW == null){
                rBWHW = _data["Resolution Band Width"] as IFrequencyParameter;
            }
            if (rBWHW != null){
                m_request.ResolutionBW = rBWHW.Value;
            }
        }

        /// <summary>
        /// Translates the selected gate method into the request's naming: no GateMethod parameter
        /// means swept, Analog maps to fft and DigitalNormal to swept; any other value leaves the
        /// request's GateMethod as it was.
        /// </summary>
        protected void SetGateMethodValue(){
            IEnumParameter gateMethod = _data["GateMethod"] as IEnumParameter;
            if (gateMethod == null){
                m_request.GateMethod = Agilent.Physics.GateMethod.swept;
                return;
            }
            Agilent.Physics.GateMethod preSelectGateMethod = (Agilent.Physics.GateMethod)gateMethod.Value;
            switch (preSelectGateMethod)
            {
                case Agilent.Physics.GateMethod.Analog:
                    m_request.GateMethod = Agilent.Physics.GateMethod.fft;
                    break;
                case Agilent.Physics.GateMethod.DigitalNormal:
                    m_request.GateMethod = Agilent.Physics.GateMethod.swept;
                    break;
                // in swept buckets, there is no difference between DigitalHighSpeed and adc method. 
                case Agilent.Physics.GateMethod.DigitalHighSpeed:
                    m_request.GateMethod = Agilent.Physics.GateMethod.adc;
                    break;
            }
        }

        /// <summary>
        /// Edge gating maps to the auto gate type and Level to mask; other values and a missing
        /// parameter leave GateType unchanged.
        /// </summary>
        protected void SetGateControlValue(){
            IEnumParameter gateControl = _data.SafeGet("GateControl") as IEnumParameter;
            // This should matches with the received signal input
            if (gateControl != null){
                switch ((GateControl)gateControl.Value){
                    case GateControl.Edge:
                        m_request.GateType = Agilent.Physics.GateType.auto;
                        break;
                    case GateControl.Level:
                        m_request.GateType = Agilent.Physics.GateType.mask;
                        break;
                }
            }
        }

        protected void SetGateDelayValue(){
            ITimeParameter gateDelay = _data.SafeGet("GateDelay") as ITimeParameter;
            if (gateDelay != null){
                m_request.GateDelay = gateDelay.Value;
            }
        }

        /// <summary>
        /// The gate length is stored in the request's GateDuration field.
        /// </summary>
        protected void SetGateLengthValue(){
            ITimeParameter gateLength = _data.SafeGet("GateLength") as ITimeParameter;
            if (gateLength != null){
                m_request.GateDuration = gateLength.Value;
            }
        }

        // set lo mode
        private void SetLoModeValue(){
            // Phase noise option used when the Phase Noise Opt parameter is absent.
            const int defaultPhaseNoiseOpt = 3;
            int phaseNoiseOpt = defaultPhaseNoiseOpt;
            IIntParameter nodeData = _data["Phase Noise Opt"] as IIntParameter;
            if (nodeData != null){
                phaseNoiseOpt = nodeData.Value;
            }

            // The LO mode is set only when both the platform database and Span exist; the database
            // must then hold an ILoMapping under LOMapping, because that cast and call are not
            // checked.
            Hashtable obj = _data.SafeGet("PlatformDatabase") as Hashtable;
            if (obj != null){

                IFrequencyParameter freq = _data.SafeGet("Span") as IFrequencyParameter;
                if (freq != null) {
                    ILoMapping loMapping = (ILoMapping)obj["LOMapping"];
                    // The frequency passed to the mapping is the span, not the center frequency;
                    // the fourth argument is NaN.
                    m_request.LOMode = loMapping.Mapping(phaseNoiseOpt, AcquisitionTech.Discrete, freq.Value, double.NaN, PNOMappingTable.LO);
                }
            }
        }

        /// <summary>
        /// Several detectors have no distinct request mode: Normal, PositivePeak and Average all
        /// become Normal. Unlisted values fall through to a cast of the underlying integer, which
        /// gives a meaningful mode only where both enums share that number.
        /// </summary>
        private MAC.PhysicsEnums.DetectorMode ConvertDetectorType(Detector input)
        {
            switch(input)
            {
                case Detector.Normal:
                case Detector.PositivePeak:
                case Detector.Average:
                    return DetectorMode.Normal;
                case Detector.Sample:
                    return DetectorMode.Sample;
                case Detector.RmsAverage:
                    return DetectorMode.RmsAverage;
                case Detector.NegativePeak:
                    return DetectorMode.NegativePeak;
                case Detector.QuasiPeak:
                    return DetectorMode.QuasiPeak;
                case Detector.Cispr_AVG:
                    return DetectorMode.CispAvg;
            }
            return (MAC.PhysicsEnums.DetectorMode)input;
        }
    }
}
