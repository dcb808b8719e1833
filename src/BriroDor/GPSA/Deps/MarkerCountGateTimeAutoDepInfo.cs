/*
 * Registers the per-marker count gate time auto flags as a dependency with no superiors and only
 * base behavior.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps;

public class MarkerCountGateTimeAutoDepInfo : ParameterArrayDepInfo
{
    public MarkerCountGateTimeAutoDepInfo(IDataDictionary data)
        : base(data.SafeGet<IParameterArray>("MarkerCountGateTimeAuto"), data, new Type[0])
    {
    }
}
