/*
 * Registers the user cold temperature entry with the dependency base and an empty type array;
 * SpotTHotDepInfo lists this type among its own.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;



namespace BriroDor.Measurements.NoiseFigure
{    // UserTColdDepInfo
    class UserTColdDepInfo : DataObjDepInfo
    {
        #region privates


        #endregion

        public UserTColdDepInfo(IDataDictionary info)
            : base(info[NameStrings.TCold], info, sups)
        {
        }

        #region DataObjDepInfo members



        #endregion

        #region ---- Statics ----
        static Type[] sups = { };
        #endregion

    }
}
