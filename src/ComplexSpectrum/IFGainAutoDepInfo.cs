/*
 * Registers the IF gain auto flag with the resolver as a plain data-object dependency;
 * IFGainDepInfo lists it as a superior.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.ComplexSpectrum
{
    public class IFGainAutoDepInfo : DataObjDepInfo
    {
        public IFGainAutoDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<IBooleanParameter>("IFGainAuto"),
            data)
        {
        }      

    }
}
