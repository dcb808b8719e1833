/*
 * Builds the TOI measurement's sweep parameters (sweep time and its auto flag, sweep points, IF
 * dithering and image protection) and binds each to SCPI command names. The data dictionary is
 * read only to choose the minimum sweep time.
 */
using BriroDor.Application;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System.ComponentModel;

namespace BriroDor.Measurements.Toi
{
	[DesignerCategory("")]
	public class SweepStateAuto : StateFactoryBase
	{
		protected ITimeParameter _SweepTime;
		protected IBooleanParameter _SweepTimeAuto;
		protected IIntParameter _SweepPoints;
		protected IBooleanParameter _IfDithering;
		protected IBooleanParameter _ImageProtection;
			
		public SweepStateAuto(IDataDictionary state) : base("SweepStateAuto")
		{
			// Sweep Time
			_SweepTime = new TimeParameter();
			_SweepTime.Key = "Sweep Time";
			_SweepTime.DisplayName = "Sweep Time";
			// Instruments that support stepped buckets mode allow sweep times down to 100 ns;
			// others stop at 1 ms.
			_SweepTime.MinValue = InputOutputUtility.IsSteppedBucketsModeSupported(state) ? 100e-9 : 1e-3;
			_SweepTime.MaxValue = 4000.0;
			_SweepTime.DefaultValue = 66.26666667E-3;
			_SweepTime.Value = _SweepTime.DefaultValue;
			_SweepTime.FormatString = "{0:A3}s";
			_SweepTime.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
			_SweepTime.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);

			//Sweep Time Auto
			_SweepTimeAuto = new BooleanParameter();
			_SweepTimeAuto.Key = "Sweep Time Auto";
			_SweepTimeAuto.DefaultValue = true;
			_SweepTimeAuto.Value = _SweepTimeAuto.DefaultValue;

			// Each parameter is registered under both the TOI and TOINtercept command forms, so
			// either spelling reaches the same value.
			SetScpiCommand(_SweepTime, "[:SENSe]:TOI:SWEep:TIME");
			SetScpiCommand(_SweepTimeAuto, "[:SENSe]:TOI:SWEep:TIME:AUTO");
			SetScpiCommand(_SweepTime, "[:SENSe]:TOINtercept:SWEep:TIME");
			SetScpiCommand(_SweepTimeAuto, "[:SENSe]:TOINtercept:SWEep:TIME:AUTO");

			// Sweep Points
			_SweepPoints = new IntParameter();
			// AutoTune looks this key up and sets it to 1001 while searching, the same value as
			// the default here.
			_SweepPoints.Key = "Sweep Points";
			_SweepPoints.DisplayName = "Points";
			_SweepPoints.MinValue = 1;
			_SweepPoints.MaxValue = 40001;
			_SweepPoints.DefaultValue = 1001;
			_SweepPoints.Value = _SweepPoints.DefaultValue;
			SetScpiCommand(_SweepPoints, "[:SENSe]:TOI:SWEep:POINts");
			SetScpiCommand(_SweepPoints, "[:SENSe]:TOINtercept:SWEep:POINts");

			// IF Dithering
			_IfDithering = new BooleanParameter();
			_IfDithering.Key = "IF Dithering";
			_IfDithering.DefaultValue = true;
			_IfDithering.Value = true;
			// Without the hardware feature, the parameter still exists with value true but gets no
			// SCPI command to change it.
			if( BriroDor.Utils.IoUtils.IsIfDitheringAvailable )
				SetScpiCommand(_IfDithering, "[:SENSe]:SWEep:IF:DITHer");

			// Image Protection
			_ImageProtection = new BooleanParameter();
			_ImageProtection.Key = "Image Protection";
			_ImageProtection.DefaultValue = true;
			_ImageProtection.Value = true;
			if( BriroDor.Utils.IoUtils.IsImageProtectionAvailable )
				SetScpiCommand(_ImageProtection, "[:SENSe]:SWEep:IMAGeprot");
		}
	}
}
