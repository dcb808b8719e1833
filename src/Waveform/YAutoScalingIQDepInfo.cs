using System;
using BriroDor.Instrument;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using KeysightDataObjects = Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// This class calculates the YScalAuto Dependencies IQ mode
    /// </summary>
    public class YAutoScalingIQDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// A change to either scale value triggers this rule, which then turns auto-scaling off.
        /// </summary>
        private static Type[] m_superiors = 
        { 
            typeof(YScaleDivIQDepInfo),
            typeof(YScaleRefLevelIQDepInfo)
        };

        private IBooleanParameter m_YAutoScaleIQ;

        /// <summary>
        /// Initializes a new instance of the <see cref="YAutoScalingIQDepInfo" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public YAutoScalingIQDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("WAV_YAutoScale_IQ"),
            data, m_superiors)
        {
            m_YAutoScaleIQ = data.SafeGet<IBooleanParameter>("WAV_YAutoScale_IQ");
        }

        /// <summary>
        /// Adjust the Y auto scaling IQ
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
 
            // Only a user change to a scale value turns auto-scaling off, so with no instigator
            // nothing changes.
            if (this._dependencyResolver.Instigator == null)
            {
                return;
            }

            string caller = this._dependencyResolver.Instigator.Name;

            // Setting the divisor or reference level by hand switches auto-scaling off, so the
            // next auto pass cannot overwrite it.
            if ((caller == typeof(YScaleDivIQDepInfo).Name) ||
                (caller == typeof(YScaleRefLevelIQDepInfo).Name))
            {
                m_YAutoScaleIQ.Value = false;
            }
        }
    }
}
