using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;



namespace BriroDor.Measurements.NoiseFigure
{  // LossCompBeforeFrequenciesDepInfo
    /// <summary>
    /// Node with no rules for the loss frequencies before the DUT. It passes true, false to the NF
    /// base, as the other list nodes do.
    /// </summary>
    class LossCompBeforeFrequenciesDepInfo : NFDataObjDepInfo
    {
        #region privates

        #endregion


        public LossCompBeforeFrequenciesDepInfo(IDataDictionary info)
            : base(info[NameStrings.LossBeforeDUTFrequencies], info, sups, true, false)
        {
        }

        #region DataObjDepInfo members


        #endregion


        #region ---- Statics ----
        static Type[] sups = { };
        #endregion

    }
}
