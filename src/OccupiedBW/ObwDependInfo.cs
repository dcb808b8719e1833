using System.Collections.Generic;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.OccupiedBW
{
    using TraceType = BriroDor.Types.TraceType;
    #region DependInfo

    /// <summary>
    /// resolve the legal dependency among parameters "Avg State" and "Trace Type"
    /// </summary>
    internal class MaxHoldDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MaxHoldDepInfo(IDataDictionary dic)
            : base(dic["Max Hold"], dic, typeof(TraceTypeDepInfo))
        {
        }

        /// <summary>
        /// Turning on max hold also forces the average state on, so the two settings never
        /// disagree.
        /// </summary>
        public override void FirstChange()
        {
            IBooleanParameter maxHoldParam = _data.SafeGet<IBooleanParameter>("Max Hold");
            IBooleanParameter avgStateParam = _data.SafeGet<IBooleanParameter>("Average State");
            if (maxHoldParam.Value)
                avgStateParam.Value = true;
        }

        public override void Adjust()
        {
            // Only resyncs when some parameter instigated the change; otherwise max hold keeps its
            // value.
            if (_dependencyResolver.Instigator != null)
            {
                IEnumParameter traceTypeParam = _data.SafeGet<IEnumParameter>("Trace Type");
                IBooleanParameter maxHoldParam = _data.SafeGet<IBooleanParameter>("Max Hold");
                // Max hold is true exactly when the trace type is Max.
                maxHoldParam.Value = traceTypeParam.Value.Equals(TraceType.Max);
            }
        }
   }

    /// <summary>
    /// resolve the legal dependency among parameters "Max Hold" and "Trace Type"
    /// </summary>
    public class ObwTraceTypeDepInfo : DependencyInfo
    {
        /// <summary>
        /// Kept for lookups in Adjust, because this class does not take the data object through its
        /// base constructor.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// constructor
        /// </summary>
        public ObwTraceTypeDepInfo(IDataDictionary dic)
            : base(typeof(MaxHoldDepInfo))
        {
            m_data = dic;
        }

        /// <summary>
        /// Declared dependent on MaxHoldDepInfo, so it reacts after max hold has been resolved.
        /// </summary>
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                IEnumParameter traceType = m_data.SafeGet<IEnumParameter>("Trace Type");
                IBooleanParameter maxHoldParam = m_data.SafeGet<IBooleanParameter>("Max Hold");
                // Max hold on selects the Max trace; off falls back from Max to WindowInstClear
                // and keeps another type such as Average.
                if (maxHoldParam.Value)
                    traceType.Value = TraceType.Max;
                else if (traceType.Value.Equals(TraceType.Max))
                    traceType.Value = TraceType.WindowInstClear;
            }
        }
    }

    /// <summary>
    /// resolve the legal dependency among parameters "Limit" and superior
    /// </summary>
    public class ObwLimitDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// constructor
        /// </summary>
        public ObwLimitDepInfo(IDataDictionary dic, List<System.Type> superiors)
            : base(dic.SafeGet<IFrequencyParameter>("Limit"), dic, superiors.ToArray())
        {
        }

        /// <summary>
        /// constructor
        /// </summary>
        public ObwLimitDepInfo(IDataDictionary dic)
            : base(dic.SafeGet<IFrequencyParameter>("Limit"), dic)
        {
        }
    }

    #endregion
}
