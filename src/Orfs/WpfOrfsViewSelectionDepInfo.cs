/*
 * Keeps the view name in step with the measurement method and the view-number selection.
 * FirstChange maps a known view name in _externalObj to its ViewSelection and hands it to
 * OrfsUtil.SetViewSelectionData along with the method and view-number parameters. Adjust goes the
 * other way. It picks the result-summary and carrier-info view pair for the current measurement
 * method, then keeps whichever of the two kinds the current view-number selection already shows.
 * It writes the view name and both selection parameters. _data, _externalObj and
 * _dependencyResolver come from WpfViewSwitchDepInfoBase, and the static _superiors array names
 * the nodes this one depends on.
 */
using BriroDor.InstInterfaces;
using static BriroDor.MAC.Orfs;
using BriroDor.Measurements.Orfs;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
  /// <summary>
  /// Responsible for updating views and controls based on ViewSwitch and the current view.
  /// </summary>
  public class WpfOrfsViewSelectionDepInfo : WpfViewSwitchDepInfoBase
  {
    /// <summary>
    /// The base constructor runs first and sets _data, so the lookups here can use it.
    /// </summary>
    public WpfOrfsViewSelectionDepInfo(IDataDictionary data) : base(data, _superiors)
    {
      _measMethod = _data.SafeGet<IEnumParameter<MeasMethod>>("MeasMethod");
      _viewNumSelection = _data.SafeGet<IIntParameter>("ViewNumSelection");
      _viewSelection = _data.SafeGet<IEnumParameter>("ViewSelection");
    }

    public override void FirstChange()
    {
      base.FirstChange();

      // Unrecognised view names fall to default and change nothing.
      switch ((string)_externalObj.Value)
      {
        case "OrfsMultiOffsetResultSummary":
          SetViewSelectionData(OrfsMeasurement.ViewSelection.MultiOfstResult);
          break;
        case "OrfsSingleOffsetResultSummary":
          SetViewSelectionData(OrfsMeasurement.ViewSelection.SingleOfstResult);
          break;
        case "OrfsSweptResultSummary":
          SetViewSelectionData(OrfsMeasurement.ViewSelection.SweptResult);
          break;
        case "OrfsMultiOffsetCarrierInfo":
          SetViewSelectionData(OrfsMeasurement.ViewSelection.MultiOfstCarrInfo);
          break;
        case "OrfsSingleOffsetCarrierInfo":
          SetViewSelectionData(OrfsMeasurement.ViewSelection.SingleOfstCarrInfo);
          break;
        case "OrfsSweptCarrierInfo":
          SetViewSelectionData(OrfsMeasurement.ViewSelection.SweptCarrInfo);
          break;
        default:
          break;
      }
    }
    public override void Adjust()
    {
      base.Adjust();
      // When a user view is active and no instigator is recorded, the view is left as the user set
      // it.
      if (IsActiveViewAUserView() && _dependencyResolver.Instigator == null)
      {
        return;
      }
      // Any other method value leaves the view untouched.
      switch (_measMethod.Value)
      {
        case MeasMethod.DiscreteMethod:
          SetViewNameAndNumSelection("OrfsMultiOffsetResultSummary", "OrfsMultiOffsetCarrierInfo",
            (int)OrfsMeasurement.ViewSelection.MultiOfstResult, (int)OrfsMeasurement.ViewSelection.MultiOfstCarrInfo);
          break;
        case MeasMethod.DiscreteSingleOffset:
          SetViewNameAndNumSelection("OrfsSingleOffsetResultSummary", "OrfsSingleOffsetCarrierInfo",
            (int)OrfsMeasurement.ViewSelection.SingleOfstResult, (int)OrfsMeasurement.ViewSelection.SingleOfstCarrInfo);
          break;
        case MeasMethod.SweptMethod:
          SetViewNameAndNumSelection("OrfsSweptResultSummary", "OrfsSweptCarrierInfo",
            (int)OrfsMeasurement.ViewSelection.SweptResult, (int)OrfsMeasurement.ViewSelection.SweptCarrInfo);
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Keeps the view kind (result summary or carrier info) when switching method. Example: under
    /// DiscreteMethod, if IsResultSummary accepts the current selection, the view becomes
    /// "OrfsMultiOffsetResultSummary" and both selections become MultiOfstResult.
    /// </summary>
    void SetViewNameAndNumSelection(string nameForResult, string nameForCarrInfo, 
                                  int numSelForResult, int numSelForCarrInfo)
    {
        if (OrfsUtil.IsResultSummary((OrfsMeasurement.ViewSelection)_viewNumSelection.Value))
        {
          SetViewName(nameForResult);
          _viewNumSelection.Value = numSelForResult;
          // The same value is written as an int and as the enum so the two selection parameters
          // agree.
          _viewSelection.Value = (OrfsMeasurement.ViewSelection) numSelForResult;
        }
        else
        {
          SetViewName(nameForCarrInfo);
          _viewNumSelection.Value = numSelForCarrInfo;
          _viewSelection.Value = (OrfsMeasurement.ViewSelection)numSelForCarrInfo;
        }        
    }

    void SetViewSelectionData(OrfsMeasurement.ViewSelection viewSelection)
    {
      OrfsUtil.SetViewSelectionData(_measMethod, _viewNumSelection, viewSelection);
    }
    /// <summary>
    /// Superiors are identified by the type names of the measurement-method and view-number nodes.
    /// </summary>
    private static string[] _superiors = new string[]
    {
      typeof(MeasMethodDepInfo).Name,
      typeof(OrfsViewNumSelectionDepInfo).Name
    };
    private IEnumParameter<MeasMethod> _measMethod;
    private IIntParameter _viewNumSelection;
    private IEnumParameter _viewSelection;
  }
}
