/*
 * Applies to the TddConfigRelativeToComponentCarrier enum the same carrier-count check as
 * SelectedComponentCarrierDepInfo: first change and adjust both pass NumComponentCarriers and
 * false to the base SetCarrierState. Unlike that class, it never calls ConnectDataTouchedEvent.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NR5GCommon
{
    public class TddConfigRelativeToComponentCarrierDepInfo : ComponentCarrierCommonDepInfo
    {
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

        private void LimitCheck()
        {
            var numComponentCarriers = _data.SafeGet<IIntParameter>("NumComponentCarriers");
            SetCarrierState((IEnumParameter)ExternalObject, numComponentCarriers.Value, false);
        }
    }
}
