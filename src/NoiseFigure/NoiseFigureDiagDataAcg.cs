/*
 * Declares a hidden diagnostic string parameter that holds a file name and starts empty, then
 * binds it to one SCPI mnemonic for both setting and querying. The constructor builds the
 * parameter, and ConnectScpi must run afterwards to attach it.
 */
using BriroDor.AppCommon;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NoiseFigure
{
    [System.ComponentModel.DesignerCategory("")]
    public class NoiseFigureDiagDataAcg : ParamGroupDiagAcq
    {
        IStringParameter m_NoiseSourceOnSimFile;

        public NoiseFigureDiagDataAcg(string nodeName) :
            base(nodeName)
        {
            m_NoiseSourceOnSimFile = new StringParameter();
            m_NoiseSourceOnSimFile.Key = NameStrings.NoiseSourceOnSimFile;
            m_NoiseSourceOnSimFile.DefaultValue = string.Empty;
            m_NoiseSourceOnSimFile.CustomerVisible = false;
            m_NoiseSourceOnSimFile.Value = string.Empty;
        }

        public override void ConnectScpi(ScpiExtender scpi)
        {
            // The base group registers its own commands first; after that, this class adds the
            // file-name command and query on the same path.
            base.ConnectScpi(scpi);
            scpi.SetScpiCommand(m_NoiseSourceOnSimFile, ":DIAGnostic:ACQ[:NFIGure]:SOURce:ON:FILE[:NAME]");            
            scpi.SetScpiQuery(m_NoiseSourceOnSimFile, ":DIAGnostic:ACQ[:NFIGure]:SOURce:ON:FILE[:NAME]");
        }

        public IStringParameter SourceOnFileName
        {
            get { return m_NoiseSourceOnSimFile; }
            set { m_NoiseSourceOnSimFile = value; }
        }

    }
}
