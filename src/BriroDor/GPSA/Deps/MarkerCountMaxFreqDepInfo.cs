/*
 * Keeps the marker count maximum frequency equal to the platform maximum frequency looked up from
 * the data dictionary. Its superiors are the CF limit, marker count and input port dependencies.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps;

public class MarkerCountMaxFreqDepInfo : DataObjDepInfo
{
    protected IFrequencyParameter m_markerCountMaxFreq;
    protected IEnumParameter m_signalInput;
    private static Type[] m_superiors = new Type[4]
    {
        typeof(CurrentCFMinMaxDepInfo),
        typeof(EXMCFMinMaxDepInfo),
        typeof(MarkerCountDepInfo),
        typeof(InputPortDepInfo)
    };

    public MarkerCountMaxFreqDepInfo(IDataDictionary data)
        : base((object)data["MarkerCountMaxFreq"], data, m_superiors, (string)null)
    {
        m_markerCountMaxFreq = (IFrequencyParameter)(((object)_externalObj) as IFrequencyParameter);
        m_signalInput = ((IDataDictionary)_data)["Input Port"] as IEnumParameter;
    }

    /// <summary>
    /// The value comes from LookupPlatformMaxFrequency regardless of the input port.
    /// </summary>
    public override void Adjust()
    {
        ((IParameter<double>)m_markerCountMaxFreq).Value = InputFreqSetParameter.LookupPlatformMaxFrequency(_data);
    }
}
