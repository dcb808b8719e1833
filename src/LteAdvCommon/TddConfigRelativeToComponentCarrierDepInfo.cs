/*
 * Limits the "TddConfigRelativeToComponentCarrier" enum to members whose value is below the
 * carrier count, rechecking on first change and on each adjustment. For example, with 1 carrier
 * only member 0 stays enabled.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class TddConfigRelativeToComponentCarrierDepInfo : ComponentCarrierCommonDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TddConfigRelativeToComponentCarrierDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameter>("TddConfigRelativeToComponentCarrier"), dict)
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
            IIntParameter numCCParam = _data.SafeGet<IIntParameter>("NumComponentCarriers");
            SetCarrierState((IEnumParameter)ExternalObject, numCCParam.Value);
        }
    }
}
