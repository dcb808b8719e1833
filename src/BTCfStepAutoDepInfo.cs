#region Using Declarations

using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

#endregion

namespace BriroDor.Measurements
{
    /// <summary>
    /// This class establishes an automatic dependency between the Center Frequency Step and the Center Frequency Step Auto.
    /// </summary>
    /// <remarks>
    /// Whenever the Center Frequency Step is changed this class updates Center Frequency Step Auto to off.
    /// </remarks>

    public class BTCfStepAutoDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor of BTCfStepAutoDepInfo class
        /// </summary>
        /// <param name="data">The data object needs subscription</param>
        public BTCfStepAutoDepInfo(IDataDictionary data)
            : base(
                (IParameter)data["Center Frequency Step State"],
                data, new Type[] { typeof( BTCfStepDepInfo)})
        {
        }

        /// <summary>
        /// Adjust method for BTCfStepAutoDepInfo class
        /// </summary>
        public override void Adjust()
        {
            // Auto is switched off only when the step itself started the change, so a step written
            // by the auto rule does not clear auto.
            base.Adjust();
            if (_dependencyResolver.Instigator is BTCfStepDepInfo)
            {                
                _externalObj.Value = false;
            }
        }
    }
}
