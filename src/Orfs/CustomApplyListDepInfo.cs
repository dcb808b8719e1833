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
	/// <summary>
	/// Apply list built with fillUnsetElement set, so the stored list is padded out to the full
	/// length, with the defaults when the default list is that long.
	/// </summary>
	public class CustomApplyListDepInfo : ListParameterDepInfo
	{
		private IEnumParameterArray _array;
		public CustomApplyListDepInfo(IListParameter list, int arrayLength, IDataDictionary dic, string depInfoName, IEnumParameterArray array, IMessageService messageService)
			: base(list, arrayLength, dic, depInfoName, messageService, true)
		{
			_array = array;
		}

		public override void FirstChange()
		{
			base.FirstChange();
			// Enum elements are copied as object, so each list element must be a value the enum
			// array accepts.
			CopyToArray<IEnumParameterArray, object>(_array, _array.DefaultValue);
		}
	}
}
