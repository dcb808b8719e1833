// Stand-in for the host platform's program: its display. Where there is one (an X display here), the host
// runs a Windows Forms message loop beside the SCPI session and creates on it the dialogs it hands to the
// measurements; without a display it hands none.
using System;
using System.Threading;
using System.Windows.Forms;

namespace Host
{
    static class Display
    {
        static Control _loop;

        internal static bool Available => Environment.OSVersion.Platform == PlatformID.Win32NT || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"));

        // A form made on the message loop's thread, its window created there.
        internal static T Create<T>(Func<T> make) where T : Form
        {
            if (_loop == null) Start();
            T form = null;
            _loop.Invoke(new MethodInvoker(() => { form = make(); _ = form.Handle; }));
            return form;
        }

        static void Start()
        {
            using (var ready = new ManualResetEvent(false))
            {
                var thread = new Thread(() =>
                {
                    _loop = new Control();
                    _ = _loop.Handle;
                    ready.Set();
                    Application.Run();
                }) { IsBackground = true, Name = "Display" };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                ready.WaitOne();
            }
        }
    }
}
