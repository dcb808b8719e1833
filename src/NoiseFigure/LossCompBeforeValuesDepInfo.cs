using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;



namespace BriroDor.Measurements.NoiseFigure
{  // LossCompBeforeValuesDepInfo
    /// <summary>
    /// Node with no rules for the loss values before the DUT, set up the same way as the frequency
    /// list.
    /// </summary>
    class LossCompBeforeValuesDepInfo : NFDataObjDepInfo
    {
        #region privates

        #endregion


        public LossCompBeforeValuesDepInfo(IDataDictionary info)
            : base(info[NameStrings.LossBeforeDUTValues], info, sups, true, false)
        {
        }

        #region DataObjDepInfo members


        #endregion


        #region ---- Statics ----
        static Type[] sups = { };
        #endregion

    }
}
