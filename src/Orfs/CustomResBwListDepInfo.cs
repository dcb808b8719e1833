/*
 * Handles the resolution bandwidth list. Range limits and the length check come from the
 * ListDoubleParameterDepInfo base. The list follows the length of whichever superior list triggers
 * adjustment, and after either first change or adjustment it is copied into the double parameter
 * array.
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
	public class CustomResBwListDepInfo : ListDoubleParameterDepInfo
	{
		private IDoubleParameterArray _array;
		public CustomResBwListDepInfo(IListParameter list, int arrayLength, double min, double max, IDataDictionary dic, string depInfoName, IDoubleParameterArray array,
			IMessageService messageService, string[]superiorNames)
			: base(list, arrayLength, min, max, dic, depInfoName, messageService, superiorNames)
		{
			_array = array;
		}

		public override void Adjust()
		{
			// Any instigator that is not a list dependency ends adjustment without touching the
			// array.
			ListParameterDepInfo superDep = _dependencyResolver.Instigator as ListParameterDepInfo;
			if (superDep == null)
				return;
			IListParameter superDataObj = superDep.ExternalObject as IListParameter;
			if (superDataObj != null && superDataObj.Value.Length != m_list.Value.Length)
			{
				Array listValue = Array.CreateInstance(m_list.Value.ElementType, superDataObj.Value.Length);
				// Shrinking keeps the leading entries. Growing keeps every current entry and fills
				// the new tail from the default list at the same indices: going from 2 entries to
				// 4 takes defaults 2 and 3.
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
					for (int i = m_list.Value.Length; i < superDataObj.Value.Length; i++)
					{
						listValue.SetValue(m_list.DefaultValue[i], i);
					}
				}
				m_list.Value = new ListValue(listValue);
			}
			// This runs even when no resize was needed, so the array is refreshed on every
			// adjustment with a list instigator.
			CopyToArray<IDoubleParameterArray, double>(_array, _array.DefaultValue);
		}

		public override void FirstChange()
		{
			base.FirstChange();
			CopyToArray<IDoubleParameterArray, double>(_array, _array.DefaultValue);
		}
	}
}
