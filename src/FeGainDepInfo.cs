/*
 * Wraps the front-end gain value and the gain mode as dependencies. The mode is forced back to its
 * default when the hardware cannot support the chosen setting. A measurement restart on gain
 * changes happens only when the change matters for the current mode.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements
{
    public class FeGainDepInfo : DataObjDepInfo
    {
        public FeGainDepInfo(IDataDictionary info)
            : base(info["FrontEnd Gain"], info, (Type[])null, (string)null)
        {
        }
    }

    public class FeGainModeDepInfo : DataObjDepInfo
    {
        public FeGainModeDepInfo(IDataDictionary info)
            : base(info["FrontEnd Gain Mode"], info, (Type[])null, (string)null)
        {
        }
        public override void Adjust()
        {
            // The base adjustment runs first; the checks below can then override the mode.
            base.Adjust();
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                // When RF input power ranging is available, Off is not accepted and is replaced by
                // the parameter's default value.
                if ((ManualAutoOff)_externalObj.Value == ManualAutoOff.Off)
                {
                    _externalObj.Value = _externalObj.DefaultValue;
                    return;
                }
            }
            else
            {
                // Without ranging, Auto is kept only if automatic front-end gain is available;
                // otherwise it is reset to the default.
                if (!IoUtils.AutoFeGainAvailable())
                {
                    if ((ManualAutoOff)_externalObj.Value == ManualAutoOff.Auto)
                    {
                        _externalObj.Value = _externalObj.DefaultValue;
                    }
                }
            }
        }
    }

    public class FeGainAbortAndRestartDepInfo : GeneralAbortAndRestartDepInfo
    {
        private IEnumParameter m_FeGainMode;

        public FeGainAbortAndRestartDepInfo(
            IDataDictionary dict,
            BriroDor.Application.IMeasurement meas,
            Type[] superiors)
            : base(meas, superiors)
        {
            m_FeGainMode = dict.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
        }

        public FeGainAbortAndRestartDepInfo(
            IDataDictionary dict,
            BriroDor.Application.IMeasurement meas,
            string[] superiors)
            : base(meas, superiors)
        {
            m_FeGainMode = dict.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
        }

        public override void Adjust()
        {
            // FE gain is relevent to this dependency only when it's configured to manual.
            DependencyInfo Instigator = _dependencyResolver.Instigator;
            // A change to the gain value leads to the base Adjust only while the mode is Manual,
            // and any change to the mode itself always does. Other instigators do nothing here.
            if (((Instigator as FeGainDepInfo) !=null &&
                (ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Manual) ||
                 (Instigator as FeGainModeDepInfo) !=null )
            {
                base.Adjust();
            }
        }
    }
}
