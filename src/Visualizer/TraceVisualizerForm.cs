/*
 * Shows a numeric trace as a waveform, a constellation, a table of values and an FFT spectrum, and
 * can save it to a text file. Each SetTrace overload converts its input into the shared traceData
 * array, caps the length control at the input length and redraws at once through updateBtn_Click.
 * Plotting, the FFT and saving all use only the leading samples that the length control allows.
 * Linear and Log treat every sample as a real value, while Complex reads consecutive pairs as real
 * and imaginary parts. SetTrace has to run before Update, FFT or Save is used, because until then
 * traceData is null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.TMFrameworkInternal;
using Agilent.TMFrameworkInternal.DataVisualization;
using Agilent.TMFrameworkInternal.DataAnalysis;
using System.Diagnostics;
using System.Threading;
using System.IO;

namespace Visualizer
{
    using Trace = Agilent.TMFrameworkInternal.DataVisualization.XYTrace;

    public partial class TraceVisualizerForm : Form
    {
        /// <summary>
        /// Full trace as doubles, replaced on each SetTrace call; the length control picks how many
        /// leading samples the other methods use.
        /// </summary>
        private double[] traceData;

        public TraceVisualizerForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad raises Load, which runs TraceVisualizerForm_Load before the apartment
            // check below relabels the button.
            base.OnLoad(e);

            //STAの場合にFolderBrowserDialogの挙動がおかしくなるため、MTAであることを確認してから使用する
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
                this.saveOrBrowseButton.Text="Browse";
        }

        public void SetTrace(Array trace)
        {
            // Maximum is set before Value because NumericUpDown throws if Value is set above
            // Maximum, so the order of these two lines matters.
            traceLengthUpDown.Maximum = trace.Length;
            traceLengthUpDown.Value = trace.Length;
            // An exact double[] is kept by reference, so later changes the caller makes show up on
            // the next Update. Other element types are copied with Array.Copy, which widens
            // primitives such as int to double and throws when no widening exists.
            if (trace.GetType() == typeof(double[]))
            {
                traceData = trace as double[];
            }
            else
            {
                traceData = new double[trace.Length];
                Array.Copy(trace, traceData, trace.Length);
            }
            
            //即座に表示
            this.updateBtn_Click(this, EventArgs.Empty);
        }

        #pragma warning disable 1591
        /// <summary>
        /// The segment is first copied into a plain T[], because Array.Copy needs a whole array to
        /// widen each element into the double buffer.
        /// </summary>
        public void SetTrace<T>(Agilent.Common.MemoryManager.ArraySegmentEx<T> trace)
        {
            traceLengthUpDown.Maximum = trace.Length;
            traceLengthUpDown.Value = trace.Length;
            
            traceData = new double[trace.Length];
            T[] array = new T[trace.Length];
            trace.CopyTo(array, 0);
            Array.Copy(array, traceData, trace.Length);

            //即座に表示
            this.updateBtn_Click(this, EventArgs.Empty);
        }

        #pragma warning disable 1591
        public void SetTrace(Keysight.Ccl.Api.UI.ListValue trace)
        {
            traceLengthUpDown.Maximum = trace.Length;
            traceLengthUpDown.Value = trace.Length;

            traceData = new double[trace.Length];
            trace.CopyTo(traceData, 0);

            //即座に表示
            this.updateBtn_Click(this, EventArgs.Empty);
            
        }
        #pragma warning restore 1591
        
        private void TraceVisualizerForm_Load(object sender, EventArgs e)
        {
            // This shows the full traceData in the grid, replacing the truncated array that
            // updateBtn_Click put there if SetTrace ran before the form was shown.
            this.propertyGrid1.SelectedObject = traceData;
            // Adds the window types in declaration order and selects the first one, None;
            // fftBtn_Click casts SelectedItem back to FftWindowType, so the box must hold only
            // these values.
            foreach (FftWindowType type in System.Enum.GetValues(typeof(FftWindowType)))
            {
                this.fftWindowBox.Items.Add(type);
            }
            this.fftWindowBox.SelectedItem = fftWindowBox.Items[0];

            this.BringToFront(); //ウィンドウを最前面に配置
        }

        private void updateBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // In real mode only trace 0 of the wave graph is filled and shown, and the
                // constellation trace is hidden.
                if (linearRadioBtn.Checked || logRadioBtn.Checked)
                {
                    if (linearRadioBtn.Checked)
                        waveGraph.YAxis.CoordStyle = CoordStyle.Linear;
                    else
                        waveGraph.YAxis.CoordStyle = CoordStyle.Logarithmic;

                    double[] data = GetTruncatedTrace();
                    waveGraph.PlotDefaultTrace(data);
                    this.propertyGrid1.SelectedObject = data;
                    waveGraph.Traces[0].Visible = true; //Real
                    waveGraph.Traces[1].Visible = false; //Imag
                    constellationGraph.Traces[0].Visible = false;
                }
                else //複素数の場合，UpDown=偶数個であるため，Real/Imag/Constellationの3個のグラフを浮かべる
                {
                    // The samples are interleaved real and imaginary values, so an odd length
                    // drops the last sample: a length of 7 gives 3 pairs built from indices 0 to
                    // 5. This branch reads traceData directly, and the control's Maximum keeps the
                    // index within it.
                    int newLength = (int)traceLengthUpDown.Value / 2;
                    double[] real = new double[newLength];
                    double[] imag = new double[newLength];
                    Complex[] constellationData = new Complex[newLength];
                    for (int i = 0; i < newLength; i++)
                    {
                        real[i] = traceData[i * 2];
                        imag[i] = traceData[i * 2 + 1];
                        constellationData[i].Real = real[i];
                        constellationData[i].Imaginary = imag[i];
                    }

                    waveGraph.YAxis.CoordStyle = CoordStyle.Linear;
                    waveGraph.Traces[0].Visible = realTraceVisibleCheck.Checked; //Real
                    waveGraph.Traces[1].Visible = imagTraceVisibleCheck.Checked; //Imag
                    constellationGraph.Traces[0].Visible = true;
                    waveGraph.Traces[0].SetData(real);
                    waveGraph.Traces[1].SetData(imag);
                    constellationGraph.Traces[0].SetData(constellationData);
                    // An ArgumentException from autoscaling is swallowed so the constellation is
                    // still plotted.
                    try
                    {
                        constellationGraph.AutoScaleXY((Trace)constellationGraph.Traces[0]);
                    }
                    catch(System.ArgumentException)
                    {}
                    constellationGraph.PlotAll();
                    waveGraph.AutoScaleXY();
                    waveGraph.PlotAll();
                }
            }
            catch(Exception exception)
            {
                // Any failure in either branch ends up here and is shown with the exception text,
                // and nothing more is drawn.
                MessageBox.Show("Input Data is something wrong! Consider changing the condition." + "\n" + exception, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
        }

        private void fftBtn_Click(object sender, EventArgs e)
        {
            Complex[] transformed = null;

            if (linearRadioBtn.Checked || logRadioBtn.Checked)
            {      
                // In real mode the window function is applied to the truncated samples; None
                // passes them to the FFT unchanged.
                double[] truncated = GetTruncatedTrace();
                double[] data = null;
                switch ((FftWindowType)fftWindowBox.SelectedItem)
                {
                    case FftWindowType.None:
                        data = truncated;
                        break;
                    case FftWindowType.Bartlet:
                        data = Dsp.Bartlett(truncated);
                        break;
                    case FftWindowType.Blackman:
                        data = Dsp.Blackman(truncated);
                        break;
                    case FftWindowType.Hamming:
                        data = Dsp.Hamming(truncated);
                        break;
                    case FftWindowType.Hanning:
                        data = Dsp.Hanning(truncated);
                        break;
                    case FftWindowType.Rectangular:
                        data = Dsp.Rectangular(truncated);
                        break;
                    default:
                        return;
                }
                transformed = Dsp.FFT(data);
            }
            else
            {
                double[] truncated = GetTruncatedTrace();
                // In complex mode the pairs are packed into Complex values before windowing, so a
                // trailing odd sample is ignored here too.
                Complex[] data = new Complex[truncated.Length / 2];
                for (int i = 0; i < data.Length; i++)
                {
                    data[i].Real = truncated[i * 2];
                    data[i].Imaginary = truncated[i * 2 + 1];
                }
                switch ((FftWindowType)fftWindowBox.SelectedItem)
                {
                    case FftWindowType.None:
                        break;
                    case FftWindowType.Bartlet:
                        data = Dsp.Bartlett(data);
                        break;
                    case FftWindowType.Blackman:
                        data = Dsp.Blackman(data);
                        break;
                    case FftWindowType.Hamming:
                        data = Dsp.Hamming(data);
                        break;
                    case FftWindowType.Hanning:
                        data = Dsp.Hanning(data);
                        break;
                    case FftWindowType.Rectangular:
                        data = Dsp.Rectangular(data);
                        break;
                    default:
                        return;
                }
                transformed = Dsp.FFT(data);
            }
            double[] frequency = new double[transformed.Length];
            double[] magnitude = new double[transformed.Length];
            // The bin spacing is the sampling frequency divided by the number of FFT points: with
            // 1000 Hz and 8 points, df is 125 and the x values run start, start+125, up to
            // start+875.
            double df = (double)samplingFreqUpDown.Value / transformed.Length;
            for (int i = 0; i < transformed.Length; i++)
            {
                frequency[i] = (double)startFreqUpDown.Value + df * i;
                // Each bin becomes 10·log10 of its magnitude plus the correction, which defaults
                // to 10: a magnitude of 1 plots as 10 dB, and a magnitude of 0 gives negative
                // infinity.
                magnitude[i] = 10.0 * Math.Log10(transformed[i].GetMagnitude()) + (double)correctionUpDown.Value;
            }
            // Only the magnitudes are reordered; the frequency axis still rises from the start
            // value. For 8 points the plotted bins run 4, 5, 6, 7, 0, 1, 2, 3.
            fftGraph.PlotDefaultTrace(frequency, SwapHalves(magnitude));
        }

        /// <summary>
        /// When the length control is at or above the data length, this returns traceData itself
        /// rather than a copy, so callers must not modify the result. Otherwise it copies the
        /// leading samples: for 1000 samples and a value of 500 it returns a new 500-element array.
        /// </summary>
        private double[] GetTruncatedTrace()
        {
            double[] truncated = traceData;
            if (traceLengthUpDown.Value < traceData.Length)
            {
                truncated = new double[(int)traceLengthUpDown.Value];
                Array.Copy(traceData, truncated, truncated.Length);
            }
            return truncated;
        }

        /// <summary>
        /// Swaps the halves in place and returns the same array. With an odd length the middle
        /// split rounds down and the last element stays put: for [a,b,c,d,e] the result is
        /// [c,d,a,b,e].
        /// </summary>
        private double[] SwapHalves(double[] trace)
        {
            int half = trace.Length / 2;
            for (int i = 0; i < half; i++)
            {
                double temp = trace[i];
                trace[i] = trace[half + i];
                trace[half + i] = temp;
            }
            return trace;
        }

        private void complexRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            // The Real and Imag checkboxes start hidden and appear only while Complex is selected.
            this.realTraceVisibleCheck.Visible = complexRadioBtn.Checked;
            this.imagTraceVisibleCheck.Visible = complexRadioBtn.Checked;
        }

        private void realTraceVisibleCheck_CheckedChanged(object sender, EventArgs e)
        {
            this.waveGraph.Traces[0].Visible = realTraceVisibleCheck.Checked;
        }

        private void imagTraceVisibleCheck_CheckedChanged(object sender, EventArgs e)
        {
            this.waveGraph.Traces[1].Visible = imagTraceVisibleCheck.Checked;
        }

        private void saveOrBrowseButton_Click(object sender, EventArgs e)
        {
            // Debug.Print is compiled only into debug builds.
            Debug.Print(Thread.CurrentThread.GetApartmentState().ToString());
            //STAの場合はSaveFileDialogを使用する
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                #region Use SaveFileDialog
                string initialDirectory = "";
                try
                {
                    // If the text box does not hold a valid path, GetDirectoryName throws and the
                    // dialog opens at the C: root instead.
                    initialDirectory = Path.GetDirectoryName(filePathBox.Text);
                }
                catch (ArgumentException)
                {
                    initialDirectory = "C:\\";
                }
                this.saveFileDialog1.InitialDirectory = initialDirectory;

                if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    filePathBox.Text = this.saveFileDialog1.FileName;
                    // The file format follows the trace type: one value per line for Linear and
                    // Log, and tab-separated pairs for Complex.
                    if (linearRadioBtn.Checked || logRadioBtn.Checked)
                        this.SaveTrace(filePathBox.Text);
                    else
                        this.SaveComplexTrace(filePathBox.Text);
                }
                #endregion
            }
            else //MTAの場合はFolderBrowserDialogを使用する
            {
                #region Use FolderBrowserDialog
                // No dialog is shown on this branch; the typed path is checked with
                // GetDirectoryName and then used as it is.
                string path = "";
                try
                {
                    path = Path.GetDirectoryName(filePathBox.Text);
                }
                catch (ArgumentException)
                {
                    MessageBox.Show(
                        "Specified path name is invalid!", 
                        "Trace Visualizer", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Hand);
                    return;
                }

                // The user confirms before a new file is created; Cancel leaves the disk
                // untouched.
                if (!File.Exists(filePathBox.Text))
                {
                    DialogResult rs = MessageBox.Show("Specified file does not exsist. Do you want to create it?", "Trace Visualizer", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (rs == DialogResult.Cancel) return;
                }

                if (linearRadioBtn.Checked || logRadioBtn.Checked)
                    this.SaveTrace(filePathBox.Text);
                else
                    this.SaveComplexTrace(filePathBox.Text);
                #endregion
            }
        }

        private void SaveTrace(string path)
        {
            FileMode rs;
            // Truncate empties an existing file so that no old lines remain after a shorter trace;
            // Create makes a new one.
            if (File.Exists(path))
                rs = FileMode.Truncate; //すでにファイルが存在していれば上書きする．
            else
                rs = FileMode.Create; //存在していなければ作成する．
            using (Stream stream = File.Open(path, rs))
            using (StreamWriter writer = new StreamWriter(stream))
            {
                double[] truncated = GetTruncatedTrace();
                foreach (double data in truncated)
                {
                    // Each value is written with the current culture's number format.
                    writer.WriteLine(data);
                }
                return;
            }
        }

        private void SaveComplexTrace(string path)
        {
            FileMode rs;
            if (File.Exists(path))
                rs = FileMode.Truncate; //すでにファイルが存在していれば上書きする．
            else
                rs = FileMode.Create; //存在していなければ作成する．
            using (Stream stream = File.Open(path, rs))
            using (StreamWriter writer = new StreamWriter(stream))
            {
                double[] truncated = GetTruncatedTrace();
                for (int i = 0; i < truncated.Length / 2; i++)
                {
                    // Writes one pair per line with the real part first: [1,2,3,4,5] becomes
                    // "1\t2" and "3\t4", dropping the odd last sample.
                    writer.WriteLine(truncated[i * 2].ToString() + "\t" + truncated[i * 2 + 1].ToString());
                }
                return;
            }
        }

        /// <summary>
        /// The declaration order sets the order of the combo box, and the first member, None, is
        /// the default selection; Bartlet maps to Dsp.Bartlett.
        /// </summary>
        enum FftWindowType
        {
            None,
            Bartlet,
            Blackman,
            Hamming,
            Hanning,
            Rectangular
        }
    }
}
