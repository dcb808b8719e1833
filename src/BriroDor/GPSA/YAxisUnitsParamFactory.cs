/*
 * Creates the linear Y-axis amplitude unit parameter for the factory group named in the base call.
 * The parameter defaults to dBm and starts at that default, and the factory keeps the state
 * dictionary passed to it.
 */
using System.ComponentModel; 
using BriroDor.InstInterfaces; 
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Measurements;
using BriroDor.Physics;
using Keysight.Ccl.Api.UI;

namespace BriroDor.GPSA
{
    [DesignerCategory("")]
    public class YAxisUnitsParamFactory : StateFactoryBase
    {
        public YAxisUnitsParamFactory(IDataDictionary state) : base("YAxisUnitsGroup")
        {
            m_state = state;

            m_linYAxisUnit = new AmplitudeUnitParameter();
            m_linYAxisUnit.Key = "LinYAxisUnits";
            m_linYAxisUnit.DefaultValue = AntennaAmplitudeUnit.DBM;
            m_linYAxisUnit.Value = m_linYAxisUnit.DefaultValue;  
        }

        private IAmplitudeUnitParameter m_linYAxisUnit;
        private IDataDictionary m_state;
    }
} // BriroDor.GPSA
