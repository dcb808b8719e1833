/*
 * Sets up two diagnostic settings for the EVM measurement and binds each to a SCPI command: a flag
 * for saving raw data and a numeric MER difference limit. Both constructors run the same two steps
 * in order. InitializeDataObjects first gives each parameter its key, range and default value, and
 * SetScpis then registers the commands on those parameters.
 */
using System.ComponentModel;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DTMBEvmMeasurement
{
    [DesignerCategory("")]
    public class DTMBEvmStateFactory : StateFactoryBase
    {
        // Fields.
        private IDataDictionary m_Data;
        private IBooleanParameter m_needSaveRawData = new BooleanParameter();
        private IDoubleParameter m_MERDiffLimit = new DoubleParameter();

        // Constructor.
        public DTMBEvmStateFactory(IDataDictionary data) : base("DTMBEvmStateFactory")
        {
            // Only this constructor keeps the supplied dictionary; the parameterless one leaves
            // m_Data null.
            m_Data = data;
            InitializeDataObjects();
            SetScpis();
        }
        public DTMBEvmStateFactory() : base("DTMBEvmStateFactory")
        {
            InitializeDataObjects();
            SetScpis();
        }
        // Initialize data objects.
        private void InitializeDataObjects()
        {
            m_needSaveRawData.Key = "NeedSaveRawData";
            m_needSaveRawData.DisplayName = "NeedSaveRawData";
            m_needSaveRawData.DefaultValue = false;
            // The flag starts off and is stored only in a full save/recall.
            m_needSaveRawData.Value = m_needSaveRawData.DefaultValue;
            m_needSaveRawData.SaveRecallType = SaveRecallType.FullOnly;

            m_MERDiffLimit.Key = "MERDiffLimit";
            // The limit accepts 0 to 30 and starts at 5.
            m_MERDiffLimit.MinValue = 0;
            m_MERDiffLimit.MaxValue = 30;
            m_MERDiffLimit.DefaultValue = 5;
            m_MERDiffLimit.Value = m_MERDiffLimit.DefaultValue;
        }

        // SCPI settings.
        private void SetScpis()
        {
            SetScpiCommand(m_needSaveRawData, ":DIAGnostic:EVM:SDATa:STATe");
            SetScpiCommand(m_MERDiffLimit, ":DIAGnostic:EVM:MERDiff");
        }
    }
}
