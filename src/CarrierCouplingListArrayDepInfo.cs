/*
 * Mirrors per-device carrier coupling between a list parameter and the BS and MS boolean coupling
 * arrays. On first change it unpacks list element 0 into the BS array and element 1 into the MS
 * array, copying carrier 0's settings into each coupled carrier. It then rebuilds each list
 * element from its boolean array. Adjust only does the rebuild, which trims each list to the
 * current carrier count of its device.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    public class CarrierCouplingListArrayDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        /// <summary>
        /// The superior types given to the base are both coupling-array dependencies and both
        /// carrier-count dependencies, whose values Adjust reads.
        /// </summary>
        private static Type[] m_superiors = {typeof(CarrierCouplingArrayDepInfo_BS),
                                            typeof(CarrierCouplingArrayDepInfo_MS),
                                            typeof(NumberOfCarriersDepInfo_BS),
                                            typeof(NumberOfCarriersDepInfo_MS)};

        public CarrierCouplingListArrayDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IListParameterArray>(AcpParameterNames.CarrierCouplingListArray), dict, m_superiors)
        { }

        /// <summary>
        /// Per-device carrier counts, indexed by the RadioDevice value and fetched by a literal
        /// name.
        /// </summary>
        private IIntParameterArray NumberOfCarriersArray
        {
            get { return _data.SafeGet<IIntParameterArray>("AcpNumberOfCarriers"); }
        }

        private IBooleanParameterArray CarrierCouplingArrayBS
        {
            get { return _data.SafeGet<IBooleanParameterArray>(AcpParameterNames.CarrierCouplingArrayBS); }
        }

        private IBooleanParameterArray CarrierCouplingArrayMS
        {
            get { return _data.SafeGet<IBooleanParameterArray>(AcpParameterNames.CarrierCouplingArrayMS); }
        }

        public override void FirstChange()
        {
            IListParameterArray listArray = ExternalObject as IListParameterArray;
            if (listArray == null)
                return;

            #region BTS
            // These locals share names with the properties above and hide them inside this method,
            // so each array is fetched once for the loop.
            IBooleanParameterArray CarrierCouplingArrayBS = _data.SafeGet<IBooleanParameterArray>(AcpParameterNames.CarrierCouplingArrayBS);
            IEnumParameterArray CarrierPwrPresentArrayBS = _data.SafeGet<IEnumParameterArray>(AcpParameterNames.CarrierPowerPresentArrayBS);
            IFrequencyParameterArray CarrierSpacingArrayBS = _data.SafeGet<IFrequencyParameterArray>(AcpParameterNames.CarrierSpacingArrayBS);
            IFrequencyParameterArray CarrierMeasurementNoiseBandwidthArrayBS = _data.SafeGet<IFrequencyParameterArray>(AcpParameterNames.CarrierMeasurementNoiseBandwidthArrayBS);
            IEnumParameterArray CarrierMethodArrayBS = _data.SafeGet<IEnumParameterArray>(AcpParameterNames.CarrierMethodArrayBS);
            IDoubleParameterArray CarrierFilterAlphaArrayBS = _data.SafeGet<IDoubleParameterArray>(AcpParameterNames.CarrierFilterAlphaArrayBS);

            // List element 0 holds the BS flags. Its length, not the carrier count, bounds the
            // loop, so every flag in the list is written, including any past the carrier count.
            ListValue lvBS = listArray[0].Value;
            for (int i = 0; i < lvBS.Length; i++)
            {
                CarrierCouplingArrayBS[i].Value = (bool)lvBS[i];

                //if reload carrier is true, then also reload carrier power, spacing, noise bw etc.
                if (i != 0 && CarrierCouplingArrayBS[i].Value == true)
                {
                    // Index 0 is skipped, so carrier 0 is never copied onto itself. Example: a BS
                    // list of {true, false, true} sets the three flags and copies carrier 0's five
                    // settings into carrier 2 only.
                    CarrierPwrPresentArrayBS[i].Value = CarrierPwrPresentArrayBS[0].Value;
                    CarrierSpacingArrayBS[i].Value = CarrierSpacingArrayBS[0].Value;
                    CarrierMeasurementNoiseBandwidthArrayBS[i].Value = CarrierMeasurementNoiseBandwidthArrayBS[0].Value;
                    CarrierMethodArrayBS[i].Value = CarrierMethodArrayBS[0].Value;
                    CarrierFilterAlphaArrayBS[i].Value = CarrierFilterAlphaArrayBS[0].Value;
                }
            }
            // Writes the flags back into the list, cut to the BS carrier count. With the list
            // above and a count of 2, the BS list becomes {true, false}.
            SynchronizeToCarrierCouplingArray(NumberOfCarriersArray[(int)RadioDevice.BTS],
                                         listArray[(int)RadioDevice.BTS], 
                                         CarrierCouplingArrayBS);
            #endregion

            #region MS
            IBooleanParameterArray CarrierCouplingArrayMS = _data.SafeGet<IBooleanParameterArray>(AcpParameterNames.CarrierCouplingArrayMS);
            IEnumParameterArray CarrierPower_PresentArrayMS = _data.SafeGet<IEnumParameterArray>(AcpParameterNames.CarrierPowerPresentArrayMS);
            IFrequencyParameterArray CarrierSpacingArrayMS = _data.SafeGet<IFrequencyParameterArray>(AcpParameterNames.CarrierSpacingArrayMS);
            IFrequencyParameterArray CarrierMeasurementNoiseBandwidthArrayMS = _data.SafeGet<IFrequencyParameterArray>(AcpParameterNames.CarrierMeasurementNoiseBandwidthArrayMS);
            IEnumParameterArray CarrierMethodArrayMS = _data.SafeGet<IEnumParameterArray>(AcpParameterNames.CarrierMethodArrayMS);
            IDoubleParameterArray CarrierFilterAlphaArrayMS = _data.SafeGet<IDoubleParameterArray>(AcpParameterNames.CarrierFilterAlphaArrayMS);

            // List element 1 holds the MS flags and is handled like the BS block, using the MS
            // arrays.
            ListValue lvMS = listArray[1].Value;
            for (int i = 0; i < lvMS.Length; i++)
            {
                CarrierCouplingArrayMS[i].Value = (bool)lvMS[i];

                //if reload carrier is true, then also reload carrier power, spacing, noise bw etc.
                if (i != 0 && CarrierCouplingArrayMS[i].Value == true)
                {
                    CarrierPower_PresentArrayMS[i].Value = CarrierPower_PresentArrayMS[0].Value;
                    CarrierSpacingArrayMS[i].Value = CarrierSpacingArrayMS[0].Value;
                    CarrierMeasurementNoiseBandwidthArrayMS[i].Value = CarrierMeasurementNoiseBandwidthArrayMS[0].Value;
                    CarrierMethodArrayMS[i].Value = CarrierMethodArrayMS[0].Value;
                    CarrierFilterAlphaArrayMS[i].Value = CarrierFilterAlphaArrayMS[0].Value;
                }
            }
            // Trims the MS list to the MS carrier count.
            SynchronizeToCarrierCouplingArray(NumberOfCarriersArray[(int)RadioDevice.MS],
                                         listArray[(int)RadioDevice.MS],
                                         CarrierCouplingArrayMS);
            #endregion
        }

        /// <summary>
        /// Copies no carrier settings; it only rebuilds both list elements from the current
        /// coupling arrays and carrier counts.
        /// </summary>
        public override void Adjust()
        {
            IListParameterArray listArray = ExternalObject as IListParameterArray;
            if (listArray == null)
                return;

            SynchronizeToCarrierCouplingArray(NumberOfCarriersArray[(int)RadioDevice.BTS],
                             listArray[(int)RadioDevice.BTS],
                             CarrierCouplingArrayBS);

            SynchronizeToCarrierCouplingArray(NumberOfCarriersArray[(int)RadioDevice.MS],
                             listArray[(int)RadioDevice.MS],
                             CarrierCouplingArrayMS);
        }

        /// <summary>
        /// Builds a new list value from the first numberOfCarrier.Value flags of the boolean array
        /// and assigns it to the list parameter. A count of 0 gives an empty list. The count must
        /// not exceed the boolean array's length.
        /// </summary>
        private static void SynchronizeToCarrierCouplingArray(IIntParameter numberOfCarrier,
                                                              IListParameter carrierCouplingList,
                                                              IBooleanParameterArray carrierCouplingArray)
        {
            Boolean[] booleanAry = new Boolean[numberOfCarrier.Value];
            for (int i = 0; i < numberOfCarrier.Value; ++i)
            {
                booleanAry[i] = carrierCouplingArray[i].Value;
            }
            carrierCouplingList.Value = new ListValue(booleanAry);
        }
    }
}
