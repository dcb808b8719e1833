/*
 * Binds the dependency base class to the dictionary's "Detector Auto" parameter and adds no rules
 * of its own.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class DetectorAutoRestartDepInfo : DataObjDepInfo
    {
        public DetectorAutoRestartDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Detector Auto"], dd)

        {
        }

    }
}
