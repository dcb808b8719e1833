/*
 * Adds minimum and maximum limits to the generic list handling. Validate only warns about
 * out-of-range entries; the clamping itself happens per element as FirstChange rebuilds the list.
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
	public class ListDoubleParameterDepInfo : ListParameterDepInfo
	{
		protected double m_min;
		protected double m_max;
		public ListDoubleParameterDepInfo(IListParameter list, int arrayLength, double min, double max, IDataDictionary dic, string depInfoName, IMessageService messageService, string []superiorNames)
			: base(list, arrayLength, dic, depInfoName, messageService, false, superiorNames)
		{
			m_min = min;
			m_max = max;
		}


		/// <summary>
		/// FirstChange calls this for each user entry. With min 0 and max 10, 12 becomes 10, -3
		/// becomes 0, and NaN takes the default list's entry at the same index.
		/// </summary>
		protected override object DoSpecialHandling(int index, object newValue)
		{
			if (double.IsNaN((double)newValue))
			{
				return m_list.DefaultValue[index];
			}
			else if ((double)newValue < m_min)
			{
				return m_min;
			}
			else if ((double)newValue > m_max)
			{
				return m_max;
			}
			return newValue;
		}

		/// <summary>
		/// Out-of-range entries never cause rejection; only the base length check can return false.
		/// NaN entries fail both comparisons and are not reported.
		/// </summary>
		protected override bool Validate()
		{
			if (!base.Validate())
				return false;
			//check if any values are below min or above max.
			bool lessMinValue = false;
			bool moreMaxValue = false;
			for (int i = 0; i < m_list.Value.Length; ++i)
			{
				double v = (double)m_list.Value[i];
				if (v < m_min)
				{
					lessMinValue = true;
				}
				else if (v > m_max)
				{
					moreMaxValue = true;
				}
				// Once both kinds are found the message is settled, so scanning stops.
				if (lessMinValue && moreMaxValue) break;
			}
			if ((lessMinValue || moreMaxValue) && m_messageService != null)
			{
				string message;
				if (lessMinValue && moreMaxValue)
				{
					// Both limits are shown in scientific notation with two decimals.
					message = string.Format("Clipped to {0,0:E2} or {1,0:E2}", m_min, m_max);
				}
				else
				{
					double limitValue = lessMinValue ? m_min : m_max;
					message = string.Format("Clipped to {0,0:E2}", limitValue);
				}
                m_messageService.PostWarningMsg(SCPI_ERRORS.ValueClipped, message);
			}
			return true;
		}
	}
}
