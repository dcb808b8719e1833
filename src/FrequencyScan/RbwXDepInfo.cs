/*
 * Gives the Gaussian3dBRbw parameter a dependency info with no superiors and no overrides, which
 * lets RbwDepInfo list it as a superior.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.FrequencyScan
{
    public class RbwXDepInfo : DataObjDepInfo
    {
        #region Private Fields.

        private static Type[] m_sups = {   
        };

        #endregion.

        #region Methods.

        /// <see cref="Common.DR.DependencyInfo"/>
        public RbwXDepInfo(IDataDictionary info)
            :  base(info["Gaussian3dBRbw"], info, m_sups)
        {
        }
		
		#endregion
    }
}
