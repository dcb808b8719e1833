/*
 * Binds the shared hold-state logic to two concrete parameters: the max-hold state paired with the
 * Maxhold marker trace type, and the min-hold state paired with Minhold.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    public class MaxHoldStateDepInfo : MaxMinHoldStateBaseDepInfo
    {
        public MaxHoldStateDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("PVT_MaxHoldState"), data, MarkerTraceTypeEvdo.Maxhold)
        {
        }
    }

    public class MinHoldStateDepInfo : MaxMinHoldStateBaseDepInfo
    {
        public MinHoldStateDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("PVT_MinHoldState"), data, MarkerTraceTypeEvdo.Minhold)
        {
        }
    }
}
