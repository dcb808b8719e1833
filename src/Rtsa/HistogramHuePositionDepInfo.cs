/*
 * Keeps the histogram hue above the bottom hue: when the hue lies below the value one step over
 * the bottom, it is raised to that value; each of the two classes names the other in its list for
 * the base.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.Ccl.Api.UI;
using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

namespace BriroDor.Measurements.Rtsa
{
	public class HistogramHuePositionDepInfo : DataObjDepInfo
	{
		public HistogramHuePositionDepInfo(IDataDictionary dict) 
			: base(dict.SafeGet<Keysight.SA.Data.IParameter>("HistogramHuePosition"), s_sups)
		{
			_data = dict;
		}

		public override void Adjust()
		{
            var color = _data.SafeGet<IDoubleParameter>("HistogramHuePosition");
            var bottom = _data.SafeGet<IDoubleParameter>("HistogramBottomHuePosition");
            var newBottom = bottom.RpgProvider.GetNextValue(bottom.Value, 1);

            // Only a hue that is too low is moved; equal or higher values are left untouched.
            if (color.Value < newBottom) color.Value = newBottom;
        } 

		static string[] s_sups = new string[]
		{
			"HistogramBottomHuePositionDepInfo"
    	};
	}
}
