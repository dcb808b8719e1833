/*
 * Computes the BS reference carrier frequency, element 0 of AcpReferenceCarrierFrequencyArray,
 * from center frequency, the BS carrier count, the BS carrier spacings and the BS reference
 * carrier number. FirstChange clears the BS frequency-state flag. Adjust recalculates only while
 * that flag is set, so after FirstChange the frequency stays as it is until the flag is set again.
 * Adjust returns without change when any needed parameter is missing. The superiors list ties it
 * to the BS reference carrier, center frequency and BS carrier count buckets.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements
{
	public class ReferenceCarrierFrequencyDepInfo_BS : DataObjDepInfo
	{
		public ReferenceCarrierFrequencyDepInfo_BS(IDataDictionary data, MeasMode measMode) :
			base(GetExternalObject(data), data, m_superiors)
		{
			m_measMode = measMode;
		}

		#region private functions
		private static IFrequencyParameter GetExternalObject(IDataDictionary data)
		{
			IFrequencyParameterArray frequencyArray = data.SafeGet("AcpReferenceCarrierFrequencyArray") as IFrequencyParameterArray;
			if (frequencyArray == null)
			{
				return null;
			}
			return frequencyArray[0];
		}
		#endregion private functions

		public override void FirstChange()
		{
			IBooleanParameterArray frequencyStateArray = _data.SafeGet("AcpReferenceCarrierFrequencyStateArray") as IBooleanParameterArray;
			if (frequencyStateArray != null)
			{
				frequencyStateArray[0].Value = false;
			}
		}

		public override void Adjust()
		{
			// Adjust Reference carrier frequency 
            RadioDevice radioDevice = RadioDevice.Bs;
            // Standard mode always treats the device as BS; other modes read Radio Device and fall
            // back to BS when it is absent.
            if (m_measMode != MeasMode.Standard)
            {
                IEnumParameter<RadioDevice> radioDeviceParameter = _data.SafeGet("Radio Device") as IEnumParameter<RadioDevice>;
                if (radioDeviceParameter != null)
                {
                    radioDevice = radioDeviceParameter.Value;
                }
            } 
            
			// Nothing is computed while MS is the selected device.
			if (radioDevice == RadioDevice.Bs)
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
                
                IIntParameter numberOfCarriers_BS = numberOfCarriersAray[0];
                if (numberOfCarriers_BS == null)
                    return;

				IFrequencyParameterArray carrierSpacingArray_BS = _data.SafeGet("AcpCarrierSpacingArray_BS") as IFrequencyParameterArray;
				if(carrierSpacingArray_BS == null)
					return;

				IIntParameterArray referenceCarrierArray = _data.SafeGet("AcpReferenceCarrierArray") as IIntParameterArray;
				if(referenceCarrierArray == null)
					return;

                IIntParameter referenceCarrier = referenceCarrierArray[0];
                if (referenceCarrier == null)
                    return;

                // BS is the selected Radio Device
                IBooleanParameterArray frequencyStateArray = _data.SafeGet("AcpReferenceCarrierFrequencyStateArray") as IBooleanParameterArray;
                // The state array is indexed by the radio device's integer value; with that state
                // off, the stored frequency is left unchanged.
                if (!frequencyStateArray[(int)radioDevice].Value)
                    return;

                // Carriers sit symmetrically about center: center minus half the total spacing,
                // plus the spacings below the reference carrier, plus half its own spacing. With a
                // 1 GHz center and three 5 MHz spacings, carrier 2 gives 992.5 + 5 + 2.5 = 1000
                // MHz and carrier 1 gives 995 MHz.
                double lowestCarrierFreqBS = centerFreq.Value - (TotalCarrierSpacing(numberOfCarriers_BS, carrierSpacingArray_BS)/2);
                double sumOfCarrierSpacing = SumOfCarrierSpacing(referenceCarrier.Value, carrierSpacingArray_BS);
                referenceFrequency.Value = lowestCarrierFreqBS + sumOfCarrierSpacing + (carrierSpacingArray_BS[referenceCarrier.Value - 1].Value/2); 
			}
		}

        #region private functions 
        /// <summary>
        /// Adds the spacings of the first numberOfCarriers entries; a count of zero gives 0.
        /// </summary>
        private static double TotalCarrierSpacing(IIntParameter numberOfCarriers_BS, IFrequencyParameterArray carrierSpacingArrayBS)
        {
            double totalCarrierSpacing = 0;

			for (int i = 0; i < numberOfCarriers_BS.Value; i++)
			{
				totalCarrierSpacing += carrierSpacingArrayBS[i].Value;
			}

			return totalCarrierSpacing;
        }

        /// <summary>
        /// Adds the spacings of carriers below the given 1-based carrier number, so carrier 1 gives
        /// 0 and carrier 3 adds indexes 0 and 1.
        /// </summary>
        private static double SumOfCarrierSpacing(int uptoCarrierNumber, IFrequencyParameterArray carrierSpacingArrayBS)
        {
            double sumOfCarrierSpacing = 0;

			for (int i = 0; i < uptoCarrierNumber - 1; i++)
			{
                sumOfCarrierSpacing += carrierSpacingArrayBS[i].Value;
			}

			return sumOfCarrierSpacing;
        }
        #endregion private functions

		/// <summary>
		/// Set at construction; it decides whether Adjust reads Radio Device or assumes BS.
		/// </summary>
		private MeasMode m_measMode;

		private static Type[] m_superiors = new Type[] {typeof(ReferenceCarrierDepInfo_BS), typeof(CenterFreqDepInfo), typeof(NumberOfCarriersDepInfo_BS)};
	}
}
