/*
 * Creates the phase noise optimization setting, an integer from 1 up to 3 or 5, and its auto flag;
 * both are saved with the measurement.
 */
namespace BriroDor.Measurements.StripChart
{
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using System.Collections;
    using System.ComponentModel;
    using System.Xml.Serialization;

    using Keysight.SA.Data;
    using BriroDor.PlatformDatabase;

    [DesignerCategory("")]
    public class PhaseNoiseOptionStateFactory : StateFactoryBase
    {
        #region members
        IIntParameter m_phNoiseOpt = null;
        IBooleanParameter m_phNoiseOptAuto = null;
        IDataDictionary m_data;
        #endregion members

        #region constructors

        public PhaseNoiseOptionStateFactory() : this(null, null) { }
        public PhaseNoiseOptionStateFactory(IDataDictionary data, string measScpiNode) : base("PhaseNoiseOptionStateFactory")
        {
            m_data = data;
            this.InitializeComponent();
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// With no dictionary, no platform database or no LO mapping, the maximum falls back to 3;
        /// a maximum of 5 needs a mapping that reports spur avoidance.
        /// </summary>
        private void InitializeComponent()
        {

            Hashtable platformDatabase = m_data != null ? m_data.SafeGet<Hashtable>("PlatformDatabase") : null;
            ILoMapping _loMap = platformDatabase != null ? platformDatabase["LOMapping"] as ILoMapping : null;

            this.m_phNoiseOpt = new IntParameter();
            this.m_phNoiseOptAuto = new BooleanParameter();
            // 
            // m_phNoiseOpt
            // 
            
            m_phNoiseOpt.CustomerVisible = true;
            m_phNoiseOpt.DefaultValue = 2;
            m_phNoiseOpt.DisabledErrorMessage = "";
            m_phNoiseOpt.DisplayName = "";
            m_phNoiseOpt.EntryQuantizer = null;
            m_phNoiseOpt.FormatString = "{0:D}";
            m_phNoiseOpt.FormattedValue = "3";
            m_phNoiseOpt.Key = "Phase Noise Opt";
            m_phNoiseOpt.MaxValue = _loMap != null && _loMap.HasSpurAvoidance ? 5 : 3;
            m_phNoiseOpt.MinValue = 1;
            m_phNoiseOpt.SaveRecallType = SaveRecallType.Meas;
            this._scpiExtender.SetScpiCommand(this.m_phNoiseOpt, null);
            this._scpiExtender.SetScpiQuery(this.m_phNoiseOpt, null);
            this.m_phNoiseOpt.Value = 2;
            // 
            // m_phNoiseOptAuto
            // 
            this.m_phNoiseOptAuto.CustomerVisible = true;
            this.m_phNoiseOptAuto.DefaultValue = false;
            this.m_phNoiseOptAuto.DisabledErrorMessage = "";
            this.m_phNoiseOptAuto.DisplayName = "";
            this.m_phNoiseOptAuto.FormatProvider = null;
            this.m_phNoiseOptAuto.FormattedValue = "On";
            this.m_phNoiseOptAuto.Key = "Phase Noise Opt Auto";
            this.m_phNoiseOptAuto.SaveRecallType = SaveRecallType.Meas;
            this._scpiExtender.SetScpiCommand(this.m_phNoiseOptAuto, null);
            this._scpiExtender.SetScpiQuery(this.m_phNoiseOptAuto, null);
            this.m_phNoiseOptAuto.Value = false;
            this.m_phNoiseOptAuto.WrapAround = true;
        }
        #endregion methods
    }
}
