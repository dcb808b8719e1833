/*
 * Guards the user-facing marker X entry. While _enable is true, an edit is reverted to the
 * previous value for an inactive marker. It is also reverted for an active Fixed marker whose band
 * function is not Off, and in that case a settings conflict error is posted. Adjust sets X to NaN
 * on every inactive marker.
 */
using System;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.GPSA.Deps;

public class MarkerXUIDepInfo : SelectMarkerBaseDepInfo
{
    private IDoubleParameterArray m_markerX;

    private IEnumParameterArray m_markerMode;

    private IEnumParameterArray m_func;

    private static Type[] m_sups = new Type[2]
    {
        typeof(MarkerStateDepInfo),
        typeof(PresetEventDepInfo)
    };

    public MarkerXUIDepInfo(IDataDictionary info)
        : base((IDoubleParameterArray)(object)info["MarkerX"], info, m_sups)
    {
        m_markerX = (IDoubleParameterArray)(object)_externalObj;
        m_markerMode = _data.SafeGet<IEnumParameterArray>("MarkerMode");
        m_func = _data.SafeGet<IEnumParameterArray>("MarkerFunction");
        ConnectDataTouchedEvent();
    }

    public override void ElementFirstChanged(int indexThatChanged)
    {
        if (!((IParameter<bool>)_enable).Value)
        {
            return;
        }
        if (((IParameter<bool>)_state[indexThatChanged]).Value)
        {
            base.ElementFirstChanged(indexThatChanged);
            // A Fixed marker with a band function other than Off rejects the edit by restoring
            // PreviousValue.
            if (((IDataObject)m_markerMode[indexThatChanged]).Value.Equals(MarkerMode.Fixed) && !((IDataObject)m_func[indexThatChanged]).Value.Equals(BandFunctionMode.Off))
            {
                ((IParameter<double>)m_markerX[indexThatChanged]).Value = ((IParameter<double>)m_markerX[indexThatChanged]).PreviousValue;
                // The error is posted only when a message service is available.
                IMessageService service = InstrumentServiceProvider.GetService<IMessageService>();
                if (service != null)
                {
                    service.PostErrorMsg((Enum)ScpiStatusNumber.SettingsConflict, ApplicationResourceHelper.GetMessage((Enum)CommonResources.RejectApplyMarkerFuncDueToFixed));
                }
            }
        }
        else
        {
            ((IParameter<double>)m_markerX[indexThatChanged]).Value = ((IParameter<double>)m_markerX[indexThatChanged]).PreviousValue;
        }
    }

    public override void Adjust()
    {
        base.Adjust();
        for (int i = 0; i < ((IParameterArray)m_markerX).Size; i++)
        {
            // NaN is written only where X is not already NaN.
            if (!((IParameter<bool>)_state[i]).Value)
            {
                IDoubleParameter val = m_markerX[i];
                if (!double.IsNaN(((IParameter<double>)val).Value))
                {
                    ((IParameter<double>)val).Value = double.NaN;
                }
            }
        }
    }
}
