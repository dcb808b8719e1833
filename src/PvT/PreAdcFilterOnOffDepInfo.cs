/*
 * Exposes the PVT_PreAdcFilterBwOnOff boolean as a dependency item; it is one of the superiors of
 * PreAdcFilterBwDepInfo.
 */
using BriroDor.InstInterfaces;
using BriroDor.Vsa.Assets;
using Keysight.SA.Data;
using global::Common.DR;
using Keysight.Ccl.Api.UI;
using BriroDor.MAC;

namespace BriroDor.Measurements.PvT
{
    public class PreAdcFilterOnOffDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Main constructor.
        /// </summary>
        public PreAdcFilterOnOffDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("PVT_PreAdcFilterBwOnOff"), data)
        {
        }
    }
}
