/*
 * Registers the "Center Frequency Step State" parameter as a dependency object with an empty list
 * of superior types and no adjustment logic.
 */
using System;

using BriroDor.InstInterfaces;

using Common.DR;

using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class CFStepAutoDepInfo : DataObjDepInfo
    {
        public CFStepAutoDepInfo(IDataDictionary info) :
            base(info["Center Frequency Step State"], info, m_sups, null)
        {
        }

        private static readonly Type[] m_sups = new Type[] { };
    }
}
