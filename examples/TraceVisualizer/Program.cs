// The example of the trace visualizer: it opens TraceVisualizerForm with a trace it makes, a spectrum of
// 1001 points in dBm (a carrier at the centre over a noise floor), and runs until the window is closed.
using System;
using System.Windows.Forms;

namespace TraceVisualizerExample
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var random = new Random(1);
            var trace = new double[1001];
            for (int i = 0; i < trace.Length; i++)
            {
                double offset = (i - 500) / 20.0;
                trace[i] = 10 * Math.Log10(Math.Pow(10, -1.0) * Math.Exp(-offset * offset / 2) + Math.Pow(10, -9.0) * (0.5 + random.NextDouble()));
            }
            var form = new Visualizer.TraceVisualizerForm();
            form.Load += (sender, e) => form.SetTrace(trace);
            Application.Run(form);
        }
    }
}
