/*
 * Binds the BWCC reference copy to the BTS device, with the base-station reference carrier
 * frequency dependency as its single superior.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Acpr
{
    public class NR5GAcprBWCCRefCarrierBSDepInfo : McAcprBWCCRefCarrierDepInfoBase
    {
        public NR5GAcprBWCCRefCarrierBSDepInfo(IDataDictionary dict)
            : base(dict, _superiours, RadioDevice.BTS)
        { }

        private static Type[] _superiours = { typeof(ReferenceCarrierFrequencyDepInfo_BS) };
    }
}
