/*
 * Exposes the "Device Type" enum parameter from the shared data dictionary as a dependency node,
 * which the CMMB offset limit couplings list among their superiors.
 */
using System;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using Agilent.TMFrameworkInternal.InstrumentIO;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
    public class CMMBAcprDeviceTypeDepInfo : global::Common.DR.DataObjDepInfo
    {
        public CMMBAcprDeviceTypeDepInfo(IDataDictionary data) :
            base(data.SafeGet<IEnumParameter>("Device Type"), data)
        { }
    }
}
