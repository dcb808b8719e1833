using System;                                   // for ArgumentOutOfRangeException
using System.Collections;                       // for ArrayList
using BriroDor.GPSA;
using BriroDor.Graph.DrawEngine;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// This class is used to set the SweepTime parameter, which is time dependent.
    /// The class is also attached to the measured data dictionary of the measurement
    /// object along side the dependent parameter, in this case the SweepTime. The
    /// dependent parameter's Adjust() method calls the method in this class based
    /// on a link that is built through the class constructor classes. The link is
    /// built between the dependent parameter and this class based on the measured dictionary 
    /// being the same between instances of this class and the values in the _superiors list.
    /// </summary>
    public class SweepTimeDepInfo_CDMA1xEVDO : SweepTimeDepInfo
    {
        /// <summary>
        /// Used only to choose the sweep-time rule in Adjust, so it is not passed to the base
        /// class.
        /// </summary>
        IEnumParameter m_triggerSource;

        /// <summary>
        /// This constructor simply sets the member variables to the values
        /// passed in and puts this object under the list of the independent the object.
        /// </summary>
        /// 
        public SweepTimeDepInfo_CDMA1xEVDO(
                                    Application.MeasurementBase theMeas,
                                    ITimeParameter sweepTime,  IBooleanParameter sweepTimeAuto,
                                    IFrequencyParameter centerFreq, IFrequencyParameter span,
                                    IFrequencyParameter rbw, IEnumParameter rbwType, 
                                    IFrequencyParameter vbw, IIntParameter sweepPoints,
                                    IEnumParameter detector, IEnumParameter triggerSource,
                                    SwpTimeAutoRule swpTimeAutoRuleValue, string[] superiorNames, string name)
            : base(theMeas, sweepTime, sweepTimeAuto, 
                                    centerFreq, span, 
                                    rbw, rbwType,
                                    vbw, sweepPoints,
                                    detector, 
                                    swpTimeAutoRuleValue, superiorNames,
                                    name, null, null)
        {
            m_triggerSource = triggerSource;
        }

        /// <summary>
        /// This function determines the type of equation to use for calculating the Sweep
        /// Time given the current dependencies of the parameter. One time this is called
        /// is at the end of set up when parameter validation occurs.
        /// </summary>
        public override void Adjust()
        {
            // The base rule runs first. The trigger-specific rule below then overrides the sweep
            // time when it is auto.
            base.Adjust();
            if ((TriggerSource)m_triggerSource.Value == TriggerSource.IntTriggerSource)
            {
                // With the internal trigger, the auto sweep time is 1.667 ms per point. For
                // example, 601 points gives about 1.0018 s.
                if (SweepTimeAuto.Value)
                    SweepTime.Value = SweepPoints.Value * 0.001667;
            }
            else if ((TriggerSource)m_triggerSource.Value == TriggerSource.ExternalTriggerSource || (TriggerSource)m_triggerSource.Value == TriggerSource.BurstTriggerSource
            || (TriggerSource)m_triggerSource.Value == TriggerSource.RfBurstTriggerSource)
            {
                // Multiplying by 1 keeps whatever time the base rule produced for external, burst
                // and RF burst triggers. Other trigger sources also keep the base result.
                if (SweepTimeAuto.Value)
                    SweepTime.Value = SweepTime.Value * 1;
            }
        }    
    }
}
