/*
 * Sets up the noise figure sweep parameters: sweep time with its auto flag, sweep point count, and
 * three hidden manual-mode parameters. The sweep time maximum depends on whether RF input power
 * ranging is available, and its default also depends on the instrument noise figure database type
 * and whether an RF preselector exists. Sweep time, its auto flag and the point count each get a
 * SCPI command and query under NFIGure, plus an alias without it. The database and data dictionary
 * must be stored before SetDefaultSweepTime is called, since it reads both fields.
 */
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using Keysight.SA.AppCommon;
using BriroDor.Data;

namespace BriroDor.Measurements.NoiseFigure
{
    [System.ComponentModel.DesignerCategory("")]
    class NoiseFigureSweepControlParamStateFactory : StateFactoryBase
    {
        ITimeParameter m_sweepTime;
        IIntParameter m_sweepPoints;
        IBooleanParameter m_autoSweepTime;

        IBooleanParameter m_ManualCal;
        IBooleanParameter m_ManualMeas;
        IEnumParameter m_ManualStatus;
        IDataDictionary m_data;
        /// <summary>
        /// Stays null when no database is passed in; SetDefaultSweepTime then falls through to the
        /// 16 ms default because its type checks fail on null.
        /// </summary>
        InstrumentNoiseFigureDatabase m_InstNFDatabase = null;

        public NoiseFigureSweepControlParamStateFactory(IDataDictionary dd, InstrumentNoiseFigureDatabase instNFData)
            : base("NoiseFigureSweepControlParamStateFactory")
        {
            if (instNFData != null)
            {
                m_InstNFDatabase = instNFData;
            }
            m_data = dd;
            m_sweepTime = new TimeParameter();
            m_sweepTime.Accuracy = (Accuracy)AccuracyFactory.Fixed(6);
            m_sweepTime.CustomerVisible = true;
            m_sweepTime.Key = "Sweep Time";
            m_sweepTime.DisplayName = NoiseFigureResources.AvgTimePPointKeyTitle;
            SetDefaultSweepTime(m_sweepTime);

            // The range is set after the default, and even the 53 s cap under ranging sits well
            // above both possible defaults of 16 ms and 18.26 ms.
            m_sweepTime.MinValue = 0.000001;
            // If RFIO's, then the max possible Noise Sweep Time will be decreased (2*RFIO_time+1)
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_sweepTime.MaxValue = 53.0;
            }
            else
                m_sweepTime.MaxValue = 6000.0;
            m_sweepTime.SaveRecallType = SaveRecallTypes.ByInstState;
            _scpiExtender.SetScpiCommand(m_sweepTime, "[:SENSe][:NFIGure]:SWEep:TIME");
            _scpiExtender.SetScpiQuery(m_sweepTime, "[:SENSe][:NFIGure]:SWEep:TIME");
            // The alias omits the NFIGure node, so the shorter SENSe:SWEep:TIME form also
            // addresses this parameter.
            _scpiExtender.SetScpiAlias(m_sweepTime, "[:SENSe]:SWEep:TIME", true, true);
            _scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_sweepTime);

            m_autoSweepTime = new BooleanParameter();
            m_autoSweepTime.Key = "Sweep Time Auto";
            m_autoSweepTime.DisabledErrorMessage = string.Empty;
            m_autoSweepTime.SaveRecallType = SaveRecallTypes.ByInstState;
            m_autoSweepTime.DefaultValue = true;
            m_autoSweepTime.Value = m_autoSweepTime.DefaultValue;
            _scpiExtender.SetScpiCommand(m_autoSweepTime, "[:SENSe][:NFIGure]:SWEep:TIME:AUTO");
            _scpiExtender.SetScpiQuery(m_autoSweepTime, "[:SENSe][:NFIGure]:SWEep:TIME:AUTO");
            _scpiExtender.SetScpiAlias(m_autoSweepTime, "[:SENSe]:SWEep:TIME:AUTO", true, true);
            _scpiExtender.SuppressAmbiguousMnemonicCollisionWarning(m_autoSweepTime);

