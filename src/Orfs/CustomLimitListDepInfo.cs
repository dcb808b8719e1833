/*
 * Keeps a double list parameter mirrored into a double parameter array. Range limits come from the
 * ListDoubleParameterDepInfo base, and the array is rewritten from the list both after the base
 * first-change rebuild and after base adjustment.
 */
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;
using Common;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.FPGA;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using static BriroDor.MAC.Orfs;
using BriroDor.PlatformDatabase;
using BriroDor.Dsp;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.InternalSource;

namespace BriroDor.Measurements.Orfs
{
	public class CustomLimitListDepInfo : ListDoubleParameterDepInfo
	{
		private IDoubleParameterArray _array;
		public CustomLimitListDepInfo(IListParameter list, int arrayLength, double min, double max, IDataDictionary dic, string depInfoName, IDoubleParameterArray array, 
			IMessageService messageService, string [] superiorNames)
			: base(list, arrayLength, min, max, dic, depInfoName, messageService, superiorNames)
		{
			_array = array;
		}

		public override void FirstChange()
		{
			base.FirstChange();
			CopyToArray<IDoubleParameterArray, double>(_array, _array.DefaultValue);
		}

		/// <summary>
		/// Copying after base.Adjust means the array matches the list as it stands once adjustment
		/// is done. Slots past the list's end take the array's default.
		/// </summary>
		public override void Adjust()
		{
			base.Adjust();
			CopyToArray<IDoubleParameterArray, double>(_array, _array.DefaultValue);
		}
	}
}
