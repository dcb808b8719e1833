/*
 * Registers the SNS cold temperature value entry with the dependency base and an empty type array;
 * SpotTHotDepInfo lists this type among its own.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;



namespace BriroDor.Measurements.NoiseFigure
{    // SnsTColdDepInfo
    class SNSTColdDepInfo : DataObjDepInfo
    {
        #region privates


        #endregion

        public SNSTColdDepInfo(IDataDictionary info)
            : base(info[NameStrings.SNSTColdValue], info, sups)
        {
        }

        #region DataObjDepInfo members

       

        #endregion

        #region ---- Statics ----
        static Type[] sups = { };
        #endregion

    }
}
