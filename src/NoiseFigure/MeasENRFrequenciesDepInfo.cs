/*
 * Registers the measured ENR frequencies entry with the NF dependency base, passing an empty type
 * array and the flags true, false; ENRStateDepInfo lists this type.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
    internal class MeasENRFrequenciesDepInfo : NFDataObjDepInfo
    {
        #region privates

        #endregion

        public MeasENRFrequenciesDepInfo(IDataDictionary info)
            : base(info[NameStrings.MeasENRFrequencies], info, sups, true, false)
        {

        }

        #region DataObjDepInfo members
       
        #endregion

        #region ---- Statics ----
        static Type[] sups = { };
        #endregion
    }
}
