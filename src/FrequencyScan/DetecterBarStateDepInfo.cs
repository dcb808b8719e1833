using Common.DR;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// This class shows the detector bar when it is turned on and the scan is stopped or paused.
    /// </summary>
	public class DetecterBarStateDepInfo : DataObjDepInfo
    {
        public DetecterBarStateDepInfo(IDataDictionary data)
			: base((IParameter)data.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarOn))
		{
			m_isScanStopped = data.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped);
    		m_isScanPaused = data.SafeGet<IBooleanParameter>(NameStrings.IsScanPaused);
    		m_isFMStopped = data.SafeGet<IBooleanParameter>(NameStrings.IsFMStopped);
    		m_isRemeasStopped = data.SafeGet<IBooleanParameter>(NameStrings.IsRemeasStopped);
    		m_detectorBarOn = data.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarOn);
    		m_detBarVisible = data.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarVisible);
		}

        public override void FirstChange()
        {
            // The bar is made visible when the conditions hold and hidden otherwise.
            if (m_detectorBarOn.Value
                && (m_isScanStopped.Value || m_isScanPaused.Value)
                && m_isFMStopped.Value
                && m_isRemeasStopped.Value)
            {
                m_detBarVisible.Value = true; 
            }
            else
            {
                m_detBarVisible.Value = false;
            }
        }

        /// <summary>
        /// Scan Stop State
        /// </summary>
        private IBooleanParameter m_isScanStopped;
        /// <summary>
        /// Scan Pause State
        /// </summary>
        private IBooleanParameter m_isScanPaused;
        /// <summary>
        /// FM Analyze Stop State
        /// </summary>
        private IBooleanParameter m_isFMStopped;
        /// <summary>
        /// Remeasurement Stop State
        /// </summary>
        private IBooleanParameter m_isRemeasStopped;
        /// <summary>
        /// Levels Detector Bar State
        /// </summary>
        private IBooleanParameter m_detectorBarOn;
        /// <summary>
        /// Levels Detecter Bar Visible State
        /// </summary>
        private IBooleanParameter m_detBarVisible;

    }// end class
}// end namespace BriroDor.Measurements.FrequencyScan
