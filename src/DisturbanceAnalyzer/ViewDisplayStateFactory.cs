/*
 * Defines two display parameters for a measurement node, both saved with measurement state. One is
 * the disturbance indicator line, on by default; the other is the view selection, Normal by
 * default. Each is bound to a SCPI path under DISPlay:<measNode>:VIEW.
 */
using System.Diagnostics.CodeAnalysis;
using Keysight.SA.Data;
using Keysight.SA.AppCommon;
using BriroDor.Application;
using BriroDor.Data;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
[SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification="Class is a Designer")]
[System.ComponentModel.DesignerCategory("")]
public class ViewDisplayStateFactory : StateFactoryBase
{
    /// <summary>
    /// Constructor for the ViewDisplayStateFactory class
    /// </summary>
    public ViewDisplayStateFactory(string measNode)
        : base("ViewDisplayStateFactory")
    {
        // Stored before InitializeComponent, because the SCPI paths are built from it. For a node
        // M the view command becomes DISPlay:M:VIEW[:SELect].
        m_measNode = measNode;
        this.InitializeComponent();
    }

    private string m_measNode;
    private IBooleanParameter m_distIndicatorLine;
    private IEnumParameter m_view;
    /// <summary>
    /// initialize components method
    /// </summary>
    private void InitializeComponent()
    {

        // --- View + View States ---
        // :DISPlay:<measure>:VIEW:DISTurbance:ILINe {ON|1|OFF|0}
        this.m_distIndicatorLine = new BooleanParameter();
        this.m_distIndicatorLine.Key = NameStrings.DistIndicatorLine;
        this.m_distIndicatorLine.Value = this.m_distIndicatorLine.DefaultValue = true;
        this.m_distIndicatorLine.SaveRecallType = SaveRecallTypes.Meas;
        this.SetScpiCommand(this.m_distIndicatorLine, "DISPlay:" + 
            m_measNode + ":VIEW:DISTurbance:ILINe");


        // :DISPlay:<measure>:VIEW[:SELect] {NORMal|SPECtrum|DISTurbance|USER}
        m_view = new EnumParameter<View>(true, null);
        m_view.Value = m_view.DefaultValue = View.Normal;
        m_view.Key = NameStrings.View;
        m_view.SaveRecallType = SaveRecallTypes.Meas;
        SetScpiCommand(this.m_view, "DISPlay:" + m_measNode + ":VIEW[:SELect]");

    }

} // ViewDisplayStateFactory
}
