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
    /// Dependency information object for Line Trigger Delay.
    /// </summary>
    // ************************************************************************
    public class LineTriggerDelayDepInfo : DataObjDepInfo
    {
        // ********************************************************************
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dict">The application measurement dictionary.</param>
        // ********************************************************************
        public LineTriggerDelayDepInfo(IDataDictionary dict)
            : base(dict["Line Trigger Delay"], dict, m_sups)
        {
            // Subscribes to data-touched events, presumably so FirstChange fires when the delay is
            // edited.
            ConnectDataTouchedEvent();
        }

        #region Overrides of DataObjDepInfo
        // ********************************************************************
        /// <summary>
        /// When the user first changes the Line Trigger Delay, we automatically
        /// set the Trigger Delay State ON.
        /// </summary>
        // ********************************************************************
        public override void FirstChange()
        {
            base.FirstChange();
            var deltaCal = _data.SafeGet<IBooleanParameter>("Line Trigger Delay State");
            // Editing the line delay turns its state on before the negative-delay check runs.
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
