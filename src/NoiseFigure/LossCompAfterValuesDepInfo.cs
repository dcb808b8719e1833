/*
 * Registers the loss-after-DUT values entry with the NF dependency base, passing an empty type
 * array and the flags true, false, with no Adjust override.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;



namespace BriroDor.Measurements.NoiseFigure
{  // LossCompAfterValuesDepInfo
    class LossCompAfterValuesDepInfo : NFDataObjDepInfo
    {
        #region privates

        #endregion


        public LossCompAfterValuesDepInfo(IDataDictionary info)
            : base(info[NameStrings.LossAfterDUTValues], info, sups, true, false)
        {
        }

        #region DataObjDepInfo members


        #endregion


        #region ---- Statics ----
        static Type[] sups = { };
        #endregion

    }
}
