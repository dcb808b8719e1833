using System;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Defines the dependencies of RF Res BW  
    /// </summary>
    public class RfRbwDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// object for Signal Res BW dependency
        /// </summary>
        IFrequencyParameter _rbw;

        /// <summary>
        /// object for Span dependency
        /// </summary>
        IFrequencyParameter _span;

        /// <summary>
        /// object for Res BW auto dependency
        /// </summary>
        IBooleanParameter _rbwAuto;
        /// <summary>
        /// current measurement name
        /// </summary>
        private string _measName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dict"></param>
        public RfRbwDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("Resolution Band Width"), _sups, "Resolution Band Width")
        {
            _rbw = dict.SafeGet<IFrequencyParameter>("Resolution Band Width");
            _rbwAuto = dict.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto");
            _span = dict.SafeGet<IFrequencyParameter>("Span");
            _measName = ((ISaveRecallable)dict).Name;
        }

        /// <summary>
        /// Method to turn RBW Auto off when Res BW is changed
        /// </summary>
        public override void FirstChange()
        {
            _rbwAuto.Value = false;
        }


        /// <summary>
        /// Method to Adjust RBW based on Span
        /// </summary>
        public override void Adjust()
        {
            if (_rbwAuto.Value == true)
            {
                if (_measName != "FMSTereo")
                {
                    // Auto RBW is span/106. Example: 1 MHz span gives about 9.43 kHz.
                    _rbw.Value = _span.Value / 106;
                }
                else
                {
                    if (_span.Value > 500000)
                    {
                        _rbw.Value = _span.Value / 500;
                    }
                    else if (_span.Value < 100000)
                    {
                        _rbw.Value = _span.Value / 100;
                    }
                    else
                    {
                        _rbw.Value = 1000;
                    }
                }
            }
        }


        static String[] _sups = new String[] { "Resolution Bandwidth Auto", "Span" };
    }

}
