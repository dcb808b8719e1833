/*
 * Extension methods that map one shared sync-type enum onto separate downlink and uplink enums.
 * Each method handles only the values that direction supports and falls back to a fixed default
 * for every other value. Because of this, neither method throws on unexpected input. Callers
 * cannot tell a true match from a fallback.
 */
using System.Diagnostics.CodeAnalysis;

using System.Runtime.CompilerServices;
using BriroDor.Common;
using BriroDor.Measurements.Lte;
using BriroDor.Vsa;
using BriroDor.Vsa.Assets;

using BriroDor.Vsa.LTE.UI.ObjectModel;

using BandwidthType = BriroDor.Measurements.Lte.BandwidthType;
using TraceData = BriroDor.Vsa.Assets.TraceData;

namespace BriroDor.Measurements
{
    public static class LteSyncTypeConverter
    {
        
        /// <summary>
        /// Only PSS and RS map across. Any other value, including uplink-only ones such as PUCCH,
        /// returns PSS.
        /// </summary>
        public static LteCevmDlSyncType ConvertDlSyncType(this Lte.LteSyncType src)
        {
            LteCevmDlSyncType result;
            switch (src)
            {
                case Lte.LteSyncType.PSS:
                    result = LteCevmDlSyncType.PSS;
                    return result;
                case Lte.LteSyncType.RS:
                    result = LteCevmDlSyncType.RS;
                    return result;
            }
            // This fallback covers every unmatched value, so a PRACH input reads the same as PSS.
            result = LteCevmDlSyncType.PSS;
            return result;
        }

        
        /// <summary>
        /// PUCCH, PRACH, SRS and RS map by name. PSS, or any other value, falls through to RS.
        /// </summary>
        public static LteCevmUlSyncType ConvertUlSyncType(this Lte.LteSyncType src)
        {
            LteCevmUlSyncType result;
            switch (src)
            {
                case Lte.LteSyncType.PUCCH:
                    result = LteCevmUlSyncType.PUCCH;
                    return result;
                case Lte.LteSyncType.PRACH:
                    result = LteCevmUlSyncType.PRACH;
                    return result;
                case Lte.LteSyncType.SRS:
                    result = LteCevmUlSyncType.SRS;
                    return result;
                case Lte.LteSyncType.RS:
                    result = LteCevmUlSyncType.RS;
                    return result;
            }
            // The uplink fallback is RS, not PSS, so an input of PSS gives LteCevmUlSyncType.RS.
            result = LteCevmUlSyncType.RS;
            return result;
        }
    }
    
}
