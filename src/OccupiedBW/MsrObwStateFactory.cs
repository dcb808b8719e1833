/*
 * Creates the occupied-bandwidth state parameters. The span auto/manual flag defaults to true and
 * is bound to a SCPI command. Actual span, actual center frequency and active carrier count have
 * no SCPI binding and use the MeasKeepAsLifetime save/recall type.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Measurements.ChannelPower;

namespace BriroDor.Measurements.OccupiedBW
{
	internal class MsrObwStateFactory : StateFactoryBase
	{
#region Members

		IBooleanParameter _spanAutoMan = new BooleanParameter();
		IFrequencyParameter _actualSpan = new FrequencyParameter();
		IFrequencyParameter _actualCenterFrequency = new FrequencyParameter();
		IIntParameter _activeCarriers = new IntParameter();
		
#endregion

		public MsrObwStateFactory() : base("MsrObwStateFactory")
		{
			// Non Sequenced Parameters
			_spanAutoMan.Key = NameStrings.ObwSpanAutoMan;
			_spanAutoMan.DefaultValue = true;
			_spanAutoMan.Value = true;
			SetScpiCommand(_spanAutoMan, "[:SENSe]:OBWidth:FREQuency:SPAN:AUTO");

			_actualSpan.Key = NameStrings.ObwActualSpan;
			_actualSpan.SaveRecallType = SaveRecallType.MeasKeepAsLifetime;

			_actualCenterFrequency.Key = NameStrings.ObwActualCenterFrequency;
			_actualCenterFrequency.SaveRecallType = SaveRecallType.MeasKeepAsLifetime;

			// The key is a literal string, so any lookup of this parameter must use exactly
			// "ActiveCarriers".
			_activeCarriers.Key = "ActiveCarriers";
			_activeCarriers.SaveRecallType = SaveRecallType.MeasKeepAsLifetime;
		}
	}
}
