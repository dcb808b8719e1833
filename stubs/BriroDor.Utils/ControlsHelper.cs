// Stand-in for the host platform's services: ControlsHelper (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class ControlsHelper
    {
        public static void SafeBeginInvoke(global::System.Windows.Forms.Form a0, global::System.Windows.Forms.MethodInvoker a1) { }
        public static void SafeBeginInvoke(global::BriroDor.Application.Controls.ResultControl a0, global::System.Windows.Forms.MethodInvoker a1) { }
        public static void SafeBeginInvoke(global::BriroDor.Graph.DrawEngine.Wpf.DrawEngineCtl a0, global::System.Windows.Forms.MethodInvoker a1) { }
    }
}
