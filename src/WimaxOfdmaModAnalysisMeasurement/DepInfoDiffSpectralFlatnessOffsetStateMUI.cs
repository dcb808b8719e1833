/*
 * Loads the MUI offset state flag from element muiIndex of row deviceIndex in the
 * SetupDiffSpecState list array. The matching SCPI class, DepInfoDiffSpectralFlatnessOffset and
 * DepInfoRadioDeviceChange are passed to the base as dependency types.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoDiffSpectralFlatnessOffsetStateMUI : DR.DataObjDepInfo
    {
		public DepInfoDiffSpectralFlatnessOffsetStateMUI(IDataDictionary dic)
			: base(dic.SafeGet<IBooleanParameter>("MuiDiffOffsetState"), dic,
									new Type[]
									{
										typeof(DepInfoDiffSpectralFlatnessOffsetStateSCPI),
										typeof(DepInfoDiffSpectralFlatnessOffset),
										typeof(DepInfoRadioDeviceChange)
									})
		{

		}

		public override void Adjust()
		{
			var stateArrValue = _data.SafeGet<IListParameterArray>("SetupDiffSpecState");
			var muiParam = _data.SafeGet<IBooleanParameter>("MuiDiffOffsetState");

			int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
			// Convert.ToBoolean accepts a boxed bool or a number, with nonzero giving true, and
			// turns a null element into false.
			int muiIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

			// get the corresponding stored state and use it to initialize the MUI when a device is changed
			muiParam.Value = Convert.ToBoolean(stateArrValue[deviceIndex].Value[muiIndex]);
		}
    }
}
