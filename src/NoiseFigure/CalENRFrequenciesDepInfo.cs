/*
 * Registers the calibration ENR frequencies entry from the data dictionary with the NF dependency
 * base, passing an empty type array and the flags true, false, and adds no Adjust logic of its
 * own.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
    internal class CalENRFrequenciesDepInfo : NFDataObjDepInfo
    {
        #region privates

        #endregion

        public CalENRFrequenciesDepInfo(IDataDictionary info)
            : base(info[NameStrings.CalENRFrequencies], info, sups, true, false)
        {
        }

        #region DataObjDepInfo members


        #endregion

        #region ---- Statics ----
        static Type[] sups = { };
        #endregion
    }
}
