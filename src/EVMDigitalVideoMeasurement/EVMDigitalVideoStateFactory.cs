/*
 * Builds the "EVMDigitalVideoStateFactory" state that holds diagnostic settings. These are a
 * raw-data save switch and an MER difference limit, both bound to :DIAGnostic:EVM SCPI commands,
 * plus a sampling-frequency value that is only given a key. Both constructors run the same
 * initialization and then the SCPI registration, in that order.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System.ComponentModel;

namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    [DesignerCategory("")]
    public class EVMDigitalVideoStateFactory : StateFactoryBase
    {
        public EVMDigitalVideoStateFactory(IDataDictionary data)
            : base("EVMDigitalVideoStateFactory")
        {
            this.InitializeDataObjects();
            this.SetScpis(); 
        }

        public EVMDigitalVideoStateFactory()
            : base("EVMDigitalVideoStateFactory")
        {
            this.InitializeDataObjects();
            this.SetScpis();
        }

        void InitializeDataObjects()
        {
            #region SamplingFrequency
            // Only the key is set, so range, default and recall type stay as DoubleParameter
            // leaves them.
            m_SamplingFrequency.Key = "SamplingFrequency";
            #endregion

            #region needSaveRawData
            // Off by default. It is saved with the state, so a recalled state restores the switch.
            this.m_needSaveRawData.Key = "NeedSaveRawData";
            this.m_needSaveRawData.DisplayName = "NeedSaveRawData";
            this.m_needSaveRawData.DefaultValue = false;
            this.m_needSaveRawData.Value = this.m_needSaveRawData.DefaultValue;
            this.m_needSaveRawData.SaveRecallType = MeasResultsRecallTypes.State;
            #endregion

            #region MERDiffLimit
            // Allowed range 0 to 30, with a default of 5.
            m_MERDiffLimit.Key = "MERDiffLimit";
            m_MERDiffLimit.MinValue = 0;
            m_MERDiffLimit.MaxValue = 30;
            m_MERDiffLimit.DefaultValue = 5;
            m_MERDiffLimit.Value = m_MERDiffLimit.DefaultValue;
            #endregion 
        
        }

        /// <summary>
        /// Runs after InitializeDataObjects so the parameters carry their keys when their commands
        /// are registered.
        /// </summary>
        void SetScpis()
        {
            base.SetScpiCommand(this.m_needSaveRawData, ":DIAGnostic:EVM:SDATa:STATe");
            base.SetScpiCommand(this.m_MERDiffLimit, ":DIAGnostic:EVM:MERDiff");
        }

        IDoubleParameter m_SamplingFrequency = new DoubleParameter();
        IBooleanParameter m_needSaveRawData = new BooleanParameter();
        IDoubleParameter m_MERDiffLimit = new DoubleParameter();
    }
}
