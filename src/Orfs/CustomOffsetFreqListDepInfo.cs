/*
 * Handles the offset frequency list. Entries are truncated to whole numbers, and the first offset
 * must be zero. When a superior list changes length, this list is cut or padded to match, then
 * copied into the double parameter array.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;
using Common;
using Common.DR;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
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
	public class CustomOffsetFreqListDepInfo :ListDoubleParameterDepInfo
	{
		private IDoubleParameterArray _array;
		public CustomOffsetFreqListDepInfo(IListParameter list, int arrayLength, double min, double max, IDataDictionary dic, string depInfoName, IDoubleParameterArray array, 
			IMessageService messageService, string []superiorNames)
			: base(list, arrayLength, min, max, dic, depInfoName, messageService, superiorNames)
		{
			_array = array;
		}


		/// <summary>
		/// Runs after the base length and range checks. Returning false makes the base FirstChange
		/// restore the previous list. Truncation comes before the zero check, so 0.7 becomes 0 and
		/// passes, while -1.2 becomes -1 and is rejected. A NaN first entry stays NaN and also
		/// passes.
		/// </summary>
		protected override bool Validate()
		{
			if (!base.Validate())
				return false;

			//check to make sure the first offset is zero, otherwise raise error and return to prevous offset
			var tempArray = Array.CreateInstance(m_list.Value.ElementType, m_list.Value.Length);
			for (int i = 0; i < m_list.Value.Length; i++)
				tempArray.SetValue(Math.Truncate((double)m_list.Value[i]), i);
			
			//assign new value for displaying purposes
			m_list.Value = new ListValue(tempArray);

			// An empty list has no first offset to check.
			if (m_list.Value.Length > 0 && ((double)(m_list.Value[0]) != 0) && !(double.IsNaN((double)(m_list.Value[0]))))
			{
			        if (m_messageService != null)
			                m_messageService.PostErrorMsg(SCPI_ERRORS.ValueClipped, "");
			        return false;
			}
			
			return true;
		}

		public override void Adjust()
		{
			// If the instigator is not a list dependency, the method returns with both list and
			// array untouched, and base.Adjust is never called.
			ListParameterDepInfo superDep = _dependencyResolver.Instigator as ListParameterDepInfo;
			if (superDep == null)
				return;
			IListParameter superDataObj = superDep.ExternalObject as IListParameter;
			if (superDataObj != null && superDataObj.Value.Length != m_list.Value.Length)
			{
				Array listValue = Array.CreateInstance(m_list.Value.ElementType, superDataObj.Value.Length);
				if (superDataObj.Value.Length < m_list.Value.Length)
				{
					for (int i = 0; i < superDataObj.Value.Length; i++)
					{
						listValue.SetValue(m_list.Value[i], i);
					}
				}
				else //superDataObj.Value.Length>m_list.Value.Length
				{
					for (int i = 0; i < m_list.Value.Length; i++)
					{
						listValue.SetValue(m_list.Value[i], i);
					}
					// Example: a list of 3 with a superior list of 5 keeps entries 0 to 2 and
					// takes entries 3 and 4 from this list's default list. The default list
					// therefore needs at least as many entries as the superior list.
					for (int i = m_list.Value.Length; i < superDataObj.Value.Length; i++)
					{
						listValue.SetValue(m_list.DefaultValue[i], i);
					}
				}
				m_list.Value = new ListValue(listValue);
			}
			CopyToArray<IDoubleParameterArray, double>(_array, _array.DefaultValue);
		}

		public override void FirstChange()
		{
			base.FirstChange();
			CopyToArray<IDoubleParameterArray, double>(_array, _array.DefaultValue);
		}
	}
}
