/*
 * Ties each marker's count resolution to its gate time as reciprocals. A user edit of a resolution
 * sets that marker's gate time to one over it and clears its gate time auto flag. When a gate time
 * change starts Adjust, the changed marker's resolution becomes one over its new gate time. The
 * nested auto dependency forces any user-edited auto flag back to true.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps;

public class MarkerCountResolutionDepInfo : ParameterArrayDepInfo
{
    /// <summary>
    /// Per-marker resolution auto flags with no superiors; its Adjust does nothing.
    /// </summary>
    public class MarkerCountResolutionAutoDepInfo : ParameterArrayDepInfo
    {
        public MarkerCountResolutionAutoDepInfo(IDataDictionary data)
            : base((IParameterArray)data.SafeGet<IBooleanParameterArray>("MarkerCountResolutionAuto"), data, new Type[0])
        {
        }

        /// <summary>
        /// Any user edit of an element is overwritten with true.
        /// </summary>
        public override void ElementFirstChanged(int mkrIndex)
        {
            base.ElementFirstChanged(mkrIndex);
            ((IDataObject)_externalObj[mkrIndex]).Value = true;
        }

        public override void Adjust()
        {
        }
    }

    private static Type[] m_sups = new Type[1] { typeof(MarkerCountGateTimeDepInfo) };

    public MarkerCountResolutionDepInfo(IDataDictionary data)
        : base((IParameterArray)data.SafeGet<IFrequencyParameterArray>("MarkerCountResolution"), data, m_sups)
    {
    }

    /// <summary>
    /// Example: a resolution of 10 gives a gate time of 0.1; a resolution of 0 gives an infinite
    /// gate time under double division.
    /// </summary>
    public override void ElementFirstChanged(int mkrIndex)
    {
        base.ElementFirstChanged(mkrIndex);
        ITimeParameterArray val = (ITimeParameterArray)(object)_data["Marker Count Gate Time"];
        ((IParameter<double>)val[mkrIndex]).Value = 1.0 / (double)((IDataObject)_externalObj[mkrIndex]).Value;
        IBooleanParameterArray val2 = (IBooleanParameterArray)(object)_data["MarkerCountGateTimeAuto"];
        ((IParameter<bool>)val2[mkrIndex]).Value = false;
    }

    public override void Adjust()
    {
        ITimeParameterArray val = (ITimeParameterArray)(object)_data["Marker Count Gate Time"];
        DependencyInfo instigator = _dependencyResolver.Instigator;
        // Only a gate time change updates the resolution, and only for the element that the
        // instigator reports in ChangedIndex.
        if (instigator != null && instigator is MarkerCountGateTimeDepInfo)
        {
            ParameterArrayDepInfo val2 = (ParameterArrayDepInfo)instigator;
            if (val2 == null)
            {
                return;
            }
            int changedIndex = val2.ChangedIndex;
            ((IDataObject)_externalObj[changedIndex]).Value = 1.0 / (double)((IParameter<double>)val[changedIndex]).Value;
        }
    }
}
