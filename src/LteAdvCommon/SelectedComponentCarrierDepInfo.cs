/*
 * Enables only the selected-carrier enum members whose value is below NumComponentCarriers. The
 * check runs on first change and on every adjustment, so picking 2 carriers leaves members 0 and 1
 * selectable.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class SelectedComponentCarrierDepInfo : ComponentCarrierCommonDepInfo
    {
        public SelectedComponentCarrierDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IEnumParameter>("SelectedComponentCarrier"), dict)
        {
        }

        /// <summary>
        /// This overload targets the enum named by key and also calls ConnectDataTouchedEvent,
        /// which the default constructor does not.
        /// </summary>
        public SelectedComponentCarrierDepInfo(IDataDictionary dict, string key) :
            base(dict.SafeGet<IEnumParameter>(key), dict)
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

        void LimitCheck()
        {
            IIntParameter numCCParam = _data.SafeGet<IIntParameter>("NumComponentCarriers");
            SetCarrierState((IEnumParameter)ExternalObject, numCCParam.Value);
        }
    }
}
