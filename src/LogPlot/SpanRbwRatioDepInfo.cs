/*
 * While span/RBW auto is on, each Adjust resets the ratio to its preset value. When auto is off,
 * the ratio is left alone.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LogPlot
{
	public class SpanRbwRatioDepInfo : DataObjDepInfo
	{
        IBooleanParameter m_spanRbwAuto;
        IDoubleParameter m_spanRbwRatio;

		public SpanRbwRatioDepInfo(IDoubleParameter spanRbwRatio, IBooleanParameter spanRbwAuto)
			: base(spanRbwRatio, typeof(SpanRbwRatioAutoDepInfo))
		{
            this.m_spanRbwAuto = spanRbwAuto;
            this.m_spanRbwRatio = spanRbwRatio;
		}

		public override void Adjust()
		{
            // The Preset call casts the ratio to ISetting, which throws if the parameter does not
            // implement it.
            if (m_spanRbwAuto.Value)
            {
				((ISetting)m_spanRbwRatio).Preset();
            }
		}
    }
}
