/*
 * Creates the display-state parameters for the occupied-bandwidth view: which view is selected, an
 * N-select index, the boundary frequency type and an x dB boundaries switch. The constructor
 * passes the measurement node name to CreateParameters. CreateParameters gives each parameter a
 * key, a default and application-level save/recall, then binds it to its SCPI commands through
 * SetScpiCommand.
 */
using System.ComponentModel;
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements.OccupiedBW
{
    /// <summary>
    /// An empty DesignerCategory keeps Visual Studio from opening this component class in the
    /// designer.
    /// </summary>
    [DesignerCategory("")]
    public class ObwViewDisplayStateFactory : StateFactoryBase
    {
        private IEnumParameter _obwView;
        private IIntParameter _obwViewNsel;
        private IEnumParameter _boundaryFrequencyType;
        private IBooleanParameter _xDbBoundariesOnOff;

        public ObwViewDisplayStateFactory(string measNode)
            : base("ObwViewDisplayStateFactory")
        {
            CreateParameters(measNode);
        }


        private void CreateParameters(string measNode)
        {
            // Create the view parameter & set up SCPI command to control it.
            _obwView = new EnumParameter<ObwView>(true);
            _obwView.Key = "OBW View";
            _obwView.DefaultValue = ObwView.ObwResults;
            _obwView.Value = ObwView.ObwResults;
            _obwView.SaveRecallType = SaveRecallTypeEnum.Application;
            SetScpiCommand(_obwView, ":DISPlay:OBWidth:VIEW1[:SELect]");

            _obwViewNsel = new IntParameter();
            _obwViewNsel.Key = "OBW View Nselect";
            // N-select is limited to the range 1 to 2 and starts at 1.
            _obwViewNsel.MinValue = 1;
            _obwViewNsel.MaxValue = 2;
            _obwViewNsel.DefaultValue = 1;
            _obwViewNsel.Value = 1;
            _obwViewNsel.SaveRecallType = SaveRecallTypeEnum.Application;
            SetScpiCommand(_obwViewNsel, ":DISPlay:OBWidth:VIEW1:NSELect");
            
            _boundaryFrequencyType = new EnumParameter<BoundaryFrequencyType>(true);
            _boundaryFrequencyType.Key = "Boundary Frequency";
            _boundaryFrequencyType.DefaultValue = BoundaryFrequencyType.Offset;
            _boundaryFrequencyType.Value = BoundaryFrequencyType.Offset;
            _boundaryFrequencyType.SaveRecallType = SaveRecallTypeEnum.Application;

            // The boundary frequency type is bound to two SCPI paths, one with VIEW2 and one
            // without, and both lead to the same parameter.
            SetScpiCommand(_boundaryFrequencyType, ":DISPlay:OBWidth:VIEW2:WINDow2:BOUNdaries:FREQuency");
            SetScpiCommand(_boundaryFrequencyType, ":DISPlay:OBWidth:WINDow2:BOUNdaries:FREQuency");

            _xDbBoundariesOnOff = new BooleanParameter();
            _xDbBoundariesOnOff.Key = "x dB Boundaries";
            _xDbBoundariesOnOff.DefaultValue = false;
            _xDbBoundariesOnOff.Value = false;
            // FormattedValue is set to Off to agree with the false value.
            _xDbBoundariesOnOff.FormattedValue = "Off";
            _xDbBoundariesOnOff.SaveRecallType = SaveRecallTypeEnum.Application;

            // measNode is spliced into the path, so a measNode of OBWidth gives
            // :DISPlay:OBWidth:VIEW1:WINDow:XDB; the next line adds the same path without VIEW1.
            SetScpiCommand(_xDbBoundariesOnOff, ":DISPlay:" + measNode + ":VIEW1:WINDow:XDB");
            SetScpiCommand(_xDbBoundariesOnOff, ":DISPlay:" + measNode + ":WINDow:XDB");
        }
    }
}
