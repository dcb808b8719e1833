/*
 * Sets the CarrierBandpassFilter enum from the carrier layout while its auto flag is on, and
 * clears the auto flag when the filter value is first changed. The constructor caches the auto
 * flag, the carrier interval and power-present arrays, the carrier count and the reference
 * carrier. Its five superior types are the dependency objects for those same values. When Adjust
 * runs with auto on, it passes these values to GsmCommonUtilities.JudgeCarrierBpfOnOff and stores
 * the result as the filter value.
 */
using Common;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// This class listens to:
    /// - GsmCarrierBPFState
    /// - CarrierIntervalArray
    /// - CarrierPwrPresentArray
    /// - NumOfCarriers
    /// - RefCarrier
    /// </summary>
    public class GsmCarrierBandPassFilterStateDepInfo : DataObjDepInfo
    {
        IDataDictionary _dic;
        IBooleanParameter _gsmCarrierBPFAuto;
        IFrequencyParameterArray _carrierIntervalArray;
        IEnumParameterArray _carrierPwrPresentArray;
        IIntParameter _numberOfCarriers;
        IIntParameter _refCarrier;

        public GsmCarrierBandPassFilterStateDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IEnumParameter>("CarrierBandpassFilter"),
            typeof(GsmCarrierBandPassFilterStateAutoDepInfo),
            typeof(GsmCarrierIntervalArrayDepInfo),
            typeof(GsmCarrierPwrPresentArrayDepInfo),
            typeof(GsmNumOfCarriersDepInfo),
            typeof(GsmRefCarrierDepInfo))
        {
            _dic = dict;
            ConnectDataTouchedEvent(); // Needed for first change to occur

            _gsmCarrierBPFAuto = dict.SafeGet<IBooleanParameter>(("CarrierBandpassFilterAuto"));
            _carrierIntervalArray = dict.SafeGet<IFrequencyParameterArray>("CarrierIntervalArray");
            _carrierPwrPresentArray = dict.SafeGet<IEnumParameterArray>("CarrierPwrPresentArray");
            _numberOfCarriers = dict.SafeGet<IIntParameter>("NumOfCarriers");
            _refCarrier = dict.SafeGet<IIntParameter>("RefCarrier");
        }

        /// <summary>
        /// Turns off the Auto mode if Carrier BPF is changed
        /// </summary>
        public override void FirstChange()
        {
            // Setting the auto flag false means the next Adjust skips its auto branch, so a filter
            // value set by hand is not overwritten.
            IBooleanParameter param = _dic.SafeGet<IBooleanParameter>("CarrierBandpassFilterAuto");
            param.Value = false;
        }

        public override void Adjust()
        {
            // Does nothing when no instigator is set, when the auto flag was not found, or when no
            // filter parameter is attached.
            if (_dependencyResolver.Instigator != null
                && _gsmCarrierBPFAuto != null
                && ExternalObject != null)
            {
                bool cbpfAuto = _gsmCarrierBPFAuto.Value;
                if (cbpfAuto == true)
                {
                    int numOfCarriers = _numberOfCarriers.Value;
                    // The stored reference carrier is lowered by one before the call, so a
                    // RefCarrier of 1 is passed as 0.
                    int refCarrier = _refCarrier.Value - 1;
                    GsmCarrierBandpassFilter onOff = GsmCommonUtilities.JudgeCarrierBpfOnOff(numOfCarriers, refCarrier,
                            _carrierIntervalArray, _carrierPwrPresentArray);

                    ExternalObject.Value = onOff;
                }
            }
        }
    }
}
