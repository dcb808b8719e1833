using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;

namespace BriroDor.GPSA
{
    /// <summary>
    /// for working with detector params in specific measurement
    /// </summary>
    public class DetectorParamGroup
    {
        IMeasurement _measurement;
        IDataDictionary _data;
        IEnumParameterArray _detectorFunction;
        IBooleanParameterArray _detectorAuto;
        ImmediateAction _detectorAveragePreset;
        ImmediateAction _detectorSamplePreset;
        ImmediateAction _detectorAutoAllTraces;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="meas"></param>
        public DetectorParamGroup(IMeasurement meas)
        {
            _measurement = meas;
            _data = meas.DataDictionary;
            // Keys must match the names DetectorParamFactory gives these entries; "Detector" and
            // "Detector Auto" are arrays with one element per trace.
            _detectorFunction = _data.SafeGet<IEnumParameterArray>("Detector");
            _detectorAuto = _data.SafeGet<IBooleanParameterArray>("Detector Auto");
            // These three actions are created by DetectorParamFactory and get their callbacks from
            // DetectorFunctionality, so both must have run for invoking them to do anything here.
            _detectorAveragePreset = _data.SafeGet<ImmediateAction>("DetectorAveragePreset");
            _detectorSamplePreset = _data.SafeGet<ImmediateAction>("DetectorSamplePreset");
            _detectorAutoAllTraces = _data.SafeGet<ImmediateAction>("DetectorAutoAllTraces");
        }

        /// <summary>
        /// allows getting and setting of this group's detector function Ienumparam
        /// </summary>
        public IEnumParameterArray DetectorFunction
        {
            // Returns the shared array from the dictionary, so changes made through it are seen by
            // every other holder of the same entry.
            get { return _detectorFunction; }
        }

        /// <summary>
        /// allows getting and setting of this group's detector Auto IBoolParam
        /// </summary>
        public IBooleanParameterArray DetectorAuto
        {
            get { return _detectorAuto; }
        }
        /// <summary>
        /// command preset command to be used for sweeping detector params
        /// </summary>
        public ImmediateAction AveragePreset
        {
            get { return _detectorAveragePreset; }
        }

        /// <summary>
        /// command preset command to be used for sweeping detector params
        /// </summary>
        public ImmediateAction SamplePreset
        {
            get { return _detectorSamplePreset; }
        }

        /// <summary>
        /// immediate command to auto all detector traces
        /// </summary>
        public ImmediateAction AutoAllTraces
        {
            // Invoking it sets every trace's detector auto flag to true.
            get { return _detectorAutoAllTraces; }
        }
    }
}
