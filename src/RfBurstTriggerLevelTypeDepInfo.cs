/*
 * Blocks the relative RF burst trigger level type in measurements that do not support it. The
 * constructor reads the support flag from the dictionary. After the base handling, FirstChange
 * posts a setting-conflict error and forces the type back to Absolute when Relative is chosen
 * without support.
 */
#region

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;

#endregion

namespace BriroDor.Measurements
{
    public class RfBurstTriggerLevelTypeDepInfo : DataObjDepInfo
    {
        bool m_measurementSupportsRel = true;

        public RfBurstTriggerLevelTypeDepInfo(IDataDictionary dict) :
            base(dict["RFBurst Trigger Level Type"], dict, m_sups, null)
        {
            // The field starts as true but is always overwritten here, and the unboxing cast
            // throws if the entry is not a boolean.
            m_measurementSupportsRel = (bool)dict["RFBurst Trigger Rel Available"];
        }

        public override void FirstChange()
        {
            base.FirstChange();
            var lt = (RfBurstTriggerLevelType)_externalObj.Value;
            if (lt == RfBurstTriggerLevelType.Relative && m_measurementSupportsRel == false)
            {
                var s = InstrumentServiceProvider.GetService<IMessageService>();
                s.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.EXECUTION_SETTING_CONFLICT, ResourceCatalog.files.Common.CommonResources.VsaStringTable_MeasurementNotAvailable);
                _externalObj.Value = RfBurstTriggerLevelType.Absolute;
            }
        }

        static System.Type[] m_sups = new System.Type[] { };
    }
}
