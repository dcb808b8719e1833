/*
 * Copies the timing measurement's settings from the shared parameter dictionary onto the
 * MAC.EtcTiming object in one locked pass. SetMacOnSetup is the only public entry point. It runs
 * the private setup steps in turn, and each step reads parameters by key, casts them to the
 * expected parameter interface and writes the converted value to the matching MAC property. The
 * constructor supplies the dictionary and the MAC object, and both are kept for the object's life.
 * Nothing is cached between calls, so each call reflects the dictionary's current values.
 */
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Measurements;
using BriroDor.Measurements.EtcTiming.Enums;
using BriroDor.Measurements.EtcTiming.StateFactories;
using BriroDor.Measurements.Misc;

namespace BriroDor.Measurements.EtcTiming
{
	public class SetupMac
	{
		MAC.EtcTiming _MacMeas;
		IDataDictionary _Data;

		public SetupMac(MAC.EtcTiming macMeas, IDataDictionary data)
		{
			_MacMeas = macMeas;
			_Data = data;
		}

		public void SetMacOnSetup()
		{
			// Holding the shared SyncRoot lock keeps other code that takes the same lock from
			// changing parameters while the whole set is copied.
			lock (DataObject.SyncRoot)
			{
				SetupOtherParameters();

				SetupIFBwParameters();

				SetupIFGain();

				SetupAttenParameters();

				SetMacTriggerParams();

				SetupDiagAcqParams();
			}
		}

		private void SetupOtherParameters()
		{
			_MacMeas.SymbolRate = ((IFrequencyParameter)_Data["TIM_SymbolRate"]).Value;
			// Integer parameter values are cast to int, and the TIM_PointsPerSymbol key feeds
			// SamplesPerSymbol.
			_MacMeas.ResultLength = (int)((IIntParameter)_Data["TIM_ResultLength"]).Value;
			_MacMeas.SamplesPerSymbol = (int)((IIntParameter)_Data["TIM_PointsPerSymbol"]).Value;
			_MacMeas.BufferState = ((IBooleanParameter)_Data["Average State"]).Value;
			_MacMeas.CenterFrequency = ((IFrequencyParameter)_Data["Center Frequency"]).Value;
		}

		private void SetupIFBwParameters()
		{
			_MacMeas.IFBW = ((IFrequencyParameter)_Data["TIM_InfoBw"]).Value;
			// The enum parameter's value is cast directly to the MAC enum with no mapping, so its
			// values must line up with RBWType, and likewise with OnOff on the next line.
			_MacMeas.FilterShape = (MAC.PhysicsEnums.RBWType)((IEnumParameter)_Data["TIM_IFFilterType"]).Value;
			_MacMeas.TimeCorrections = (MAC.MiscEnums.OnOff)((IEnumParameter)_Data["TIM_IFFlatnessOnOff"]).Value;
			_MacMeas.PreFilterBW = ((IFrequencyParameter)_Data["TIM_PreAdcFilterBw"]).Value;
		}

		private void SetupAttenParameters()
		{
			_MacMeas.MechAttenuation = ((IRelativeAmplitudeParameter)_Data["Mechanical Atten"]).Value;
			_MacMeas.ElecAttBypass = ((IBooleanParameter)_Data["Electrical Atten Bypass"]).Value;
			_MacMeas.ElecAttenuation = ((IRelativeAmplitudeParameter)_Data["Electrical Atten"]).Value;

			IBooleanParameter pIntPreampOn = (IBooleanParameter)_Data["Internal Preamp"];
			// With the preamp off the mode is Off whatever the band. When it is on, the band picks
			// the mode, and any band other than LowBand or FullRange leaves PreAmpMode as it was.
			if (!pIntPreampOn.Value)
			{
				_MacMeas.PreAmpMode = MAC.PhysicsEnums.PreAmpMode.Off;
			}
			else
			{
				IEnumParameter pIntPreampBand = (IEnumParameter)_Data["Internal Preamp Band"];
				switch ((Types.PreampBand)pIntPreampBand.Value)
				{
					case Types.PreampBand.LowBand:
						_MacMeas.PreAmpMode = MAC.PhysicsEnums.PreAmpMode.LowBand;
						break;
					case Types.PreampBand.FullRange:
						_MacMeas.PreAmpMode = MAC.PhysicsEnums.PreAmpMode.FullRange;
						break;
				}
			}

			// External gain is sent as negative attenuation, so a 10 dB external gain becomes
			// ExternalAtten = -10.
			_MacMeas.ExternalAtten = -InputOutputUtility.GetExtGainValue(_Data, false);
		}

		private void SetupIFGain()
		{
			IEnumParameter pIfGain = (IEnumParameter)_Data["TIM_IFGain"];
			// High gives 10.0 and Low gives 0.0; any other setting falls through to the hardware
			// flag below.
			if ((eIFGain)pIfGain.Value == eIFGain.High)
			{
				_MacMeas.IFGain = 10.0;
				return;
			}
			else if ((eIFGain)pIfGain.Value == eIFGain.Low)
			{
				_MacMeas.IFGain = 0.0;
				return;
			}
			else
			{
				IBooleanParameter pIfGainHw = (IBooleanParameter)_Data["TIM_IFGainHW"];
				// The hardware flag is first reset to its default in the dictionary, so the gain
				// always follows that default (true gives 10.0, false gives 0.0) rather than any
				// earlier stored value.
				pIfGainHw.Value = pIfGainHw.DefaultValue;
				if (pIfGainHw.Value)
					_MacMeas.IFGain = 10.0;
				else
					_MacMeas.IFGain = 0.0;
			}
		}

		private void SetMacTriggerParams()
		{
			// Trigger settings are handed to the shared TriggerUtils helper with the same MAC
			// object and dictionary.
			TriggerUtils.SetMacParameters(_MacMeas, _Data);
		}

		private void SetupDiagAcqParams()
		{
			// The diagnostic acquisition keys come from NameStringDiagAcq, and the location type,
			// location string and simulation type are copied unchanged.
			_MacMeas.DataSourceLocationType = (MAC.PhysicsEnums.LocationType)((IEnumParameter)_Data[NameStringDiagAcq.PhysicsSourceLocationType]).Value;
			_MacMeas.DataSourceLocation = ((IStringParameter)_Data[NameStringDiagAcq.PhysicsSourceLocation]).Value;
			_MacMeas.DataSourceSimulationType = (MAC.PhysicsEnums.SimulationType)((IEnumParameter)_Data[NameStringDiagAcq.PhysicsSourceSimulationType]).Value;
		}
	}
}
