/*
 * Keeps the maximum of the SetupInfoBw frequency parameter in line with the platform database. The
 * constructor looks up the PlatformDatabase hashtable, and each Adjust passes the parameter and
 * that table to InfoBwUtils.AdjustMaxValue. Its superiors are SignalInputPortDepInfo, under the
 * CenterFreqDepInfo alias, and BbiqSignalInputDepInfo.
 */
using System;

using Common.DR;

using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;

using CenterFreqDepInfo = BriroDor.Measurements.SignalInputPortDepInfo;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
	public class IfBwDepInfo : DataObjDepInfo
	{
		#region Constructors

		/// <summary> Defines the IfBwDepInfo class. </summary>
		public IfBwDepInfo(IDataDictionary data)
			: base(
			data.SafeGet<IFrequencyParameter>("SetupInfoBw"),
			data,
			m_superiors)
		{
			m_IFBW = data.SafeGet<IFrequencyParameter>("SetupInfoBw");
			// The explicit cast throws InvalidCastException if the entry holds any other type.
			m_Platform = (System.Collections.Hashtable)data["PlatformDatabase"];
			m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_Platform);
		}
		#endregion
		#region Methods

		public override void Adjust()
		{
			InfoBwUtils.AdjustMaxValue(m_IFBW, m_Platform);
			m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_Platform);
		}

		#endregion

		#region Variables
		private static readonly Type[] m_superiors = new Type[]
		{
			typeof(CenterFreqDepInfo),
			typeof(BbiqSignalInputDepInfo)
		};
		
		// Member variables
		private IFrequencyParameter m_IFBW;
		private double m_MaxIFBW;

		// Preset Flags
		protected bool m_IsPresettingFlag;
		#endregion
		
		#region Member Variables 
		private System.Collections.Hashtable m_Platform;
		#endregion
	}
}
