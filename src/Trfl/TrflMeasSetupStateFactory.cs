using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;



namespace BriroDor.Measurements.Trfl
{
	/// <summary>
	/// State Factory for a measurement
	/// </summary>
	public class TrflMeasSetupStateFactory : MeasSetupBaseStateFactory
	{
		// public parameters/properties (will be available at ccl interface should have appropriate attributes/IScpiFactoryObject to work correctly)
		private IEnumParameter _ifBwMode;

		#region constructor

		/// <summary>
		/// constructor. Create management objects
		/// </summary>
		public TrflMeasSetupStateFactory(IMeasurement meas, string measNode) :
			base(meas, measNode)
		{

			// The shared parameters are built before the IF bandwidth mode, so the base keys are
			// already in place when this subclass adds its own.
			ConfigureComponent(meas.DataDictionary, measNode);

			#region If Bandwidth Mode
			_ifBwMode = new EnumParameter<TunedRfLvlIfBwMode>(true);
			_ifBwMode.CustomerVisible = true;
			_ifBwMode.DefaultValue = TunedRfLvlIfBwMode.Normal;
			_ifBwMode.Value = _ifBwMode.DefaultValue;
			_ifBwMode.DisabledErrorMessage = "";
			_ifBwMode.Key = "IfBandwidth";
			_ifBwMode.SaveRecallType = 22; // DevNonVol, DevState
			// The IFBW command exists only on this measurement; the tracking variant registers
			// span and IBW instead.
			SetScpiCommand(_ifBwMode, "[:SENSe]:" + measNode + ":IFBW");
			#endregion
		}
		#endregion
	}
}
