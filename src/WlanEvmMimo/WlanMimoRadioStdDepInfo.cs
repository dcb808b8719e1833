/*
 * Ties the WLANRadioStd enum parameter from the data dictionary into the dependency framework,
 * with no checks or adjustments of its own.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.PlatformDatabase;
using BriroDor.Measurements.WlanEvm;


namespace BriroDor.Measurements.WlanEvmMimo
{
    public class WlanMimoRadioStdDepInfo : DataObjDepInfo
    {
        public WlanMimoRadioStdDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("WLANRadioStd"), data)
        {
            
        }

    }
}
