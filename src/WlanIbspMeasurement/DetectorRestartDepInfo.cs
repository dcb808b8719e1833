/*
 * Binds the dependency base class to the dictionary's "Detector" parameter and adds no behavior
 * beyond the base.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class DetectorRestartDepInfo : DataObjDepInfo
    {
        public DetectorRestartDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Detector"], dd)

        {
        }

    }
}