            m_sweepPoints = new IntParameter();
            m_sweepPoints.Key = "Sweep Points";
            m_sweepPoints.DisplayName = NoiseFigureResources.PointsKeyTitle;
            // Points range from 2 to 501 with a default of 11, the same length as the placeholder
            // result traces and frequency lists; no Value is assigned here.
            m_sweepPoints.DefaultValue = 11;
            m_sweepPoints.FormatString = "{0:D}";
            m_sweepPoints.MinValue = 2;
            m_sweepPoints.MaxValue = 501;
            m_sweepPoints.SaveRecallType = SaveRecallTypes.ByInstState;
            _scpiExtender.SetScpiCommand(m_sweepPoints, "[:SENSe][:NFIGure]:SWEep:POINts");
            _scpiExtender.SetScpiQuery(m_sweepPoints, "[:SENSe][:NFIGure]:SWEep:POINts");
            _scpiExtender.SetScpiAlias(m_sweepPoints, "[:SENSe]:SWEep:POINts", true, true);
            // This call uses the base class helper to suppress the warning, whereas the two
            // parameters above call the SCPI extender directly.
            SuppressAmbiguousMnemonicCollisionWarning(m_sweepPoints);

            //Noisefigure Manual Mode
            m_ManualCal = new BooleanParameter();
            m_ManualCal.CustomerVisible = false;
            m_ManualCal.DefaultValue = false;
            m_ManualCal.DisabledErrorMessage = string.Empty;
            m_ManualCal.DisplayName = "ManualCal";
            m_ManualCal.Key = NameStrings.NFManualCal;
            // The three manual-mode parameters are saved by asset revision rather than instrument
            // state, and they start with manual calibration and measurement off and status
            // ManualOff; only the status is customer visible.
            m_ManualCal.SaveRecallType = SaveRecallTypes.ByAssetRevision;
            m_ManualCal.Value = m_ManualCal.DefaultValue;

            //Noisefigure Manual Mode
            m_ManualMeas = new BooleanParameter();
            m_ManualMeas.CustomerVisible = false;
            m_ManualMeas.DefaultValue = false;
            m_ManualMeas.DisabledErrorMessage = string.Empty;
            m_ManualMeas.DisplayName = "ManualCal";
            m_ManualMeas.Key = NameStrings.NFManualMeas;
            m_ManualMeas.SaveRecallType = SaveRecallTypes.ByAssetRevision;
            m_ManualMeas.Value = m_ManualMeas.DefaultValue;

            m_ManualStatus = new EnumParameter<NoiseFigureEnums.NFManualMode>();
            m_ManualStatus.CustomerVisible = true;
            m_ManualStatus.DefaultValue = NoiseFigureEnums.NFManualMode.ManualOff;
            m_ManualStatus.DisabledErrorMessage = string.Empty;
            m_ManualStatus.DisplayName = "m_ManualStatus";
            m_ManualStatus.Key = NameStrings.NFManualStatus;
            m_ManualStatus.SaveRecallType = SaveRecallTypes.ByAssetRevision;
            m_ManualStatus.Value = m_ManualStatus.DefaultValue;
        }

        /// <summary>
        /// Chooses the sweep time default: 16 ms whenever RF input power ranging is available;
        /// otherwise 18.26 ms for an ExaInstNFDatabase or Exa50GHzInstNFDatabase without an RF
        /// preselector that is not an Mxa50GHzInstNFDatabase, and 16 ms in every other case. For
        /// example, an ExaInstNFDatabase with a preselector present gets 16 ms. The formatted text
        /// is written alongside, so 0.01826 s shows as "18.3 ms".
        /// </summary>
        private void SetDefaultSweepTime(ITimeParameter tp)
        {
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                tp.DefaultValue = 0.0160;
                tp.FormatString = "{0:A3}s";
                tp.FormattedValue = "16.0 ms";
                // Returning early skips the database checks entirely, so the preselector lookup
                // happens only when ranging is unavailable.
                return;
            }

            if ((m_InstNFDatabase is ExaInstNFDatabase || m_InstNFDatabase is Exa50GHzInstNFDatabase) && !NoiseFigureFunctions.IsRFPreselExist(m_data) &&
                !(m_InstNFDatabase is Mxa50GHzInstNFDatabase))
            {
                tp.DefaultValue = 0.01826;
                tp.FormatString = "{0:A3}s";
                tp.FormattedValue = "18.3 ms";
            }
            else
            {
                tp.DefaultValue = 0.0160;
                tp.FormatString = "{0:A3}s";
                tp.FormattedValue = "16.0 ms";
            }
        }
    }
}
