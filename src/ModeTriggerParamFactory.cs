/*
 * Builds a saved periodic-timer offset parameter and an immediate reset action that adds the live
 * offset into that saved value. The constructor first sets up the save parameter. It then creates
 * the action, whose callback is a small shim that holds the data dictionary, and binds the action
 * to a SCPI command through the given extender. When the action runs, the shim looks up both
 * offset parameters by key, adds the live value into the saved one and zeroes the live one.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class ModeTriggerParamFactory : StateFactoryBase
    {
        public ModeTriggerParamFactory(IDataDictionary data, ScpiExtender scpiExtender)
            : base("ModeTriggerParamFactory")
        {
            m_PeriodicTimerOffsetMUISave = new TimeParameter();
            m_PeriodicTimerOffsetMUISave.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(7);
            m_PeriodicTimerOffsetMUISave.AllowReentrantCalls = false;
            m_PeriodicTimerOffsetMUISave.CustomerVisible = true;
            m_PeriodicTimerOffsetMUISave.DefaultValue = 0.0;
            m_PeriodicTimerOffsetMUISave.DisabledErrorMessage = "";
            m_PeriodicTimerOffsetMUISave.DisplayName = "Offset";
            m_PeriodicTimerOffsetMUISave.DynamicMax = null;
            m_PeriodicTimerOffsetMUISave.DynamicMin = null;
            m_PeriodicTimerOffsetMUISave.EntryQuantizer = null;
            m_PeriodicTimerOffsetMUISave.FormatString = "{0:A7}s";
            m_PeriodicTimerOffsetMUISave.MinValue = -10.0;
            m_PeriodicTimerOffsetMUISave.MaxValue = 10.0;
            // The shim finds this parameter by this exact key string when the action runs, so this
            // key and the lookup in DoPeriodicTrigOffsetReset must stay identical.
            m_PeriodicTimerOffsetMUISave.Key = "Periodic Timer Offset MUI Save";
            m_PeriodicTimerOffsetMUISave.NanAllowed = false;
            // The saved offset starts at its 0 s default, and each reset adds to it from there.
            m_PeriodicTimerOffsetMUISave.Value = m_PeriodicTimerOffsetMUISave.DefaultValue;

            #region Create Action Status Retrieval Parameters

            m_PeriodicTimerTriggerOffsetReset = new ImmediateAction();
            m_PeriodicTimerTriggerOffsetReset.CustomerVisible = true;
            m_PeriodicTimerTriggerOffsetReset.DisabledErrorMessage = "";
            m_PeriodicTimerTriggerOffsetReset.Enabled = true;
            var shim = new ModeTriggerParamEventShim() { DataDictionary = data };
            m_PeriodicTimerTriggerOffsetReset.CallbackDelegate = new Action(shim.DoPeriodicTrigOffsetReset);

            // The brackets around SEQuence mark an optional SCPI node, so the command is accepted
            // with or without it.
            scpiExtender.SetImmediateActionCommand(m_PeriodicTimerTriggerOffsetReset, ":TRIGger[:SEQuence]:FRAMe:OFFSet:DISPlay:RESet");

            #endregion
        }

        private class ModeTriggerParamEventShim
        {
            /// <summary>
            /// The setter is public so the constructor's object initializer can supply the
            /// dictionary, while the getter stays private to the shim.
            /// </summary>
            public IDataDictionary DataDictionary { private get; set; }
            public void DoPeriodicTrigOffsetReset()
            {
                ITimeParameter mui = DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Offset MUI");
                ITimeParameter muiSave = DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Offset MUI Save");

                // Save the adjusted offset.
                muiSave.Value += mui.Value;

                // Zeroing must come after the add: a saved 1 µs and a live 0.5 µs become a saved
                // 1.5 µs and a live 0, whereas the opposite order would add 0 and lose the live
                // offset.
                mui.Value = 0.0;
            }
        }

        ITimeParameter m_PeriodicTimerOffsetMUISave;
        ImmediateAction m_PeriodicTimerTriggerOffsetReset;
    }
}
