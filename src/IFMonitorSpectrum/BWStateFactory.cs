/*
 * Sets up resolution-bandwidth parameters for a spectrum monitor. It attaches table-driven knob,
 * step and entry snapping to the RBW parameter inherited from the base class, then adds a spectrum
 * RBW and a spectrum 3 dB RBW parameter. The constructor builds parameters before assigning SCPI
 * commands, and only the spectrum RBW receives them, under one main path and two aliases.
 */
namespace BriroDor.Measurements.IFMonitorSpectrum
{
	using BriroDor.InstInterfaces;
	using Keysight.SA.Data;
	using Keysight.Ccl.Api.UI;

  [System.ComponentModel.DesignerCategory("")]
  public class BWStateFactory : EmiCommonBWStateFactory
  {
    IFrequencyParameter m_IFRBW;
    IFrequencyParameter m_IFRBW3dB;

    // ---------------------------------------------------
    public BWStateFactory(IDataDictionary data)
      : base(data, "RBW(Meters)")
    {
      this.InitializeDataObjects();
      this.SetSCPIs();
    }

    // ---------------------------------------------------
    private void InitializeDataObjects()
    {
        // Set up tables for IFRBW/Meters RBW
        ExplicitSequence rbwTable = new ExplicitSequence(MonSpecTables.MetersRBWCisprTable);
        // Each table is wrapped in an ExplicitSequenceProvider so it can act as an entry quantizer
        // that snaps typed values onto table entries.
        ExplicitSequenceProvider rbwProvider = new ExplicitSequenceProvider(rbwTable);

        ExplicitSequence rbw3dBTable = new ExplicitSequence(MonSpecTables.MetersRBWCisprPeak3dBTable);
        ExplicitSequenceProvider rbw3dBProvider = new ExplicitSequenceProvider(rbw3dBTable);

        ExplicitSequence IFRBWTable = new ExplicitSequence(MonSpecTables.IFRBWTable);
        ExplicitSequenceProvider IFRBWProvider = new ExplicitSequenceProvider(IFRBWTable);

        ExplicitSequence IFRBW3dBTable = new ExplicitSequence(MonSpecTables.IFRBW3dBTable);
        ExplicitSequenceProvider IFRBW3dBProvider = new ExplicitSequenceProvider(IFRBW3dBTable);

        // Step Providers
        m_rbw.StepProvider = new TableStepRpgProvider(m_state, MonSpecTables.MetersRBWCisprTable);
        m_rbw.RpgProvider = new TableStepRpgProvider(m_state, MonSpecTables.MetersRBWCisprTable);
        m_rbw.EntryQuantizer = rbwProvider;

        m_IFRBW = new FrequencyParameter();
        m_IFRBW.Key = NameStrings.IFRBW;
        m_IFRBW.DisplayName = "RBW (Spectrum)";
        // Spectrum RBW spans 1 kHz to 10 kHz with a default of 10 kHz; knob, step and typed entry
        // are all driven by IFRBWTable.
        m_IFRBW.MaxValue = 10e3;
        m_IFRBW.MinValue = 1e3;
        m_IFRBW.Value = m_IFRBW.DefaultValue = 10e3;
        m_IFRBW.FormatString = "{0:A2}Hz";
        m_IFRBW.StepProvider = new TableStepRpgProvider(m_state, MonSpecTables.IFRBWTable);
        m_IFRBW.RpgProvider = new TableStepRpgProvider(m_state, MonSpecTables.IFRBWTable);
        m_IFRBW.EntryQuantizer = IFRBWProvider;
        m_IFRBW.NanAllowed = false;
        m_IFRBW.SaveRecallType = StateSaveRecallType.Measurement;

        // Set up tables for IFRBW/Meters 3dB RBW
        m_IFRBW3dB = new FrequencyParameter();
        m_IFRBW3dB.Key = NameStrings.IFRBW3dB;
        m_IFRBW3dB.DisplayName = "RBW (Spectrum 3dB)";
        // The 3 dB RBW spans 6.8 Hz to 68 kHz with a default of 6.8 kHz; it gets an entry
        // quantizer but no step or knob provider and no SCPI command.
        m_IFRBW3dB.MaxValue = 68e3;
        m_IFRBW3dB.MinValue = 6.8;
        m_IFRBW3dB.Value = m_IFRBW3dB.DefaultValue = 6.8e3;
        m_IFRBW3dB.FormatString = "{0:A2}Hz";
        m_IFRBW3dB.EntryQuantizer = IFRBW3dBProvider;
        m_IFRBW3dB.NanAllowed = false;
        m_IFRBW3dB.SaveRecallType = StateSaveRecallType.Measurement;
    }

    // ---------------------------------------------------
    private void SetSCPIs()
    {
      this.SetScpiCommand(m_IFRBW, "[:SENSe]:MONitor:SPECtrum:BANDwidth[:RESolution]");
      // These aliases let two more command paths set the same spectrum RBW parameter.
      this.SetScpiCommandAlias(m_IFRBW, "[:SENSe]:BANDwidth:IF");
      this.SetScpiCommandAlias(m_IFRBW, "[:SENSe]:BWIDth:IF");
    }
    
    // ---------------------------------------------------
  }
}
