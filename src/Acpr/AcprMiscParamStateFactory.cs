/*
 * Sets up three ACPR state parameters: a limit-test-result flag, a noise-power-acquisition flag
 * and an offset-type choice. The constructor first runs InitializeComponent, which creates the two
 * boolean parameters as Off/false. It then runs the mode-aware ConfigureComponent, which calls the
 * parameterless overload to replace their keys and save/recall types and to create the offset-type
 * enum set to Center. For CDMA2K and CDMA1XEVDO it sets that enum's default and value to Center
 * again.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Acpr
{
    [System.ComponentModel.DesignerCategory("")]
    public class AcprMiscParamStateFactory : Application.StateFactoryBase
    {
        /// <summary>
        /// Each member maps to the SCPI token in its ScpiName attribute.
        /// </summary>
        public enum OffsetType
        {
            [ScpiName("CENTer")]
            Center,
            [ScpiName("EDGE")]
            Edge
        }

        #region Altera Generated Code

        private Keysight.SA.Data.IBooleanParameter m_limitTestResult;
        private Keysight.SA.Data.IBooleanParameter m_noisePowAcqNeeded;
        private Keysight.SA.Data.IEnumParameter m_offsetType;

        public AcprMiscParamStateFactory(MeasMode measMode)
            : base("AcprMiscParamStateFactory")
        {
            InitializeComponent();
            // Must follow InitializeComponent, because ConfigureComponent casts the boolean
            // parameters created there and would hit nulls otherwise.
            ConfigureComponent(measMode);
        }

        private void InitializeComponent()
        {
            m_limitTestResult = new Keysight.SA.Data.BooleanParameter();
            m_noisePowAcqNeeded = new Keysight.SA.Data.BooleanParameter();
            ((Keysight.SA.Data.IScpiFactoryObject)(m_limitTestResult)).CustomerVisible = true;
            ((Keysight.SA.Data.IScpiFactoryObject)(m_limitTestResult)).DisabledErrorMessage = "";
            ((Keysight.SA.Data.IDataObject)(m_limitTestResult)).DisplayName = "";
            ((Keysight.SA.Data.IDataObject)(m_limitTestResult)).FormatProvider = null;
            ((Keysight.SA.Data.IParameter)(m_limitTestResult)).FormattedValue = "Off";
            ((Keysight.SA.Data.ISetting)(m_limitTestResult)).Key = "m_limitTestResult";
            ((Keysight.SA.Data.ISetting)(m_limitTestResult)).SaveRecallType = Keysight.SA.Data.SaveRecallType.Skip;
            _scpiExtender.SetScpiCommand(m_limitTestResult, null);
            _scpiExtender.SetScpiQuery(m_limitTestResult, null);
            ((Keysight.SA.Data.IParameter<bool>)(m_limitTestResult)).Value = false;
            ((Keysight.SA.Data.IWrapAround)(m_limitTestResult)).WrapAround = true;
            ((Keysight.SA.Data.IScpiFactoryObject)(m_noisePowAcqNeeded)).CustomerVisible = true;
            ((Keysight.SA.Data.IScpiFactoryObject)(m_noisePowAcqNeeded)).DisabledErrorMessage = "";
            ((Keysight.SA.Data.IDataObject)(m_noisePowAcqNeeded)).DisplayName = "";
            ((Keysight.SA.Data.IDataObject)(m_noisePowAcqNeeded)).FormatProvider = null;
            ((Keysight.SA.Data.IParameter)(m_noisePowAcqNeeded)).FormattedValue = "Off";
            ((Keysight.SA.Data.ISetting)(m_noisePowAcqNeeded)).Key = "m_noisePowAcqNeeded";
            ((Keysight.SA.Data.ISetting)(m_noisePowAcqNeeded)).SaveRecallType = Keysight.SA.Data.SaveRecallType.DontSaveRecall;
            _scpiExtender.SetScpiCommand(m_noisePowAcqNeeded, null);
            _scpiExtender.SetScpiQuery(m_noisePowAcqNeeded, null);
            ((Keysight.SA.Data.IParameter<bool>)(m_noisePowAcqNeeded)).Value = false;
            ((Keysight.SA.Data.IWrapAround)(m_noisePowAcqNeeded)).WrapAround = true;
        }

        #endregion Altera Generated Code

        private void ConfigureComponent(MeasMode measMode)
        {
            ConfigureComponent();
            // Any other mode keeps the offset-type values set by the parameterless overload.
            if (MeasMode.CDMA2K == measMode || MeasMode.CDMA1XEVDO == measMode)
            {
                ((Keysight.SA.Data.IDataObject)(m_offsetType)).DefaultValue = OffsetType.Center;
                ((Keysight.SA.Data.IDataObject)(m_offsetType)).Value = OffsetType.Center;
            }
        }

        /// <summary>
        /// These keys and save/recall types are assigned after InitializeComponent's, so they are
        /// the ones that stay; both flags end as DontSaveRecall.
        /// </summary>
        private void ConfigureComponent()
        {
            ((Keysight.SA.Data.ISetting)(m_limitTestResult)).Key = "AcpLimitTestResult";
            ((Keysight.SA.Data.ISetting)(m_limitTestResult)).SaveRecallType = Keysight.SA.Data.SaveRecallType.DontSaveRecall;
            
            ((Keysight.SA.Data.ISetting)(m_noisePowAcqNeeded)).Key = "AcpNoisePowerAcquisitionNeeded";
            ((Keysight.SA.Data.ISetting)(m_noisePowAcqNeeded)).SaveRecallType = Keysight.SA.Data.SaveRecallType.DontSaveRecall;
            
            // m_offsetType stays null until this line runs, so nothing may touch it earlier.
            m_offsetType = new Keysight.SA.Data.EnumParameter<OffsetType>(true, null);
            ((Keysight.SA.Data.IScpiFactoryObject)(m_offsetType)).CustomerVisible = true;
            ((Keysight.SA.Data.IDataObject)(m_offsetType)).DefaultValue = BriroDor.Measurements.Acpr.AcprMiscParamStateFactory.OffsetType.Center;
            ((Keysight.SA.Data.IScpiFactoryObject)(m_offsetType)).DisabledErrorMessage = "";
            ((Keysight.SA.Data.IDataObject)(m_offsetType)).FormatProvider = null;
            ((Keysight.SA.Data.ISetting)(m_offsetType)).Key = "AcpOffsetType";
            ((Keysight.SA.Data.ISetting)(m_offsetType)).SaveRecallType = Keysight.SA.Data.SaveRecallType.Skip;
            ((Keysight.SA.Data.IDataObject)(m_offsetType)).Value = OffsetType.Center;
            ((Keysight.SA.Data.IWrapAround)(m_offsetType)).WrapAround = true;
        }
    }
}
