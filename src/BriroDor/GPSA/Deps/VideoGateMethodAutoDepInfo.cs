/*
 * Chooses the video gate method automatically when its auto flag is on and the gate method is
 * swept. Adjust picks swept only when every updating trace has a normal or composite IQ trace type
 * and a detector other than normal. Any other updating trace makes it pick video. Dependencies are
 * named here by string rather than by type.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using Agilent.Physics;

namespace BriroDor.GPSA.Deps
{
    public class VideoGateMethodAutoDepInfo : DataObjDepInfo
    {
        private static string[] _sups = new string[]{ "DetectorDepInfo",
            "TraceUpdateDepInfo",
            "GateMethodDepInfo",
            "VideoGateMethodDepInfo",
            "TraceTypeDepInfo"
        };
        private IEnumParameterArray _det;
        private IEnumParameter _gateMethod;
        private IEnumParameter _videoGateMethod;
        private IBooleanParameter _videoGateMethodAuto;
        private IBooleanParameterArray _update;
        private IEnumParameterArray _traceType;

        public VideoGateMethodAutoDepInfo(IDataDictionary dict) :
            base((IParameter)dict.SafeGet<IBooleanParameter>("VideoGateMethodAuto"), _sups)
        {
            _videoGateMethod = dict.SafeGet<IEnumParameter>("VideoGateMethod");
            _det = dict.SafeGet<IEnumParameterArray>("Detector");
            _update = dict.SafeGet<IBooleanParameterArray>("Trace Update");
            _gateMethod = dict.SafeGet<IEnumParameter>("GateMethod");
            _videoGateMethodAuto = dict.SafeGet<IBooleanParameter>("VideoGateMethodAuto");
            _traceType = dict.SafeGet<IEnumParameterArray>("Trace Type");
        }

        public override void Adjust()
        {
            // With auto off or a non-swept gate method, the current video gate method is left as
            // it is.
            if (!_videoGateMethodAuto.Value || (GateMethod)_gateMethod.Value != GateMethod.Swept)
            {
                return;
            }

            bool allThreeChecked = true;

            // Traces that are not updating are skipped, and with no updating trace the result is
            // swept; assumes the trace type and update arrays are at least as long as the detector
            // list.
            for (int index = 0; index < _det.Value.Count; index++)
            {
                TraceType traceType = (TraceType)_traceType[index].Value;
                if (_update[index].Value)
                {
                    // Example: a single updating normal-type trace using the normal detector is
                    // enough to pick video.
                    if ((traceType != TraceType.Normal && traceType != TraceType.CompositeIq) ||
                        (Detector)_det[index].Value == Detector.Normal)
                    {
                        allThreeChecked = false;
                        break;
                    }
                }
            }

            if (allThreeChecked)
            {
                _videoGateMethod.Value = VideoGateMethod.Swept;
            }
            else
            {
                _videoGateMethod.Value = VideoGateMethod.Video;
            }
        }
    }
}
