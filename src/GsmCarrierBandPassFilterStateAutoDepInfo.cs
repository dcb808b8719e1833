/*
 * Gives the CarrierBandpassFilterAuto boolean its own dependency node, which the carrier filter
 * state class names as a superior.
 */
using Common;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class GsmCarrierBandPassFilterStateAutoDepInfo : DataObjDepInfo
    {
        public GsmCarrierBandPassFilterStateAutoDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IBooleanParameter>("CarrierBandpassFilterAuto"))
        {
        }
    }
}
