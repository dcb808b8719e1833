/*
 * Registers the per-marker band span auto flags as a dependency with no superiors and no behavior
 * beyond its base.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps;

public class MarkerBandSpanAutoDepInfo : SelectMarkerBaseDepInfo
{
    private static Type[] _sups = new Type[0];

    public MarkerBandSpanAutoDepInfo(IDataDictionary info) : base((IBooleanParameterArray)info["BandSpanAuto"], info, _sups)
    {
    }
}
