/*
 * Loads the offset start subcarrier shown in the MUI from the stored SetupDiffSpecStartSubCarrier
 * list array. The matching SCPI class, DepInfoDiffSpectralFlatnessOffset and
 * DepInfoRadioDeviceChange are passed to the base as its dependency types.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoDiffSpectralFlatnessOffsetStartSubcarrierMUI : DR.DataObjDepInfo
    {
		public DepInfoDiffSpectralFlatnessOffsetStartSubcarrierMUI(IDataDictionary dic)
			: base(dic.SafeGet<IIntParameter>("MuiDiffOffsetStart"), dic,
									new Type[] 
									{
										typeof(DepInfoDiffSpectralFlatnessOffsetStartSubcarrierSCPI),
										typeof(DepInfoDiffSpectralFlatnessOffset),
										typeof(DepInfoRadioDeviceChange)
									})
		{

		}

		public override void Adjust()
		{
			var subCarArrValue = _data.SafeGet<IListParameterArray>("SetupDiffSpecStartSubCarrier");
			var muiParam = _data.SafeGet<IIntParameter>("MuiDiffOffsetStart");

			int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
			// The value is read from row deviceIndex at slot muiIndex and cast to int, so device 1
			// with slot 2 gives the third value of the second row.
			int muiIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

			// get the corresponding stored state and use it to initialize the MUI when a device is changed
			muiParam.Value = (int) subCarArrValue[deviceIndex].Value[muiIndex];
		}
    }
}
