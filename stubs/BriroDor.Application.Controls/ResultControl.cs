// Stand-in for the host platform's services: ResultControl (BriroDor.Application.Controls), a result window's control
// with the measurement's dictionary and the event subscriptions it keeps.
namespace BriroDor.Application.Controls
{
    public class ResultControl : global::System.Windows.Forms.UserControl
    {
        protected global::BriroDor.InstInterfaces.IDataDictionary _dataDictionary;
        public global::BriroDor.Application.EventConnectionManager EventConnectionManager { get; } = new global::BriroDor.Application.EventConnectionManager(true, false);
        public global::BriroDor.Types.MetricsDisplayBase DefaultMetrics { get; set; }
    }
}
