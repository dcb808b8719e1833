/*
 * Enforces the license rule on the carrier count when it first changes. If the platform database
 * is missing, lacks the license key, or holds false for it, any count above one is reset to one
 * and an error is posted.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Keysight.SA.Data;
using System.Collections;
using Keysight.Ccl.Api;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    public class GsmNumOfCarriersDepInfo : global::Common.DR.DataObjDepInfo
    {
        IDataDictionary _dic;        

        public GsmNumOfCarriersDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IIntParameter>("NumOfCarriers"))
        {
            _dic = dict;
        }

        public override void FirstChange()
        {
            IIntParameter numOfCarriers =
                _dic.SafeGet<IIntParameter>("NumOfCarriers");

            if(null == numOfCarriers)
            {
                return;
            }

            // Validate License 
            Hashtable pd = _dic.SafeGet<Hashtable>("PlatformDatabase");
            // A missing database, a missing key and a false flag are all treated the same way, as
            // unlicensed.
            if (pd == null || !pd.ContainsKey("EdgeEvoLicense") || !((bool)pd["EdgeEvoLicense"]))
            {
                if (numOfCarriers.Value > 1)
                {
                    IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                    messageService.PostErrorMsg((Keysight.Ccl.Api.ScpiStatusNumber)(-221), "Option not available");
                    // Resetting to one happens after the error is posted, so the rejected count is
                    // reported and then replaced.
                    numOfCarriers.Value = 1;
                }
            }
        }

    }
}
