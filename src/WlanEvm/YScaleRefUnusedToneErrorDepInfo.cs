/*
 * Dependency info for the unused tone error Y scale reference. It passes the reference position,
 * scale division and auto scaling info types to its base. When Adjust runs and auto scaling is on,
 * it rewrites the reference from the current division and reference position through
 * YAutoScalingUtilities.CalculateRefValue.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.WlanEvm
{
	/// <summary>
	/// Adjusts the auto-scaled result Y scale reference.
	/// </summary>
	/// <date>7/24/2014</date>
	public class YScaleRefUnusedToneErrorDepInfo : DataObjDepInfo
	{
		private static Type[] m_sups = new Type[]
		{
			typeof(YScaleRefPosUnusedToneErrorDepInfo),
			typeof(YScaleDivUnusedToneErrorDepInfo),
			typeof(YAutoScalingUnusedToneErrorDepInfo)
		};


		private readonly IDoubleParameter m_YScaleRef;
		private readonly IEnumParameter m_YScaleRefPos;
		private readonly IDoubleParameter m_YScaleDiv;
		private readonly IBooleanParameter m_YAutoScaling;


		public YScaleRefUnusedToneErrorDepInfo( IDataDictionary info )
			: base( info[NameStrings.YScaleRefUnusedToneError], m_sups )
		{
			// _externalObj is treated as the double Y reference parameter that Adjust writes.
			m_YScaleRef = ( IDoubleParameter )_externalObj;

			m_YScaleRefPos = info.SafeGet<IEnumParameter>( NameStrings.YScaleRefPosUnusedToneError );
			m_YAutoScaling = info.SafeGet<IBooleanParameter>( NameStrings.YScaleAutoUnusedToneError );
			m_YScaleDiv = info.SafeGet<IDoubleParameter>( NameStrings.YScaleDivUnusedToneError );
		}

		public override void Adjust()
		{
			// Nothing is written unless an instigator started this resolution and Y auto scaling
			// is on; otherwise the stored reference is kept.
			if( _dependencyResolver.Instigator == null )
				return;

			if( m_YAutoScaling.Value )
			{
				m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue( m_YScaleDiv.Value, m_YScaleRefPos );
			}
		}
	}
}
