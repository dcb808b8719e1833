/*
 * Base dependency handling for list parameters capped at a fixed number of entries. On first
 * change the list is validated; if that fails it is restored to its previous value, otherwise it
 * is rebuilt element by element through overridable hooks and optionally padded to the full
 * length. Subclasses call CopyToArray to mirror the list into a parameter array.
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
	public class ListParameterDepInfo : DataObjDepInfo
	{
		protected IListParameter m_list;
		protected int m_length;
		/// <summary>
		/// When true, FirstChange pads the rebuilt list to m_length entries.
		/// </summary>
		protected bool m_fillUnsetElement;
		protected IMessageService m_messageService;
		/// <summary>
		/// A null list or name throws ArgumentNullException. A length below 1 throws
		/// ArgumentOutOfRangeException, so a length of exactly 1 is accepted.
		/// </summary>
		public ListParameterDepInfo(IListParameter list, int arrayLength, IDataDictionary dic, string depInfoName, IMessageService messageService, bool fillUnsetElement,
			Type[] superiors)
			: base(list, superiors)
		{
			if (list == null || depInfoName == null)
				throw new ArgumentNullException();
			if (arrayLength < 1)
				throw new ArgumentOutOfRangeException("arrayLength", "Length must be larger than 1");

			_name = depInfoName;
			_data = dic;
			m_list = list;
			m_length = arrayLength;
			m_fillUnsetElement = fillUnsetElement;
			m_messageService = messageService;
		}


		public ListParameterDepInfo(IListParameter list, int arrayLength, IDataDictionary dic, string depInfoName, IMessageService messageService, bool fillUnsetElement,
			string []superiorNames)
			: base(list, superiorNames)
		{
			if (list == null || depInfoName == null)
				throw new ArgumentNullException();
			if (arrayLength < 1)
				throw new ArgumentOutOfRangeException("arrayLength", "Length must be larger than 1");

			_name = depInfoName;
			_data = dic;
			m_list = list;
			m_length = arrayLength;
			m_fillUnsetElement = fillUnsetElement;
			m_messageService = messageService;
		}

		/// <summary>
		/// Chains to the Type[] overload with null superiors.
		/// </summary>
		public ListParameterDepInfo(IListParameter list, int arrayLength, IDataDictionary dic, string depInfoName, IMessageService messageService, bool fillUnsetElement)
			: this(list, arrayLength, dic, depInfoName, messageService, fillUnsetElement, (Type[])null)
		{
		
		}
		
		public ListParameterDepInfo(IListParameter list, int arrayLength, IDataDictionary dic, string depInfoName, IMessageService messageService)
			: this(list, arrayLength, dic, depInfoName, messageService, false)
		{
		
		}
		/// <summary>
		/// Validation runs before any rebuilding, so a list longer than m_length is never rebuilt.
		/// Without filling, the result keeps the user's count: 2 entries with m_length 4 stay 2
		/// entries, each passed through DoSpecialHandling.
		/// </summary>
		public override void FirstChange()
		{
			int numOfElement = m_list.Value.Length;
			if (!Validate())
			{
				m_list.Value = m_list.PreviousValue;
				return;
			}

			Array newListValue;
			// When filling, the result always has m_length slots. Slots past the user's entries
			// get defaults only if the default list is at least m_length long; otherwise they
			// stay at the element type's zero value.
			if (m_fillUnsetElement)
			{
				newListValue = Array.CreateInstance(m_list.Value.ElementType, m_length);
				for (int i = 0; i < numOfElement; ++i)
				{
					newListValue.SetValue(DoSpecialHandling(i, m_list.Value[i]), i);
				}

				if (m_list.DefaultValue != null && m_list.DefaultValue.Length >= m_length)
				{
					for (int i = numOfElement; i < m_length; ++i)
					{
						newListValue.SetValue(GetFilling(i),i);
					}
				}
			}
			else
			{
				newListValue = Array.CreateInstance(m_list.Value.ElementType, numOfElement);
				for (int i = 0; i < numOfElement; ++i)
				{
					newListValue.SetValue(DoSpecialHandling(i, m_list.Value[i]), i);
				}
			}
			m_list.Value = new ListValue(newListValue);
		}

		/// <summary>
		/// Hook applied to each user entry during FirstChange; the base returns the value
		/// unchanged.
		/// </summary>
		protected virtual object DoSpecialHandling(int index, object newValue)
		{
			return newValue;
		}

		/// <summary>
		/// Hook for padding slots. The base reads the default list at the same index, which
		/// FirstChange only calls after checking that the default list is long enough.
		/// </summary>
		protected virtual object GetFilling(int index)
		{
			return m_list.DefaultValue[index];
		}

		/// <summary>
		/// Rejects a list with more than m_length entries, posting an error when a message service
		/// exists.
		/// </summary>
		protected virtual bool Validate()
		{
			if (m_list.Value.Length > m_length)
			{
				if (m_messageService != null)
				{
					m_messageService.PostErrorMsg(SCPI_ERRORS.TooManyValues, "");
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Writes slots 0 to MaxLength - 1, so paramArray needs at least MaxLength entries.
		/// Example: MaxLength 4 and list [a, b] give a, b, default, default. List elements must
		/// cast to TElement.
		/// </summary>
		protected void CopyToArray<TArray, TElement>(TArray paramArray, TElement defaultValue) where TArray : IParameterArray
		{
			for (int i = 0; i < m_list.MaxLength; i++)
			{
				if (i < m_list.Value.Length)
				{
					paramArray[i].Value = (TElement)m_list.Value[i];
				}
				else
				{
					paramArray[i].Value = defaultValue;
				}
			}
		}
	}
}
