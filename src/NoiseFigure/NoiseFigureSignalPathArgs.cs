/*
 * Gathers, per measurement frequency, the values that NoiseFigureSignalPathAlgorithm.Execute needs
 * to choose a signal path and attenuation. The constructor only captures parameter objects and
 * builds the instrument noise figure data from the platform database, so the per-frequency tables
 * stay null until Updata runs. Updata picks the preamp data set, refreshes the attenuator limits
 * and fills every table so that index c belongs to InstInputFreqList[c]. Call Updata after the
 * frequency list or preamp type changes and before Execute.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.PlatformDatabase;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.NoiseFigure
{
	public class NoiseFigureSignalPathArgs
	{
		#region Private Members
		//***************************************************************
		////////////////////////////////
		// Member Variables			
		///////////////////////////////
		//***************************************************************
		private INoiseFigureENR _enr;
		private IDataDictionary _data;
		private IRelativeAmplitudeParameter _dutNF;
		private IRelativeAmplitudeParameter _dutGain;
		private IFrequencyParameter _dutBw;
		private IEnumParameter _usbPreampType;
		private IListParameter _measFreqList;
		private InstrumentNoiseFigureData _instrumentNoiseFigureData;
		private UsbPreampDataBase _usbPreampData;

		//  Need to store this so that we don't have to create so many instances.
		private static readonly UsbPreampDataBase U7227AData = new U7227A();
		private static readonly UsbPreampDataBase U7227CData = new U7227C();
		private static readonly UsbPreampDataBase U7227FData = new U7227F();

		//***************************************************************
		////////////////////////////////
		// Public Static Variables			
		///////////////////////////////
		//***************************************************************
		public static readonly double SaMixerOverloadPower = -12;   //  in dBm
		/// <summary>
		/// These are band edges: a frequency at or below the first uses IntPaPOut1dBTable[0], one
		/// above it up to the second uses [1], and any higher one uses [2], so the value table has
		/// one more entry.
		/// </summary>
		public static readonly double[] IntPaPOut1dBFreqTable = { 3.6E9, 26.5E9 };
		public static readonly float[] IntPaPOut1dBTable = { -14, -20, -30 };
		#endregion
		//***************************************************************
		////////////////////////////////
		// Public Functions			
		///////////////////////////////
		//***************************************************************
		#region Public Properties
		public ListValue InstInputFreqList { get { return _measFreqList.Value; } }
		public double[] EnrLinearTable { get; protected set; }
		public double[]	InstIntPaNFTable { get; protected set; }
		public double[] InstNoPaNFTable { get; protected set; }
		public float[] UsbPInMaxTalbe { get; protected set; }
		public float[] UsbGainTalbe { get; protected set; }
		public double[] UsbNFLinearTalbe { get; protected set; }
		public float[] InstPIntPaMaxDbTable { get; protected set; }

		/// <summary>
		/// Converts the expected DUT noise figure from dB to a linear factor, for example 3 dB
		/// gives 10^0.3, about 2.0.
		/// </summary>
		public double DutNFLinear { get { return Math.Pow(10, _dutNF.Value / 10); } }
		public double DutGain { get { return _dutGain.Value; } }
		public double DutBw { get { return _dutBw.Value; } }

		/// <summary>
		/// MaxAtten holds the mechanical attenuator's maximum, not its current value; Execute snaps
		/// attenuations to multiples of AttenStep and caps them at MaxAtten.
		/// </summary>
		public double MaxAtten	{ get; set; }
		public int AttenStep { get; set;}

		public double UsbPreampMaxFreq { get; protected set; }
		public double UsbPreampMinFreq { get; protected set; }
		#endregion

		public NoiseFigureSignalPathArgs(IDataDictionary data, INoiseFigureENR enr)
		{
			_enr = enr;
			_data = data;
			_usbPreampType = data.SafeGet<IEnumParameter>(NameStrings.SignalPathConfigUsbPreamp);
			_measFreqList = data.SafeGet<IListParameter>(NameStrings.MeasFreqList);
			_dutNF = data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.SignalPathConfigExpDutNF);
			_dutGain = data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.SignalPathConfigExpDutGain);
			_dutBw = data.SafeGet<IFrequencyParameter>(NameStrings.SignalPathConfigDutBw);
			MaxAtten = data.SafeGet<IDoubleParameter>("Mechanical Atten").MaxValue;
			AttenStep = data.SafeGet<IIntParameter>("Mechanical Atten Step Size").Value;
			
			// The casts below need an InstrumentNoiseFigureDatabase and a boxed double under these
			// keys; any other stored type throws InvalidCastException.
			Hashtable platformData = data.SafeGet<Hashtable>("PlatformDatabase");
			InstrumentNoiseFigureDatabase platformDatabase = (InstrumentNoiseFigureDatabase)platformData["InstrumentNoiseFigureData"];
			double stopDefaultNominal = (double)platformData["StopDefaultNominal"];
			_instrumentNoiseFigureData = new InstrumentNoiseFigureData(platformDatabase, stopDefaultNominal);
		}
		public void Updata()
		{			
			NoiseFigureEnums.UsbPreampType usbType = (NoiseFigureEnums.UsbPreampType)_usbPreampType.Value;

			// Any other preamp type falls back to the U7227C data, so _usbPreampData is set once
			// this switch ends.
			switch (usbType)
			{
				case NoiseFigureEnums.UsbPreampType.U7227A:
					{
						_usbPreampData = U7227AData;
						break;
					}
				case NoiseFigureEnums.UsbPreampType.U7227C:
					{
						_usbPreampData = U7227CData;
						break;
					}
				case NoiseFigureEnums.UsbPreampType.U7227F:
					{
						_usbPreampData = U7227FData;
						break;
					}
				default:
					{
						_usbPreampData = U7227CData;
						break;
					}
			}

			// The preamp range is read from the chosen frequency table's last entry for the
			// maximum and its first for the minimum.
			UsbPreampMaxFreq = _usbPreampData.FreqTable[_usbPreampData.FreqTable.Length - 1];
			UsbPreampMinFreq = _usbPreampData.FreqTable[0];

			MaxAtten = _data.SafeGet<IDoubleParameter>("Mechanical Atten").MaxValue;
			AttenStep = _data.SafeGet<IIntParameter>("Mechanical Atten Step Size").Value;

			// Execute indexes all seven tables in step with InstInputFreqList, so they are all
			// sized from its length.
			int num = InstInputFreqList.Length;
			EnrLinearTable = new double[num];
			InstIntPaNFTable = new double[num];
			InstNoPaNFTable = new double[num];
			UsbPInMaxTalbe = new float[num];
			UsbGainTalbe = new float[num];
			UsbNFLinearTalbe = new double[num];
			InstPIntPaMaxDbTable = new float[num];

			for (int c = 0; c < EnrLinearTable.Length; c++)
			{
				//*****************
				/// ENR TABLE SETUP
				//*****************
				double enrFreq = NoiseFigureFunctions.GetEnrFreq(_data, c, false);
				//  Assume we are using the USB PA for the ENR, until the signal path is determined
				double enr = _enr.GetENR(true, enrFreq, true);
				// Kept linear because Execute adds it directly to the linear DUT noise figure; an
				// ENR of 15 dB becomes 10^1.5, about 31.6.
				EnrLinearTable[c] = Math.Pow(10, enr / 10);

				//*********************
				/// USB/INT NFTABLE SETUP
				//*********************
				double frequency = (double)InstInputFreqList[c];
				// Both noise figures stay in dB; Execute takes InstNoPaNFTable minus
				// InstIntPaNFTable as its first attenuator bound.
				InstIntPaNFTable[c] = _instrumentNoiseFigureData.GetInstNF(frequency, true);
				InstNoPaNFTable[c] = _instrumentNoiseFigureData.GetInstNF(frequency, false);

				double tempNFVal = UncertCalcUtils.GetSpecValueFromTable<float>(frequency, _usbPreampData.FreqTable, _usbPreampData.NFTable);
				// The preamp noise figure is converted to linear, while the gain and maximum input
				// values below stay in dB.
				UsbNFLinearTalbe[c] = Math.Pow(10, tempNFVal / 10);

				//**********************
				/// INST GAIN TABLE SETUP
				//**********************
				UsbGainTalbe[c] = UncertCalcUtils.GetSpecValueFromTable<float>(frequency, _usbPreampData.FreqTable, _usbPreampData.GainTable);

				//********************
				/// USB PMAX TABLE SETUP
				//********************
				UsbPInMaxTalbe[c] = UncertCalcUtils.GetSpecValueFromTable<float>(frequency, _usbPreampData.FreqTable, _usbPreampData.PInMaxTable);

				//************************
				/// INST MPAX INPUT TABLE 
				//************************
				if (frequency <= IntPaPOut1dBFreqTable[0])
				{
					InstPIntPaMaxDbTable[c] = IntPaPOut1dBTable[0] - NoiseFigureSignalPathConfig.CompressionAdjustment;
				}
				else if (frequency > IntPaPOut1dBFreqTable[0] && frequency <= IntPaPOut1dBFreqTable[1])
				{
					// At 10E9 Hz the frequency is above 3.6E9 and at or below 26.5E9, so this
					// branch uses IntPaPOut1dBTable[1]; every branch subtracts the same
					// CompressionAdjustment.
					InstPIntPaMaxDbTable[c] = IntPaPOut1dBTable[1] - NoiseFigureSignalPathConfig.CompressionAdjustment;
				}
				else
				{
					InstPIntPaMaxDbTable[c] = IntPaPOut1dBTable[2] - NoiseFigureSignalPathConfig.CompressionAdjustment;
				}
			}//  End for c loop
		}	//	End of Update()
	}
}
