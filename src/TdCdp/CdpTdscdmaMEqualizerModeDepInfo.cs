/*
 * Wraps the "MEqualizer Mode" parameter as a dependency node with no superiors and no overrides of
 * its own.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using System;

namespace BriroDor.Measurements.TdCdp
{
    public class CdpTdscdmaMEqualizerModeDepInfo : DataObjDepInfo
    {
        public CdpTdscdmaMEqualizerModeDepInfo(IDataDictionary info) : base(info["MEqualizer Mode"], info, new Type[] {}, null)
        {
        }
    }
}
