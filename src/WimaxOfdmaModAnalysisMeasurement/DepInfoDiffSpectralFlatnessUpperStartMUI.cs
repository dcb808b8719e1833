/*
 * Loads the MUI upper-mask start value from the per-device SetupDiffSpecUpperMaskStart list. The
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
    public class DepInfoDiffSpectralFlatnessUpperStartMUI : DR.DataObjDepInfo
    {
		public DepInfoDiffSpectralFlatnessUpperStartMUI(IDataDictionary dic)
			: base(dic.SafeGet<IDoubleParameter>("MuiDiffUpperMaskStart"), dic,
									new Type[]
									{
										typeof(DepInfoDiffSpectralFlatnessUpperStartSCPI),
										typeof(DepInfoDiffSpectralFlatnessOffset),
										typeof(DepInfoRadioDeviceChange)
									})
		{

		}

		public override void Adjust()
		{
			int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
			int muiIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

			var upperArrValue = _data.SafeGet<IListParameterArray>("SetupDiffSpecUpperMaskStart");
			var muiParam = _data.SafeGet<IDoubleParameter>("MuiDiffUpperMaskStart");

			// get the corresponding state and use it to initialize the MUI when the device is changed
			muiParam.Value = Convert.ToDouble(upperArrValue[deviceIndex].Value[muiIndex]);
		}
    }
}
