/*
 * Builds six adjacent-channel result parameters: absolute and relative power for the first and
 * second adjacent channel, plus a pass/fail flag for each. InitializeComponent creates and fills
 * them in designer style. ConfigureComponent then replaces their keys with the DVBAcprNameStrings
 * values and switches them from saved state to never saved.
 */
using System.ComponentModel;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using DvbAcprNameStrings = BriroDor.Measurements.Acpr.DVBAcprNameStrings;

namespace BriroDor.Measurements.Acpr
{
    [DesignerCategory("")]
    public class DVBAcprParamStateFactory : BriroDor.Application.StateFactoryBase
    {
        private IAmplitudeParameter m_firstAdjABSPower;
        private IAmplitudeParameter m_secondAdjABSPower;
        private IRelativeAmplitudeParameter m_firstAdjRelPower;
        private IRelativeAmplitudeParameter m_secondAdjRelPower;
        private IBooleanParameter m_firstAdjPassFail;
        private IBooleanParameter m_secondAdjPassFail;

        public DVBAcprParamStateFactory() : base("DVBAcprParamStateFactory")
        {
            // The order matters: ConfigureComponent must run second, or InitializeComponent's
            // field-name keys and SaveState setting would replace the final keys and NeverSave.
            InitializeComponent();
            ConfigureComponent();
        }

        /// <summary>
        /// Power values start at -999, the bottom of their -999 to 999 range, and both pass/fail
        /// flags start false; the SCPI command and query are set to null for all six parameters.
        /// </summary>
        private void InitializeComponent()
        {    
            m_firstAdjABSPower = new AmplitudeParameter();
            m_firstAdjRelPower = new RelativeAmplitudeParameter();
            m_secondAdjABSPower = new AmplitudeParameter();
            m_secondAdjRelPower = new RelativeAmplitudeParameter();
            m_firstAdjPassFail = new BooleanParameter();
            m_secondAdjPassFail = new BooleanParameter();
            
            // 
            // m_firstAdjABSPower
            // 
            m_firstAdjABSPower.CustomerVisible = true;
            m_firstAdjABSPower.DefaultValue = -999;
            m_firstAdjABSPower.DisabledErrorMessage = "";
            m_firstAdjABSPower.DisplayName = "m_firstAdjABSPower";
            m_firstAdjABSPower.DynamicMax = null;
            m_firstAdjABSPower.DynamicMin = null;
            m_firstAdjABSPower.EntryQuantizer = null;
            m_firstAdjABSPower.FormatString = "{0:A5}dBm";
            m_firstAdjABSPower.FormattedValue = "10.00dBm";
            m_firstAdjABSPower.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_firstAdjABSPower.Key = "m_firstAdjABSPower";
            m_firstAdjABSPower.MaxValue = 999;
            m_firstAdjABSPower.MinValue = -999;
            m_firstAdjABSPower.NanAllowed = false;
            m_firstAdjABSPower.SaveRecallType = SaveRecallType.SaveState;
            _scpiExtender.SetScpiCommand(m_firstAdjABSPower, null);
            _scpiExtender.SetScpiQuery(m_firstAdjABSPower, null);
            m_firstAdjABSPower.Value = -999;
            
            // 
            // m_firstAdjRelPower
            // 
            m_firstAdjRelPower.CustomerVisible = true;
            m_firstAdjRelPower.DefaultValue = -999;
            m_firstAdjRelPower.DisabledErrorMessage = "";
            m_firstAdjRelPower.DisplayName = "m_firstAdjRelPower";
            m_firstAdjRelPower.DynamicMax = null;
            m_firstAdjRelPower.DynamicMin = null;
            m_firstAdjRelPower.EntryQuantizer = null;
            m_firstAdjRelPower.FormatString = "{0:A5}dB";
            m_firstAdjRelPower.FormattedValue = "10.00 dB";
            m_firstAdjRelPower.Key = "m_firstAdjRelPower";
            m_firstAdjRelPower.MaxValue = 999;
            m_firstAdjRelPower.MinValue = -999;
            m_firstAdjRelPower.NanAllowed = false;
            m_firstAdjRelPower.SaveRecallType = SaveRecallType.SaveState;
            _scpiExtender.SetScpiCommand(m_firstAdjRelPower, null);
            _scpiExtender.SetScpiQuery(m_firstAdjRelPower, null);
            m_firstAdjRelPower.Value = -999;
            
            // 
            // m_secondAdjABSPower
            // 
            m_secondAdjABSPower.CustomerVisible = true;
            m_secondAdjABSPower.DefaultValue = -999;
            m_secondAdjABSPower.DisabledErrorMessage = "";
            m_secondAdjABSPower.DisplayName = "m_secondAdjABSPower";
            m_secondAdjABSPower.DynamicMax = null;
            m_secondAdjABSPower.DynamicMin = null;
            m_secondAdjABSPower.EntryQuantizer = null;
            m_secondAdjABSPower.FormatString = "{0:A5}dBm";
            m_secondAdjABSPower.FormattedValue = "10.00dBm";
            m_secondAdjABSPower.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_secondAdjABSPower.Key = "m_secondAdjABSPower";
            m_secondAdjABSPower.MaxValue = 999;
            m_secondAdjABSPower.MinValue = -999;
            m_secondAdjABSPower.NanAllowed = false;
            m_secondAdjABSPower.SaveRecallType = SaveRecallType.SaveState;
            _scpiExtender.SetScpiCommand(m_secondAdjABSPower, null);
            _scpiExtender.SetScpiQuery(m_secondAdjABSPower, null);
            m_secondAdjABSPower.Value = -999;
            // 
            // m_secondAdjRelPower 
            // 
            m_secondAdjRelPower .CustomerVisible = true;
            m_secondAdjRelPower .DefaultValue = -999;
            m_secondAdjRelPower .DisabledErrorMessage = "";
            m_secondAdjRelPower .DisplayName = "m_secondAdjRelPower";
            m_secondAdjRelPower .DynamicMax = null;
            m_secondAdjRelPower .DynamicMin = null;
            m_secondAdjRelPower .EntryQuantizer = null;
            m_secondAdjRelPower .FormatString = "{0:A5}dB";
            m_secondAdjRelPower .FormattedValue = "10.00 dB";
            m_secondAdjRelPower .Key = "m_secondAdjRelPower";
            m_secondAdjRelPower .MaxValue = 999;
            m_secondAdjRelPower .MinValue = -999;
            m_secondAdjRelPower .NanAllowed = false;
            m_secondAdjRelPower .SaveRecallType = SaveRecallType.SaveState;
            _scpiExtender.SetScpiCommand(m_secondAdjRelPower , null);
            _scpiExtender.SetScpiQuery(m_secondAdjRelPower , null);
            m_secondAdjRelPower.Value = -999;
            // 
            // m_firstAdjPassFail
            // 
            m_firstAdjPassFail.CustomerVisible = true;
            m_firstAdjPassFail.DisabledErrorMessage = "";
            m_firstAdjPassFail.DisplayName = "";
            m_firstAdjPassFail.FormatProvider = null;
            m_firstAdjPassFail.FormattedValue = "On";
            m_firstAdjPassFail.Key = "m_firstAdjPassFail";
            m_firstAdjPassFail.SaveRecallType = SaveRecallType.SaveState;
            _scpiExtender.SetScpiCommand(m_firstAdjPassFail, null);
            _scpiExtender.SetScpiQuery(m_firstAdjPassFail, null);
            m_firstAdjPassFail.DefaultValue = false;
            m_firstAdjPassFail.Value = false;
            m_firstAdjPassFail.WrapAround = true;
            // 
            // m_secondAdjPassFail
            // 
            m_secondAdjPassFail.CustomerVisible = true;
            m_secondAdjPassFail.DisabledErrorMessage = "";
            m_secondAdjPassFail.DisplayName = "";
            m_secondAdjPassFail.FormatProvider = null;
            m_secondAdjPassFail.FormattedValue = "On";
            m_secondAdjPassFail.Key = "m_secondAdjPassFail";
            m_secondAdjPassFail.SaveRecallType = SaveRecallType.SaveState;
            _scpiExtender.SetScpiCommand(m_secondAdjPassFail, null);
            _scpiExtender.SetScpiQuery(m_secondAdjPassFail, null);
            m_secondAdjPassFail.DefaultValue = false;
            m_secondAdjPassFail.Value = false;
            m_secondAdjPassFail.WrapAround = true;
        }

