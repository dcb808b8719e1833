using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// Dependent data object for the Auto start state of MER Monitor.
    /// </summary>
    public class MERMonitorAutoStartDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This field is read nowhere in this class.
        /// </summary>
        IBooleanParameter m_MERMonitorState;
        IBooleanParameter m_MERMonitorAutoStart;


        /// <summary>
        /// Initializes a new instance of the MERMonitorAutoStartDepInfo.
        /// </summary>
        public MERMonitorAutoStartDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("MERMonitorAutoStart"), data, new Type[] { typeof(MERvsTimeStateDepInfo) })
        {
            m_MERMonitorState = data.SafeGet<IBooleanParameter>("MERvsTimeState");
            m_MERMonitorAutoStart = data.SafeGet<IBooleanParameter>("MERMonitorAutoStart");
        }

        /// <summary>
        /// Perform the actions necessary to adjust the target object as necessary.
        /// </summary>
        public override void Adjust()
        {
            m_MERMonitorAutoStart.Value = false;
        }
    }
}
