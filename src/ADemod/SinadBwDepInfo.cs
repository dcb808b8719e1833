using BriroDor.InstInterfaces;
using Common.DR;
using System;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Defines the dependencies of SINAD BW
    /// </summary>
    public class SinadBwDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// object for Sinad BW
        /// </summary>
        private IFrequencyParameter _sinadBw;

        /// <summary>
        /// object for ChannelBw dependency
        /// </summary>
        private IFrequencyParameter _channelBw;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dict"></param>
        public SinadBwDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("SINADBandwidth"), _sups)
        {
              _channelBw = dict.SafeGet<IFrequencyParameter>("ChannelBW");
              _sinadBw = dict.SafeGet<IFrequencyParameter>("SINADBandwidth");
        }

        /// <summary>
        /// Method to limit the Sinad BW to half the Channel BW
        /// </summary>
        public override void FirstChange()
        {           
           if(_sinadBw.Value > _channelBw.Value / 2) 
           {
              _sinadBw.Value = _channelBw.Value / 2;
           }
        }

        /// <summary>
        /// Method to Adjust the Sinad BW based on Channel BW
        /// </summary>
        public override void Adjust()
        {
            // A Channel BW change always resets SINAD BW to half of it, even when the current
            // value was already smaller.
            if(_dependencyResolver.Instigator is ChannelBwDepInfo)
            {
                _sinadBw.Value = _channelBw.Value / 2;
            }
        }

        static Type[] _sups = new Type[] { typeof(ChannelBwDepInfo) };
    }
}
