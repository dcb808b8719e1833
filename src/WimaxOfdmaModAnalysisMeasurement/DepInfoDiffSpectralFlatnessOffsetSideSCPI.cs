/*
 * Copies the offset side chosen in the MUI enum into one element of the per-device
 * SetupDiffSpecSide list. The base receives that list array and the matching MUI class as its
 * dependency type. The MUI class reads the same element back, so the pair keeps one list slot and
 * the single UI value in step.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoDiffSpectralFlatnessOffsetSideSCPI : DR.ParameterArrayDepInfo
    {
		public DepInfoDiffSpectralFlatnessOffsetSideSCPI(IDataDictionary dic)
			: base(dic.SafeGet<IListParameterArray>("SetupDiffSpecSide"), dic,
											new Type[] { typeof(DepInfoDiffSpectralFlatnessOffsetSideMUI) })
		{

		}

		public override void Adjust()
		{
			// Without an instigator, Adjust writes nothing.
			if (null != _dependencyResolver.Instigator)
			{
				int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
				int muiIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

				var setupValueArrayPrm = _data["SetupDiffSpecSide"] as Keysight.SA.Data.IListParameterArray;
				var setupValueListPrm = setupValueArrayPrm[deviceIndex];
				var muiValuePrm = _data.SafeGet<IEnumParameter>("MuiDiffOffsetSide");

				// create a copy of the array so we can update a single element
				var muiValueChecking = new LimitOffsetSide[setupValueListPrm.Value.Length];
				setupValueListPrm.Value.CopyTo(muiValueChecking, 0);
				// The enum value is cast to LimitOffsetSide and only slot muiIndex changes; an
				// index past the row end throws IndexOutOfRangeException.
				muiValueChecking[muiIndex] = (LimitOffsetSide)muiValuePrm.Value;

				// update the setup value for the device
				setupValueArrayPrm[deviceIndex].Value = new Keysight.Ccl.Api.UI.ListValue(muiValueChecking);
			}
		}
    }
}
