/*
 * Maps the legacy single-value detector and detector auto parameters onto the per-trace detector
 * arrays and back. On a legacy change the value is written to every trace; on adjust, trace 0 is
 * copied back to the legacy parameter. A shim with no object only declares DetectorDepInfo as a
 * superior, and the restart info only connects the data-touched event.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Measurements;
using Common.DR;
using Keysight.SA.Data;
using EmcStandard = BriroDor.Types.EmcStandard;

namespace BriroDor.GPSA.Deps
{
    public class DetectorLegeacyDepInfo : DataObjDepInfo
    {
        public DetectorLegeacyDepInfo(IDataDictionary info)
			: base((IEnumParameter)info["LegacyDetector"], info, _sups)
        {
            _detector = _data.SafeGet<IEnumParameterArray>("Detector");
            _detectorAuto = _data.SafeGet<IBooleanParameterArray>("Detector Auto");
            _restart = _data.SafeGet<IBooleanParameter>("DetectorRestart");
            // EMC availability comes from the platform database, but an EMCSupportAvail entry
            // found directly in the dictionary overrides it.
            Hashtable platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");
            _emcAvail = (bool)platformDatabase["EMCSupportAvail"];
            object data = _data["EMCSupportAvail"];
            if (data != null)
                _emcAvail = (bool)data;
            this.ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            base.FirstChange();

            Detector det = (Detector)_externalObj.Value;

            // Negative and positive peak are not kept as chosen: both become sample, and when EMC
            // support is available they select the CISPR or MIL standard respectively.
            if (det == Detector.DetectorNegPeak)
            {
                det = Detector.DetectorSample;

                if (_emcAvail)
                {
                    IEnumParameter emcStdMode = _data.SafeGet<IEnumParameter>(Names.EmcStandard);
                    emcStdMode.Value = EmcStandard.EmcCispr;
                }

            }
            else if (det == Detector.DetectorPosPeak)
            {
                det = Detector.DetectorSample;

                if (_emcAvail)
                {
                    IEnumParameter emcStdMode = _data.SafeGet<IEnumParameter>(Names.EmcStandard);
                    emcStdMode.Value = EmcStandard.EmcMil;
                }

            }

            // Every trace gets the same detector and has auto turned off.
            for (int ii = 0; ii < _detector.Size; ii++)
            {
                _detectorAuto[ii].Value = false;
                _detector[ii].Value = det;
            }

            // The restart flag is set only after all traces have been written.
            _restart.Value = true;
        }

        public override void Adjust()
        {
            base.Adjust();
            // Only trace 0 is copied back, so detectors that differ on other traces are not
            // reflected in the legacy parameter.
            _externalObj.Value = _detector[0].Value;
        }

        private IEnumParameterArray _detector;
        private IBooleanParameterArray _detectorAuto;
        private IBooleanParameter _restart;
        private bool _emcAvail;
        private static Type[] _sups = { typeof(DetectorDepInfo) };
    }

    public class DetectorAutoLegacyDepInfo : DataObjDepInfo
    {
        public DetectorAutoLegacyDepInfo(IDataDictionary info)
            : base(info["LegacyDetectorAuto"], info, _sups)
        {
            _detectorAuto = _data.SafeGet<IBooleanParameterArray>("Detector Auto");
            _legacyAuto = _data.SafeGet<IBooleanParameter>("LegacyDetectorAuto");

            this.ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            base.FirstChange();

            bool autoState = _legacyAuto.Value;
            // The legacy auto state is written to every trace.
            for (int ii = 0; ii < _detectorAuto.Size; ii++)
            {
                _detectorAuto[ii].Value = autoState;
            }
        }

        public override void Adjust()
        {
            base.Adjust();

            bool autoState = _detectorAuto[0].Value;
            // Writes only when the value differs, so an unchanged auto state causes no change on
            // the legacy parameter.
            if (autoState != _legacyAuto.Value)
            {
                _legacyAuto.Value = autoState;
            }
        }

        private IBooleanParameterArray _detectorAuto;
        private IBooleanParameter _legacyAuto;
        private static Type[] _sups = { typeof(DetectorAutoDepInfo) };
    }


    //fake a dependency between these two so the app does the detector auto
    //first.  Detector auto cannot adjust the detector, but the detector
    //ordering matters when the legacy detector "chagnes" the detector
    //because they share the same variable, only one arrives on the "changed".
    public class DetectorOrderingShimDepInfo : DependencyInfo
    {
        public DetectorOrderingShimDepInfo(IDataDictionary dict)
            : base(s_sups)
        {
        }

        private static string[] s_sups = { typeof(DetectorDepInfo).Name };
    }

    /// <summary>
    /// Only connects the data-touched event and passes an empty superior list; it has no adjust
    /// logic of its own.
    /// </summary>
    class DetectorRestartDepInfo : DataObjDepInfo
    {
        public DetectorRestartDepInfo(IDataDictionary info)
            : base(info["DetectorRestart"], info, _sups)
        {
            this.ConnectDataTouchedEvent();
        }

        static Type[] _sups = { };
    }
}
