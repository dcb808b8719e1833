/*
 * When the limit mask state parameter turns false, FirstChange walks all markers and releases
 * those reading the upper or lower limit mask trace. Each such marker is switched off and its
 * trace reverts to the RF envelope. If the marker-trace array is missing or has another type, the
 * is pattern skips the whole loop.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    public class LimitMaskStateDepInfo : DataObjDepInfo
    {
        public LimitMaskStateDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("PVT_LimitMaskState"), data)
        {
        }

        public override void FirstChange()
        {
            if (((IBooleanParameter) ExternalObject).Value == false)
            {
                if (_data["MarkerTraceEnum"] is IEnumParameterArray markerTraceEnum)
                {
                    // Index i addresses the same marker in both MarkerTraceEnum and MarkerState,
                    // so the loop relies on the two arrays listing markers in the same order.
                    for (var i = 0; i < markerTraceEnum.Size; i++)
                    {
                        if ((MarkerTraceTypeEvdo) markerTraceEnum[i].Value == MarkerTraceTypeEvdo.UpperLimitMask ||
                            (MarkerTraceTypeEvdo) markerTraceEnum[i].Value == MarkerTraceTypeEvdo.LowerLimitMask)
                            // turn off marker because of MarkerTraceEnum changed
                        {
                            if (_data["MarkerState"] is IBooleanParameterArray markerState)
                            {
                                // The trace reset below still happens when MarkerState is absent.
                                markerState[i].Value = false;
                            }

                            // revert marker trace to rf envelope
                            markerTraceEnum[i].Value = MarkerTraceTypeEvdo.Rfenvelope;
                        }
                    }
                }
            }
        }
    }
}
