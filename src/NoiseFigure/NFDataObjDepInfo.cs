using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System;
using DR = Common.DR;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// All classes derived from IDataObject have special properties that affect resolution
    /// Whether MeasValid is superior, whether ResolveFrequency is superior, and we (in the
    /// dependency manager) need that for incoming changes. So here we provide an Onchanged that will
    /// determine whether the incoming value should turn the check box on.. As the DA needs
    /// the first Onchanged for an instigator always.
    /// </summary>
    public abstract class NFDataObjDepInfo : DR.DataObjDepInfo
    {
        IBooleanParameter m_ResolveFrequency;
        IBooleanParameter m_CheckMeasValid;

        bool m_IsMeasValidSuperior;
        bool m_IsFrequencySuperior;

        /// <summary>
        /// measValidSuperior and frequencySuperior decide which check box OnChanged turns back on
        /// for an incoming change.
        /// </summary>
        protected NFDataObjDepInfo(object param, IDataDictionary dict, System.Type[] superiors, bool measValidSuperior, bool frequencySuperior)
            : base(param, dict, superiors, null)
        {
            m_ResolveFrequency = dict.SafeGet<IBooleanParameter>(NameStrings.ResolveFrequency);
            m_CheckMeasValid = dict.SafeGet<IBooleanParameter>(NameStrings.CheckMeasValid);
            m_IsMeasValidSuperior = measValidSuperior;
            m_IsFrequencySuperior = frequencySuperior;
        }

        /// <summary>
        /// Re-arms the checks before the base handling, so the base sees them already on for this
        /// instigator.
        /// </summary>
        public override void OnChanged(object sender, EventArgs e)
        {
            // Only sets the value when it is off, so an already-on flag gets no redundant write.
            if (!m_ResolveFrequency.Value && m_IsFrequencySuperior)
            {
                m_ResolveFrequency.Value = true;
            }
            if (!m_CheckMeasValid.Value && m_IsMeasValidSuperior)
            {
                m_CheckMeasValid.Value = true;
            }
            base.OnChanged(sender, e);
        }
    }

}
