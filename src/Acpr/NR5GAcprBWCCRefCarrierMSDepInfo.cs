/*
 * Binds the BWCC reference copy to the MS device, with the mobile-station reference carrier
 * frequency dependency as its single superior.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Acpr
{
    public class NR5GAcprBWCCRefCarrierMSDepInfo : McAcprBWCCRefCarrierDepInfoBase
    {
        public NR5GAcprBWCCRefCarrierMSDepInfo(IDataDictionary dict)
            : base(dict, _superiours, RadioDevice.MS)
        { }

        private static Type[] _superiours = { typeof(ReferenceCarrierFrequencyDepInfo_MS) };
    }
}
