/*
 * Limits the "AllocationBreakPoint" enum to members whose numeric value is below the current
 * component carrier count, and repeats the check on first change and on every adjustment.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class AllocationBreakPointDepInfo : ComponentCarrierCommonDepInfo
    {
        public AllocationBreakPointDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IEnumParameter>("AllocationBreakPoint"), dict)
        {
        }

        public override void FirstChange()
        {
            LimitCheck();
        }

        public override void Adjust()
        {
            LimitCheck();
        }

        void LimitCheck()
        {
            // The count is read on each call. For example, a count of 3 leaves members 0–2 enabled
            // and disables the rest.
            IIntParameter numCCParam = _data.SafeGet<IIntParameter>("NumComponentCarriers");
            SetCarrierState((IEnumParameter)ExternalObject, numCCParam.Value);
        }
    }
}
