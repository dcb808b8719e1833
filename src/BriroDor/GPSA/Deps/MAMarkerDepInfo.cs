using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Class which defines the MAM Active specific dependencies
    /// </summary>
    internal class MAMarkerDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor for MAM Active dependencies
        /// </summary>
        /// <param name="info">Data info from the parent measurement</param>
        public MAMarkerDepInfo(IDataDictionary info)
            : base(info["MAMActive"], info, _superiors, null)
        {
        }

        static Type[] _superiors = new Type[] { };
    }
}
