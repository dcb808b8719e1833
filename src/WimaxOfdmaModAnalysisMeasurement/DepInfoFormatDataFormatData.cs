/*
 * Keeps the display view type enum and its 1-based integer number in step: each class, when
 * adjusted, rewrites its own parameter from the other one.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoViewType : DataObjDepInfo
	{
        public DepInfoViewType(IEnumParameter viewType, IDataDictionary dic) 
            : base( viewType, typeof(DepInfoViewTypeNum) )
        {
			m_ViewType = viewType;
            m_ViewTypeNum = (IIntParameter)dic[ "DispViewTypeNum" ];
		}
		/// <summary>
		/// Picks the member whose Order plus one equals the number, so 3 selects the member with
		/// Order 2; with no match the view type is left unchanged.
		/// </summary>
		public override void Adjust()
		{
			EnumMemberInfo[] infos = m_ViewType.Members.GetEnumMemberInfo();

			foreach( EnumMemberInfo info in infos )
				if ( m_ViewTypeNum.Value == info.Order + 1 )
				{
					m_ViewType.Value = info.EnumValue;
					break;
				}
		}

		private IEnumParameter m_ViewType;
		private IIntParameter m_ViewTypeNum;
	}

	public class DepInfoViewTypeNum : DataObjDepInfo
	{
        public DepInfoViewTypeNum( IIntParameter viewTypeNum, IDataDictionary dic) 
			: base( viewTypeNum, typeof(DepInfoViewType) )
		{
			m_ViewTypeNum = viewTypeNum;
            m_ViewType = (IEnumParameter)dic[ "DispViewType" ];
		}
		public override void Adjust()
		{
			// Inverse mapping: a member with Order 0 gives the number 1.
			m_ViewTypeNum.Value = m_ViewType.GetEnumMemberInfo((Enum)m_ViewType.Value).Order + 1;
		}

		private IEnumParameter m_ViewType;
		private IIntParameter m_ViewTypeNum;
	}
}
