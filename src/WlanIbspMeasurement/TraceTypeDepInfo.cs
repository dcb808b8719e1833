/*
 * Binds the dependency base class to the "Trace Type" parameter; the fully qualified names resolve
 * to the same types the other files import.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class TraceTypeDepInfo : global::Common.DR.DataObjDepInfo
    {
        public TraceTypeDepInfo(BriroDor.InstInterfaces.IDataDictionary dd)
            : base((Keysight.SA.Data.IParameter)dd["Trace Type"], dd)

        {
        }

    }
}
