using BriroDor.InstInterfaces;
using Common.DR;
using System;
using Keysight.SA.Data;
using BriroDor.Serialize;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Defines the dependencies of Calc Group Delay Trace Source  
    /// </summary>
    public class CalcGroupDelayTraceSourceDepInfo : DataObjDepInfo
    {
        
        /// <summary>
        /// object for Group Delay Trace Source dependency
        /// </summary>
        private IEnumParameter _calcGroupDelayTraceSource;
        private IBooleanParameter _avgState;
        private string _measName;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dict"></param>
        public CalcGroupDelayTraceSourceDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("CalcGroupDelayState"), _sups)
        {
            _calcGroupDelayTraceSource = dict.SafeGet<IEnumParameter>("GroupDelayTraceSource");
            _avgState = dict.SafeGet<IBooleanParameter>("Average State");
            _measName = ((ISaveRecallable)dict).Name;
        }

        /// <summary>
        /// Method to enable the averaged trace sources based on Average State
        /// </summary>
        public override void Adjust()
        {
            // Only the AM, FM and PM measurements carry averaged demod traces; for every other
            // measurement name the trace source members are left untouched.
            if (_measName == "AM" || _measName == "FM" || _measName == "PM")
            {
                // Without an instigator (for example an initial resolve) nothing changes, so the
                // trace source members keep whatever enabled state they already have.
                if (_dependencyResolver.Instigator == null)
                {
                    return;
                }

                if (_dependencyResolver.Instigator.Name == "Average State")
                {
                    Boolean avgstate = _avgState.Value;
                    // Average, max and min traces exist only while averaging is on, so all three
                    // are enabled or disabled together from the one Average State value.
                    _calcGroupDelayTraceSource.Members[DemodTrace.DemodAvg].Enabled = avgstate;
                    _calcGroupDelayTraceSource.Members[DemodTrace.DemodMax].Enabled = avgstate;
                    _calcGroupDelayTraceSource.Members[DemodTrace.DemodMin].Enabled = avgstate;

                }
            }
        }

        
        /// <summary>
        /// Superior listed by name, so Adjust runs whenever "Average State" changes; the instigator
        /// name check in Adjust relies on this exact string.
        /// </summary>
        static String[] _sups = new String[] { "Average State" };
    }


}
