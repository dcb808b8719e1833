/*
 * Binds the dependency-info base to the "External1 Trigger Level" entry with an empty m_sups
 * array, and adds no behaviour of its own.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;


namespace BriroDor.Measurements
{
    public class External1TriggerLevelDepInfo : DataObjDepInfo
    {
        public External1TriggerLevelDepInfo(IDataDictionary dict) : 
            base(dict["External1 Trigger Level"], dict, m_sups, null)
        {}
        static Type[] m_sups = new Type[] { };
    }
}
