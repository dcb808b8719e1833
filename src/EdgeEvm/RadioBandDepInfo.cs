/*
 * Wraps the enum parameter stored under "RadioBand" as a dependency node, handing the base class
 * the parameter and dictionary.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.EdgeEvm
{
    public class RadioBandDepInfo : DataObjDepInfo
    {
        public RadioBandDepInfo(IDataDictionary data)
            : base((IEnumParameter)data.SafeGet<IEnumParameter>("RadioBand"), data)
        {
        }
    }
}
