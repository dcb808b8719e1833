using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Serialize;
using BriroDor.Types;



namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Defines the dependencies of LP Filter  
    /// </summary>
    public class LpFilterDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// object for LP Filter dependency
        /// </summary>
        IEnumParameter _lpf;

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
        public LpFilterDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("LPFilter"), _sups, "LPFilter")
        {
            _lpf = dict.SafeGet<IEnumParameter>("LPFilter");
            _bpf = dict.SafeGet<IEnumParameter>("BPFilter");

            _measName = ((ISaveRecallable)dict).Name;
        }

        /// <summary>
        /// Method to turn BP Filter off when LP Filter is on
        /// </summary>
        public override void FirstChange()
        {
            IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
            if ((LPFilter)_lpf.Value != LPFilter.Off)
            {
                // FM Stereo keeps its band-pass values in BPFilter_Stereo, so its Off member is
                // used instead of BPFilter.Off.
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

        static string[] _sups = new string[] { "BPFilter" };
    }

}
