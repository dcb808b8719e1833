/*
 * Keeps the "Auto Range For CC" enum parameter consistent with the NumComponentCarriers integer
 * parameter. Adjust first resets a selection that names a carrier past the current count back to
 * CC0, then enables the CC1 to CC4 entries only for carriers that exist. The type array handed to
 * the base constructor names NumberOfComponentCarriersDepInfo as this dependency's superior.
 */
using Common;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.InstInterfaces;
#region <using productID="Modified">
using System;
using BriroDor.PlatformDatabase;
#endregion
#region <using productID="Inserted">
#endregion

namespace BriroDor.Measurements.LteAdvCevm
{
    /// <summary>
    /// Auto-range dependency
    /// </summary>
    public class AutoRangeForCCDepInfo : DataObjDepInfo
    {
        //////////////////////////////////////////////////////////////////
        // Private Members
        //////////////////////////////////////////////////////////////////
        private IEnumParameter _autoRangeForCC;
        private IIntParameter _numCC;

        //////////////////////////////////////////////////////////////////
        // Standard Interface
        //////////////////////////////////////////////////////////////////

        /// <summary>
        /// AutoRange Constructor
        /// </summary>
        /// <param name="data">The DataDictionary</param>
        public AutoRangeForCCDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Auto Range For CC"), data, _superiors)
        {
            _autoRangeForCC = data.SafeGet<IEnumParameter>("Auto Range For CC");
            _numCC = data.SafeGet<IIntParameter>("NumComponentCarriers");
            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// Adjust Method
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // The selection's integer value is treated as a carrier index and must not exceed
            // NumComponentCarriers - 1; All is exempt. For example, with 2 carriers, a selection
            // whose value is 3 exceeds 1 and falls back to CC0.
            if ((LteAdvExtendedCarrier)_autoRangeForCC.Value != LteAdvExtendedCarrier.All && (int)_autoRangeForCC.Value > _numCC.Value - 1)
            {
                _autoRangeForCC.Value = LteAdvExtendedCarrier.CC0;
            }

            EnumMemberInfo cc1EnumMemInfo = _autoRangeForCC.GetEnumMemberInfo(LteAdvExtendedCarrier.CC1);
            EnumMemberInfo cc2EnumMemInfo = _autoRangeForCC.GetEnumMemberInfo(LteAdvExtendedCarrier.CC2);
            EnumMemberInfo cc3EnumMemInfo = _autoRangeForCC.GetEnumMemberInfo(LteAdvExtendedCarrier.CC3);
            EnumMemberInfo cc4EnumMemInfo = _autoRangeForCC.GetEnumMemberInfo(LteAdvExtendedCarrier.CC4);

            // With 3 carriers, CC1 and CC2 are enabled and CC3 and CC4 are disabled; CC0 and All
            // are left as they are.
            cc1EnumMemInfo.Enabled = _numCC.Value > 1;
            cc2EnumMemInfo.Enabled = _numCC.Value > 2;
            cc3EnumMemInfo.Enabled = _numCC.Value > 3;
            cc4EnumMemInfo.Enabled = _numCC.Value > 4;
        }
        /// <summary>
        /// Static, so it is already set when the constructor's base call reads it.
        /// </summary>
        private static Type[] _superiors = {typeof (LteAdvCommon.NumberOfComponentCarriersDepInfo)};
    }
}
