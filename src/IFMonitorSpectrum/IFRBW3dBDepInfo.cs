/*
 * Keeps the IF 3 dB bandwidth in step with the IF resolution bandwidth by an index lookup into two
 * paired tables. It names IFRBWDepInfo as its superior, so it follows changes to the IF resolution
 * bandwidth.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using System;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    public class IFRBW3dBDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// IFRBW parameter
        /// </summary>
        private IFrequencyParameter m_IFRBW;
        /// <summary>
        /// IFRBW3dB parameter
        /// </summary>
        private IFrequencyParameter m_IFRBW3dB; 

        public IFRBW3dBDepInfo(IDataDictionary data) : base(data.SafeGet<IFrequencyParameter>(NameStrings.IFRBW3dB), data, m_superiors)
        {
            m_IFRBW = data.SafeGet<IFrequencyParameter>(NameStrings.IFRBW);
            m_IFRBW3dB = data.SafeGet<IFrequencyParameter>(NameStrings.IFRBW3dB);
        }

        public override void Adjust()
        {
            // The index found in IFRBWTable is reused directly in IFRBW3dBTable, so the two tables
            // must line up position for position.
            int index3dB = RbwStepProvider.GetIndexOfRbwTable(MonSpecTables.IFRBWTable, m_IFRBW.Value);
            m_IFRBW3dB.Value = MonSpecTables.IFRBW3dBTable[index3dB];
        }

        static private Type[] m_superiors = new Type[] { typeof(IFRBWDepInfo) };
    }
}
