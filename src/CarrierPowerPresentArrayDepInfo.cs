using System;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Carrier Power Present Array BS Changed Logic Class
    /// </summary>
    public class CarrierPwrPresentArrayDepInfo_BS : ParameterArrayDepInfo
    {
        #region Fields
        /// <summary>
        /// This is the upper bound of the coupling copy loop. It is not bounded by the current
        /// number of carriers.
        /// </summary>
        private readonly int maxNumberOfCarriers;

        /// <summary>
        /// There are no superiors, so this resolver reacts only to direct element changes.
        /// </summary>
        private static readonly Type[] m_superiors = new Type[] { };
        #endregion
        #region Constructor
        /// <summary>
        /// Handles the Carrier Power Present Array BS Changed logic.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        /// <param name="maxNumOfCarriers">Max Number Of Carriers</param>
        public CarrierPwrPresentArrayDepInfo_BS(IDataDictionary data, int maxNumOfCarriers)
            : base(data.SafeGet("AcpCarrierPowerPresentArrayBS") as IEnumParameterArray, data, m_superiors)
        {
            maxNumberOfCarriers = maxNumOfCarriers;
        }
        #endregion
        #region Private Properties
        private IIntParameterArray NumberOfCarriers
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

        private IBooleanParameterArray CarrierCouplingArrayBS
        {
            get
            {
                return _data.SafeGet("AcpCarrierCouplingArrayBS") as IBooleanParameterArray;
            }
        }
        #endregion
        #region IDependencyInfo Methods
        /// <summary>
        /// Updates the value of the input element parameter of the Carrier Power Present Array BS array
        /// based on the index parameter:
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            var parameterArray = ExternalObject as IEnumParameterArray;
            if (parameterArray is null) { return; }

            // With a single carrier, any edit is reverted to No and nothing else is touched.
            if (NumberOfCarriers[0].Value == 1)
            {
                parameterArray[indexThatChanged].Value = BriroDor.Types.YesNoType.No;
                return;
            }

            // If the Reference Carrier distribution is being changed, circumstances may arise where a conflict might move
            // to a carrier that's already off.
            if (((ReferenceCarrierArray[0].Value - 1) == indexThatChanged) && ((BriroDor.Types.YesNoType)parameterArray[indexThatChanged].Value == BriroDor.Types.YesNoType.Yes))
            {
                // The changed element is the reference carrier and was set to Yes. The reference
                // is moved back, with wrap-around, to the nearest carrier that is No.
                int conflictIndex = indexThatChanged;
                int currentCarrierIndex = conflictIndex - 1;

                // For example, with 4 carriers and index 0 changed, the search starts at index 3.
                if (currentCarrierIndex < 0) { currentCarrierIndex = NumberOfCarriers[0].Value - 1; }

                while(currentCarrierIndex != conflictIndex)
                {
                    if ((BriroDor.Types.YesNoType)parameterArray[currentCarrierIndex].Value == BriroDor.Types.YesNoType.No)
                    {
                        break;
                    }

                    currentCarrierIndex--;
                    if (currentCarrierIndex < 0) { currentCarrierIndex = NumberOfCarriers[0].Value - 1; }
                }

                ReferenceCarrierArray[0].Value = currentCarrierIndex + 1;

                // If the search wrapped all the way round, no other carrier is No, so the edit is
                // reverted and the reference stays where it was.
                if (currentCarrierIndex == conflictIndex)
                {
                    parameterArray[indexThatChanged].Value = BriroDor.Types.YesNoType.No;
                    // If the reference carrier of the specified array is the first, and it's turning off due to distribution changing, this may
                    // cause coupling to be broken.
                }
            }

            // if coupling is broken back the the first carrier, set the current carrier as uncoupled from the first carrier.
            if (indexThatChanged != 0)
            {
                // Any edit to a carrier other than 0 uncouples that carrier from carrier 0.
                CarrierCouplingArrayBS[indexThatChanged].Value = false;
                return;
            }

            // Else, check to see if it should be coupled.
            bool allPresent = true;
            // This checks only carriers below the current count. True is also kept when the count
            // is 0 or 1, but the count 1 case already returned earlier.
            for (int i = 1; i < NumberOfCarriers[0].Value; i++)
            {
                if (!CarrierCouplingArrayBS[i].Value)
                {
                    allPresent = false;
                    break;
                }
            }

            // If it should be turned off, force that coupling.
            if (allPresent)
            {
                // Carrier 0 is reverted to No when every active carrier is coupled, so the edit
                // does not spread to all carriers.
                parameterArray[indexThatChanged].Value = BriroDor.Types.YesNoType.No;
                return;
            }

            // Otherwise, couple where desired.
            for (int i = 1; i < maxNumberOfCarriers; i++)
            {
                // Coupled carriers up to the maximum, including those past the current count,
                // follow carrier 0.
                if (CarrierCouplingArrayBS[i].Value)
                {
                    parameterArray[i].Value = parameterArray[0].Value;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Carrier Power Present Array MS Changed Logic Class
    /// </summary>
    public class CarrierPwrPresentArrayDepInfo_MS : ParameterArrayDepInfo
    {
        #region Fields
        /// <summary>
        /// This is the upper bound of the coupling copy loop. It is not bounded by the current
        /// number of carriers.
        /// </summary>
        private readonly int maxNumberOfCarriers;

        private static readonly Type[] m_superiors = new Type[] { };
        #endregion
        #region Constructor
        /// <summary>
        /// Handles the Carrier Power Present Array MS Changed logic.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        /// <param name="maxNumOfCarriers">Max Number Of Carriers</param>
        public CarrierPwrPresentArrayDepInfo_MS(IDataDictionary data, int maxNumOfCarriers)
            : base(data.SafeGet("AcpCarrierPowerPresentArrayMS") as IEnumParameterArray, data, m_superiors)
        {
            maxNumberOfCarriers = maxNumOfCarriers;
        }
        #endregion
        #region Private Properties
        private IIntParameterArray NumberOfCarriers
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

        private IBooleanParameterArray CarrierCouplingArrayMS
        {
            get
            {
                return _data.SafeGet("AcpCarrierCouplingArrayMS") as IBooleanParameterArray;
            }
        }
        #endregion
        #region IDependencyInfo Methods
        /// <summary>
        /// Updates the value of the input element parameter of the Carrier Power Present Array MS array
        /// based on the index parameter:
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            var parameterArray = ExternalObject as IEnumParameterArray;
            if (parameterArray is null) { return; }

            // Mobile-device data sits at index 1 of the shared carrier-count and reference arrays.
            // It is a mirror of the BS class with index 0.
            if (NumberOfCarriers[1].Value == 1)
            {
                parameterArray[indexThatChanged].Value = BriroDor.Types.YesNoType.No;
                return;
            }

            // If the Reference Carrier distribution is being changed, circumstances may arise where a conflict might move
            // to a carrier that's already off.
            if (((ReferenceCarrierArray[1].Value - 1) == indexThatChanged) && ((BriroDor.Types.YesNoType)parameterArray[indexThatChanged].Value == BriroDor.Types.YesNoType.Yes))
            {
                int conflictIndex = indexThatChanged;
                int currentCarrierIndex = conflictIndex - 1;

                if (currentCarrierIndex < 0) { currentCarrierIndex = NumberOfCarriers[1].Value - 1; }

                while(currentCarrierIndex != conflictIndex)
                {
                    if ((BriroDor.Types.YesNoType)parameterArray[currentCarrierIndex].Value == BriroDor.Types.YesNoType.No)
                    {
                        break;
                    }

                    currentCarrierIndex--;
                    if (currentCarrierIndex < 0) { currentCarrierIndex = NumberOfCarriers[1].Value - 1; }
                }

                ReferenceCarrierArray[1].Value = currentCarrierIndex + 1;

                // A full wrap means no other carrier is No, so the edit is reverted and the
                // reference keeps its position.
                if (currentCarrierIndex == conflictIndex)
                {
                    parameterArray[indexThatChanged].Value = BriroDor.Types.YesNoType.No;
                    // If the reference carrier of the specified array is the first, and it's turning off due to distribution changing, this may
                    // cause coupling to be broken.
                }
            }

            // if coupling is broken back the the first carrier, set the current carrier as uncoupled from the first carrier.
            if (indexThatChanged != 0)
            {
                // Any edit to a carrier other than 0 uncouples that carrier from carrier 0.
                CarrierCouplingArrayMS[indexThatChanged].Value = false;
                return;
            }

            // Else, check to see if it should be coupled.
            bool allPresent = true;
            for (int i = 1; i < NumberOfCarriers[1].Value; i++)
            {
                if (!CarrierCouplingArrayMS[i].Value)
                {
                    allPresent = false;
                    break;
                }
            }

            // If it should be turned off, force that coupling.
            if (allPresent)
            {
                // Carrier 0 is reverted to No when every active carrier is coupled.
                parameterArray[indexThatChanged].Value = BriroDor.Types.YesNoType.No;
                return;
            }

            // Otherwise, couple where desired.
            for (int i = 1; i < maxNumberOfCarriers; i++)
            {
                // Coupled carriers up to the maximum, including those past the current count,
                // follow carrier 0.
                if (CarrierCouplingArrayMS[i].Value)
                {
                    parameterArray[i].Value = parameterArray[0].Value;
                }
            }
        }
        #endregion
    }
}
