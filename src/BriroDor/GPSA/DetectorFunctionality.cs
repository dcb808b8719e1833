/*
 * Binds three ImmediateAction entries from the state dictionary to methods that rewrite detector
 * settings. Two of them are presets that put fixed detectors on the first three traces and set
 * those traces to Clear. The third turns detector auto on for every trace. The actions must
 * already be in the dictionary when this object is built, as DetectorParamFactory adds them. The
 * arrays are looked up again on each call, so the current dictionary entries are used.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.GPSA
{
	/// <summary>
	/// This class holds functionality for the detector.
	/// </summary>
	public class DetectorFunctionality
    {
        private IDataDictionary _state;

        public DetectorFunctionality(IDataDictionary state)
        {
            _state = state;
            ImmediateAction avgPreset = _state.SafeGet<ImmediateAction>("DetectorAveragePreset");
            avgPreset.CallbackDelegate = new Action(DoDetectorAveragePreset);

            ImmediateAction samplePreset = _state.SafeGet<ImmediateAction>("DetectorSamplePreset");
            samplePreset.CallbackDelegate = new Action(DoDetectorSamplePreset);

            ImmediateAction detAuto = _state.SafeGet<ImmediateAction>("DetectorAutoAllTraces");
            detAuto.CallbackDelegate = new Action(DoDetectorAutoAllTraces);
        }

		public void DoDetectorAveragePreset()
        {
            IEnumParameterArray detector = _state.SafeGet<IEnumParameterArray>("Detector");
            // Indices 0 to 2 are written directly, so both the Detector and Trace Type arrays need
            // at least three elements.
            detector[0].Value = Types.Detector.Average;
            detector[1].Value = Types.Detector.Minimum;
            detector[2].Value = Types.Detector.Maximum;

            IEnumParameterArray trc = _state.SafeGet<IEnumParameterArray>("Trace Type");
            trc[0].Value = TraceType.Clear;
            trc[1].Value = TraceType.Clear;
            trc[2].Value = TraceType.Clear;

        }
        
		public void DoDetectorSamplePreset()
        {
            IEnumParameterArray detector = _state.SafeGet<IEnumParameterArray>("Detector");
            detector[0].Value = Types.Detector.Average;
            // This is the only difference from the average preset: trace 1 gets NormalSample
            // instead of Minimum.
            detector[1].Value = Types.Detector.NormalSample;
            detector[2].Value = Types.Detector.Maximum;

            IEnumParameterArray trc = _state.SafeGet<IEnumParameterArray>("Trace Type");
            trc[0].Value = TraceType.Clear;
            trc[1].Value = TraceType.Clear;
            trc[2].Value = TraceType.Clear;
        }
        
		public void DoDetectorAutoAllTraces()
        {
            IBooleanParameterArray detAuto = _state.SafeGet<IBooleanParameterArray>("Detector Auto");
            // The loop runs to Size, so it covers however many traces the array holds, and does
            // nothing when Size is zero.
            for (int i = 0; i < detAuto.Size; i++)
            {
                detAuto[i].Value = true;
            }
        }
	}
}
