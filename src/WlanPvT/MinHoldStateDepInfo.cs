/*
 * When the min-hold flag is off, any marker on the min-hold trace is switched off and moved to the
 * RF envelope trace. This keeps no marker pointing at a trace that is no longer kept.
 */
using System.Windows.Forms;

using BriroDor.InstInterfaces;

using Common.DR;

using Keysight.SA.Data;


namespace BriroDor.Measurements.WlanPvT
{
    public class MinHoldStateDepInfo : DataObjDepInfo
    {
        public MinHoldStateDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IBooleanParameter>("PVT_MinHoldState"), data)
        { }

        public override void FirstChange()
        {
            // Only the off state does work; switching min hold on leaves every marker as it is.
            if (!((IBooleanParameter)ExternalObject).Value)
            {
                // If "MarkerTraceEnum" is missing or is not an enum array, the method does
                // nothing.
                IEnumParameterArray traceSele = _data["MarkerTraceEnum"] as IEnumParameterArray;
                if (traceSele != null)
                {
                    for (int i = 0; i < traceSele.Size; ++i)
                    {
						if ((MarkerTraceType)traceSele[i].Value == MarkerTraceType.Minhold)
                        {
                            // "MarkerState" is looked up again for each matching marker, using the
                            // same index i as the trace array. The trace is moved to Rfenvelope
                            // even when the state array is absent.
                            IBooleanParameterArray markerState =
                            _data["MarkerState"] as IBooleanParameterArray;
                            if (markerState != null)
                            {
                                markerState[i].Value = false;
                            }
                            traceSele[i].Value = MarkerTraceType.Rfenvelope;
                        }
                    }
                }
            }
        }
    }
}
