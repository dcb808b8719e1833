/*
 * Binds the dependency base class to the dictionary's "SweepNum" parameter and adds no behavior of
 * its own.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class SweepNumDepInfo : DataObjDepInfo
    {
        public SweepNumDepInfo(IDataDictionary dd)
            : base((IParameter)dd["SweepNum"], dd)

        {
        }

    }
}
