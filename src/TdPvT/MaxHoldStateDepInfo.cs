/*
 * Holds two nodes of the same shape, one for the max hold state and one for the min hold state.
 * Each reacts in FirstChange when its state goes off: it scans the per-marker trace selections,
 * and every marker on the matching hold trace is switched off and moved to the RF envelope trace.
 * Turning a state on changes no markers. The trace nodes in the matching MaxHoldTrace and
 * MinHoldTrace files list these state nodes as superiors, so they clear their stored trace when
 * the state goes off.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Utils;
using Common.DR;

namespace BriroDor.Measurements.TdPvT
{
    public class MaxHoldStateDepInfo : global::Common.DR.DataObjDepInfo
    {
        public MaxHoldStateDepInfo(IDataDictionary data) : base((IParameter)data.SafeGet<IBooleanParameter>("PVT_MaxHoldState"), data) { }

        public override void FirstChange()
        {
            // Only the transition to off matters; when hold is on, markers may keep pointing at
            // the hold trace.
            if (!((IBooleanParameter)this.ExternalObject).Value)
            {
                IEnumParameterArray enumPars = _data["MarkerTraceEnum"] as IEnumParameterArray;
                if (enumPars != null)
                {
                    for (int i = 0; i < enumPars.Size; i++)
                    {
                        // Only markers on the max hold trace are touched; markers on other traces,
                        // including min hold, are left alone.
                        if ((MarkerTraceType)enumPars[i].Value == MarkerTraceType.Maxhold)
                        {
                            IBooleanParameterArray markerStates = _data["MarkerState"] as IBooleanParameterArray;
                            if (markerStates != null)
                            {
                                // The marker is switched off before its trace is changed, so it
                                // does not stay active on a trace that has just been disabled.
                                markerStates[i].Value = false;
                            }
                            enumPars[i].Value = MarkerTraceType.Rfenvelope;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Mirror of the max hold node for the min hold state; it differs only in the parameter it
    /// binds and the trace type it looks for.
    /// </summary>
    public class MinHoldStateDepInfo : DataObjDepInfo
    {
        public MinHoldStateDepInfo(IDataDictionary data) : base((IParameter)data.SafeGet<IBooleanParameter>("PVT_MinHoldState"), data) { }

        public override void FirstChange()
        {
            if (!((IBooleanParameter)this.ExternalObject).Value)
            {
                IEnumParameterArray enumPars = _data["MarkerTraceEnum"] as IEnumParameterArray;
                if (enumPars != null)
                {
                    for (int i = 0; i < enumPars.Size; i++)
                    {
                        // Only markers on the min hold trace are reset here; max hold markers are
                        // handled by the node above.
                        if ((MarkerTraceType)enumPars[i].Value == MarkerTraceType.Minhold)
                        {
                            IBooleanParameterArray markerStates = _data["MarkerState"] as IBooleanParameterArray;
                            if (markerStates != null)
                            {
                                markerStates[i].Value = false;
                            }
                            enumPars[i].Value = MarkerTraceType.Rfenvelope;
                        }
                    }
                }
            }
        }
    }
}
