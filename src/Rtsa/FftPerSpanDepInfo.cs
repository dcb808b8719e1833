/*
 * Declares a dependency node whose superiors are the FFT width and span nodes; it adds no behavior
 * of its own.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;

namespace BriroDor.Measurements.Rtsa
{
    public class FftPerSpanDepInfo : DependencyInfo
    {
        private static string[] s_sups = new string[] { "FftWidthDepInfo", typeof(SpanDepInfo).Name };

        public FftPerSpanDepInfo(IDataDictionary info)
            : base(s_sups)
        {
        }
    }
}
