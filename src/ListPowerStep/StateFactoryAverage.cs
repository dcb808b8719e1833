using System;
using System.ComponentModel; // DesignerCategoryAttribute
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.ListPowerStep
{
    [DesignerCategory("")] //Category attribute must be present to be included and excluded from designer.

    public class StateFactoryAverage : StateFactoryBase
    {

        /// <summary>
        /// The underlying numbers (0 and 3) differ from the member indices (0 and 1) given below.
        /// Code that casts the value relies on the numbers.
        /// </summary>
        public enum LpstAverageType
        {
            Log = 0,
            Rms = 3 // align value with basic mode
        }

        private IEnumParameter m_averageType;
        public StateFactoryAverage(IDataDictionary data, string measNode)
            : base("LpstAverageType")
        {
            Initialize(data);
            SetupScpi(measNode);
        }

        private void Initialize(IDataDictionary data)
        {
            m_averageType = new EnumParameter<LpstAverageType>(false, null);
            m_averageType.Members.Add(new EnumMemberInfo(LpstAverageType.Log, "Log", "LOG", 0, true, true));
            m_averageType.Members.Add(new EnumMemberInfo(LpstAverageType.Rms, "Rms", "RMS", 1, true, true));
            m_averageType.Key = "Average Type";
            m_averageType.DefaultValue = LpstAverageType.Rms;
            m_averageType.Value = m_averageType.DefaultValue;
            m_averageType.SaveRecallType = SaveRecallType.Instrument;

            // Most of the other modes change the avg count to 'Avg/Hold Number' - this is pertinant to Pwr Stat CCDF app as well.
            if (data.Contains("Average Number"))
            {
                var avgCount = data.SafeGet("Average Number") as IIntParameter;
                avgCount.DisplayName = "Avg/Hold Number";
            }
        }

        private void SetupScpi(string node)
        {
            string nodeScpi = "[:SENSe]:" + node;
            // The SENSe keyword is optional, so a command with or without it reaches the same
            // average type parameter.
            SetScpiCommand(m_averageType, nodeScpi + ":AVERage:TYPE");   
        }

    }
}
