/*
 * Keeps the "Multi-Carrier Active CC Number" integer parameter equal to the active carrier count
 * from LteAdvEntireCarrierInfo. It is re-run when either the component-carrier-count node or the
 * measure-carrier array node changes.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class ActiveCCNumberDepInfo : DataObjDepInfo
    {
        private IIntParameter _activeCCNumber;
        private IDataDictionary _dict;
        private static Type[] _superiors = new Type[] { typeof(NumberOfComponentCarriersDepInfo), 
                                                        typeof(MultiCarrierArrayDepInfo) };
        public ActiveCCNumberDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IIntParameter>("Multi-Carrier Active CC Number"), dict, _superiors)
        {
            _dict = dict;
            _activeCCNumber = _dict["Multi-Carrier Active CC Number"] as IIntParameter;
        }

        public override void Adjust()
        {
            base.Adjust();
            // The value is written after the base adjustment, so each adjustment leaves
            // NumberOfActiveCarriers in the parameter.
            _activeCCNumber.Value = LteAdvEntireCarrierInfo.NumberOfActiveCarriers;
        }

    }
}
