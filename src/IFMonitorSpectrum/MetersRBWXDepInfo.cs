/*
 * Wraps the Gaussian3dBRbw frequency parameter as a dependency node with no adjustment logic of
 * its own.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    public class MetersRBWXDepInfo : DataObjDepInfo
    {
        public MetersRBWXDepInfo(IDataDictionary data) : base(data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw"))
        {
        }
    }
}
