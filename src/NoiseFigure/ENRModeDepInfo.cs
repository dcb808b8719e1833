/*
 * Registers the ENR mode entry with the NF dependency base, passing an empty type array and the
 * flags true, false, with no Adjust override.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
    internal class ENRModeDepInfo : NFDataObjDepInfo
    {
        #region privates
        #endregion

        public ENRModeDepInfo(IDataDictionary info)
            : base(info[NameStrings.ENRMode], info, sups, true, false)

        {
        }

        #region DataObjDepInfo members

        #endregion

        #region ---- Statics ----
        static Type[] sups = { };
        #endregion
    }
}
