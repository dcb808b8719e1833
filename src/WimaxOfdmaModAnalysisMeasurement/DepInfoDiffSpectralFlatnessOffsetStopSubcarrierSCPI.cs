/*
 * Stores the MUI offset stop subcarrier in one element of the per-device
 * SetupDiffSpecStopSubCarrier list; the MUI class is its dependency type and reads that element
 * back. Adjust copies the device's row into a new int array, swaps in the MUI value and replaces
 * the stored list with the result.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoDiffSpectralFlatnessOffsetStopSubcarrierSCPI : DR.ParameterArrayDepInfo
    {
		public DepInfoDiffSpectralFlatnessOffsetStopSubcarrierSCPI(IDataDictionary dic)
		: base(dic.SafeGet<IListParameterArray>("SetupDiffSpecStopSubCarrier"), dic,
											new Type[] { typeof(DepInfoDiffSpectralFlatnessOffsetStopSubcarrierMUI) })
		{

		}

		public override void Adjust()
		{
			// Without an instigator, nothing is written.
			if (null != _dependencyResolver.Instigator)
			{
				int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
				int muiIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

				var setupValueArrayPrm = _data.SafeGet<IListParameterArray>("SetupDiffSpecStopSubCarrier");
				var setupValueListPrm = setupValueArrayPrm[deviceIndex];
				var muiValuePrm = _data.SafeGet<IIntParameter>("MuiDiffOffsetStop");

				// create a copy of the array so we can update a single element
				var muiValueChecking = new int[setupValueListPrm.Value.Length];
				setupValueListPrm.Value.CopyTo(muiValueChecking, 0);
				// For example, row {100, 200} with muiIndex 0 and MUI 150 gives {150, 200}.
				muiValueChecking[muiIndex] = muiValuePrm.Value;

				// update the setup value for the device
				setupValueArrayPrm[deviceIndex].Value = new Keysight.Ccl.Api.UI.ListValue(muiValueChecking);
			}
		}
    }
}
