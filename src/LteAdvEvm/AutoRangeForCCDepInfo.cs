/*
 * Keeps the "Auto Range For CC" choice consistent with the number of component carriers.
 * NumberOfComponentCarriersDepInfo is declared as its superior, so a change to the carrier count
 * re-runs Adjust. Adjust first moves a single-carrier choice that is out of range back to CC0. It
 * then enables each of CC1–CC4 only when that many carriers exist.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class AutoRangeForCCDepInfo : DataObjDepInfo
    {
        private IEnumParameter _autoRangeForCC;
        private IIntParameter _numCC;
        public AutoRangeForCCDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("Auto Range For CC"), data, _superiors)
        {
            _autoRangeForCC = data.SafeGet<IEnumParameter>("Auto Range For CC");
            _numCC = data.SafeGet<IIntParameter>("NumComponentCarriers");

            ConnectDataTouchedEvent();
        }

        public override void Adjust()
        {
            base.Adjust();

            // "All" is always valid, so it is kept whatever the carrier count is.
            if ((LteAdvExtendedCarrier)_autoRangeForCC.Value != LteAdvExtendedCarrier.All)
            {
                // The enum value is cast to int and used as a carrier index. For example, with 2
                // carriers any value above 1 is reset to CC0.
                if ((int)_autoRangeForCC.Value > _numCC.Value - 1)
                    _autoRangeForCC.Value = LteAdvExtendedCarrier.CC0;
            }

            EnumMemberInfo CC1 = _autoRangeForCC.GetEnumMemberInfo(LteAdvExtendedCarrier.CC1);
            EnumMemberInfo CC2 = _autoRangeForCC.GetEnumMemberInfo(LteAdvExtendedCarrier.CC2);
            EnumMemberInfo CC3 = _autoRangeForCC.GetEnumMemberInfo(LteAdvExtendedCarrier.CC3);
            EnumMemberInfo CC4 = _autoRangeForCC.GetEnumMemberInfo(LteAdvExtendedCarrier.CC4);

            // Loading and (re)checking # CC's must occur before this method.
            CC1.Enabled = _numCC.Value > 1;
            CC2.Enabled = _numCC.Value > 2;
            CC3.Enabled = _numCC.Value > 3;
            CC4.Enabled = _numCC.Value > 4;
        }

        /// <summary>
        /// This static array is initialized before any instance exists, so it is ready when the
        /// constructor passes it to the base class as the superior list.
        /// </summary>
        private static System.Type[] _superiors =
            new System.Type[] { typeof(LteAdvCommon.NumberOfComponentCarriersDepInfo) };
    }
}
