/*
 * Defines one boolean setting keyed "LimitLine" that starts on and is bound to the SEM limit-line
 * state SCPI command. The constructor names the factory in the base, runs the empty
 * InitializeComponent, then builds and registers the parameter in ConfigureComponents.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using Agilent.TMFramework;
using Keysight.SA.Data;
using BriroDor.Types;
using Keysight.SA.InstConfInterfaces;
using BriroDor.InstConfInterfaces;
using Keysight.SA.Hooks;
using Keysight.NativeMemory.Arrays;
using Keysight.Ccl.Api.UI.Scpi;
using System.ComponentModel;

namespace BriroDor.Measurements.Sem
{
    [DesignerCategory("")]
    class SemLimitLinesParamStateFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// Created in ConfigureComponents, so it is null until the constructor reaches that call.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_LimitLine;
        
        public SemLimitLinesParamStateFactory(IDataDictionary dic)
            : base("SemLimitLinesParamStateFactory")
        {
            // InitializeComponent does nothing, so all setup comes from ConfigureComponents and
            // must follow it.
            this.InitializeComponent();
            this.ConfigureComponents(dic);
        }

        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Value is copied from DefaultValue after the default is set to true, so a new factory
        /// reports the limit line as on, matching the "On" formatted text.
        /// </summary>
        private void ConfigureComponents(IDataDictionary dic)
        {
            // 
            // m_LimitLine
            // 
            m_LimitLine = new Keysight.SA.Data.BooleanParameter();
            ((Keysight.SA.Data.IDataObject)(m_LimitLine)).AllowReentrantCalls = false;
            ((Keysight.SA.Data.IScpiFactoryObject)(m_LimitLine)).CustomerVisible = true;
            ((Keysight.SA.Data.IParameter<bool>)(m_LimitLine)).DefaultValue = true;
            ((Keysight.SA.Data.IScpiFactoryObject)(m_LimitLine)).DisabledErrorMessage = "";
            ((Keysight.SA.Data.IDataObject)(m_LimitLine)).FormatProvider = null;
            ((Keysight.SA.Data.IParameter)(m_LimitLine)).FormattedValue = "On";
            ((Keysight.SA.Data.ISetting)(m_LimitLine)).Key = "LimitLine";
            ((Keysight.SA.Data.IParameter<bool>)(m_LimitLine)).Value = ((Keysight.SA.Data.IParameter<bool>)(m_LimitLine)).DefaultValue;
            ((Keysight.SA.Data.IWrapAround)(m_LimitLine)).WrapAround = true;
            ((Keysight.SA.Data.ISetting)(m_LimitLine)).SaveRecallType = Keysight.SA.Data.SaveRecallType.Current;

            // Registration comes last, after the key, default and value are set, so the command
            // binds to a fully configured parameter.
            base.SetScpiCommand(m_LimitLine, ":CALCulate:SEMask:LLINe:STATe");
        }
    }
}
