/*
 * Keeps the selected carrier within the carrier count on every Adjust, which the declared
 * carrier-count dependency leads to, by clamping the value and then resetting its maximum.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements
{
    public class GsmSelectedCarrierDepInfo : global::Common.DR.DataObjDepInfo
    {
        IDataDictionary _dic;
        public GsmSelectedCarrierDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IIntParameter>("SelectedCarrier"),
                    new System.Type[] {
                        typeof(GsmNumOfCarriersDepInfo)}
                  )
        {
            _dic = dict;
        }

        public override void Adjust()
        {
            IIntParameter selectedCarrier = _dic.SafeGet<IIntParameter>("SelectedCarrier");
            IIntParameter numOfCarriers = _dic.SafeGet<IIntParameter>("NumOfCarriers");

            // The value is clamped before the maximum is lowered. Example: with 3 carriers, a
            // selection of 5 becomes 3 and MaxValue becomes 3.
            if (selectedCarrier.Value > numOfCarriers.Value)
            {
                selectedCarrier.Value = numOfCarriers.Value;
            }

            selectedCarrier.MaxValue = numOfCarriers.Value;
        }
    }
}
