/*
 * Keeps the SelectedComponentCarrier enum, or the enum under a caller-given key, in step with the
 * carrier count. On both first change and adjust, it calls the base SetCarrierState with
 * NumComponentCarriers and false.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NR5GCommon
{
    public class SelectedComponentCarrierDepInfo : ComponentCarrierCommonDepInfo
    {
        public SelectedComponentCarrierDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameter>("SelectedComponentCarrier"), dict)
        { }

        /// <summary>
        /// Only this constructor calls ConnectDataTouchedEvent; the default-key constructor does
        /// not.
        /// </summary>
        public SelectedComponentCarrierDepInfo(IDataDictionary dict, string key)
            : base(dict.SafeGet<IEnumParameter>(key), dict)
        {
            ConnectDataTouchedEvent();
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
