namespace BriroDor.Measurements.ChannelPower
{
    using System;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>
    /// This defines and implements the business logic relating to span changes
    /// and the ramifications on the integ BW parameter.
    /// </summary>
    public class ChpSpanDepInfo : BriroDor.Measurements.SpanDepInfo
    {
        /// <summary>
        /// The types of dependency infos that have higher precedence access to the span parameter
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(BriroDor.Measurements.CenterFreqDepInfo), typeof(IntegBWDepInfo) };

        /// <summary>
        /// Constructor this is used for deserialization.
        /// </summary>
        /// <param name="dict">DataDictionary containing the measurement data.</param>
        public ChpSpanDepInfo(IDataDictionary dict)
            : base(dict, m_superiors)
        {
            // Both constructors report the base SpanDepInfo type name, so this object stands in
            // under the same name as the generic span rule.
            _name = typeof(BriroDor.Measurements.SpanDepInfo).Name;
        }

        /// <summary>
        /// Constructor, registers with the parameter as a dependency query handler.
        /// </summary>
        /// <param name="dict">DataDictionary containing the measurement data</param>
        /// <param name="superiors">The types of dependency infos that have higher precedence access to the span parameter</param>
        public ChpSpanDepInfo(IDataDictionary dict, Type[] superiors)
            : base(dict, superiors)
        {
            _name = typeof(BriroDor.Measurements.SpanDepInfo).Name;
        }

        /// <summary>
        /// Respond to first part of the dependency request.
        /// </summary>
        public override void FirstChange()
        {
            // The same clamp runs in FirstChange and Adjust so span >= Integ BW holds both before
            // and after the resolver's adjustments.
            IFrequencyParameter spanParameter = _externalObj as IFrequencyParameter;
            IFrequencyParameter integBWParameter = _data.SafeGet("Integ BW") as IFrequencyParameter;

            // request, so we need to make sure there is no conflict with our internal state and limits (like span cannot be lower than integ BW)
            if (spanParameter != null && spanParameter.Value < integBWParameter.Value)
            {
                spanParameter.Value = integBWParameter.Value;
            }
        }

        /// <summary>
        /// Respond to the second part of the dependency request.
        /// </summary>
        public override void Adjust()
        {
            // only adjust when the change has an instigator
            if (_dependencyResolver.Instigator != null)
            {
                IFrequencyParameter spanParameter = _externalObj as IFrequencyParameter;
                IFrequencyParameter integBWParameter = _data.SafeGet("Integ BW") as IFrequencyParameter;

                // request, so we need to make sure there is no conflict with our internal state and limits (like span cannot be lower than integ BW)
                if (spanParameter != null && spanParameter.Value < integBWParameter.Value)
                {
                    spanParameter.Value = integBWParameter.Value;
                }

                // AdjustSpan receives Integ BW as its argument and runs after the clamp, so it
                // starts from a span already at least as wide as Integ BW.
                AdjustSpan(integBWParameter.Value);
            }
        }
    }
}
