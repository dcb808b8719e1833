/*
 * Writes the MUI upper-mask state flag into one slot of the per-device SetupDiffSpecUpperMaskState
 * list; the MUI class is its dependency type and reads that slot back. The device's row is copied
 * into a new bool array, the slot at muiIndex is replaced, and the array is stored as the row's
 * new list value.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoDiffSpectralFlatnessUpperStateSCPI : DR.ParameterArrayDepInfo
    {
		public DepInfoDiffSpectralFlatnessUpperStateSCPI(IDataDictionary dic)
			: base(dic.SafeGet<IListParameterArray>("SetupDiffSpecUpperMaskState"), dic, new Type[] { typeof(DepInfoDiffSpectralFlatnessUpperStateMUI) })
		{

		}

		public override void Adjust()
		{
			// With no instigator, Adjust does nothing.
			if (null != _dependencyResolver.Instigator)
			{
				int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
				int muiIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

				IListParameterArray setupValueArrayPrm = _data["SetupDiffSpecUpperMaskState"] as IListParameterArray;
				IListParameter setupValueListPrm = setupValueArrayPrm[deviceIndex];
				IBooleanParameter muiValuePrm = _data.SafeGet<IBooleanParameter>("MuiDiffUpperMaskStartState");

				// create a copy of the array so we can update a single element
				var muiValueChecking = new bool[setupValueListPrm.Value.Length];
				setupValueListPrm.Value.CopyTo(muiValueChecking, 0);
				// Only this slot differs from the stored row; for example, {false, false} at index
				// 0 with the MUI on becomes {true, false}.
				muiValueChecking[muiIndex] = muiValuePrm.Value;

				// update the setup value for the device
				setupValueArrayPrm[deviceIndex].Value = new Keysight.Ccl.Api.UI.ListValue(muiValueChecking);
			}
		}
    }
}
