// Stand-in for the host platform's services: ControlsHelper (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class ControlsHelper
    {
        // Queues the method on the control's UI thread; a control without a window (not yet shown or already disposed) drops it.
        public static void SafeBeginInvoke(global::System.Windows.Forms.Control control, global::System.Windows.Forms.MethodInvoker method)
        {
            if (control == null || method == null || control.IsDisposed || !control.IsHandleCreated) return;
            try { control.BeginInvoke(method); } catch (global::System.InvalidOperationException) { }
        }
        public static void SafeBeginInvoke(global::BriroDor.Graph.DrawEngine.Wpf.DrawEngineCtl control, global::System.Windows.Forms.MethodInvoker method)
        {
            if (control == null || method == null) return;
            control.Dispatcher.BeginInvoke(method);
        }
    }
}
