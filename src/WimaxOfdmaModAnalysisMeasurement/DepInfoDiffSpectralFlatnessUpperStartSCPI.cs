/*
 * Writes the MUI upper-mask start value into one element of the per-device
 * SetupDiffSpecUpperMaskStart list; the MUI class is its dependency type and reads that element
 * back. The device's row is copied into a new double array, one slot is replaced, and the array is
 * stored as a new list value.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoDiffSpectralFlatnessUpperStartSCPI : DR.ParameterArrayDepInfo
    {
		public DepInfoDiffSpectralFlatnessUpperStartSCPI(IDataDictionary dic)
			: base(dic.SafeGet<IListParameterArray>("SetupDiffSpecUpperMaskStart"), dic,
											new Type[]{typeof(DepInfoDiffSpectralFlatnessUpperStartMUI)})
		{

		}

		public override void Adjust()
		{
			// Nothing is written when no instigator is set.
			if (null != _dependencyResolver.Instigator)
			{
				int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
				int muiIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

				var setupValueArrayPrm = _data["SetupDiffSpecUpperMaskStart"] as Keysight.SA.Data.IListParameterArray;
				var setupValueListPrm = setupValueArrayPrm[deviceIndex];
				var muiValuePrm = _data.SafeGet<IDoubleParameter>("MuiDiffUpperMaskStart");

				// create a copy of the array so we can update a single element
				var muiValueChecking = new double[setupValueListPrm.Value.Length];
				setupValueListPrm.Value.CopyTo(muiValueChecking, 0);
				// For example, row {-3.0, 2.5} with muiIndex 1 and MUI 4.0 gives {-3.0, 4.0}.
				muiValueChecking[muiIndex] = muiValuePrm.Value;

				// update the setup value for the device
				setupValueArrayPrm[deviceIndex].Value = new Keysight.Ccl.Api.UI.ListValue(muiValueChecking);
			}
		}
    }
}
