/*
 * Creates two SEM view selection parameters and binds each to a SCPI command: an enum naming the
 * view and an integer selecting it by number. Both are built once in the constructor from the
 * measurement mode. The mode decides whether the carrier information view exists and whether the
 * number range ends at 3 or 4. Both use ForceSRQ save and recall.
 */
using System.ComponentModel;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Controls;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Application;

namespace BriroDor.Measurements.Sem
{
    [DesignerCategory("")]
    public class SemViewSelectionParamStateFactory : StateFactoryBase
    {
        public const string FACTORY_NAME = "SemViewSelectionParamStateFactory";
   
        private IIntParameter m_ViewNumSelection;
        private IEnumParameter m_ViewSelection;

        public SemViewSelectionParamStateFactory(IDataDictionary dic, IEnumParameter mode)
            : base(SemViewSelectionParamStateFactory.FACTORY_NAME)
        {
            InitializeComponent();
            ConfigureComponents(dic, mode);
        }

        private void InitializeComponent()
        {
            // nothing to do
        }

        private void ConfigureComponents(IDataDictionary dic, IEnumParameter mode)
        {
            // The enum starts on the absolute power versus frequency view and always offers the
            // absolute, relative and integrated power views.
            m_ViewSelection = new EnumParameter<ViewSelectionEnum>(false);
            m_ViewSelection.DefaultValue = ViewSelectionEnum.AbsPwrFreq;
            m_ViewSelection.Key = "ViewSelection"; 
            m_ViewSelection.Value = m_ViewSelection.DefaultValue;
            m_ViewSelection.SaveRecallType = SaveRecallType.ForceSRQ;

            m_ViewSelection.Members.Add(EnumUtils.CreateEnumMemberInfo(ViewSelectionEnum.AbsPwrFreq, true));
            m_ViewSelection.Members.Add(EnumUtils.CreateEnumMemberInfo(ViewSelectionEnum.RelPwrFreq, true));
            m_ViewSelection.Members.Add(EnumUtils.CreateEnumMemberInfo(ViewSelectionEnum.IntegPwr, true));

            // mode is read only here, at construction. MSR, TDDLTEADV and FDDLTEADV get
            // CarrierInformation as a fourth member.
            if ((MeasMode)mode.Value == MeasMode.MSR ||
                ((MeasMode)mode.Value == MeasMode.TDDLTEADV) ||
                ((MeasMode)mode.Value == MeasMode.FDDLTEADV))
            {
                m_ViewSelection.Members.Add(EnumUtils.CreateEnumMemberInfo(ViewSelectionEnum.CarrierInformation, true));
            }

            // Binds the enum to the view selection command; the bracketed node is optional in SCPI
            // syntax.
            this.SetScpiCommand(m_ViewSelection, ":DISPlay:SEMask:VIEW1[:SELect]");

            m_ViewNumSelection = new IntParameter();
            m_ViewNumSelection.AllowReentrantCalls = false;
            m_ViewNumSelection.CustomerVisible = true;
            m_ViewNumSelection.DisabledErrorMessage = "";
            m_ViewNumSelection.DefaultValue = 0;
            m_ViewNumSelection.EntryQuantizer = null;

            // set parameter display format to print A1, A2, A3, ...
            m_ViewNumSelection.FormatString = "{0:A1}";  // a way to do custom formatting

            // this will produce "A0"
            m_ViewNumSelection.FormattedValue = "0";    // make it internally consistent (range 1-4)
         
            m_ViewNumSelection.MinValue = 1;

            // Uses the same mode test as the enum members, so the range 1 to 4 or 1 to 3 matches
            // the number of views offered.
            if ((MeasMode)mode.Value == MeasMode.MSR  ||
                ((MeasMode)mode.Value == MeasMode.TDDLTEADV) ||
                ((MeasMode)mode.Value == MeasMode.FDDLTEADV))
            {
                m_ViewNumSelection.MaxValue = 4;
            }
            else
            {
                m_ViewNumSelection.MaxValue = 3;
            }
        
            m_ViewNumSelection.Key = "ViewNumSelection";
            m_ViewNumSelection.SaveRecallType = SaveRecallType.ForceSRQ;                      			
            // Binds the number to its own NSELect node beside the enum's command.
            this.SetScpiCommand(m_ViewNumSelection, ":DISPlay:SEMask:VIEW1:NSELect");
        }
    }
}
