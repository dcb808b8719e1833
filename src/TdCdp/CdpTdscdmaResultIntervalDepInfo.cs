/*
 * Wraps the "Result Length" parameter as a dependency node with no superiors, so that other dep
 * infos can list it.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using System;
namespace BriroDor.Measurements.TdCdp
{
    public class CdpTdscdmaResultIntervalDepInfo : DataObjDepInfo
    {
         public CdpTdscdmaResultIntervalDepInfo(IDataDictionary info) : base(info["Result Length"], info, new Type[] {}, null)
        {
        }

    }
}
