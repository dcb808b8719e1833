/*
 * Drives the ACP detector from the measurement method held in the data dictionary. The base class
 * is given RMS as the detector's default and DetectorAutoDepInfo and AcpMethodDepInfo as
 * dependents. FirstChange runs the base logic, then pulls the detector back to RMS if Fast Power
 * is selected and the detector is neither RMS nor Positive. Adjust also runs the base logic first.
 * It then enables or disables the detector per method and applies the same RMS rule for Fast
 * Power.
 */
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.AclrEnum;
using BriroDor.Types;
using Agilent.SAPhysics.Interfaces17;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Dependents: GateCtlPolarity, DetectorAuto, CouplingRatio, KsfUnits.
    /// </summary>
    public class AcpDetectorDepInfo : DetectorSOAppsDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the AcpDetectorDepInfo class.
        /// </summary>
        public AcpDetectorDepInfo(IDataDictionary dic)
            : base(dic.SafeGet("Detector") as IEnumParameter, dic.SafeGet("Detector Auto") as IBooleanParameter, Detector.RMS, typeof(DetectorAutoDepInfo), typeof(AcpMethodDepInfo))
        {
            // Kept so FirstChange and Adjust can look up AcpMeasurementMethod on each call rather
            // than holding it.
            _data = dic;
        }

        ///<summary>
        ///See <see cref="BaseInstigatorDepInfo.FirstChange()"/>
        ///</summary>
        public override void FirstChange()
        {
            base.FirstChange();
            //When method is changed, set detector to rms if it is not pos or rms
            var meas = _data.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            var det = _externalObj as IEnumParameter;
            // Fast Power accepts only RMS or Positive; any other detector becomes RMS.
            if ((MeasurementMethod)meas.Value == MeasurementMethod.FastPower &&
                  (Detector)det.Value != Detector.RMS &&
                  (Detector)det.Value != Detector.Positive)
            {
                det.Value = Detector.RMS;
            }
        }

        ///<summary>
        ///See <see cref="BaseInstigatorDepInfo.Adjust()"/>
        ///</summary>
        public override void Adjust()
        {
            base.Adjust();
            IEnumParameter measMethod = _data.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            IEnumParameter detector = _externalObj as IEnumParameter;

            // Either lookup failing leaves the detector's enabled state and value untouched.
            if ((measMethod != null) && (detector != null))
            {
                switch ((MeasurementMethod)measMethod.Value)
                {
                    case MeasurementMethod.IBW:
                    case MeasurementMethod.IBWRange:
                        detector.Enabled = true;
                        break;

                    // Fast and RBW lock the detector and attach the setting-not-available message
                    // shown when it is disabled.
                    case MeasurementMethod.Fast:
                    case MeasurementMethod.RBW:
                        detector.Enabled = false;
                        detector.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.SETTING_NOT_AVAILABLE);

                        break;

                    // Fast Power re-enables the detector and repeats the FirstChange RMS rule, so
                    // the value stays valid even when only Adjust runs.
                    case MeasurementMethod.FastPower:
                        detector.Enabled = true;
                        if ((Detector)detector.Value != Detector.RMS && (Detector)detector.Value != Detector.Positive)
                        {
                            detector.Value = Detector.RMS;
                        }
                        // A method not listed here leaves the detector's enabled state and value
                        // unchanged.
                        break;
                }
            }
        }
    }
}
