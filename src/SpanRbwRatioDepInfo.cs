/*
 * Makes a direct edit of the span/RBW ratio turn its auto flag off, so the user's ratio is kept.
 * It has no Adjust override of its own.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
	public class SpanRbwRatioDepInfo : DataObjDepInfo
	{
	#region Fields ---------------------------------------------------------------------------
		IBooleanParameter m_spanRbwRatioAuto;
	#endregion

	#region Constructors ---------------------------------------------------------------------
			public SpanRbwRatioDepInfo(IIntParameter spanRbwRatio, IBooleanParameter spanRbwRatioAuto)
			: base(spanRbwRatio)
		{
			m_spanRbwRatioAuto = spanRbwRatioAuto;
		}
		#endregion

		#region Methods --------------------------------------------------------------------------
		/// <summary>
		/// Clearing auto here is what stops SpanRbwRatioAutoDepInfo from presetting the ratio
		/// again.
		/// </summary>
		public override void FirstChange()
		{
			m_spanRbwRatioAuto.Value = false;
		}
	
		#endregion
	}
}
