/*
 * Reacts to a band-pass filter change. If the band-pass is now set to anything but off, it turns
 * off whichever of the low-pass and high-pass filters is on and posts an advisory saying which
 * ones. The measurement name read from the dictionary decides which enum's off value the band-pass
 * is compared against. Adjust does nothing, so all of the work happens in FirstChange.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using System;
using Keysight.SA.Data;
using BriroDor.Serialize;
using BriroDor.Types;



namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Defines the dependencies of BP Filter  
    /// </summary>
    public class BpFilterDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// object for BP Filter dependency
        /// </summary>
        IEnumParameter _bpf;

        /// <summary>
        /// object for LP Filter dependency
        /// </summary>
        IEnumParameter _lpf;

        /// <summary>
        /// object for HP Filter dependency
        /// </summary>
        IEnumParameter _hpf;
        
        /// <summary>
        /// current measurement name
        /// </summary>
        private string _measName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dict"></param>
        public BpFilterDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("BPFilter"), _sups, "BPFilter")
        {
            _bpf = dict.SafeGet<IEnumParameter>("BPFilter");
            _lpf = dict.SafeGet<IEnumParameter>("LPFilter");
            _hpf = dict.SafeGet<IEnumParameter>("HPFilter");
            // The explicit cast throws at construction if the dictionary does not implement
            // ISaveRecallable.
            _measName = ((ISaveRecallable)dict).Name;
        }


        /// <summary>
        /// Method to Adjust LP and HPF Filter based on BP Filter
        /// </summary>
        public override void FirstChange()
        {
            // The service is fetched on every call, even when no message ends up being posted.
            IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
            // Only an exact, case-sensitive match of "FMSTereo" uses the stereo band-pass enum;
            // every other name takes the else branch.
            if (_measName == "FMSTereo")
            {
                // Any stereo band-pass choice other than OFF clears the other two filters.
                if (!_bpf.Value.Equals(BPFilter_Stereo.OFF))
                {
                    // When both filters are on, both are turned off and one combined advisory is
                    // posted. When both are already off, none of the three branches runs and
                    // nothing is posted.
                    if ((LPFilter)_lpf.Value != LPFilter.Off && (HPFilter)_hpf.Value != HPFilter.Off)
                    {
                        _lpf.Value = LPFilter.Off;
                        _hpf.Value = HPFilter.Off;
                        msg.PostAdvisoryMsg("High-pass and Low-pass filter set to OFF");
                    }
                    else if ((LPFilter)_lpf.Value != LPFilter.Off && (HPFilter)_hpf.Value == HPFilter.Off)
                    {
                        _lpf.Value = LPFilter.Off;
                        msg.PostAdvisoryMsg("Low-pass filter set to OFF");
                    }
                    else if ((LPFilter)_lpf.Value == LPFilter.Off && (HPFilter)_hpf.Value != HPFilter.Off)
                    {
                        _hpf.Value = HPFilter.Off;
                        msg.PostAdvisoryMsg("High-pass filter set to OFF");
                    }
                }
            }
            else
            {
                // Mirrors the stereo branch, but compares against BPFilter.Off for non-stereo
                // measurements.
                if (!_bpf.Value.Equals(BPFilter.Off))
                {
                    if ((LPFilter)_lpf.Value != LPFilter.Off && (HPFilter)_hpf.Value != HPFilter.Off)
                    {
                        _lpf.Value = LPFilter.Off;
                        _hpf.Value = HPFilter.Off;
                        msg.PostAdvisoryMsg("High-pass and Low-pass filter set to OFF");
                    }
                    else if ((LPFilter)_lpf.Value != LPFilter.Off && (HPFilter)_hpf.Value == HPFilter.Off)
                    {
                        _lpf.Value = LPFilter.Off;
                        msg.PostAdvisoryMsg("Low-pass filter set to OFF");
                    }
                    else if ((LPFilter)_lpf.Value == LPFilter.Off && (HPFilter)_hpf.Value != HPFilter.Off)
                    {
                        _hpf.Value = HPFilter.Off;
                        msg.PostAdvisoryMsg("High-pass filter set to OFF");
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

        /// <summary>
        /// These names are passed to the base constructor together with the BPFilter parameter.
        /// </summary>
        static String[] _sups = new String[] { "LPFilter", "HPFilter"};
    }

}
