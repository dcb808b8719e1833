/*
 * Wraps the "View Selection" enum parameter from the data dictionary in a dependency info, so the
 * shoulder offset frequency dependency can list this type as a superior and react to view changes.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Keysight.SA.InstConfInterfaces;
using BriroDor.Measurements;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.Measurements.ChannelPower
{
    public class CMMBChpViewSwitchDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CMMBChpViewSwitchDepInfo(IDataDictionary data)
            :base(data.SafeGet<IEnumParameter>("View Selection"),data)
        { }
    }
}
