using BriroDor.InstInterfaces;
using Common.DR;
using System;
using System.Linq;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Defines the dependencies of Request Info BW
    /// </summary>
    public class RequestInfoBwDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// object for Span dependency
        /// </summary>
        private IFrequencyParameter _span;

        /// <summary>
        /// object for ChannelBw dependency
        /// </summary>
        private IFrequencyParameter _channelBw;
        private IFrequencyParameter _reqInfoBw;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dict"></param>
        public RequestInfoBwDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("RequestInfoBandwidth"), _sups)
        {
            _channelBw = dict.SafeGet<IFrequencyParameter>("ChannelBW");
            _span = dict.SafeGet<IFrequencyParameter>("Span");
            _reqInfoBw = dict.SafeGet<IFrequencyParameter>("RequestInfoBandwidth");
        }

        /// <summary>
        /// Direct edits of Request Info BW are left unchanged.
        /// </summary>
        public override void FirstChange()
        {
        }

        
        /// <summary>
        /// Method to Adjust the Req. Info BW based on Channel BW or Span
        /// </summary>
        public override void Adjust()
        {
            if(_dependencyResolver.Instigator != null)
            {
                // Only a Channel BW or Span change resets the value. Example: Channel BW 200 kHz
                // and span 1 MHz give 1 MHz.
                if(_dependencyResolver.Instigator is ChannelBwDepInfo ||  _dependencyResolver.Instigator is RfSpanDepInfo )
                {
                    _reqInfoBw.Value = Math.Max(_channelBw.Value, _span.Value);
                    return;
                }
            }
        }

        static Type[] _sups = new Type[] { typeof(RfSpanDepInfo), typeof(ChannelBwDepInfo) };
    }
}
