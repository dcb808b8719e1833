using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Graph;
using Keysight.SA.AppCommon;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Data;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
  /// <summary>
  /// Defines the phase noise option integer parameter, saved with measurement state and defaulting
  /// to 2. Its range is 1 to 3, or 1 to 5 when the platform database's LO mapping reports spur
  /// avoidance. The data dictionary is optional: the parameterless constructor passes null, the
  /// null-conditional lookups then leave loMapping null, and the maximum stays 3.
  /// </summary>
  [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification="Class is a Designer")]
  [System.ComponentModel.DesignerCategory("")]
  public class PhaseNoiseOptionStateFactory : StateFactoryBase
  {
    /// <summary>
    /// Ctor for phase noise opt state factory.
    /// </summary>
    public PhaseNoiseOptionStateFactory()
        : this(null)
    {

    }

    /// <summary>
    /// Ctor for phase noise opt state factory.
    /// </summary>
    public PhaseNoiseOptionStateFactory(IDataDictionary data)
        : base("PhaseNoiseOptionStateFactory")
    {
        // Stored before InitializeComponent, because that method reads m_data to find the platform
        // database.
        this.m_data = data;
      this.InitializeComponent();
    }

    /// <summary>
    /// Initializes the component.
    /// </summary>
    private void InitializeComponent()
    {
      Hashtable hashtablePlatformDatabase = this.m_data?.SafeGet<Hashtable>("PlatformDatabase");

      var loMapping = hashtablePlatformDatabase?["LOMapping"] as ILoMapping;

      this.m_phNoiseOpt = new IntParameter();
      this.m_phNoiseOpt.CustomerVisible = true;
      this.m_phNoiseOpt.DefaultValue = 2;
      this.m_phNoiseOpt.DisabledErrorMessage = string.Empty;
      this.m_phNoiseOpt.DisplayName = string.Empty;
      this.m_phNoiseOpt.EntryQuantizer = null;
      this.m_phNoiseOpt.FormatString = "{0:D}";
      this.m_phNoiseOpt.FormattedValue = "3";
      this.m_phNoiseOpt.Key = "Phase Noise Opt";
      this.m_phNoiseOpt.MaxValue = loMapping != null && loMapping.HasSpurAvoidance ? 5 : 3;
      this.m_phNoiseOpt.MinValue = 1;
      this.m_phNoiseOpt.SaveRecallType = SaveRecallTypes.Meas;

      this._scpiExtender.SetScpiCommand(this.m_phNoiseOpt, null);
      this._scpiExtender.SetScpiQuery(this.m_phNoiseOpt, null);

      this.m_phNoiseOpt.Value = 2;
    }

    /// <summary>
    /// Phase Noise option state factory node
    /// </summary>
    private IIntParameter m_phNoiseOpt;

    /// <summary>
    /// name data dictionary
    /// </summary>
    private IDataDictionary m_data;
  }
} // namespace BriroDor.Measurements.DisturbanceAnalyzer
