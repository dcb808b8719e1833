using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Instrument;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Types;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using System.Collections;


namespace BriroDor.Measurements
{
    /// <summary>
    /// Owns the BTS class, which follows the carrier count while BtsClassAuto is on.
    /// </summary>
    public class GsmBtsClassStateDepInfo : DataObjDepInfo
    {

        private IDataDictionary _dic ;

        public GsmBtsClassStateDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameter>("BtsClass"),
                   typeof(GsmBtsClassStateAutoDepInfo), typeof(GsmNumOfCarriersDepInfo))
        {
            _dic = dict;
            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            GsmBtsClass btsClass = (GsmBtsClass)ExternalObject.Value;
            // Choosing Standard or Advanced turns auto back on and sets the class from the carrier
            // count: more than one carrier gives MultiCarrier, otherwise Advanced.
            if (btsClass == GsmBtsClass.Standard || btsClass == GsmBtsClass.Advanced)
            {
                IBooleanParameter autoUpdateNode = _dic.SafeGet<IBooleanParameter>("BtsClassAuto");
                IIntParameter numOfCarriersNode = _dic.SafeGet<IIntParameter>("NumOfCarriers");
                autoUpdateNode.Value = true; //change state to on         
                ExternalObject.Value = (numOfCarriersNode.Value > 1) ? GsmBtsClass.MultiCarrier : GsmBtsClass.Advanced;
                return;
            }

            //Turn Auto off when user selects something explicit.
            //FCH does not return MSRP response on EL1 FW. So we require a platform datbase.
            //But that kills the whole BtsClass feature for Standard/Advanced/Multi multimode SA instruments
            //So we turn off all features on MultiCarrier - exceept for the user setting.
            Hashtable database = _dic.SafeGet<Hashtable>("PlatformDatabase");
            // MultiCarrier needs the EdgeEvoLicense entry in the platform database to be true; a
            // missing database or entry counts as not licensed.
            bool hasMsrp = (null != database) && database.ContainsKey("EdgeEvoLicense") && (bool)database["EdgeEvoLicense"];
            if (!hasMsrp && btsClass == GsmBtsClass.MultiCarrier)
            {
                var message = InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
                message.PostErrorMsg(ScpiStatusNumber.SettingsConflict, CommonResources.BtsClassNotSupportedMessage);
                // Posts a settings conflict error and restores the previous class.
                ExternalObject.Value = ExternalObject.PreviousValue;  //force revert
                return;
            }
            else
            {
                IBooleanParameter autoUpdateNode = _dic.SafeGet<IBooleanParameter>("BtsClassAuto");
                // Any other explicit choice turns auto off so it is kept.
                autoUpdateNode.Value = false; //change state to off
            }
        }

        // when number of carriers change, if BtsClass is on Auto mode. Its value should be accordingly updated
        public override void Adjust()
        {
            // Runs only when another rule instigated the change.
            if (_dependencyResolver.Instigator == null)
                return;

            IBooleanParameter data = _dic.SafeGet<IBooleanParameter>("BtsClassAuto");
            IIntParameter numOfCarriersData = _dic.SafeGet<IIntParameter>("NumOfCarriers");
            if (numOfCarriersData != null && data != null && ExternalObject != null)
            {
                int numOfCarriers = numOfCarriersData.Value;
                bool updateBtsClassAuto = data.Value;
                if (updateBtsClassAuto)
                {
                    // Same rule as above: more than one carrier gives MultiCarrier, otherwise
                    // Advanced.
                    ExternalObject.Value = (numOfCarriers > 1) ? GsmBtsClass.MultiCarrier : GsmBtsClass.Advanced;
                }
            }
        }

  
    }

}
