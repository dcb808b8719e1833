using System;
using Common.DR;
using BriroDor.InstInterfaces;
using System.Collections;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    ///A class representing RefLevel dependency rule
    /// </summary>
    public class RefLevelDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// creates an instance of RefLevel dependency rule using an IDataDictionary
        /// this is the constructor used by the data dictionary when creating the dependency rule
        /// </summary>
        /// <param name="data">the data dictionary</param>
        public RefLevelDepInfo(IDataDictionary data)
            : base(data["ReferenceLevel1"], data, _superiors, null)
        {
            _referenceLevel = _externalObj as IAmplitudeParameter;
            _rfInputPort = data.SafeGet<IEnumParameter>("RF Input Port");
            _extGainPreampDb = data.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
            _pdb = data.SafeGet<Hashtable>("PlatformDatabase");
        }

        private Hashtable _pdb;
        private IAmplitudeParameter _referenceLevel;
        private IEnumParameter _rfInputPort;
        private IRelativeAmplitudeParameter _extGainPreampDb;

        ///<summary>
        /// Method to Adjust ReferenceLevel   based on MaxRefLevel.
        /// </summary>        
        public override void Adjust()
        {
            base.Adjust();
            var ins = this._dependencyResolver.Instigator;
            // The min/max range is only recomputed when the external preamp gain started the
            // change; other changes keep the current min.
            if (ins is ExtGainPreampDepInfo)
            {
                double aoffset = 0.0;
                if (_extGainPreampDb.Enabled)
                {
                    aoffset = _extGainPreampDb.Value;
                }
                // The limits are shifted by the external preamp gain when it is enabled. Example:
                // gain 20 dB and MaxRefLevel 30 gives a range of -190 to 10.
                double minref = -170.0 - aoffset;
                double maxref = (double)_pdb["MaxRefLevel"] - aoffset;

                _referenceLevel.MaxValue = maxref;
                _referenceLevel.MinValue = minref;
            }
            // On RFIO-capable platforms the max is then overwritten by the port-specific limit, so
            // the preamp offset no longer applies to the maximum there.
            if ((bool)_pdb["RFIOAvailable"])
            {
                // If either port-specific limit is absent from the platform database, the max from
                // the earlier step (or the existing one) is kept.
                if (_pdb["MaxRefLevel_ExtRFIinput"] == null ||
                    _pdb["MaxRefLevel_ExtRFIO"] == null)
                {
                    return;
                }
                else if (_rfInputPort.Value.Equals(RfInputPort.Input))
                {
                    _referenceLevel.MaxValue = (double)_pdb["MaxRefLevel_ExtRFIinput"];
                }
                else if (_rfInputPort.Value.Equals(RfInputPort.InternalAmpPreamp) || _rfInputPort.Value.Equals(RfInputPort.Preamp))
                {
                    _referenceLevel.MaxValue = (double)_pdb["MaxRefLevel_ExtRFIO"];
                }
                else
                {
                    _referenceLevel.MaxValue = (double)_pdb["MaxRefLevel_ExtRFIinput"];
                }
            }
        }
        /// <summary>
        /// listing of classes that this one is dependent on
        /// </summary>
        static Type[] _superiors = new Type[] { typeof(RFInputPortDepInfo), typeof(ExtGainPreampDepInfo) };
    }

}
