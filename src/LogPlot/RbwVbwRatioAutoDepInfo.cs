/*
 * Turns the RBW/VBW ratio auto flag off whenever Adjust runs with an instigator. It is passed to
 * the base constructor with the RbwVbwRatioDepInfo type.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LogPlot
{
    public class RbwVbwRatioAutoDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_rbwVbwAuto;
        IDoubleParameter m_rbwVbwRatio;
        
        public RbwVbwRatioAutoDepInfo(IBooleanParameter rbwVbwAuto, IDoubleParameter rbwVbwRatio)
            : base(rbwVbwAuto, typeof(RbwVbwRatioDepInfo))
        {
            m_rbwVbwAuto = rbwVbwAuto;
            m_rbwVbwRatio= rbwVbwRatio;
        }

        public override void Adjust()
        {
            // With no instigator, the auto state is kept.
            if (_dependencyResolver.Instigator != null)
            {
                m_rbwVbwAuto.Value = false;
            }
        }
    }
}
