/*
 * Mirrors a boolean list parameter into a boolean parameter array after the generic list handling,
 * without padding the list.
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
	public class CustomStateListDepInfo : ListParameterDepInfo
	{
		private IBooleanParameterArray _array;
		public CustomStateListDepInfo(IListParameter list, int arrayLength, IDataDictionary dic, string depInfoName, IBooleanParameterArray array, IMessageService messageService)
			: base(list, arrayLength, dic, depInfoName, messageService, false)
		{
			_array = array;
		}

		/// <summary>
		/// The base either validates and rebuilds the list or restores the previous one. After
		/// that, every array slot up to the list's maximum length is rewritten, and slots past the
		/// list's end get the array default.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();
			CopyToArray<IBooleanParameterArray, bool>(_array, _array.DefaultValue);
		}
	}
}
