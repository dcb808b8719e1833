/*
 * Keeps markers consistent with the limit mask state. When the mask is switched off, any marker
 * whose trace selection is the upper or lower limit mask is turned off and moved back to the RF
 * envelope trace, so no marker is left pointing at a trace that is no longer shown.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Utils;
using Common.DR;

namespace BriroDor.Measurements.TdPvT
{
    public class LimitMaskStateDepInfo : global::Common.DR.DataObjDepInfo
    {
        public LimitMaskStateDepInfo(IDataDictionary data) : base((IParameter)data.SafeGet<IBooleanParameter>("PVT_LimitMaskState"), data) { }

        public override void FirstChange()
        {
            // Turning the mask on needs no marker changes, so only the off transition does any
            // work.
            if (((IBooleanParameter)this.ExternalObject).Value)
            {
                return;
            }

            // Both marker arrays are indexed alike, so index i names the same marker in the trace
            // array and in the state array.
            IEnumParameterArray enumPars = _data["MarkerTraceEnum"] as IEnumParameterArray;
            if (enumPars != null)
            {
                for (int i = 0; i < enumPars.Size; i++)
                {
                    if ((MarkerTraceType)enumPars[i].Value == MarkerTraceType.UpperLimitMask ||
                        (MarkerTraceType)enumPars[i].Value == MarkerTraceType.LowerLimitMask)
                    {
                        IBooleanParameterArray markerStates = _data["MarkerState"] as IBooleanParameterArray;
                        if (markerStates != null)
                        {
                            markerStates[i].Value = false;
                        }
                        // The trace is reset even when the state array is missing, so the marker
                        // never keeps a limit mask selection.
                        enumPars[i].Value = MarkerTraceType.Rfenvelope;
                    }
                }
            }
        }
    }
}
