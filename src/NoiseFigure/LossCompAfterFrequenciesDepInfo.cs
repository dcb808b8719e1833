/*
 * Registers the loss-after-DUT frequencies entry with the NF dependency base, passing an empty
 * type array and the flags true, false, with no Adjust override.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;



namespace BriroDor.Measurements.NoiseFigure
{  // LossCompAfterFrequenciesDepInfo
    class LossCompAfterFrequenciesDepInfo : NFDataObjDepInfo
    {
        #region privates

        #endregion


        public LossCompAfterFrequenciesDepInfo(IDataDictionary info)
            : base(info[NameStrings.LossAfterDUTFrequencies], info, sups, true, false)
        {
        }

        #region DataObjDepInfo members


        #endregion


        #region ---- Statics ----
        static Type[] sups = { };
        #endregion

    }
}
