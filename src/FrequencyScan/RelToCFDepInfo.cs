/*
 * Shifts a limit line's X values when its relative-to-center-frequency flag flips, so the line
 * keeps its absolute position. For the changed index, turning relative on subtracts the UI center
 * frequency from every point, and turning it off adds it back.
 */
using System;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using IO = BriroDor.InstInterfaces;

namespace BriroDor.Measurements.FrequencyScan
{
	public class RelToCFDepInfo : ParameterArrayDepInfo
	{
		private IBooleanParameterArray m_relToCF;
		private IListParameterArray m_x;
		private IFrequencyParameter m_cf;

		#region Constructors
		public RelToCFDepInfo(IO.IDataDictionary state)
			: base(state.SafeGet<IBooleanParameterArray>("LimitRelToCF"), state, m_sups)
		{
			this.m_relToCF = (IBooleanParameterArray)this._externalObj;
			this.m_cf = state.SafeGet<IFrequencyParameter>("Center Frequency UI");
			this.m_x = state.SafeGet<IListParameterArray>("LimitX");
		}
		#endregion

		/// <summary>
		/// Dependent Slot
		/// </summary>
		#region DataObjDepInfo Override
		public override void ElementFirstChanged(int indexThatChanged)
		{
			base.ElementFirstChanged(indexThatChanged);
			IListParameter xValue = this.m_x[indexThatChanged];
			double[] xArray = (double[])xValue.Value.ToArray();
			bool isRelToCenterFreq = this.m_relToCF[indexThatChanged].Value;
			// Example: with CF 1000000 and a point at 1200000, switching to relative gives 200000;
			// switching back restores 1200000.
			double cfFreq = this.m_cf.Value * (isRelToCenterFreq ? -1 : 1);
			for (int j = 0; j < xArray.Length; j++)
			{
				xArray[j] = xArray[j] + cfFreq;
			}
			this.m_x[indexThatChanged].Value = new SAListValue<double>(xArray);
		}

		#endregion
		private static Type[] m_sups = new Type[] { };
	}
}
