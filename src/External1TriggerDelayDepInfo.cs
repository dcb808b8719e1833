using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Dependency info for the External 1 trigger delay, with an extra block on negative delay in
    /// one ACP case.
    /// </summary>
    public class External1TriggerDelayDepInfo : DataObjDepInfo
    {
        public External1TriggerDelayDepInfo(IDataDictionary dict) :
            base(dict["External1 Trigger Delay"], dict, m_sups, null)
        {
            ConnectDataTouchedEvent();
        }
        static Type[] m_sups = new Type[] { };

        // Called when the dialog that contains this value is activated and "touched"
        //  Such as when the dialog is in focus and an axis key is pressed.
        //  This is a way to implement a "first changed" behavior in cases where there are
        //   explicit Reset buttons or other "touch change" gestures
        public override void FirstChange()
        {
            base.FirstChange();
            var h = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            var modelStr = InstrumentServiceProvider.GetService<ISystemApplication>().Model;
            // The model compare ignores case. The extra check applies only to M90XA models that
            // have stepped buckets.
            if (modelStr.ToUpper().StartsWith("M90XA") && h.SafeGet<bool>("SteppedBucketsAvailable"))
            {
                var appcon = InstrumentServiceProvider.GetService<IApplicationContainer>();
                BriroDor.Application.IApplication app = null;
                if (appcon != null)
                {
                    app = appcon.CurrentApplication as BriroDor.Application.IApplication;
                }
                // With no application container or no current application, the ACP check is
                // skipped.
                if (app != null && app.CurrentMeasurement.Name == "ACP")
                {
                    var f1 = _data.SafeGet<IEnumParameter>("AcpMeasurementMethod");
                    // A negative delay under the fast power ACP method puts the old value back and
                    // returns early, so the delay state is left as it was.
                    if ((MAC.AclrEnum.MeasurementMethod)f1.Value == MAC.AclrEnum.MeasurementMethod.WaitFastPower && ((ITimeParameter)_externalObj).Value < 0.0)
                    {
                        var messageServer = InstrumentServiceProvider.GetService<IMessageService>();
                        messageServer.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.EXECUTION_SETTING_CONFLICT,"Neg. Trig Delay Unavaiable in FastPower");
                        _externalObj.Value = _externalObj.PreviousValue;
                        return;
                    }
                }
            }
            IBooleanParameter ps = _data.SafeGet<IBooleanParameter>("External1 Trigger Delay State");
            // Reached only when the delay is accepted; the delay is then switched on before the
            // shared negative delay check.
            ps.Value = true;

            TriggerDelayDepInfo.CheckNegDelay(_data, _externalObj);
        }
    }
}
