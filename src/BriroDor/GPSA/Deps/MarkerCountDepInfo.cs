/*
 * Manages frequency counting on markers. Switching counting on for one marker turns that marker on
 * and selects it, seeds or clears its count result, and switches counting off on every other
 * marker. Adjust disables all count switches while the gate is on and re-enables them otherwise.
 * Then, depending on which superior started the pass, it moves counting to the selected marker,
 * clears a stale result or raises DirtyMarker. Count results use NaN for "no result", and Fixed
 * markers keep theirs when their counting is switched off.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.GPSA.Deps;

public class MarkerCountDepInfo : ParameterArrayDepInfo
{
    private IBooleanParameterArray m_markerCountState;

    private IFrequencyParameterArray m_markerCountResults;

    private IBooleanParameterArray m_markerState;

    private IEnumParameterArray m_markerMode;

    private IIntParameterArray m_refMarker;

    private IIntParameter m_selectMarker;

    private IBooleanParameter m_dirtyMarker;

    private IBooleanParameterArray m_tracesUpdate;

    private IBooleanParameter m_gateState;

    private IIntParameterArray m_markerTraceNum;

    /// <summary>
    /// Superiors passed to the base; Adjust branches on which of these started the pass.
    /// </summary>
    private static Type[] m_sups = {typeof(TraceUpdateDepInfo), typeof(SelectedMarkerDepInfo), typeof(MarkerRefDepInfo), typeof(GateStateDepInfo), typeof(MarkerTraceDepInfo)};

    public MarkerCountDepInfo(IDataDictionary info)
        : base((IParameterArray)(IBooleanParameterArray)info["MarkerCountState"], info, m_sups)
    {
        m_markerCountState = (IBooleanParameterArray)(object)_externalObj;
        m_markerCountResults = _data.SafeGet<IFrequencyParameterArray>("MarkerCountResults");
        m_markerMode = _data.SafeGet<IEnumParameterArray>("MarkerMode");
        m_refMarker = _data.SafeGet<IIntParameterArray>("MarkerRef");
        m_markerState = _data.SafeGet<IBooleanParameterArray>("MarkerState");
        m_selectMarker = _data.SafeGet<IIntParameter>("SelectedMarker");
        m_dirtyMarker = _data.SafeGet<IBooleanParameter>("DirtyMarker");
        m_tracesUpdate = _data.SafeGet<IBooleanParameterArray>("Trace Display");
        m_gateState = _data.SafeGet<IBooleanParameter>("GateState");
        m_markerTraceNum = _data.SafeGet<IIntParameterArray>("MarkerTraceNum");
    }

    /// <summary>
    /// SelectedMarker, MarkerRef and MarkerTraceNum hold 1-based numbers while mkrIndex is 0-based;
    /// e.g. index 2 selects marker 3.
    /// </summary>
    public override void ElementFirstChanged(int mkrIndex)
    {
        base.ElementFirstChanged(mkrIndex);
        if (((IParameter<bool>)m_markerCountState[mkrIndex]).Value.Equals(true))
        {
            ((IParameter<bool>)m_markerState[mkrIndex]).Value = true;
            ((IParameter<int>)m_selectMarker).Value = mkrIndex + 1;
            // A Fixed marker with no result yet takes its MarkerXBase value as the count result;
            // any other mode starts at NaN.
            if ((MarkerMode)(int)((IDataObject)m_markerMode[mkrIndex]).Value == MarkerMode.Fixed)
            {
                if (double.IsNaN(((IParameter<double>)m_markerCountResults[mkrIndex]).Value))
                {
                    global::Keysight.SA.Data.IDoubleParameterArray val = _data.SafeGet<global::Keysight.SA.Data.IDoubleParameterArray>("MarkerXBase");
                    ((IParameter<double>)m_markerCountResults[mkrIndex]).Value = ((IParameter<double>)val[mkrIndex]).Value;
                }
            }
            else
            {
                ((IParameter<double>)m_markerCountResults[mkrIndex]).Value = double.NaN;
            }
            // Every other marker's counting switch is set off, and its result is cleared unless
            // that marker is Fixed.
            for (int i = 0; i < ((IParameterArray)m_markerCountState).Size; i++)
            {
                if (i != mkrIndex)
                {
                    ((IParameter<bool>)m_markerCountState[i]).Value = false;
                    if ((MarkerMode)(int)((IDataObject)m_markerMode[i]).Value != MarkerMode.Fixed)
                    {
                        ((IParameter<double>)m_markerCountResults[i]).Value = double.NaN;
                    }
                }
            }
            // Raises DirtyMarker if the marker's trace entry in m_tracesUpdate is true.
            TurnOnDirtyMarker(mkrIndex);
        }
        else
        {
            // Switching counting off on any marker clears every result, Fixed ones included.
            for (int i = 0; i < ((IParameterArray)m_markerCountResults).Size; i++)
            {
                ((IParameter<double>)m_markerCountResults[i]).Value = double.NaN;
            }
        }
    }

    public override void Adjust()
    {
        int num = 0;
        bool flag = false;
        int num2 = -1;
        // With the gate on, each counting marker is turned off through ToggleMarkerCountOff and
        // every switch is disabled; with the gate off, all switches are enabled again.
        if (((IParameter<bool>)m_gateState).Value)
        {
            for (num = 0; num < ((IParameterArray)m_markerCountState).Size; num++)
            {
                if (((IParameter<bool>)m_markerCountState[num]).Value)
                {
                    ToggleMarkerCountOff(num);
                }
                if (((IScpiFactoryObject)m_markerCountState[num]).Enabled)
                {
                    ((IScpiFactoryObject)m_markerCountState[num]).Enabled = false;
                }
            }
        }
        else
        {
            for (num = 0; num < ((IParameterArray)m_markerCountState).Size; num++)
            {
                if (!((IScpiFactoryObject)m_markerCountState[num]).Enabled)
                {
                    ((IScpiFactoryObject)m_markerCountState[num]).Enabled = true;
                }
            }
        }
        // num2 becomes the lowest index with counting on; if there is none, there is nothing to
        // move or clear.
        for (num = 0; num < ((IParameterArray)m_markerCountState).Size; num++)
        {
            if (((IParameter<bool>)m_markerCountState[num]).Value.Equals(true))
            {
                flag = true;
                num2 = num;
                break;
            }
        }
        if (!flag)
        {
            return;
        }
        // num3 is the 0-based selected marker.
        int num3 = ((IParameter<int>)m_selectMarker).Value - 1;
        DependencyInfo instigator = _dependencyResolver.Instigator;
        if (instigator == null)
        {
            return;
        }
        // A new selection moves counting from marker num2 to the selected marker num3 and may
        // raise DirtyMarker for it.
        if (instigator is SelectedMarkerDepInfo)
        {
            int num4 = num2;
            ((IParameter<bool>)m_markerCountState[num3]).Value = true;
            ToggleMarkerCountOff(num4);
            TurnOnDirtyMarker(num3);
        }
        else if (instigator is TraceUpdateDepInfo || instigator is MarkerTraceDepInfo)
        {
            // Reads the Trace Update array at the selected marker's 0-based trace; if that trace
            // is not updating, the selected marker's count result is cleared.
            IBooleanParameterArray val = _data.SafeGet<IBooleanParameterArray>("Trace Update");
            int num5 = ((IParameter<int>)m_markerTraceNum[((IParameter<int>)m_selectMarker).Value - 1]).Value - 1;
            if (!((IParameter<bool>)val[num5]).Value)
            {
                ((IParameter<double>)m_markerCountResults[((IParameter<int>)m_selectMarker).Value - 1]).Value = double.NaN;
            }
        }
        else if (instigator is MarkerRefDepInfo)
        {
            ((IParameter<bool>)m_dirtyMarker).Value = true;
        }
        else if ((MarkerMode)(int)((IDataObject)m_markerMode[num3]).Value != MarkerMode.Off && num2 != num3)
        {
            // Any other instigator moves counting to the selected marker, provided its mode is not
            // Off and it is not already the counting marker.
            int num6 = num2;
            ((IParameter<bool>)m_markerCountState[num3]).Value = true;
            ToggleMarkerCountOff(num6);
            TurnOnDirtyMarker(num3);
        }
    }

    /// <summary>
    /// Sets DirtyMarker only if it is currently clear and the m_tracesUpdate entry for the marker's
    /// trace (MarkerTraceNum minus one) is true.
    /// </summary>
    private void TurnOnDirtyMarker(int mkrIndex)
    {
        bool value = ((IParameter<bool>)m_dirtyMarker).Value;
        if (!value)
        {
            IIntParameterArray val = _data.SafeGet<IIntParameterArray>("MarkerTraceNum");
            int num = ((IParameter<int>)val[mkrIndex]).Value - 1;
            if (((IParameter<bool>)m_tracesUpdate[num]).Value)
            {
                ((IParameter<bool>)m_dirtyMarker).Value = true;
            }
        }
    }

    private bool IsMarkerFixed(IEnumParameter markerParm)
    {
        MarkerMode markerMode = (MarkerMode)(int)((IDataObject)markerParm).Value;
        return markerMode == MarkerMode.Fixed;
    }

    private bool IsMarkerOff(IEnumParameter markerParm)
    {
        MarkerMode markerMode = (MarkerMode)(int)((IDataObject)markerParm).Value;
        return markerMode == MarkerMode.Off;
    }

    /// <summary>
    /// Switches counting off for one marker and clears its result unless it is Fixed. For a Delta
    /// marker it also clears the reference marker's result unless that one is Fixed; e.g. a Delta
    /// marker whose MarkerRef is 1 also clears index 0.
    /// </summary>
    private void ToggleMarkerCountOff(int mkrIndex)
    {
        ((IParameter<bool>)m_markerCountState[mkrIndex]).Value = false;
        if ((MarkerMode)(int)((IDataObject)m_markerMode[mkrIndex]).Value != MarkerMode.Fixed)
        {
            ((IParameter<double>)m_markerCountResults[mkrIndex]).Value = double.NaN;
        }
        if ((MarkerMode)(int)((IDataObject)m_markerMode[mkrIndex]).Value == MarkerMode.Delta)
        {
            int index = ((IParameter<int>)m_refMarker[mkrIndex]).Value - 1;
            if ((MarkerMode)(int)((IDataObject)m_markerMode[index]).Value != MarkerMode.Fixed)
            {
                ((IParameter<double>)m_markerCountResults[index]).Value = double.NaN;
            }
        }
    }
}
