using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    /// <summary>
    /// Reloads the offset side shown on the front panel after a table, offset or device change.
    /// </summary>
    public class DepInfoDiffSpectralFlatnessOffsetSideMUI : DR.DataObjDepInfo
    {
		public DepInfoDiffSpectralFlatnessOffsetSideMUI(IDataDictionary dic)
			: base(dic.SafeGet<IEnumParameter>("MuiDiffOffsetSide"), dic,
									new Type[]
									{
										typeof(DepInfoDiffSpectralFlatnessOffsetSideSCPI),
										typeof(DepInfoDiffSpectralFlatnessOffset),
										typeof(DepInfoRadioDeviceChange)
									})
		{

		}

		/// <summary>
		/// The stored element is unboxed as LimitOffsetSide, so the table must hold that enum type.
		/// </summary>
		public override void Adjust()
		{
			int deviceIndex = SpectralFlatnessDepInfoUtility.getDeviceIndex(_data);
			int muiIndex = SpectralFlatnessDepInfoUtility.getDiffOffsIndex(_data);

			// get the corresponding stored state and use it to initialize the MUI when a device is changed
			var sideArrPrm = _data.SafeGet<Keysight.SA.Data.IListParameterArray>("SetupDiffSpecSide");
			var muiSidePrm = _data.SafeGet<IEnumParameter>("MuiDiffOffsetSide");

			// use the cast to hard code the cast to LimitOffsetSide
			muiSidePrm.Value = (LimitOffsetSide)sideArrPrm[deviceIndex].Value[muiIndex];
		}
    }
}
