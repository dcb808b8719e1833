/*
 * Gives the TSCStateAutoDet flag its own dependency node; GsmTscDepInfo clears this flag when TSC
 * first changes.
 */
using Common;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class GsmTscStateDepInfo : DataObjDepInfo
    {
        public GsmTscStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("TSCStateAutoDet"), data)
        {
        }
    }
}
