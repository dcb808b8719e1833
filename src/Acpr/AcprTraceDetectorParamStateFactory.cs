/*
 * Builds the trace parameters of the adjacent channel power measurement: a selected-trace number
 * and three six-element arrays holding each trace's type, update flag and display flag. The
 * constructor must run InitializeComponent first. That method creates the selected trace and the
 * two boolean arrays and clears their array SCPI bindings. ConfigureComponent then assigns final
 * keys, creates the type array and binds each array to its indexed :TRACe SCPI command.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Keysight.SA.Data;
using System.ComponentModel;

namespace BriroDor.Measurements.Acpr
{
    [DesignerCategory("")]
    public class AcprTraceDetectorParamStateFactory : StateFactoryBase
    {
        private IIntParameter m_selectedTrace;
        private IEnumParameterArray m_traceTypeArray;
        private IBooleanParameterArray m_traceUpdateArray;
        private IBooleanParameterArray m_traceVisibleArray;

        public AcprTraceDetectorParamStateFactory()
          : base(nameof(AcprTraceDetectorParamStateFactory))
        {
            this.InitializeComponent();
            this.ConfigureComponent();
        }

        /// <summary>
        /// Keys set here are provisional, because ConfigureComponent replaces the array keys with
        /// names from AcprNameStrings.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_selectedTrace = new IntParameter();
            this.m_traceUpdateArray = new BooleanParameterArray();
            this.m_traceVisibleArray = new BooleanParameterArray();
            this.m_selectedTrace.CustomerVisible = true;
            this.m_selectedTrace.DefaultValue = 1;
            this.m_selectedTrace.DisabledErrorMessage = string.Empty;
            this.m_selectedTrace.DisplayName = string.Empty;
            this.m_selectedTrace.EntryQuantizer = null;
            this.m_selectedTrace.FormatString = "{0:D}";
            this.m_selectedTrace.FormattedValue = "1";
            this.m_selectedTrace.MinValue = 1;
            this.m_selectedTrace.SaveRecallType = SaveRecallData.Normal;
            this.m_selectedTrace.Value = 1;
            int num = 6;
            this._scpiExtender.SetArrayScpiCommand((IParameterArray)this.m_traceUpdateArray, null, false);
            this._scpiExtender.SetArrayScpiQuery((IParameterArray)this.m_traceUpdateArray, null, false);
            this.m_traceUpdateArray.CustomerVisible = true;
            this.m_traceUpdateArray.DefaultValue = true;
            this.m_traceUpdateArray.DisabledErrorMessage = string.Empty;
            this.m_traceUpdateArray.Key = "m_traceUpdateArray";
            this.m_traceUpdateArray.SaveRecallType = SaveRecallData.Normal;
            this.m_traceUpdateArray.Size = num;
            this._scpiExtender.SetArrayScpiCommand((IParameterArray)this.m_traceVisibleArray, null, false);
            this._scpiExtender.SetArrayScpiQuery((IParameterArray)this.m_traceVisibleArray, null, false);
            this.m_traceVisibleArray.CustomerVisible = true;
            this.m_traceVisibleArray.DefaultValue = false;
            this.m_traceVisibleArray.DisabledErrorMessage = string.Empty;
            this.m_traceVisibleArray.Key = "m_traceVisibleArray";
            this.m_traceVisibleArray.SaveRecallType = SaveRecallData.Normal;
            this.m_traceVisibleArray.Size = num;
        }

        /// <summary>
        /// Selected trace ranges from 1 up to AcprMeasurement.TRACE_NUM. The per-element loops also
        /// run to TRACE_NUM while the arrays hold six elements, so TRACE_NUM must not exceed 6.
        /// </summary>
        private void ConfigureComponent()
        {
            this.m_selectedTrace.Key = AcprNameStrings.SelectedTrace;
            this.m_selectedTrace.MaxValue = AcprMeasurement.TRACE_NUM;
            int num = 6;
            this.m_traceTypeArray = EnumParameterArray<TraceType>.EasyCreateEnumParameterArray(TraceType.Average, true);
            this.m_traceTypeArray.Key = "AcpTraceTypeArray";
            this.m_traceTypeArray.Size = num;
            this.m_traceTypeArray.SaveRecallType = SaveRecallData.Normal;
            // The format writes the count into the header, producing ":TRACe<6>:ACPower:TYPE"; the
            // two commands below are built the same way.
            this.SetScpiCommand(this.m_traceTypeArray, string.Format(":TRACe<{0}>:ACPower:TYPE", (object)num.ToString()), true, true, false);
            for (int index = 0; index < AcprMeasurement.TRACE_NUM; ++index)
            {
                this.m_traceTypeArray[index].Key = index.ToString();
                this.m_traceTypeArray[index].DefaultValue = TraceType.Average;
                this.m_traceTypeArray[index].Value = TraceType.Average;
            }
            this.m_traceUpdateArray.Key = AcprNameStrings.TraceUpdateArray;
            this.m_traceUpdateArray.SaveRecallType = SaveRecallData.Normal;
            this.SetScpiCommand(this.m_traceUpdateArray, string.Format(":TRACe<{0}>:ACPower:UPDate[:STATe]", (object)num.ToString()), true, true, false);
            for (int index = 0; index < AcprMeasurement.TRACE_NUM; ++index)
            {
                this.m_traceUpdateArray[index].Key = index.ToString();
                // Only the first trace defaults to updating, and below, to being displayed. This
                // overrides the array-wide defaults of true and false set in InitializeComponent.
                this.m_traceUpdateArray[index].DefaultValue = index == 0;
            }
            this.m_traceVisibleArray.Key = AcprNameStrings.TraceVisibleArray;
            this.m_traceVisibleArray.SaveRecallType = SaveRecallData.Normal;
            this.SetScpiCommand(this.m_traceVisibleArray, string.Format(":TRACe<{0}>:ACPower:DISPlay[:STATe]", (object)num.ToString()), true, true, false);
            for (int index = 0; index < AcprMeasurement.TRACE_NUM; ++index)
            {
                this.m_traceVisibleArray[index].Key = index.ToString();
                this.m_traceVisibleArray[index].DefaultValue = index == 0;
            }
        }
    }
}
