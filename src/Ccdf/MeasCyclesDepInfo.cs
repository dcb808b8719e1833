/*
 * Links CCDF measurement cycles, target counts, acquisition points and average number. Cycles
 * equal target counts divided by points. Target counts equal points times cycles, clamped to their
 * maximum. The average number is the ceiling of cycles. Cycles and target counts list each other
 * as superiors.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Ccdf
{
    public class MeasCyclesDepInfo : DataObjDepInfo
    {
        private IDoubleParameter _measCycles;
        private IIntParameter _targetCounts;
        private IIntParameter _acqPoints;

        public MeasCyclesDepInfo(IDoubleParameter measCycles,IIntParameter targetCounts,IIntParameter acqPoints)
            : base((IParameter)measCycles,new Type[] {typeof(TargetCountsDepInfo),typeof(AcqPointsDepInfo) })
        { 
            _measCycles=measCycles;
            _targetCounts=targetCounts;
            _acqPoints=acqPoints;
        }

        public override void Adjust()
        {
            // The division is done in double. For example, 1000 / 300 gives 3.333. Zero points
            // gives Infinity, or NaN when the target is also zero.
            _measCycles.Value = (double)_targetCounts.Value / _acqPoints.Value;
        }
    }

    public class TargetCountsDepInfo : DataObjDepInfo
    {
        private IIntParameter _targetCounts;
        private IDoubleParameter _measCycles;
        private IIntParameter _acqPoints;

        public TargetCountsDepInfo(IIntParameter targetCounts, IDoubleParameter measCycles, IIntParameter acqPoints)
            : base((IParameter)targetCounts, typeof(MeasCyclesDepInfo))
        { 
            _targetCounts=targetCounts;
            _measCycles = measCycles;
            _acqPoints=acqPoints;
        }

        public override void Adjust()
        {
            // Nothing changes unless a resolver instigator started the adjustment.
            if (_dependencyResolver.Instigator == null)
                return;

            // For example, 300 points times 4 cycles gives 1200. With a maximum of 1000, target
            // becomes 1000 and cycles 3.333. Below the maximum, the cast to int truncates.
            double targetCounts= ((IParameter<int>)_acqPoints).Value *((IParameter<double>)_measCycles).Value;
            if (targetCounts > ((INumericParameter<int>)_targetCounts).MaxValue)
            {
                ((IParameter<int>)_targetCounts).Value = ((INumericParameter<int>)_targetCounts).MaxValue;
                ((IParameter<double>)_measCycles).Value =(double) ((INumericParameter<int>)_targetCounts).MaxValue / ((IParameter<int>)_acqPoints).Value;
            }
            else
            { 
                ((IParameter<int>)_targetCounts).Value=(int)targetCounts;
            }
        }
    }

    /// <summary>
    /// Has no Adjust of its own. It serves as a superior type, and CcdfForceRestartDepInfo checks
    /// for it as the instigator.
    /// </summary>
    public class AcqPointsDepInfo:DataObjDepInfo 
    {
        public AcqPointsDepInfo(IIntParameter acqPoints)
            : base((IParameter)acqPoints)
        { 

        }
    }

    public class AverageNumberDepInfo : DataObjDepInfo 
    {
        private IIntParameter _averNum;
        private IDoubleParameter _measCycles;

        public AverageNumberDepInfo(IIntParameter averNum, IDoubleParameter measCycles)
            : base((IParameter)averNum, typeof(MeasCyclesDepInfo))
        { 
            _averNum=averNum;
            _measCycles=measCycles;
        }

        /// <summary>
        /// The ceiling of cycles is used, so 3.333 cycles gives an average number of 4, and exactly
        /// 3 gives 3.
        /// </summary>
        public override void Adjust()
        {
           ((IParameter<int>) _averNum).Value =(int) Math.Ceiling(((IParameter<double>)_measCycles).Value);
        }
    }
}
