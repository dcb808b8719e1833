/*
 * Builds two measurement-setting parameters for the phase noise option: an integer choice and a
 * boolean auto flag. The constructor stores the data dictionary, then InitializeComponent reads it
 * once to size the integer's range. Both parameters are saved and recalled with measurement
 * settings, and their SCPI command and query are set to null.
 */
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;
using System;
using System.ComponentModel;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces1;

namespace BriroDor.Measurements.FrequencyScan
{
    [DesignerCategory("")]
    public class PhaseNoiseOptionStateFactory : BriroDor.Application.StateFactoryBase
    {
        #region public functions of stateFactoryBase

        /// <summary>
        /// empty constructor
        /// </summary>
        public PhaseNoiseOptionStateFactory() : this(null, null) { }

        /// <summary>
        /// initializes a new instance of PhaseNoiseOptionStateFactory with a data dictionary
        /// </summary>
        public PhaseNoiseOptionStateFactory(BriroDor.InstInterfaces.IDataDictionary data, string measScpiNode)
            : base("PhaseNoiseOptionStateFactory")
        {
            // This must be assigned before InitializeComponent runs, because that method reads the
            // platform database from it to pick the maximum.
            m_data = data;
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Reads "LOMapping" from m_data's "PlatformDatabase"; with no dictionary (the empty
        /// constructor) there is none. The option's maximum is 5 with spur avoidance, otherwise 3,
        /// so the allowed range is 1..3 or 1..5.
        /// Both values start at their defaults, 2 and false.
        /// </summary>
        private void InitializeComponent()
        {
            System.Collections.Hashtable pd = m_data?.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            BriroDor.PlatformDatabase.ILoMapping lomap = pd?["LOMapping"] as BriroDor.PlatformDatabase.ILoMapping;

            this.m_phNoiseOpt = new Keysight.SA.Data.IntParameter();
            this.m_phNoiseOptAuto = new Keysight.SA.Data.BooleanParameter();

            ((Keysight.SA.Data.IScpiFactoryObject)(this.m_phNoiseOpt)).CustomerVisible = true;
            ((Keysight.SA.Data.IParameter<System.Int32>)(this.m_phNoiseOpt)).DefaultValue = (System.Int32)(2);
            ((Keysight.SA.Data.IScpiFactoryObject)(this.m_phNoiseOpt)).DisabledErrorMessage = "";
            ((Keysight.SA.Data.IDataObject)(this.m_phNoiseOpt)).DisplayName = "";
            ((Keysight.SA.Data.INumericParameter)(this.m_phNoiseOpt)).EntryQuantizer = ((Keysight.Ccl.Api.UI.INumericQuantizationProvider)(null));
            ((Keysight.SA.Data.IDataObject)(this.m_phNoiseOpt)).FormatString = "{0:D}";
            ((Keysight.SA.Data.IParameter)(this.m_phNoiseOpt)).FormattedValue = "3";
            ((Keysight.SA.Data.ISetting)(this.m_phNoiseOpt)).Key = "Phase Noise Opt";
            ((Keysight.SA.Data.INumericParameter<System.Int32>)(this.m_phNoiseOpt)).MaxValue = (System.Int32)(lomap != null && lomap.HasSpurAvoidance ? 5 : 3);
            ((Keysight.SA.Data.INumericParameter<System.Int32>)(this.m_phNoiseOpt)).MinValue = (System.Int32)(1);
            ((Keysight.SA.Data.ISetting)(this.m_phNoiseOpt)).SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementSettings;
            this._scpiExtender.SetScpiCommand(this.m_phNoiseOpt, null);
            this._scpiExtender.SetScpiQuery(this.m_phNoiseOpt, null);
            ((Keysight.SA.Data.IParameter<System.Int32>)(this.m_phNoiseOpt)).Value = ((System.Int32)(2));

            ((Keysight.SA.Data.IScpiFactoryObject)(this.m_phNoiseOptAuto)).CustomerVisible = true;
            ((Keysight.SA.Data.IParameter<System.Boolean>)(this.m_phNoiseOptAuto)).DefaultValue = false;
            ((Keysight.SA.Data.IScpiFactoryObject)(this.m_phNoiseOptAuto)).DisabledErrorMessage = "";
            ((Keysight.SA.Data.IDataObject)(this.m_phNoiseOptAuto)).DisplayName = "";
            ((Keysight.SA.Data.IDataObject)(this.m_phNoiseOptAuto)).FormatProvider = ((System.IFormatProvider)(null));
            ((Keysight.SA.Data.IParameter)(this.m_phNoiseOptAuto)).FormattedValue = "On";
            ((Keysight.SA.Data.ISetting)(this.m_phNoiseOptAuto)).Key = "Phase Noise Opt Auto";
            ((Keysight.SA.Data.ISetting)(this.m_phNoiseOptAuto)).SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementSettings;
            this._scpiExtender.SetScpiCommand(this.m_phNoiseOptAuto, null);
            this._scpiExtender.SetScpiQuery(this.m_phNoiseOptAuto, null);
            ((Keysight.SA.Data.IParameter<System.Boolean>)(this.m_phNoiseOptAuto)).Value = ((System.Boolean)(false));
            ((Keysight.SA.Data.IWrapAround)(this.m_phNoiseOptAuto)).WrapAround = true;
            
        }

        #region private variables
        private Keysight.SA.Data.IIntParameter m_phNoiseOpt;
        private Keysight.SA.Data.IBooleanParameter m_phNoiseOptAuto;
        /// <summary>
        /// This is null when the empty constructor is used, and then the maximum is 3.
        /// </summary>
        private BriroDor.InstInterfaces.IDataDictionary m_data;
        #endregion
    }
}
