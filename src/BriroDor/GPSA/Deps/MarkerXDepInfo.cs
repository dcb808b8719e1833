/*
 * Hands a pending base X position to the band edges when a marker is off. For each inactive marker
 * whose MarkerXBase holds a number, BandLeft and BandRight both take that value, collapsing the
 * band to a point. MarkerXBase is then set to NaN, so the value is applied once. Active markers
 * and NaN entries are skipped.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps;

public class MarkerXDepInfo : ParameterArrayDepInfo
{
    private IBooleanParameterArray m_markerState;

    private IDoubleParameterArray m_baseX;

    private ITimeFreqParameterArray m_bandLeft;

    private ITimeFreqParameterArray m_bandRight;

    private static Type[] m_sups = new Type[1] { typeof(MarkerStateDepInfo) };

    public MarkerXDepInfo(IDataDictionary info)
        : base((IParameterArray)(IDoubleParameterArray)info["MarkerXBase"], info, m_sups)
    {
        m_markerState = _data.SafeGet<IBooleanParameterArray>("MarkerState");
        m_baseX = (IDoubleParameterArray)(object)base.ExternalObject;
        m_bandRight = _data.SafeGet<ITimeFreqParameterArray>("BandRight");
        m_bandLeft = _data.SafeGet<ITimeFreqParameterArray>("BandLeft");
    }

    public override void Adjust()
    {
        base.Adjust();
        for (int i = 0; i < ((IParameterArray)m_baseX).Size; i++)
        {
            if (((IParameter<bool>)m_markerState[i]).Value)
            {
                continue;
            }
            IDoubleParameter val = m_baseX[i];
            double value = ((IParameter<double>)val).Value;
            if (double.IsNaN(value))
            {
                continue;
            }
            // Each band edge is written only when it differs from the base X.
            ITimeFreqParameter val2 = m_bandRight[i];
            if (((IParameter<double>)val2).Value != value)
            {
                ((IParameter<double>)val2).Value = value;
            }
            ITimeFreqParameter val3 = m_bandLeft[i];
            if (((IParameter<double>)val3).Value != value)
            {
                ((IParameter<double>)val3).Value = value;
            }
            ((IParameter<double>)val).Value = double.NaN;
        }
    }
}
