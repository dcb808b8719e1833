#region Using Declarations

using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

#endregion

namespace BriroDor.Measurements
{
    /// <summary>
    /// This DependencyInfo represents the radio mode parameter.
    /// It notifies dependents such as BTCfStepDepInfo and LEPhyDepInfo about radio mode changes.
    /// </summary>

    public class BTRadioStdDepInfo : DataObjDepInfo
    {        
        /// <summary>
        /// Constructor for BTRadioStdDepInfo.
        /// </summary>
        /// <param name="dd"></param>
        public BTRadioStdDepInfo(IDataDictionary dd)
            : base(
            (IParameter)dd["RadioMode"], dd)
        {
        }
    }
}
