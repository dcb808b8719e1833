using BriroDor.InstInterfaces;
using Common.DR;
using System;
using Keysight.SA.Data;


namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Defines the dependencies of AF Res BW  
    /// </summary>
    public class AfRbwDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// object for Signal Res BW dependency
        /// </summary>
        IFrequencyParameter _afRbw;

        /// <summary>
        /// objects for AF start and stop frequency dependency
        /// </summary>
        IFrequencyParameter _afStart;
        IFrequencyParameter _afStop;

        /// <summary>
        /// object for Res BW auto dependency
        /// </summary>
        IBooleanParameter _afRbwAuto;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dict"></param>
        public AfRbwDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("AFResBW"), _sups, "AFResBW")
        {
            _afRbw = dict.SafeGet<IFrequencyParameter>("AFResBW");
            _afRbwAuto = dict.SafeGet<IBooleanParameter>("AFResBWAuto");
            _afStart = dict.SafeGet<IFrequencyParameter>("AFStartFreq");
            _afStop = dict.SafeGet<IFrequencyParameter>("AFStopFreq");
        }


        /// <summary>
        /// Method to turn RBW Auto off when Res BW is changed
        /// </summary>
        public override void FirstChange()
        {
            _afRbwAuto.Value = false;
        }


        /// <summary>
        /// Method to Adjust RBW based on AF start and stop frequency
        /// </summary>
        public override void Adjust()
        {
            if (_afRbwAuto.Value == true)
            {
                // Auto AF RBW is the AF span over 106. Example: start 0 Hz, stop 106 kHz gives 1
                // kHz. The start/stop rules keep the span at least 10 Hz.
                _afRbw.Value = (_afStop.Value - _afStart.Value) / 106;
            }
        }


        static String[] _sups = new String[] { "AFResBWAuto", "AFStartFreq", "AFStopFreq"};
    }

}
