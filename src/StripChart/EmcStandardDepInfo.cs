/*
 * Adds meter detector and bargraph state as superiors of the EMC standard dependency; the static
 * m_sups is set before any constructor runs.
 */
using System;

using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.StripChart
{
    public class EmcStandardDepInfo : EMCStdDepInfo
    {
        public EmcStandardDepInfo(IDataDictionary info)
            : base(info, m_sups)
        {
        }        
        static Type[] m_sups = new Type[] 
        { 
           typeof(MeterDetectorDepInfo),
           typeof(BargraphStateDepInfo)        
        };

    }
}
