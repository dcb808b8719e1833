/*
 * Creates the five parameters that McObw registers through this factory. These are the span auto
 * switch, the actual span and center frequency read by markers, the active-carrier count, and the
 * limit-bandwidth auto switch.
 */
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.OccupiedBW
{
    /// <summary>
    /// State factory for 50126 multi-carrier obw
    /// </summary>
    [DesignerCategory("")]
    public class McObwStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Defaults to auto and is bound to its SCPI command. OnSetup checks it to choose between
        /// the auto-span path and the manual center frequency.
        /// </summary>
        IBooleanParameter _spanAutoMan;
        /// <summary>
        /// These hold values OnSetup reads back from the MAC, so they are excluded from
        /// save/recall.
        /// </summary>
        IFrequencyParameter _actualSpan, _actualCenterFrequency;
        /// <summary>
        /// OnSetup sets this on every run, and it is not saved or recalled.
        /// </summary>
        IIntParameter _activeCarriers;
        IBooleanParameter _limitBWAutoMan;
        public McObwStateFactory() : base("McObwStateFactory")
        {
            _spanAutoMan = new BooleanParameter();
            _spanAutoMan.Key = "ObwSpanAutoMan";
            _spanAutoMan.DefaultValue = true;
            _spanAutoMan.Value = true;
            SetScpiCommand(_spanAutoMan, "[:SENSe]:OBWidth:FREQuency:SPAN:AUTO");

            _actualSpan = new FrequencyParameter();
            _actualSpan.Key = "ObwActualSpan";
            _actualSpan.SaveRecallType = SaveRecallValueTypes.DoNotSaveRecall;

            _actualCenterFrequency = new FrequencyParameter();
            _actualCenterFrequency.Key = "ObwActualCenterFrequency";
            _actualCenterFrequency.SaveRecallType = SaveRecallValueTypes.DoNotSaveRecall;

            _activeCarriers = new IntParameter();
            _activeCarriers.Key = "ActiveCarriers";
            _activeCarriers.SaveRecallType = SaveRecallValueTypes.DoNotSaveRecall;

            // + SCR454878 BGN
            _limitBWAutoMan = new BooleanParameter();
            _limitBWAutoMan.Key = "ObwLimitBWAutoMan";
            _limitBWAutoMan.DefaultValue = true;
            _limitBWAutoMan.Value = true;
            // Unlike the three result values above, this switch is saved with a NeedUpdateChannel
            // type. It defaults to auto and is bound to its SCPI command.
            _limitBWAutoMan.SaveRecallType = SaveRecallValueTypes.NeedUpdateChannel;
            SetScpiCommand(_limitBWAutoMan, ":CALCulate:OBWidth:LIMit:FBLimit:AUTO");
            // + SCR454878 END
        }
    }
}
