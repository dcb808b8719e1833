using BriroDor.InstInterfaces;
using Common.DR;
using System;
using Keysight.SA.Data;
using BriroDor.Serialize;
using BriroDor.Types;



namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Defines the dependencies of HP Filter  
    /// </summary>
    public class HpFilterDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// object for HP Filter dependency
        /// </summary>
        IEnumParameter _hpf;

        /// <summary>
        /// object for BP Filter dependency
        /// </summary>
        IEnumParameter _bpf;
        
        /// <summary>
        /// current measurement name
        /// </summary>
        private string _measName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dict"></param>
        public HpFilterDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("HPFilter"), _sups, "HPFilter")
        {
            _hpf = dict.SafeGet<IEnumParameter>("HPFilter");
            _bpf = dict.SafeGet<IEnumParameter>("BPFilter");
            _measName = ((ISaveRecallable)dict).Name;
        }


        /// <summary>
        /// Method to turn BP Filter off when HP Filter is on
        /// </summary>
        public override void FirstChange()
        {
            IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
            if ((HPFilter)_hpf.Value != HPFilter.Off)
            {
                // FM Stereo uses its own band-pass enum, so the Off value has to be compared and
                // set with BPFilter_Stereo there.
                if (_measName == "FMSTereo")
                {
                    if ((BPFilter_Stereo)_bpf.Value != BPFilter_Stereo.OFF)
                    {
                        _bpf.Value = BPFilter_Stereo.OFF;
                        msg.PostAdvisoryMsg("Band-pass filter set to OFF");
                    }
                }
                else
                {
                    if ((BPFilter)_bpf.Value != BPFilter.Off)
                    {
                        _bpf.Value = BPFilter.Off;
                        msg.PostAdvisoryMsg("Band-pass filter set to OFF");
                    }
                }

            }
        }


        /// <summary>
        /// Method to Adjust the Demod filter
        /// </summary>
        public override void Adjust()
        {
            
        }


       static String[] _sups = new String[] { "BPFilter" };
    }
}
