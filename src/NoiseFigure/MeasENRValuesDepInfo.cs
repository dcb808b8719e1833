/*
 * Registers the measured ENR values entry with the NF dependency base, passing an empty type array
 * and the flags true, false; ENRStateDepInfo lists this type.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
    internal class MeasENRValuesDepInfo : NFDataObjDepInfo
    {
        #region privates

        #endregion

        public MeasENRValuesDepInfo(IDataDictionary info)
            : base(info[NameStrings.MeasENRValues], info, sups, true, false)
        {
        }

        #region DataObjDepInfo members

        #endregion

        #region ---- Statics ----
        static Type[] sups = { };
        #endregion

    }
}
