/*
 * Loads the MUI upper-mask state flag from the per-device SetupDiffSpecUpperMaskState list. The
 * matching SCPI class, DepInfoDiffSpectralFlatnessOffset and DepInfoRadioDeviceChange are passed
 * to the base as dependency types.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoDiffSpectralFlatnessUpperStateMUI : DR.DataObjDepInfo
    {
		public DepInfoDiffSpectralFlatnessUpperStateMUI(IDataDictionary dic)
			: base(dic.SafeGet<IBooleanParameter>("MuiDiffUpperMaskStartState"), dic,
									new Type[]
									{
										typeof(DepInfoDiffSpectralFlatnessUpperStateSCPI),
										typeof(DepInfoDiffSpectralFlatnessOffset),
										typeof(DepInfoRadioDeviceChange)
									})
		{

		}

		public override void Adjust()
		{
			int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
			int muiIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

			var upperArrValue = _data.SafeGet<IListParameterArray>("SetupDiffSpecUpperMaskState");
			// The element is unboxed with a plain bool cast rather than Convert.ToBoolean, so it
			// must be a boxed bool; any other type throws InvalidCastException.
			var muiParam = _data.SafeGet<IBooleanParameter>("MuiDiffUpperMaskStartState");

			// get the corresponding upper state and use it to update the MUI when the device is changed in the UI
			muiParam.Value = (bool)upperArrValue[deviceIndex].Value[muiIndex];
		}
    }
}
