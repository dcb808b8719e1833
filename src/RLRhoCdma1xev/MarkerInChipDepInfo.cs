/*
 * Keeps a per-marker chip value in step with the marker trace settings. When the dependency
 * resolver reports that a FakeMarkerTraceArrayDepInfo changed one marker's entry, Adjust reads
 * that same marker's trace value and clears its chip value if the trace matches. An instigator
 * that is not a ParameterArrayDepInfo, or is any other kind, leaves the array untouched.
 */
using BriroDor.Measurements.MarkerDepInfos;
using Common.DR;
using Keysight.SA.Data;
using System;
using System.Linq;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    //this is used for updating marker in Chip dependence.
    //marker in chip depends on marker active status from instigator
    public class MarkerInChipDepInfo : ParameterArrayDepInfo
    {
        private IDoubleParameterArray m_markerInChipArray = null;
        private IIntParameterArray m_markerTraceArray = null;

        public MarkerInChipDepInfo(IDoubleParameterArray markerInChip, IIntParameterArray markerTraceArray)
        : base(markerInChip, null, new Type[] { typeof(MarkerTraceArrayDepInfo) })
        {
            m_markerInChipArray = markerInChip;
            m_markerTraceArray = markerTraceArray;
        }

        public override void Adjust()
        {
            ParameterArrayDepInfo instigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (instigator == null)
            {
                return;
            }

            if (instigator is FakeMarkerTraceArrayDepInfo)
            {
                // ChangedIndex selects an entry in both arrays, so the two arrays must share
                // marker indexing. For example, a stored trace value of 6 gives traceIndex 5, and
                // that marker's entry is reset to 0.0.
                int traceIndex = m_markerTraceArray[instigator.ChangedIndex].Value - 1;
                if (traceIndex == 5)
                {
                    m_markerInChipArray[instigator.ChangedIndex].Value = 0.0;
                }
            }

        }
    }
}
