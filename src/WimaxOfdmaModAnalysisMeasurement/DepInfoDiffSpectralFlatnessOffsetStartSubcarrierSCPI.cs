/*
 * Stores the MUI offset start subcarrier into one element of the per-device
 * SetupDiffSpecStartSubCarrier list. The base gets that list array with the MUI class as its
 * dependency type. The MUI class reads the same element back, so both address one slot chosen by
 * SpectralFlatnessDepInfoUtility.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoDiffSpectralFlatnessOffsetStartSubcarrierSCPI : DR.ParameterArrayDepInfo
    {
		public DepInfoDiffSpectralFlatnessOffsetStartSubcarrierSCPI(IDataDictionary dic)
			: base(dic.SafeGet<IListParameterArray>("SetupDiffSpecStartSubCarrier"), dic,
											new Type[]{typeof(DepInfoDiffSpectralFlatnessOffsetStartSubcarrierMUI)})
		{

		}

		public override void Adjust()
		{
			// Nothing is written unless an instigator is set.
			if (null != _dependencyResolver.Instigator)
			{
				int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
				int muiIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

				var setupValueArrayPrm = _data.SafeGet<IListParameterArray>("SetupDiffSpecStartSubCarrier");
				var setupValueListPrm = setupValueArrayPrm[deviceIndex];
				var muiValuePrm = _data.SafeGet<IIntParameter>("MuiDiffOffsetStart");

				// create a copy of the array so we can update a single element
				var muiValueChecking = new int[setupValueListPrm.Value.Length];
				setupValueListPrm.Value.CopyTo(muiValueChecking, 0);
				// For example, row {10, 20, 30} with muiIndex 1 and MUI 25 gives {10, 25, 30}; the
				// other slots keep their stored values.
				muiValueChecking[muiIndex] = muiValuePrm.Value;

				// update the setup value for the device
				setupValueArrayPrm[deviceIndex].Value = new Keysight.Ccl.Api.UI.ListValue(muiValueChecking);
			}
		}
    }
}
