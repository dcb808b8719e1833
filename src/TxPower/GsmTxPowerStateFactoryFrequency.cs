using System.Collections;

using BriroDor.Application;
using BriroDor.Measurements.Misc;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;

namespace BriroDor.Measurements.TxPower
{
    /// <summary>
    /// Creates states pertaining to the center frequency.
    /// </summary>
    internal class GsmTxPowerStateFactoryFrequency : StateFactoryFrequency
    {
        public GsmTxPowerStateFactoryFrequency(IDataDictionary dic, BriroDor.Application.IApplication parentApp, MeasMode measMode, bool supportExtMixing)
            : base(dic, parentApp, measMode, GsmBuildExcludeList(measMode), supportExtMixing)
        {
        }

        /// <summary>
        /// Builds the names hidden from the base frequency factory; here only "Center Frequency" is
        /// excluded, so every other frequency state is still created.
        /// </summary>
        protected static Hashtable GsmBuildExcludeList(MeasMode measMode)
        {
            Hashtable excludeList = new Hashtable();           
            excludeList.Add("Center Frequency", true);

            //Exclude list is being applied for both main and daughter measurements
            //However, all frequency parameters (other than CenterFrequency) do apply to the main measurement

            return excludeList;
        }

        
    }    

}
