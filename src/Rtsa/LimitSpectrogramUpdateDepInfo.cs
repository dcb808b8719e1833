using System;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Utils;

using Common.DR;

namespace BriroDor.Measurements.Rtsa 
{
    /// <summary>
    /// This class control the limitSpectrogramUpdateMode dependency.
    /// </summary>
    public class LimitSpectrogramUpdateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="data">The data diction</param>
        public LimitSpectrogramUpdateDepInfo(IDataDictionary data)
            : base(data["LimitSpectrogramUpdate"], data, new Type[0])
        {

        }
    }
}
