using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Dependency info for the protocol frame aligned delay; the touch event also calls FirstChange
    /// on touch gestures.
    /// </summary>
    public class ProtocolFrameDelayDepInfo : DataObjDepInfo
    {
        public ProtocolFrameDelayDepInfo(IDataDictionary dict) :
            base(dict["Protocol FrameAligned Event Delay"], dict, m_sups, null)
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
            IBooleanParameter ps = _data.SafeGet<IBooleanParameter>("Protocol FrameAligned Event Delay State");
            // Editing the delay switches it on before the negative delay check runs.
            ps.Value = true;

            TriggerDelayDepInfo.CheckNegDelay(_data, _externalObj);
        }
    }
}
