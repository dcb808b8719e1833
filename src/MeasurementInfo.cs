namespace BriroDor.Measurements
{
    //
    // This class is used when converting the EMC measurment summary window
    // This class contains the info to be disaplyed in the summary window 
    // 
    public class MeasurementInfo
    {
        //---------------------
        // Private member data
        //---------------------
        string m_categoryName;
        string m_measName;
        string[] m_refreshSummaryDisplayKeys;
        object m_appendix;
        /// <summary>
        /// The enable and pass/fail parameters are read when the summary display is updated from
        /// sweep data.
        /// </summary>
        Keysight.SA.Data.IBooleanParameter m_categoryEnableData; // pointer to sweep data for OnData update,  
        Keysight.SA.Data.IBooleanParameter m_measEnableData;               // pointer to sweep data for OnData update, 
        /// <summary>
        /// Null means this measurement has no pass/fail enable; code that reads it must check for
        /// null first.
        /// </summary>
        Keysight.SA.Data.IBooleanParameter m_passFailEnableData;        // set to NULL if not used
        /// <summary>
        /// Null means no pass/fail result is shown for this measurement.
        /// </summary>
        Keysight.SA.Data.IBooleanParameter m_passFailResultData;        // set to NULL if not used
         
        UpdateDisplayTextHandler m_updateCategoryNameHandler;
        UpdateDisplayTextHandler m_updateMeasNameHandler;
        UpdateDisplayTextHandler m_updateLimitSettingHandler;
        UpdateDisplayTextHandler m_updateResultHandler;
        UpdateDisplayPassFailHandler m_updatePassFailResult;

        //
        // Constructor
        // 
        public MeasurementInfo(string categoryName, string measName)
        {
            this.m_categoryName = categoryName;
            this.m_measName = measName;
        }

        #region Public Method

        //
        // get CategoryName
        //
        public string CategoryName
        {
            get { return m_categoryName; }
            set { m_categoryName = value; }
        }

        //
        // get MeasName
        //
        public string MeasName
        {
            // MeasName has no setter and is fixed at construction, while CategoryName can be
            // renamed later.
            get { return m_measName; }
        }

        public UpdateDisplayTextHandler UpdateCategoryNameHandler
        {
            get { return m_updateCategoryNameHandler; }
            set { m_updateCategoryNameHandler = value; }
        }

        public UpdateDisplayTextHandler UpdateMeasNameHandler
        {
            get { return m_updateMeasNameHandler; }
            set { m_updateMeasNameHandler = value; }
        }

        public UpdateDisplayTextHandler UpdateLimitSettingHandler
        {
            get { return m_updateLimitSettingHandler; }
            set { m_updateLimitSettingHandler = value; }
        }

        public UpdateDisplayTextHandler UpdateResultHandler
        {
            get { return m_updateResultHandler; }
            set { m_updateResultHandler = value; }
        }

        public UpdateDisplayPassFailHandler UpdatePassFailHandler
        {
            get { return m_updatePassFailResult; }
            set { m_updatePassFailResult = value; }
        }

        public Keysight.SA.Data.IBooleanParameter CategoryEnableData
        {
            get { return m_categoryEnableData; }
            set { m_categoryEnableData = value; }
        }

        public Keysight.SA.Data.IBooleanParameter MeasEnableData
        {
            get { return m_measEnableData; }
            set { m_measEnableData = value; }
        }

        public Keysight.SA.Data.IBooleanParameter PassFailEnableData
        {
            get { return m_passFailEnableData; }
            set { m_passFailEnableData = value; }
        }

        public Keysight.SA.Data.IBooleanParameter PassFailResultData
        {
            get { return m_passFailResultData; }
            set { m_passFailResultData = value; }
        }

        //
        // Keep track of which display text's need to be refresh when we update the text list 
        // so that SSW does NOT manipulate the display info but put it together.
        // It updates it when the sweep is done or after retain
        //
        public string[] RefreshSummaryDisplayKeys
        {
            get { return m_refreshSummaryDisplayKeys; }
            set { m_refreshSummaryDisplayKeys = value; }
        }

        /// <summary>
        /// Free-form extra data with no type checking here; the consumer has to cast it back to the
        /// type it expects.
        /// </summary>
        public object Appendix
        {
            get { return m_appendix; }
            set { m_appendix = value; }
        }
        #endregion

    }

}
