/*
 * Converts a limit line's upper amplitudes when its relative-to-reference-level flag flips,
 * keeping the line at the same absolute level. For the changed index it switches the list's
 * element type between the relative and absolute amplitude entries. It then subtracts the UI
 * reference level from every point when becoming relative, or adds it when becoming absolute.
 */
using System;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using IO = BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FrequencyScan
{
	public class RelToRLDepInfo : ParameterArrayDepInfo
	{
		private IBooleanParameterArray m_relToRL;
		private IListParameterArray m_upper;
		private IAmplitudeParameter m_rl;

		#region Constructors
		public RelToRLDepInfo(IO.IDataDictionary state)
			: base(state.SafeGet<IBooleanParameterArray>("LimitRelToRL"), state, m_sups)
		{
			this.m_relToRL = (IBooleanParameterArray)this._externalObj;
			this.m_upper = state.SafeGet<IListParameterArray>("LimitUpper");
			this.m_rl = state.SafeGet<IAmplitudeParameter>(NameStrings.YReferenceLevelUI);
		}
		#endregion

		/// <summary>
		/// Dependent Slot
		/// </summary>
		#region DataObjDepInfo Override
		public override void ElementFirstChanged(int indexThatChanged)
		{
			base.ElementFirstChanged(indexThatChanged);
			IListParameter upperListValue = this.m_upper[indexThatChanged];
			double[] upperArray = (double[])upperListValue.Value.ToArray();
			bool isRelToRL = this.m_relToRL[indexThatChanged].Value;
			// The element type is switched before the shifted values are written back, so the new
			// list is stored under the matching amplitude type.
			if (isRelToRL)
			{
				var relArray = this._data.SafeGet<IRelativeAmplitudeParameterArray>("LimitRelAmpls");
				upperListValue.ElementType = relArray[indexThatChanged];
			}
			else
			{
				var absArray = this._data.SafeGet<IAmplitudeParameterArray>("LimitAbsAmpls");
				upperListValue.ElementType = absArray[indexThatChanged];
			}
			// Example: with reference level -10, a point at -30 becomes -20 relative; switching
			// back gives -30 again.
			double rlValue = this.m_rl.Value * (isRelToRL ? -1 : 1);
			for (int j = 0; j < upperArray.Length; j++)
			{
				upperArray[j] = upperArray[j] + rlValue;
			}
			upperListValue.Value = new SAListValue<double>(upperArray);
		}

		#endregion
		private static Type[] m_sups = new Type[] { };
	}
}
