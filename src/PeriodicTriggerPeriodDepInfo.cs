/*
 * Binds the dependency-info base to the "Periodic Timer Period" entry with an empty m_sups array,
 * and adds no behaviour of its own.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;


namespace BriroDor.Measurements
{
    public class PeriodicTriggerPeriodDepInfo : DataObjDepInfo
    {
        public PeriodicTriggerPeriodDepInfo(IDataDictionary dict) : 
            base(dict["Periodic Timer Period"], dict, m_sups, null)
        {
        }
        static Type[] m_sups = new Type[] { };
    }
}
