/*
 * Ties a dependency to the "Restart" data object and connects its data-touched event.
 * RestartDepInfo lists this type as a superior, so touching Restart leads to a measurement
 * restart.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Toi.Dependencies
{ 
    public class ForceRestartDepInfo : DataObjDepInfo
    {
        static Type[] m_sups = new Type[] { };

        public ForceRestartDepInfo(IDataDictionary info) :
         base(info["Restart"], info, m_sups, null) 
        {
            ConnectDataTouchedEvent();
        }
    }
}
