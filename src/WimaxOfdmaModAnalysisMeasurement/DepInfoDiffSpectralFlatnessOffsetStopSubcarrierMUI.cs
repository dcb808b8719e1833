/*
 * Loads the MUI offset stop subcarrier from the per-device SetupDiffSpecStopSubCarrier list. The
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
    public class DepInfoDiffSpectralFlatnessOffsetStopSubcarrierMUI : DR.DataObjDepInfo
    {
		public DepInfoDiffSpectralFlatnessOffsetStopSubcarrierMUI(IDataDictionary dic)
			: base(dic.SafeGet<IIntParameter>("MuiDiffOffsetStop"), dic,
									new Type[]
									{
										typeof(DepInfoDiffSpectralFlatnessOffsetStopSubcarrierSCPI),
										typeof(DepInfoDiffSpectralFlatnessOffset),
										typeof(DepInfoRadioDeviceChange)
									})
		{

		}

		public override void Adjust()
		{
			var stopScArrValue = _data.SafeGet<IListParameterArray>("SetupDiffSpecStopSubCarrier");
			var muiParam = _data.SafeGet<IIntParameter>("MuiDiffOffsetStop");

			int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
			// The value comes from row deviceIndex at slot muiIndex and is cast to int, so device
			// 0 with slot 3 reads the fourth entry of the first row.
			int muiIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

			// get the corresponding stored state and use it to initialize the MUI when a device is changed
			muiParam.Value = (int) stopScArrValue[deviceIndex].Value[muiIndex];
		}
    }
}
