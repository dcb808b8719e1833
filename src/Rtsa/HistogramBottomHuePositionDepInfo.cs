/*
 * Keeps the histogram bottom hue below the main hue: when the bottom lies above the value one step
 * under the hue, it is pulled down to that value, while HistogramHuePositionDepInfo keeps the same
 * gap from the other side.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.Ccl.Api.UI;
using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

namespace BriroDor.Measurements.Rtsa
{
	public class HistogramBottomHuePositionDepInfo : DataObjDepInfo
	{
		public HistogramBottomHuePositionDepInfo(IDataDictionary dict)
			: base(dict.SafeGet<Keysight.SA.Data.IParameter>("HistogramBottomHuePosition"), s_sups)
		{
			_data = dict;
		}

		public override void Adjust()
		{
            var bottom = _data.SafeGet<IDoubleParameter>("HistogramBottomHuePosition");
            var color = _data.SafeGet<IDoubleParameter>("HistogramHuePosition");
            // The step comes from the hue parameter's RpgProvider with a direction of -1, so the
            // gap is one of its steps rather than a fixed amount.
            var newColor = color.RpgProvider.GetNextValue(color.Value, -1);

            if (bottom.Value > newColor) bottom.Value = newColor;
        } 

		static string[] s_sups = new string[]
		{
			"HistogramHuePositionDepInfo"
		};
	}
}
