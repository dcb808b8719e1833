/*
 * Sets which RBW values may be entered, based on the filter shape. A flattop shape takes the
 * "RbwFlattopTable" array from the platform database hashtable, and any other shape takes
 * "RbwSetTenPercent". The chosen list is wrapped in an ExplicitSequence provider and assigned as
 * the RBW parameter's EntryQuantizer.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using System.Collections;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Adjusts RBW based on filter type
    /// </summary>
    public class ChpIfFilterTypeDepInfo : DataObjDepInfo
    {
        #region Private Data
        private IEnumParameter m_filterType;
        private IFrequencyParameter m_rbw;
        private Hashtable m_pdb;
        #endregion

        #region Constructors
        public ChpIfFilterTypeDepInfo(IDataDictionary dict)
            : base(dict.SafeGet("Resolution Bandwidth Shape") as IEnumParameter, dict)
        {
            m_filterType = dict.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            m_rbw = dict.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_pdb = (Hashtable)dict["PlatformDatabase"];
        }
        #endregion

        #region Overrides
        public override void FirstChange()
        {
            double[] queryList;

            // The enum value is cast to FilterType, and only Flattop selects the flattop table.
            if ((FilterType)m_filterType.Value == FilterType.Flattop)
            {
                queryList = (double[])m_pdb["RbwFlattopTable"];
            }
            else
            {
                queryList = (double[])m_pdb["RbwSetTenPercent"];
            }

            ExplicitSequence quant = new ExplicitSequence(queryList);
            ExplicitSequenceProvider esp = new ExplicitSequenceProvider(quant);
            // Only the set of allowed entry values changes here; the current RBW value is not
            // rewritten.
            m_rbw.EntryQuantizer = esp;
        }
        #endregion
    }
}
