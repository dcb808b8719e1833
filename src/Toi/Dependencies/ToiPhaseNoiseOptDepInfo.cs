/*
 * Chooses the phase noise optimization state from the span, using the best-phase-noise boundary of
 * the platform's LO mapping. It reruns when the span dependency or the phase noise auto dependency
 * changes.
 */
using System;
using System.Collections;
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Toi.Dependencies
{
    public class ToiPhaseNoiseOptDepInfo : DataObjDepInfo
    {
        static string[] s_sups = new string[]
        {
            "PhaseNoiseOptAutoDepInfo",
            typeof(SpanDepInfo).Name
        };

        double m_crossover;
        IFrequencyParameter m_span;
        ILoMapping m_map;

        public ToiPhaseNoiseOptDepInfo(IDataDictionary dict) :
         base(dict.SafeGet<IParameter>("Phase Noise Opt"), s_sups)
        {
            Hashtable ht = dict.SafeGet<Hashtable>("PlatformDatabase");
            m_map = (ILoMapping)ht["LOMapping"];
            m_crossover = m_map.BoundaryForBestPhaseNoise;
            m_span = dict.SafeGet<IFrequencyParameter>("Span");
        }

        public override void Adjust()
        {
            // For example, a span of 47.4e6 gives 10e6. If the boundary is above that value,
            // LowerTuned is chosen. If it is equal or below, UpperTuned is chosen.
            double fToTuneVfoPhaseNoise = m_span.Value / 4.74;
            bool RangeGreaterThanZero = m_crossover > fToTuneVfoPhaseNoise;
            // The enum is stored as its int value on the phase noise parameter.
            _externalObj.Value = RangeGreaterThanZero ? (int)PhaseNoiseOptState.LowerTuned: (int)PhaseNoiseOptState.UpperTuned;
        }
    }
}
