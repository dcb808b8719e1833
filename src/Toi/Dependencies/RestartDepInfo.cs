/*
 * Restarts the measurement when any of a long list of setup dependencies changes, or when the
 * centre frequency itself is changed. Before restarting, it sets an optional DirtyMarker flag. The
 * restart is skipped while InternalStateSetting is true, but the marker is still set.
 */
using System;
using System.Linq;
using BriroDor.Application;
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using Keysight.SA.Data;
using BriroDor.Types;
using Common.DR;

namespace BriroDor.Measurements.Toi.Dependencies
{
    public class RestartDepInfo : DataObjDepInfo
    {
        static string[] superiors = new string[]
        {
            typeof(ForceRestartDepInfo).Name,
            typeof(RefLevelOffsetDepInfo).Name,
            typeof(RefLevelOffsetStateDepInfo).Name,
            typeof(MAttenDepInfo).Name,
            typeof(ElecAttenDepInfo).Name,
            typeof(InternalPreampOnOffDepInfo).Name,
            typeof(InternalPreampBandDepInfo).Name,
            typeof(RbwDepInfo).Name,
            typeof(VbwDepInfo).Name,
            typeof(CenterFreqDepInfo).Name,
            "Lower Tone",
            "Upper Tone",
            "Lower Tone Auto",
            "Upper Tone Auto",
            "Average Mode",
            "ZeroSpanMeasurement",
            typeof(ZeroSpanRBWDepInfo).Name,
            typeof(DwellTimeDepInfo).Name,
            "NoiseCorrections",
            typeof(SpanDepInfo).Name,
            typeof(SweepTimeDepInfo).Name,
            "Sweep Points",
            "ForceSimulation",
            "Trace Type",
            "TriggerRestartDepInfo",
            "RefOscDepInfo",
            "ExtFreqRefDepInfo",
            "SignalInputDepInfo",
            "ExtGainPreampDepInfo",
            "InputCouplingDepInfo",
            "CorrectionRestartDepInfo",
            typeof(MicrowavePathControlDepInfo).Name,
            typeof(IfDitheringStateDepInfo).Name,
            typeof(ImageProtectionStateDepInfo).Name,
            typeof(ImageProtectStateDepInfo).Name,
            typeof(ImageProtectDepInfo).Name,
            typeof(RFInputPowerRangeDepInfo).Name,
        };

        IMeasurement m_theMeas;
        IBooleanParameter m_internalSet;

        public RestartDepInfo(IMeasurement meas, IDataDictionary dict) :
         base(dict.SafeGet<IParameter>("Center Frequency"), dict, superiors, "RestartDepInfo")
        {
            m_theMeas = meas;
            m_internalSet = dict.SafeGet<IBooleanParameter>("InternalStateSetting");
        }

        public override void FirstChange()
        {
            // A direct centre frequency change goes through the same restart path as a superior
            // change.
            base.FirstChange();
            Adjust();
        }

        public override void Adjust()
        {
            // Setting the dirty flag on the meas marker keeps the traces from updating
            IBooleanParameter dirtyMarker = _data["DirtyMarker"] as IBooleanParameter;
            if (dirtyMarker != null) dirtyMarker.Value = true;

            // The restart is skipped while internal state is being set, so that a batch of
            // internal writes does not trigger one restart per change.
            if (!m_internalSet.Value)
            {
                m_theMeas.AbortAndRestart();
            }
        }
    }
}
