/*
 * Base for objects that add noise figure SCPI commands to a ScpiTree, keeping the data dictionary
 * they read from.
 */
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
    public abstract class NoiseFigureScpiGeneratorBase
    {
        protected IDataDictionary m_Data;

        public NoiseFigureScpiGeneratorBase(IDataDictionary dic)
        {
            m_Data = dic;
        }

        public abstract void Generate(ScpiTree tree);
    }
}
