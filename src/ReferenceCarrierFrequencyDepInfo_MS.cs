/*
 * Computes the MS reference carrier frequency, element 1 of AcpReferenceCarrierFrequencyArray,
 * from center frequency, the MS carrier count, the MS carrier spacings and the MS reference
 * carrier number. FirstChange clears the MS frequency-state flag, and Adjust recalculates only
 * while that flag is set. Adjust returns early when any needed parameter is missing. The superiors
 * list ties it to the MS reference carrier, center frequency and MS carrier count buckets.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements
{
	public class ReferenceCarrierFrequencyDepInfo_MS : DataObjDepInfo
	{
		public ReferenceCarrierFrequencyDepInfo_MS(IDataDictionary data) :
			base(GetExternalObject(data), data, m_superiors)
		{
		}

		#region private functions
		private static IFrequencyParameter GetExternalObject(IDataDictionary data)
		{
			IFrequencyParameterArray frequencyArray = data.SafeGet("AcpReferenceCarrierFrequencyArray") as IFrequencyParameterArray;
			if (frequencyArray == null)
			{
				return null;
			}
			return frequencyArray[1];
		}
		#endregion private functions

		public override void FirstChange()
		{
			IBooleanParameterArray frequencyStateArray = _data.SafeGet("AcpReferenceCarrierFrequencyStateArray") as IBooleanParameterArray;
			if (frequencyStateArray != null)
			{
				frequencyStateArray[1].Value = false;
			}
		}

		public override void Adjust()
		{
			// Adjust Reference carrier frequency 
			IEnumParameter<RadioDevice> radioDevice = _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
			// Adjust acts only when Radio Device exists and is MS; unlike the BS version, no
			// measurement mode bypasses this check.
			if (radioDevice != null && radioDevice.Value == RadioDevice.Ms)
			{
				IFrequencyParameter referenceFrequency = ExternalObject as IFrequencyParameter;
				if(referenceFrequency == null)
					return;

				IFrequencyParameter centerFreq = _data.SafeGet("Center Frequency") as IFrequencyParameter;
				if(centerFreq == null)
					return;

				IIntParameterArray numberOfCarriersAray = _data.SafeGet("AcpNumberOfCarriers") as IIntParameterArray;
				if(numberOfCarriersAray == null)
					return;
                
                IIntParameter numberOfCarriers_MS = numberOfCarriersAray[1];
                if (numberOfCarriers_MS == null)
                    return;

				IFrequencyParameterArray carrierSpacingArray_MS = _data.SafeGet("AcpCarrierSpacingArray_MS") as IFrequencyParameterArray;
				if(carrierSpacingArray_MS == null)
					return;

				IIntParameterArray referenceCarrierArray = _data.SafeGet("AcpReferenceCarrierArray") as IIntParameterArray;
				if(referenceCarrierArray == null)
					return;

                IIntParameter referenceCarrier = referenceCarrierArray[1];
                if (referenceCarrier == null)
                    return;

                // MS is the selected Radio Device
                IBooleanParameterArray frequencyStateArray = _data.SafeGet("AcpReferenceCarrierFrequencyStateArray") as IBooleanParameterArray;
                // The state entry is chosen by the MS enum's integer value; with it off, the
                // frequency is not recalculated.
                if (!frequencyStateArray[(int)radioDevice.Value].Value)
                    return;
                
                // Same layout as BS: center 2 GHz, two 10 MHz spacings and carrier 2 give 1990 +
                // 10 + 5 = 2005 MHz.
                double lowestCarrierFreqMS = centerFreq.Value - (TotalCarrierSpacing(numberOfCarriers_MS, carrierSpacingArray_MS)/2);
                double sumOfCarrierSpacing = SumOfCarrierSpacing(referenceCarrier.Value, carrierSpacingArray_MS);
                referenceFrequency.Value = lowestCarrierFreqMS + sumOfCarrierSpacing + (carrierSpacingArray_MS[referenceCarrier.Value - 1].Value/2); 
			}
		}

        #region private functions 
        /// <summary>
        /// Adds the spacings of the first numberOfCarriers entries; zero carriers gives 0.
        /// </summary>
        private static double TotalCarrierSpacing(IIntParameter numberOfCarriers_MS, IFrequencyParameterArray carrierSpacingArray_MS)
        {
            double totalCarrierSpacing = 0;

			for (int i = 0; i < numberOfCarriers_MS.Value; i++)
			{
				totalCarrierSpacing += carrierSpacingArray_MS[i].Value;
			}

			return totalCarrierSpacing;
        }

        /// <summary>
        /// Adds the spacings below the 1-based carrier number, so carrier 1 contributes nothing.
        /// </summary>
        private static double SumOfCarrierSpacing(int uptoCarrierNumber, IFrequencyParameterArray carrierSpacingArrayMS)
        {
            double sumOfCarrierSpacing = 0;

			for (int i = 0; i < uptoCarrierNumber - 1; i++)
			{
                sumOfCarrierSpacing += carrierSpacingArrayMS[i].Value;
			}

			return sumOfCarrierSpacing;
        }
        #endregion private functions

		/// <summary>
		/// These superiors name the MS reference carrier, center frequency and MS carrier count
		/// buckets.
		/// </summary>
		private static Type[] m_superiors = new Type[] {typeof(ReferenceCarrierDepInfo_MS), typeof(CenterFreqDepInfo), typeof(NumberOfCarriersDepInfo_MS)};
	}
}
