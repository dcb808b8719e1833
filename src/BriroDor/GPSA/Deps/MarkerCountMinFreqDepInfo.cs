/*
 * Sets the marker count minimum frequency according to the input port, using the same superiors as
 * the maximum frequency dependency.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps;

public class MarkerCountMinFreqDepInfo : DataObjDepInfo
{
    protected IFrequencyParameter m_markerCountMinFreq;
    protected IEnumParameter m_signalInput;
    private static Type[] m_superiors = new Type[4]
    {
        typeof(CurrentCFMinMaxDepInfo),
        typeof(EXMCFMinMaxDepInfo),
        typeof(MarkerCountDepInfo),
        typeof(InputPortDepInfo)
    };

    public MarkerCountMinFreqDepInfo(IDataDictionary data)
        : base((object)data["MarkerCountMinFreq"], data, m_superiors, (string)null)
    {
        m_markerCountMinFreq = (IFrequencyParameter)(((object)_externalObj) as IFrequencyParameter);
        m_signalInput = ((IDataDictionary)_data)["Input Port"] as IEnumParameter;
    }

    public override void Adjust()
    {
        // When an input port entry is present and is not DigIQ, the minimum is a fixed 1.0. For
        // DigIQ, or when the Input Port entry is missing or is not an enum parameter (the as cast
        // gives null), it comes from LookupPlatformMinFrequency.
        if (m_signalInput != null && (SignalInput)(int)((IDataObject)m_signalInput).Value != SignalInput.DigIQ)
        {
            ((IParameter<double>)m_markerCountMinFreq).Value = 1.0;
            return;
        }
        ((IParameter<double>)m_markerCountMinFreq).Value = InputFreqSetParameter.LookupPlatformMinFrequency(_data);
    }
}
