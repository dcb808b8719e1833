/*
 * Wraps the AntiAliasingFilteringFlag boolean from the data dictionary as a dependency node, with
 * no superiors listed and no overrides of its own.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class AntiAliasingFilteringFlagDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Same dictionary entry the constructor hands to the base.
        /// </summary>
        IBooleanParameter m_antiAliasingFilteringFlag;

        public AntiAliasingFilteringFlagDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("AntiAliasingFilteringFlag"), data)
        {
            m_antiAliasingFilteringFlag = data.SafeGet<IBooleanParameter>("AntiAliasingFilteringFlag");
        }   
    }
}
