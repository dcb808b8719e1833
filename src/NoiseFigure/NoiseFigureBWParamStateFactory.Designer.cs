using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Types;

namespace BriroDor.Measurements.NoiseFigure
{
    [DesignerCategory("")]
	public class NoiseFigureBWParamStateFactory : StateFactoryBase
	{
        private IFrequencyParameter m_resolutionBW;
        private IBooleanParameter m_autoRBW;
        #region constructor
        public NoiseFigureBWParamStateFactory(BriroDor.InstInterfaces.IDataDictionary dd)
            : base("NoiseFigureBWParamStateFactory")
        {
            Hashtable platformDatabase = dd.SafeGet<Hashtable>("PlatformDatabase");

            #region Explicit Sequences

            //RBW Data used for Tuned steps
            double[] rightTunedRbw =
                    (double[])platformDatabase["RbwSetTenPercent"];

            ExplicitSequence seq =
                    new ExplicitSequence(rightTunedRbw);

            ExplicitSequenceProvider explSeqProvider =
                    new ExplicitSequenceProvider(seq);

            #endregion
            #region member variables
            m_resolutionBW = new FrequencyParameter();
            m_resolutionBW.Key = "Resolution Band Width";
            m_resolutionBW.DefaultValue = 4e+6;
            m_resolutionBW.DisplayName = NoiseFigureResources.RBWKeyTitle;
            m_resolutionBW.FormatString = "{0:A6}Hz";
            m_resolutionBW.FormattedValue = "4.0000 MHz";
            m_resolutionBW.MinValue = 1;
            m_resolutionBW.MaxValue = 8e6;
            m_resolutionBW.StepProvider = explSeqProvider;
            m_resolutionBW.RpgProvider = explSeqProvider;
            m_resolutionBW.EntryQuantizer = explSeqProvider;
            m_resolutionBW.SaveRecallType = BriroDor.Data.SaveRecall.NaSaveTypeSet;

            _scpiExtender.SetScpiCommand(m_resolutionBW, "[:SENSe][:NFIGure]:BWIDth[:RESolution]");
            _scpiExtender.SetScpiQuery(m_resolutionBW, "[:SENSe][:NFIGure]:BWIDth[:RESolution]");
            _scpiExtender.SetScpiAlias(m_resolutionBW, "[:SENSe][:NFIGure]:BANDwidth[:RESolution]", true, true);
            _scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_resolutionBW);


            m_autoRBW = new BooleanParameter();
            m_autoRBW.Key = "Resolution Bandwidth Auto";
            m_autoRBW.DisabledErrorMessage = "";
            m_autoRBW.SaveRecallType = BriroDor.Data.SaveRecall.Ignored;
            m_autoRBW.DefaultValue = true;
            m_autoRBW.Value = m_autoRBW.DefaultValue;

            _scpiExtender.SetScpiCommand(m_autoRBW, "[:SENSe][:NFIGure]:BWIDth[:RESolution]:AUTO");
            _scpiExtender.SetScpiQuery(m_autoRBW, "[:SENSe][:NFIGure]:BWIDth[:RESolution]:AUTO");
            _scpiExtender.SetScpiAlias(m_autoRBW, "[:SENSe][:NFIGure]:BANDwidth[:RESolution]:AUTO", true, true);
            _scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_autoRBW);
            #endregion
        } 
        #endregion
	}

}