        /// <summary>
        /// Power values are reset to their defaults here, so each power starts at -999 under its
        /// final key.
        /// </summary>
        private void ConfigureComponent()
        {
            m_firstAdjABSPower.Key = DvbAcprNameStrings.FirstAdjacentABSPwr;
            m_firstAdjABSPower.Value = m_firstAdjABSPower.DefaultValue;
            m_firstAdjABSPower.SaveRecallType = SaveRecallType.NeverSave;
            
            m_firstAdjRelPower.Key = DvbAcprNameStrings.FirstAdjacentRelPwr;
            m_firstAdjRelPower.Value = m_firstAdjRelPower.DefaultValue;
            m_firstAdjRelPower.SaveRecallType = SaveRecallType.NeverSave;
            
            m_secondAdjABSPower.Key = DvbAcprNameStrings.SecondAdjacentABSPwr;
            m_secondAdjABSPower.Value = m_secondAdjABSPower.DefaultValue;
            m_secondAdjABSPower.SaveRecallType = SaveRecallType.NeverSave;
            
            m_secondAdjRelPower.Key = DvbAcprNameStrings.SecondAdjacentRelPwr;
            m_secondAdjRelPower.Value = m_secondAdjRelPower.DefaultValue;
            m_secondAdjRelPower.SaveRecallType = SaveRecallType.NeverSave;
            
            m_firstAdjPassFail.Key = DvbAcprNameStrings.FirstAdjPassFailLimit;
            m_firstAdjPassFail.SaveRecallType = SaveRecallType.NeverSave;
            
            m_secondAdjPassFail.Key = DvbAcprNameStrings.SecondAdjPassFailLimit;
            m_secondAdjPassFail.SaveRecallType = SaveRecallType.NeverSave;   
        }
    }
}
