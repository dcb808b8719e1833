/*
 * Creates internal working parameters for the measurement: information bandwidth, video
 * decimation, SEM flags, a user RBW and a bandwidth ratio. None of them is bound to a SCPI command
 * here. The constructor hands the platform table to DefineDataObjects, which uses it only to set
 * the information bandwidth's upper limit. Most parameters are marked DoNotSave; SemConflictFlag
 * uses SaveAutoOnly.
 */
using System.Collections;
using BriroDor.Application;
using BriroDor.BackusDsp;
using BriroDor.InstConfInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CombinedFixWimax
{
	/// <summary>
	/// Summary description for InternalDataObjStateFactory.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class InternalDataObjStateFactory : StateFactoryBase	
	{
		private IFrequencyParameter	m_InfoBw;
        private IIntParameter m_VideoDecimation;
		private IBooleanParameter	m_SemFreqHoppingEnable;
        private IBooleanParameter m_SemConflictFlag;
        private IDoubleParameter m_UserRBW;
        private IDoubleParameter m_BWRatioDouble;
        private IBooleanParameter m_SemAvailable;		// unified SEM

        public InternalDataObjStateFactory(Hashtable platform)
			: base("InternalDataObjStateFactory")
		{
			DefineDataObjects(platform);
		}
	
		private void DefineDataObjects(Hashtable platform)
		{
            m_InfoBw = new FrequencyParameter();
			m_InfoBw.Key = "InfoBw";
			// The upper limit comes from the platform table for RF input, so it can differ between
			// instruments. The lower limit is 10 and the default is 25000000.
			m_InfoBw.MaxValue = InfoBwUtils.GetMaxInfoBW(platform, SignalInput.RF);
			m_InfoBw.MinValue = 10.0;
			m_InfoBw.DefaultValue		= 25000000;
			m_InfoBw.Value				= m_InfoBw.DefaultValue;
            m_InfoBw.SaveRecallType     = SaveRecallInfo.DoNotSave;

            m_VideoDecimation = new IntParameter();
            m_VideoDecimation.Key = "VideoDecimation";
            // The decimation factor is held between 1 and 4 and starts at 1.
            m_VideoDecimation.MaxValue = 4;
            m_VideoDecimation.MinValue = 1;
            m_VideoDecimation.DefaultValue = 1;
            m_VideoDecimation.Value = m_VideoDecimation.DefaultValue;
            m_VideoDecimation.SaveRecallType = SaveRecallInfo.DoNotSave;

            m_SemConflictFlag = new BooleanParameter();
            m_SemConflictFlag.Key = "SemConflictFlag";
            // Defaults to true, and only its DefaultValue is assigned here. It is the one
            // parameter in this factory saved as SaveAutoOnly.
            m_SemConflictFlag.DefaultValue = true;
            m_SemConflictFlag.SaveRecallType = SaveRecallInfo.SaveAutoOnly;

            m_SemFreqHoppingEnable = new BooleanParameter();
            m_SemFreqHoppingEnable.Key = "SemFreqHoppingEnable";
            m_SemFreqHoppingEnable.DefaultValue = true;
            m_SemFreqHoppingEnable.Value = m_SemFreqHoppingEnable.DefaultValue;
            m_SemFreqHoppingEnable.SaveRecallType = SaveRecallInfo.DoNotSave;

            m_UserRBW = new DoubleParameter();
            m_UserRBW.Key = "UserRBW";
            // Both the default and the starting value are 100000, and no limits are set, so any
            // double is accepted.
            m_UserRBW.DefaultValue = 100000.0;
            m_UserRBW.Value = 100000.0;
            m_UserRBW.SaveRecallType = SaveRecallInfo.DoNotSave;

            m_BWRatioDouble = new DoubleParameter();
            // The key "ModBWRatioDouble" differs from the field name; lookups must use the key
            // string. Default and starting value are both 1.152.
            m_BWRatioDouble.Key = "ModBWRatioDouble";
            m_BWRatioDouble.DefaultValue = 1.152;
            m_BWRatioDouble.Value = 1.152;
            m_BWRatioDouble.SaveRecallType = SaveRecallInfo.DoNotSave;

            m_SemAvailable = new BooleanParameter(); // unified SEM
            m_SemAvailable.Key = "SemAvailable";
            m_SemAvailable.DefaultValue = false;
            m_SemAvailable.Value = m_SemAvailable.DefaultValue;
            m_SemAvailable.SaveRecallType = SaveRecallInfo.DoNotSave;
        }
	}
}
