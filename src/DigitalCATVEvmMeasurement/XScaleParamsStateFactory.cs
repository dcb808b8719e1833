using BriroDor.Application;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    /// <summary>
    /// Documentation for XScaleParamsStateFactory
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class XScaleParamsStateFactory : StateFactoryBase
    {
	    private BriroDor.InstInterfaces.IDataDictionary m_Data;

	    // Step providers. Providing step sizes to Units that need them.
	    private ConstantStepProvider m_ConstantStepProvider10 = new ConstantStepProvider(10);
	    /// <summary>
	    /// SixPPDStepProvider keeps no per-instance state, since its fractions table is static, so
	    /// this single instance can serve every unit.
	    /// </summary>
	    private SixPPDStepProvider m_SixPPDStepProvider = new SixPPDStepProvider();
		private Keysight.Ccl.Api.UI.FixedAccuracy m_FixedAccuracy1 = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(1);
    #region --- Constructors -------------------------------------------------------------

    /// <summary>
    /// Constructor
    /// </summary>
    public XScaleParamsStateFactory(BriroDor.InstInterfaces.IDataDictionary data) : base("XScaleParamsStateFactory")
    {
      // Assigned before InitializeDataObjects and SetScpis run, so either of them may use m_Data.
      m_Data = data;
      InitializeDataObjects();
      SetScpis();
    }
    #endregion

    #region --- Private methods ----------------------------------------------------------
    /// <summary>
    /// Initialize data objects, Get them from data dictionary.
    /// </summary>
    private void InitializeDataObjects()
    {
    }

    /// <summary>
    /// Make a table of the Scpis that this object handles.  
    /// </summary>
    private void SetScpis()
    {
    }
    #endregion
  
 }
}
