/*
 * Binds the RadioBand enum parameter with no added behaviour; GsmCenterFrequencyDepInfo reads the
 * same parameter.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class GsmRadioBandDepInfo: DataObjDepInfo
    {
        public GsmRadioBandDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameter>("RadioBand")){}
    }
}
