/*
 * Binds the dependency base class to the dictionary's "Preselector Adjust" parameter and adds no
 * further rules.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class PreSelectDepInfo : DataObjDepInfo
    {
        public PreSelectDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Preselector Adjust"], dd)
        {
        }

    }
}
