using System;
using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements.NoiseFigure
{
	//  This code determines the attenuation and path used to sweep
	//	DUT that is measured.
	public class NoiseFigureSignalPathAlgorithm
	{

		//***************************************************************
		////////////////////////////////
		// Member Variables			
		///////////////////////////////
		//***************************************************************
		protected double _pDiff1 = double.NegativeInfinity;
		/// <summary>
		/// _pDiff values are the worst case (largest) power excess in dB over all frequencies, so
		/// they start at negative infinity and only grow.
		/// </summary>
		protected double _pDiff2 = double.NegativeInfinity;
		protected double _pDiff3 = double.NegativeInfinity;
		protected double _pDiff4 = double.NegativeInfinity;
		/// <summary>
		/// Attenuation limits are the smallest margin over all frequencies, so they start at
		/// positive infinity and only shrink.
		/// </summary>
		protected double _atten1Max = double.PositiveInfinity;
		protected double _atten2Max = double.PositiveInfinity;
		//***************************************************************
		////////////////////////////////
		// Public Functions				
		///////////////////////////////
		//***************************************************************

		public SignalPath[] Execute(NoiseFigureSignalPathArgs args, bool canUseUsbPa)
		{
			double dutNFLinear = args.DutNFLinear;
			double dutGain = args.DutGain;
			double dutBw = args.DutBw;
			//////////////////////////
			// 1.
			//////////////////////////
			//  Generate the data that goes into calculating the attenuators and  
			//    determining which path is used.

			double[] enrLinearTable = args.EnrLinearTable;

			double[] usbNFLinearTalbe = args.UsbNFLinearTalbe;

			// With an empty frequency list this stays at negative infinity and the per-frequency
			// loop below never runs.
			double maxInstFreq = double.NegativeInfinity;
			for(int i = 0; i < args.InstInputFreqList.Length; i++)
            {
				double instInputFrequency = (double)args.InstInputFreqList[i];
				if (instInputFrequency > maxInstFreq)
                {
					maxInstFreq = instInputFrequency;

				}
			}
			double switchFrequency = 80E6;  // mech att switch @ 80 MHz
			// Example: a 160 MHz DUT bandwidth gives 10*log10(2) = about 3 dB, which is subtracted
			// from the mixer power below.
			double bwCorrection = 10.0 * Math.Log10(dutBw / switchFrequency);  // used to correctly rate mixer overload @ high power & wideband.

			// Reset on every call so that results from an earlier Execute never carry over into
			// this one.
			_atten1Max = double.PositiveInfinity;
			_atten2Max = double.PositiveInfinity;
			_pDiff1 = double.NegativeInfinity;
			_pDiff2 = double.NegativeInfinity;
			_pDiff3 = double.NegativeInfinity;
			_pDiff4 = double.NegativeInfinity;
			for (int i = 0; i < args.InstInputFreqList.Length; i++)
			{

				double instIntPaNFTable = Math.Pow(10, args.InstIntPaNFTable[i] / 10);

				double usbGainTable = args.UsbGainTalbe[i];

				//  Where the USB Preamp gain is in linear gain
				double usbGainTableLin = Math.Pow(10, usbGainTable / 10);


				//  The next step is to account for the DUT gain being input in-band.
				double dutGainLinear = Math.Pow(10, dutGain / 10);


				// Cascade (Friis) noise factor of the DUT followed by the USB preamp. Both factors
				// are linear, so subtracting 1 and dividing by the linear DUT gain applies here.
				double instIntPAByPassNF = dutNFLinear + (usbNFLinearTalbe[i] - 1) / dutGainLinear;
				
				// -174 dBm/Hz is kTo. For example, dutBw 4 MHz adds 66 dB, and ENR 15 dB plus NF 3
				// dB gives about 15.1 dB, so with 20 dB gain the result is about -73 dBm.
				double pInSaWithUsbPa = -174 + 10 * Math.Log10(dutBw) + 10 * Math.Log10(enrLinearTable[i] + dutNFLinear) + dutGain;

				double pInSaWithoutUsbPa = -174 + 10 * Math.Log10(dutBw) + 10 * Math.Log10(enrLinearTable[i] + instIntPAByPassNF) + dutGain + usbGainTable;

				double pInSaOrigin = pInSaWithoutUsbPa;
				// The bandwidth correction only applies when the sweep goes above 3.6 GHz, the
				// bandwidth is wider than the switch frequency, and this point is itself above 3.6
				// GHz.
				if ((maxInstFreq > 3.6E9) && (dutBw > switchFrequency) && ((double)args.InstInputFreqList[i] > 3.6E9))
                {
					pInSaOrigin -= bwCorrection;
                }

				//  Calculation for determining attenuators where the signal path is determined
				//  by comparing the maximum power of the automated attenuators and comparing that with the maximum output power of the amplifiers.
				if (args.InstNoPaNFTable[i] - args.InstIntPaNFTable[i] < _atten1Max)
				{
					_atten1Max = args.InstNoPaNFTable[i] - args.InstIntPaNFTable[i];
				}

				// termA is in dB, while usbNFLinearTalbe and usbGainTableLin are linear. termB is
				// already in dB.
				double termA = 10 * Math.Log10((instIntPaNFTable - usbNFLinearTalbe[i]) * usbGainTableLin + 1);

				double termB = args.InstNoPaNFTable[i];

				//  Only get the maximum values across all of the test conditions so we know all of the power the instrument should see.
				if ((termA - termB) < _atten2Max) 
				{ 
					_atten2Max = termA - termB; 
				}

				// pDiff1 is how far the input to the USB preamp exceeds its maximum input rating.
				if ((pInSaWithUsbPa - args.UsbPInMaxTalbe[i]) > _pDiff1)
				{
					_pDiff1 = pInSaWithUsbPa - args.UsbPInMaxTalbe[i];
				}

				// pDiff2 is how far the power at the internal preamp exceeds its compression limit
				// when both amplifiers are in the path.
				if ((pInSaWithoutUsbPa - args.InstPIntPaMaxDbTable[i]) > _pDiff2)
				{
					_pDiff2 = pInSaWithoutUsbPa - args.InstPIntPaMaxDbTable[i];
				}

				// pDiff3 is how far the power at the mixer exceeds the mixer overload power when
				// only the USB preamp is in use.
				if ((pInSaOrigin - NoiseFigureSignalPathArgs.SaMixerOverloadPower) > _pDiff3)
				{
					_pDiff3 = pInSaOrigin - NoiseFigureSignalPathArgs.SaMixerOverloadPower;
				}

				// pDiff4 is how far the power exceeds the internal preamp limit when the USB
				// preamp is not in use.
				if ((pInSaWithUsbPa - args.InstPIntPaMaxDbTable[i]) > _pDiff4)
				{
					_pDiff4 = pInSaWithUsbPa - args.InstPIntPaMaxDbTable[i];
				}
			}

			//  Calculation that determines what the appropriate attenuator setting should be:  integer multiple of the attenuator step.
			_atten1Max = this.GetAttenValue(_atten1Max, args.MaxAtten, args.AttenStep, false);

			//  Calculation that determines what the appropriate attenuator setting should be:  integer multiple of the attenuator step.
			_atten2Max = this.GetAttenValue(_atten2Max, args.MaxAtten, args.AttenStep, false);


			//////////////////////////////////////
			// 2. 
			//////////////////////////////////////
			//  The next step is to calculate the 2IF Attenuation and the selection of USB Amplifier.
			double atten = 0;
			// Branch order sets the preference. Both amplifiers with no attenuation comes first,
			// then with attenuation, then USB only, then internal only, and none is the fallback.
			NoiseFigureEnums.NfigSignalPath path = NoiseFigureEnums.NfigSignalPath.None;
			bool payAttentionToTheUsbPa;
			bool payAttentionToTheIntPa;

			// A positive pDiff means overload, so a value of zero or below means the path fits
			// without any attenuation.
			if (_pDiff1 <= 0 && canUseUsbPa && _pDiff2 <= 0)
			{
				payAttentionToTheUsbPa = true;
				payAttentionToTheIntPa = true;
				atten = 0;
			}
			else if (_pDiff1 <= 0 && canUseUsbPa && _pDiff2 <= _atten1Max)
			{
				payAttentionToTheUsbPa = true;
				payAttentionToTheIntPa = true;
				atten = _pDiff2;
			}
			else if (_pDiff1 <= 0 && canUseUsbPa && _pDiff3 <= 0)
			{
				payAttentionToTheUsbPa = true;
				payAttentionToTheIntPa = false;
				atten = 0;
			}
			else if (_pDiff1 <= 0 && canUseUsbPa && _pDiff3 <= _atten2Max)
			{
				payAttentionToTheUsbPa = true;
				payAttentionToTheIntPa = false;
				atten = _pDiff3;
			}
			else if (_pDiff4 <= 0)
			{
				payAttentionToTheUsbPa = false;
				payAttentionToTheIntPa = true;
				atten = 0;
			}
			else if (_pDiff4 <= _atten1Max)
			{
				payAttentionToTheUsbPa = false;
				payAttentionToTheIntPa = true;
				atten = _pDiff4;
			}
			else
			{
				payAttentionToTheUsbPa = false;
				payAttentionToTheIntPa = false;
				atten = 0;
			}

			//  Get the Atten value as a multiple of the attenuator step
			atten = this.GetAttenValue(atten, args.MaxAtten, args.AttenStep, true);

			if (payAttentionToTheUsbPa && payAttentionToTheIntPa)
			{
				path = NoiseFigureEnums.NfigSignalPath.Both;
			}
			else if (payAttentionToTheUsbPa && !payAttentionToTheIntPa)
			{
				path = NoiseFigureEnums.NfigSignalPath.UsbPaOnly;
			}
			else if (!payAttentionToTheUsbPa && payAttentionToTheIntPa)
			{
				path = NoiseFigureEnums.NfigSignalPath.IntPaOnly;
			}
			else
			{
				path = NoiseFigureEnums.NfigSignalPath.None;
			}

			//  Create the SignalPath
			SignalPath[] signalPaths = new SignalPath[4];
			// Element order is fixed, and the switch below indexes by position: 0 Both, 1
			// UsbPaOnly, 2 IntPaOnly, 3 None.
			signalPaths[0] = new SignalPath(NoiseFigureEnums.NfigSignalPath.Both);
			signalPaths[1] = new SignalPath(NoiseFigureEnums.NfigSignalPath.UsbPaOnly);
			signalPaths[2] = new SignalPath(NoiseFigureEnums.NfigSignalPath.IntPaOnly);
			signalPaths[3] = new SignalPath(NoiseFigureEnums.NfigSignalPath.None);

			foreach (SignalPath sp in signalPaths)
			{
				if (sp.Path == NoiseFigureEnums.NfigSignalPath.Both || sp.Path == NoiseFigureEnums.NfigSignalPath.UsbPaOnly)
				{
					// Paths that use the USB preamp are only available when the caller allows it.
					sp.Available = canUseUsbPa;
				}
				else
				{
					sp.Available = true;
				}

				// Only the chosen path gets the BestAccuracy flag and the rounded attenuation. The
				// switch below fills in the others.
				if (sp.Path == path)
				{
					sp.BestAccuracy = true;
					sp.Attenuation = atten;
				}
			}

			//  Setup the attenuators
			switch (path)
			{
				case NoiseFigureEnums.NfigSignalPath.Both:
					{
						//  Always gets the best accuracy and both signal paths are in play so there
						//  is no reason to create a non-optimial set of attenuator values.
						signalPaths[1].Attenuation = 0;
						signalPaths[2].Attenuation = 0;
						signalPaths[3].Attenuation = 0;
						break;
					}
				case NoiseFigureEnums.NfigSignalPath.UsbPaOnly:
					{
						// If the attenuation needed is more than the hardware maximum, the path is
						// clamped to the maximum and flagged as overloaded.
						if (_pDiff2 > args.MaxAtten)
						{
							signalPaths[0].Attenuation = args.MaxAtten;
							signalPaths[0].Overload = true;
						}
						else
						{
							signalPaths[0].Attenuation = this.GetAttenValue(_pDiff2, args.MaxAtten, args.AttenStep, true);
						}
						signalPaths[2].Attenuation = 0;
						signalPaths[3].Attenuation = 0;
						break;
					}
				case NoiseFigureEnums.NfigSignalPath.IntPaOnly:
					{
						// If the USB preamp input itself overloads, no attenuation can help the
						// USB paths, so both are marked as overloaded.
						if (_pDiff1 > 0)
						{
							signalPaths[0].Attenuation = args.MaxAtten;
							signalPaths[0].Overload = true;

							signalPaths[1].Attenuation = args.MaxAtten;
							signalPaths[1].Overload = true;
						}
						else
						{
							if (_pDiff2 > args.MaxAtten)
							{
								signalPaths[0].Attenuation = args.MaxAtten;
								signalPaths[0].Overload = true;
							}
							else
							{
								signalPaths[0].Attenuation = this.GetAttenValue(_pDiff2, args.MaxAtten, args.AttenStep, true);
							}

							if (_pDiff3 > args.MaxAtten)
							{
								signalPaths[1].Attenuation = args.MaxAtten;
								signalPaths[1].Overload = true;
							}
							else
							{
								signalPaths[1].Attenuation = this.GetAttenValue(_pDiff3, args.MaxAtten, args.AttenStep, true);
							}
						}
						signalPaths[3].Attenuation = 0;
						break;
					}
				case NoiseFigureEnums.NfigSignalPath.None:
					{
						// This case is reached only when the USB paths failed, so both are set to
						// maximum attenuation and marked as overloaded.
						signalPaths[0].Attenuation = args.MaxAtten;
						signalPaths[1].Attenuation = args.MaxAtten;
						signalPaths[0].Overload = true;
						signalPaths[1].Overload = true;
						if (_pDiff4 > args.MaxAtten)
						{
							signalPaths[2].Attenuation = args.MaxAtten;
							signalPaths[2].Overload = true;
						}
						else
						{
							signalPaths[2].Attenuation = this.GetAttenValue(_pDiff4, args.MaxAtten, args.AttenStep, true);
						}
						break;
					}
			}//  End if switch
			return signalPaths;
		}//  End of Execute()

		//***************************************************************
		////////////////////////////////
		// Private Functions			
		///////////////////////////////
		//***************************************************************
		//  Calculate the integer multiple of the attenuator step for the attenuation
		private double GetAttenValue(double val, double maxAtten, int attenStep, bool getUpper)
		{
			// Remainder against the integer step. An exact multiple, or a zero or negative value,
			// skips the rounding and is only clamped.
			double temp = val % attenStep;
			if (temp > 0)
			{
				double count = Math.Floor(val / attenStep);
				// Example: step 2, value 5.3, count 2 gives 6 when rounding up and 4 when rounding
				// down.
				val = getUpper ? attenStep * (count + 1) : attenStep * count;
			}
			// Clamped only at the top. Negative infinity passes through unchanged.
			if (val > maxAtten)
			{
				val = maxAtten;
			}
			return val;
		}//  End of GetAttenValue()
	}
}
