/*
 * Exposes the "Radio BW" enum parameter from the shared data dictionary as a dependency node,
 * listed as a superior of the CMMB offset couplings.
 */
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using Agilent.TMFrameworkInternal.InstrumentIO;
using BriroDor.Types;
using Keysight.SA.Data;
namespace BriroDor.Measurements.Acpr
{
    public class CMMBAcprRadioBandwidthDepInfo : global::Common.DR.DataObjDepInfo
    {
        public CMMBAcprRadioBandwidthDepInfo(IDataDictionary data) :
            base(data.SafeGet<IEnumParameter>("Radio BW"), data)
        { }
    }
}
