using System;
using Common.DR;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    // ************************************************************************
    /// <summary>
    /// Dependency information object for Video Trigger Delay.
    /// </summary>
    // ************************************************************************
    public class VideoTriggerDelayDepInfo : DataObjDepInfo
    {
        // ********************************************************************
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dict">The application measurement dictionary.</param>
        // ********************************************************************
        public VideoTriggerDelayDepInfo(IDataDictionary dict)
            : base(dict["Video Trigger Delay"], dict, m_sups)
        {
            // Subscribes to data-touched events, presumably so FirstChange fires when the delay is
            // edited.
            ConnectDataTouchedEvent();
        }

        #region Overrides of DataObjDepInfo
        // ********************************************************************
        /// <summary>
        /// When the user first changes the Video Trigger Delay, we automatically
        /// set the Trigger Delay State ON.
        /// </summary>
        // ********************************************************************
        public override void FirstChange()
        {
            // The base handling runs before the state is turned on and before the warning check.
            base.FirstChange();
            var deltaCal = _data.SafeGet<IBooleanParameter>("Video Trigger Delay State");
            // Editing the delay implies turning it on.
            deltaCal.Value = true;
            //Check if negative delay is too large and warn user
            TriggerDelayDepInfo.CheckNegDelay(_data, _externalObj);
        }
        #endregion

        #region private
        /// <summary>
        /// No superiors, so this delay changes only when it is edited directly.
        /// </summary>
        private static Type[] m_sups = new Type[0];
        #endregion
    }
}
