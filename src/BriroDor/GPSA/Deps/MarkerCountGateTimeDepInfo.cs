/*
 * Holds the per-marker count gate time, with the gate time auto flags as its superior. A user edit
 * of one element clears that marker's auto flag. Adjust puts every element whose auto flag is set
 * back to its default value.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps;

public class MarkerCountGateTimeDepInfo : ParameterArrayDepInfo
{
    private static Type[] m_sups = new Type[1] { typeof(MarkerCountGateTimeAutoDepInfo) };

    public MarkerCountGateTimeDepInfo(IDataDictionary data)
        : base(data.SafeGet<IParameterArray>("Marker Count Gate Time"), data, m_sups)
    {
    }

    /// <summary>
    /// A hand edit switches that marker's auto flag off, so Adjust will not overwrite the entered
    /// time.
    /// </summary>
    public override void ElementFirstChanged(int index)
    {
        base.ElementFirstChanged(index);
        IBooleanParameterArray val = (IBooleanParameterArray)((IDataDictionary)_data)["MarkerCountGateTimeAuto"];
        ((IParameter<bool>)val[index]).Value = false;
    }

    public override void Adjust()
    {
        ITimeParameterArray val = (ITimeParameterArray)(object)_externalObj;
        IBooleanParameterArray val2 = (IBooleanParameterArray)((IDataDictionary)_data)["MarkerCountGateTimeAuto"];
        for (int i = 0; i < ((IParameterArray)val).Size; i++)
        {
            if (((IParameter<bool>)val2[i]).Value)
            {
                ((IParameter<double>)val[i]).Value = ((IParameter<double>)val[i]).DefaultValue;
            }
        }
    }
}
