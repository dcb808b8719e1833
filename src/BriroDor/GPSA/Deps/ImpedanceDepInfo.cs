/*
 * Wraps the Impedance dictionary entry as a dependency object with no superiors and no behavior of
 * its own.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.GPSA.Deps
{
    public class ImpedanceDepInfo : DataObjDepInfo
    {
        public ImpedanceDepInfo(IDataDictionary info)
            : base(info["Impedance"], info, new System.Type[] { }, null)
        {
        }
    }
}
