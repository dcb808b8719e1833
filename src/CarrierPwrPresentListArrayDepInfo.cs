using System;
using System.Collections.Generic;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Carrier Power Present List Array Changed Logic Class
    /// </summary>
    public class CarrierPwrPresentListArrayDepInfo : ParameterArrayDepInfo
    {
        #region Fields
        /// <summary>
        /// Carriers at or above this count are still visited when coupling is applied, so elements
        /// past the current number of carriers follow carrier 0 as well.
        /// </summary>
        private readonly int maxNumberOfCarriers;

        /// <summary>
        /// Any change to these resolvers or parameters triggers this one again, so the list view is
        /// refreshed after the arrays or carrier counts change.
        /// </summary>
        private static readonly Type[] m_superiors = new Type[]
        {
            typeof(CarrierPwrPresentArrayDepInfo_BS),
            typeof(CarrierPwrPresentArrayDepInfo_MS),
            typeof(NumberOfCarriersDepInfo_BS),
            typeof(NumberOfCarriersDepInfo_MS),
        };
        #endregion
        #region Constructor
        /// <summary>
        /// Handles the Carrier Power Present List Array Changed logic.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        /// <param name="maxNumOfCarriers">Max Number Of Carriers</param>
        public CarrierPwrPresentListArrayDepInfo(IDataDictionary data, int maxNumOfCarriers)
            : base(data.SafeGet("AcpCarrierPowerPresentListArray") as IListParameterArray, data, m_superiors)
        {
            maxNumberOfCarriers = maxNumOfCarriers;
        }
        #endregion
        #region Private Properties
        private IIntParameterArray NumberOfCarriersArray
        {
            get
            {
                return _data.SafeGet("AcpNumberOfCarriers") as IIntParameterArray;
            }
        }

        private IIntParameterArray ReferenceCarrierArray
        {
            get
            {
                return _data.SafeGet("AcpReferenceCarrierArray") as IIntParameterArray;
            }
        }

        private IBooleanParameterArray CarrierCouplingArray_BS
        {
            get
            {
                return _data.SafeGet("AcpCarrierCouplingArrayBS") as IBooleanParameterArray;
            }
        }

        private IBooleanParameterArray CarrierCouplingArray_MS
        {
            get
            {
                return _data.SafeGet("AcpCarrierCouplingArrayMS") as IBooleanParameterArray;
            }
        }

        private IEnumParameterArray CarrierPowerPresentArrayBS
        {
            get
            {
                return _data.SafeGet("AcpCarrierPowerPresentArrayBS") as IEnumParameterArray;
            }
        }

        private IEnumParameterArray CarrierPowerPresentArrayMS
        {
            get
            {
                return _data.SafeGet("AcpCarrierPowerPresentArrayMS") as IEnumParameterArray;
            }
        }
        #endregion
        #region IDependencyInfo Methods
        /// <summary>
        /// Updates the values of the carrier power present array BS/MS based on the carrier power present list BS/MS.<para/>
        /// Synchronizes the values of the carrier power present list BS/MS to the carrier power present array BS/MS.
        /// </summary>
        public override void FirstChange()
        {
            // Index 0 of every array here is the base device and index 1 is the mobile device.
            var parameterArray = ExternalObject as IListParameterArray;
            if (parameterArray is null) { return; }

            // Order matters: the list first writes into the array and may break coupling, then
            // coupling copies carrier 0 to coupled carriers, then the reference carrier is moved
            // off a conflict, and only then is the list rebuilt from the final array.
            ApplyToCarrierPowerPresentArray(NumberOfCarriersArray[0], CarrierCouplingArray_BS, parameterArray[0], CarrierPowerPresentArrayBS);
            CoupleCarrierPowerPresentArray(CarrierCouplingArray_BS, CarrierPowerPresentArrayBS, maxNumberOfCarriers);
            ConfigureReferenceCarrier(NumberOfCarriersArray[0], ReferenceCarrierArray[0], CarrierCouplingArray_BS, CarrierPowerPresentArrayBS, maxNumberOfCarriers);
            SynchronizeToCarrierPowerPresentArray(NumberOfCarriersArray[0], CarrierPowerPresentArrayBS, parameterArray[0]);

            ApplyToCarrierPowerPresentArray(NumberOfCarriersArray[1], CarrierCouplingArray_MS, parameterArray[1], CarrierPowerPresentArrayMS);
            CoupleCarrierPowerPresentArray(CarrierCouplingArray_MS, CarrierPowerPresentArrayMS, maxNumberOfCarriers);
            ConfigureReferenceCarrier(NumberOfCarriersArray[1], ReferenceCarrierArray[1], CarrierCouplingArray_MS, CarrierPowerPresentArrayMS, maxNumberOfCarriers);
            SynchronizeToCarrierPowerPresentArray(NumberOfCarriersArray[1], CarrierPowerPresentArrayMS, parameterArray[1]);
        }

        /// <summary>
        /// Synchronizes the values of the carrier power present list BS/MS to the carrier power present array BS/MS.
        /// </summary>
        public override void Adjust()
        {
            // Adjust only refreshes the list from the arrays. It never writes back, so edits made
            // here to the list alone are overwritten.
            var parameterArray = ExternalObject as IListParameterArray;
            if (parameterArray is null) { return; }

            SynchronizeToCarrierPowerPresentArray(NumberOfCarriersArray[0], CarrierPowerPresentArrayBS, parameterArray[0]);
            SynchronizeToCarrierPowerPresentArray(NumberOfCarriersArray[1], CarrierPowerPresentArrayMS, parameterArray[1]);
        }
        #endregion

        #region Private Methods
        private static void SynchronizeToCarrierPowerPresentArray(IIntParameter numberOfCarriers, IEnumParameterArray carrierPowerPresentArray, IListParameter carrierPowerPresentList)
        {
            // The list always has exactly numberOfCarriers entries, so a change in carrier count
            // resizes the list on the next pass. For example, 4 carriers give 4 entries.
            YesNoType[] fakeResult = new YesNoType[numberOfCarriers.Value];

            for (int i = 0; i < numberOfCarriers.Value; i++) { fakeResult[i] = (YesNoType)carrierPowerPresentArray[i].Value; }

            carrierPowerPresentList.Value = new ListValue(fakeResult);
        }

        /// <summary>
        /// Checks the values of the CarrierPowerPresentListArray
        /// </summary>
        private static void ApplyToCarrierPowerPresentArray(IIntParameter numberOfCarriers, IBooleanParameterArray carrierCouplingArray, IListParameter carrierPowerPresentList, IEnumParameterArray carrierPowerPresentArray)
        {
            // Carrier power present list is a HACK!  The appropriate parameter would be a array of YesNo, but this
            // is our way of working around some UI limitations, and we can't HACK YesNoType since it'll clash with all of our other YesNoType things. 
            ListValue fromDeviceFactory = carrierPowerPresentList.Value;

            // A list shorter than the carrier count leaves the remaining array elements unchanged,
            // and extra list entries are ignored.
            for (int i = 0; i < Math.Min(fromDeviceFactory.Length, numberOfCarriers.Value); i++)
            {
                carrierPowerPresentArray[i].Value = (YesNoType)fromDeviceFactory[i];

                // A carrier whose value differs from carrier 0 cannot stay coupled to it, so its
                // coupling flag is cleared.
                if (i != 0 && (YesNoType)carrierPowerPresentArray[i].Value != (YesNoType)carrierPowerPresentArray[0].Value)
                {
                    carrierCouplingArray[i].Value = false;
                }
            }
        }

        private static void CoupleCarrierPowerPresentArray(IBooleanParameterArray carrierCouplingArray, IEnumParameterArray carrierPowerPresentArray, int maxNumberOfCarriers)
        {
            // Carrier 0 is the master and is never overwritten here. Each coupled carrier takes
            // its value.
            for (int i = 1; i < maxNumberOfCarriers; i++)
            {
                if (carrierCouplingArray[i].Value)
                {
                    carrierPowerPresentArray[i].Value = carrierPowerPresentArray[0].Value;
                }
            }
        }

        /// <summary>
        /// Function to handle re-ordering the Reference Carrier and Carrier Power Present array
        /// values if there's a conflict in distribution between the two.
        /// 
        /// (for example, if the Reference Carrier position is changed to a carrier that's turned off due
        /// to a change in the number of transmited channels, or changing the number of transmitted 
        /// channels causes it to move to a carrier that is off).
        /// </summary>
        private static void ConfigureReferenceCarrier(IIntParameter numberOfCarriers, IIntParameter referenceCarrier, IBooleanParameterArray carrierCouplingArray, IEnumParameterArray carrierPowerPresentArray, int maxNumberOfCarriers)
        {
            // The reference carrier is 1-based and the arrays are 0-based. For example, reference
            // 3 is index 2.
            int refPosition = referenceCarrier.Value - 1;

            if ((BriroDor.Types.YesNoType)carrierPowerPresentArray[refPosition].Value == BriroDor.Types.YesNoType.Yes)
            {
                // This walks backwards from the carrier just before the reference and wraps to the
                // last carrier, looking for the first carrier marked No. If every other carrier is
                // Yes, it stops back at the reference itself.
                int currentCarrierIndex = refPosition - 1;

                if (currentCarrierIndex < 0) { currentCarrierIndex = numberOfCarriers.Value - 1; }

                while(currentCarrierIndex != refPosition)
                {
                    if ((BriroDor.Types.YesNoType)carrierPowerPresentArray[currentCarrierIndex].Value == BriroDor.Types.YesNoType.No)
                    {
                        break;
                    }

                    currentCarrierIndex--;
                    if (currentCarrierIndex < 0) { currentCarrierIndex = (numberOfCarriers.Value - 1); }
                }

                // The reference is moved to the carrier that was found. That is the original
                // reference when nothing else was No.
                referenceCarrier.Value = currentCarrierIndex + 1;

                // This is reached only when no No carrier was found, so the reference carrier is
                // forced to No.
                if ((BriroDor.Types.YesNoType)carrierPowerPresentArray[currentCarrierIndex].Value == BriroDor.Types.YesNoType.Yes)
                {
                    carrierPowerPresentArray[currentCarrierIndex].Value = BriroDor.Types.YesNoType.No;

                    if (currentCarrierIndex == 0)
                    {
                        // Changing carrier 0 changes the master value, so the coupled carriers are
                        // copied again.
                        CoupleCarrierPowerPresentArray(carrierCouplingArray, carrierPowerPresentArray, maxNumberOfCarriers);
                    }
                    else if ((BriroDor.Types.YesNoType)carrierPowerPresentArray[currentCarrierIndex].Value != (BriroDor.Types.YesNoType)carrierPowerPresentArray[0].Value)
                    {
                        // This comparison reads the value just written, so a carrier left
                        // different from carrier 0 loses its coupling.
                        carrierCouplingArray[currentCarrierIndex].Value = false;
                    }
                }
            }
        }
        #endregion
    }
}
