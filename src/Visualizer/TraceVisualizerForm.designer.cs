namespace Visualizer
{
    partial class TraceVisualizerForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TraceVisualizerForm));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.imagTraceVisibleCheck = new System.Windows.Forms.CheckBox();
            this.realTraceVisibleCheck = new System.Windows.Forms.CheckBox();
            this.waveGraph = new Agilent.TMFrameworkInternal.DataVisualization.YGraph();
            this.realYTrace = new Agilent.TMFrameworkInternal.DataVisualization.YTrace(new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Yellow, 1F, System.Drawing.Drawing2D.DashStyle.Solid, true, true), new Agilent.TMFrameworkInternal.DataVisualization.FillBar(System.Drawing.Color.LightBlue, 1, new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Blue, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0D, 1, true), new Agilent.TMFrameworkInternal.DataVisualization.Shape(System.Drawing.Color.LightGreen, Agilent.TMFrameworkInternal.DataVisualization.ShapeStyle.Circle, Agilent.TMFrameworkInternal.DataVisualization.ShapeSize.Large, 1F, false, false, false), true, "Real");
            this.imagYTrace = new Agilent.TMFrameworkInternal.DataVisualization.YTrace(new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Lime, 1F, System.Drawing.Drawing2D.DashStyle.Solid, true, true), new Agilent.TMFrameworkInternal.DataVisualization.FillBar(System.Drawing.Color.Blue, 1, new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Blue, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0D, 1, true), new Agilent.TMFrameworkInternal.DataVisualization.Shape(System.Drawing.Color.MistyRose, Agilent.TMFrameworkInternal.DataVisualization.ShapeStyle.Cross, Agilent.TMFrameworkInternal.DataVisualization.ShapeSize.Large, 1F, false, false, false), true, "Imag");
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.constellationGraph = new Agilent.TMFrameworkInternal.DataVisualization.ComplexGraph();
            this.xyTrace1 = new Agilent.TMFrameworkInternal.DataVisualization.XYTrace(new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Yellow, 1F, System.Drawing.Drawing2D.DashStyle.Solid, true, true), new Agilent.TMFrameworkInternal.DataVisualization.FillBar(System.Drawing.Color.LightBlue, 1, new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Blue, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0D, 1, true), new Agilent.TMFrameworkInternal.DataVisualization.Shape(System.Drawing.Color.LightGreen, Agilent.TMFrameworkInternal.DataVisualization.ShapeStyle.Circle, Agilent.TMFrameworkInternal.DataVisualization.ShapeSize.Large, 1F, false, false, false), true, "Trace1");
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.fftWindowBox = new System.Windows.Forms.ComboBox();
            this.samplingFreqUpDown = new System.Windows.Forms.NumericUpDown();
            this.startFreqUpDown = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.correctionUpDown = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.fftBtn = new System.Windows.Forms.Button();
            this.fftGraph = new Agilent.TMFrameworkInternal.DataVisualization.XYGraph();
            this.xyTrace2 = new Agilent.TMFrameworkInternal.DataVisualization.XYTrace(new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Lime, 1F, System.Drawing.Drawing2D.DashStyle.Solid, true, true), new Agilent.TMFrameworkInternal.DataVisualization.FillBar(System.Drawing.Color.LightBlue, 1, new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Blue, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0D, 1, true), new Agilent.TMFrameworkInternal.DataVisualization.Shape(System.Drawing.Color.LightGreen, Agilent.TMFrameworkInternal.DataVisualization.ShapeStyle.Circle, Agilent.TMFrameworkInternal.DataVisualization.ShapeSize.Large, 1F, false, false, false), true, "Trace1");
            this.linearRadioBtn = new System.Windows.Forms.RadioButton();
            this.logRadioBtn = new System.Windows.Forms.RadioButton();
            this.complexRadioBtn = new System.Windows.Forms.RadioButton();
            this.traceLengthUpDown = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.updateBtn = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.filePathBox = new System.Windows.Forms.TextBox();
            this.saveOrBrowseButton = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.samplingFreqUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startFreqUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.correctionUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.traceLengthUpDown)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Location = new System.Drawing.Point(13, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(336, 336);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.imagTraceVisibleCheck);
            this.tabPage1.Controls.Add(this.realTraceVisibleCheck);
            this.tabPage1.Controls.Add(this.waveGraph);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(328, 310);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Waveform";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // imagTraceVisibleCheck
            // 
            this.imagTraceVisibleCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.imagTraceVisibleCheck.AutoSize = true;
            this.imagTraceVisibleCheck.Checked = true;
            this.imagTraceVisibleCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.imagTraceVisibleCheck.Location = new System.Drawing.Point(274, 290);
            this.imagTraceVisibleCheck.Name = "imagTraceVisibleCheck";
            this.imagTraceVisibleCheck.Size = new System.Drawing.Size(49, 17);
            this.imagTraceVisibleCheck.TabIndex = 2;
            this.imagTraceVisibleCheck.Text = "Imag";
            this.imagTraceVisibleCheck.UseVisualStyleBackColor = true;
            this.imagTraceVisibleCheck.Visible = false;
            this.imagTraceVisibleCheck.CheckedChanged += new System.EventHandler(this.imagTraceVisibleCheck_CheckedChanged);
            // 
            // realTraceVisibleCheck
            // 
            this.realTraceVisibleCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.realTraceVisibleCheck.AutoSize = true;
            this.realTraceVisibleCheck.Checked = true;
            this.realTraceVisibleCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.realTraceVisibleCheck.Location = new System.Drawing.Point(220, 290);
            this.realTraceVisibleCheck.Name = "realTraceVisibleCheck";
            this.realTraceVisibleCheck.Size = new System.Drawing.Size(48, 17);
            this.realTraceVisibleCheck.TabIndex = 1;
            this.realTraceVisibleCheck.Text = "Real";
            this.realTraceVisibleCheck.UseVisualStyleBackColor = true;
            this.realTraceVisibleCheck.Visible = false;
            this.realTraceVisibleCheck.CheckedChanged += new System.EventHandler(this.realTraceVisibleCheck_CheckedChanged);
            // 
            // waveGraph
            // 
            this.waveGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.waveGraph.DefaultMarkers.AddRange(new BriroDor.Graph.DrawEngine.Marker[] {
            new BriroDor.Graph.DrawEngine.Marker(new Agilent.TMFrameworkInternal.DataVisualization.Shape(System.Drawing.Color.Red, Agilent.TMFrameworkInternal.DataVisualization.ShapeStyle.Diamond, Agilent.TMFrameworkInternal.DataVisualization.ShapeSize.Small, 3F, true, true, false), new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), true, "G", "", "A4", "", "Mkr1")});
            this.waveGraph.Location = new System.Drawing.Point(3, 3);
            this.waveGraph.MarginLeft = 50;
            this.waveGraph.MarginTop = 46;
            this.waveGraph.MarkerDisplay.Border = new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false);
            this.waveGraph.MarkerDisplay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.waveGraph.MarkerDisplay.Location = new System.Drawing.Point(3, 2);
            this.waveGraph.MarkerDisplay.Size = new System.Drawing.Size(288, 28);
            this.waveGraph.MarkerDisplay.Visible = true;
            this.waveGraph.Name = "waveGraph";
            this.waveGraph.PlotArea.Border = new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.WhiteSmoke, 1F, System.Drawing.Drawing2D.DashStyle.Solid, true, false);
            this.waveGraph.Size = new System.Drawing.Size(322, 289);
            this.waveGraph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.waveGraph.TabIndex = 0;
            this.waveGraph.Title.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.waveGraph.Title.ForeColor = System.Drawing.Color.Black;
            this.waveGraph.Title.Location = new System.Drawing.Point(50, 27);
            this.waveGraph.Title.Position = System.Drawing.ContentAlignment.MiddleCenter;
            this.waveGraph.Title.Size = new System.Drawing.Size(34, 15);
            this.waveGraph.Title.Text = "Wave";
            this.waveGraph.TraceLegend.Border = new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false);
            this.waveGraph.TraceLegend.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.waveGraph.TraceLegend.Location = new System.Drawing.Point(8, 74);
            this.waveGraph.TraceLegend.Size = new System.Drawing.Size(93, 170);
            this.waveGraph.Traces.AddRange(new Agilent.TMFrameworkInternal.DataVisualization.YTrace[] {
            this.realYTrace,
            this.imagYTrace});
            this.waveGraph.XAxis.AutomaticScaling = true;
            this.waveGraph.XAxis.Caption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.waveGraph.XAxis.Caption.ForeColor = System.Drawing.Color.Black;
            this.waveGraph.XAxis.Caption.Location = new System.Drawing.Point(162, 272);
            this.waveGraph.XAxis.Caption.Position = System.Drawing.ContentAlignment.BottomCenter;
            this.waveGraph.XAxis.Caption.Size = new System.Drawing.Size(27, 13);
            this.waveGraph.XAxis.Caption.Text = "Index";
            this.waveGraph.XAxis.Color = System.Drawing.Color.Silver;
            this.waveGraph.XAxis.MajorTickSpacing = 10;
            this.waveGraph.XAxis.TickLabels.Color = System.Drawing.SystemColors.ControlText;
            this.waveGraph.XAxis.TickLabels.Format = "G";
            this.waveGraph.YAxis.AutomaticScaling = true;
            this.waveGraph.YAxis.Caption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.waveGraph.YAxis.Caption.ForeColor = System.Drawing.Color.Black;
            this.waveGraph.YAxis.Caption.Location = new System.Drawing.Point(16, 117);
            this.waveGraph.YAxis.Caption.Position = System.Drawing.ContentAlignment.MiddleCenter;
            this.waveGraph.YAxis.Caption.Size = new System.Drawing.Size(0, 0);
            this.waveGraph.YAxis.Caption.Text = "";
            this.waveGraph.YAxis.Caption.Vertical = true;
            this.waveGraph.YAxis.Color = System.Drawing.Color.Silver;
            this.waveGraph.YAxis.TickLabels.Color = System.Drawing.SystemColors.ControlText;
            // 
            // realYTrace
            // 
            this.realYTrace.DisplayName = "Real";
            this.realYTrace.FillBarStyle = new Agilent.TMFrameworkInternal.DataVisualization.FillBar(System.Drawing.Color.LightBlue, 1, new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Blue, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0D, 1, true);
            this.realYTrace.Line = new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Yellow, 1F, System.Drawing.Drawing2D.DashStyle.Solid, true, true);
            // 
            // realYTrace.Markers
            // 
            this.realYTrace.Markers.AddRange(new BriroDor.Graph.DrawEngine.Marker[] {
            new BriroDor.Graph.DrawEngine.Marker(new Agilent.TMFrameworkInternal.DataVisualization.Shape(System.Drawing.Color.Red, Agilent.TMFrameworkInternal.DataVisualization.ShapeStyle.Diamond, Agilent.TMFrameworkInternal.DataVisualization.ShapeSize.Small, 3F, true, true, false), new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), true, "G", "", "A4", "", "Mkr1")});
            this.realYTrace.Points = new Agilent.TMFrameworkInternal.DataVisualization.Shape(System.Drawing.Color.LightGreen, Agilent.TMFrameworkInternal.DataVisualization.ShapeStyle.Circle, Agilent.TMFrameworkInternal.DataVisualization.ShapeSize.Large, 1F, false, false, false);
            // 
            // imagYTrace
            // 
            this.imagYTrace.DisplayName = "Imag";
            this.imagYTrace.FillBarStyle = new Agilent.TMFrameworkInternal.DataVisualization.FillBar(System.Drawing.Color.Blue, 1, new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Blue, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0D, 1, true);
            this.imagYTrace.Line = new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Lime, 1F, System.Drawing.Drawing2D.DashStyle.Solid, true, true);
            // 
            // imagYTrace.Markers
            // 
            this.imagYTrace.Markers.AddRange(new BriroDor.Graph.DrawEngine.Marker[] {
            new BriroDor.Graph.DrawEngine.Marker(new Agilent.TMFrameworkInternal.DataVisualization.Shape(System.Drawing.Color.Blue, Agilent.TMFrameworkInternal.DataVisualization.ShapeStyle.Diamond, Agilent.TMFrameworkInternal.DataVisualization.ShapeSize.Small, 3F, true, true, false), new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), true, "G", "", "A4", "", "Mkr1")});
            this.imagYTrace.Points = new Agilent.TMFrameworkInternal.DataVisualization.Shape(System.Drawing.Color.MistyRose, Agilent.TMFrameworkInternal.DataVisualization.ShapeStyle.Cross, Agilent.TMFrameworkInternal.DataVisualization.ShapeSize.Large, 1F, false, false, false);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.constellationGraph);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(328, 297);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Constellation";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // constellationGraph
            // 
            this.constellationGraph.DefaultMarkers.AddRange(new BriroDor.Graph.DrawEngine.Marker[] {
            new BriroDor.Graph.DrawEngine.Marker(new Agilent.TMFrameworkInternal.DataVisualization.Shape(System.Drawing.Color.Red, Agilent.TMFrameworkInternal.DataVisualization.ShapeStyle.Diamond, Agilent.TMFrameworkInternal.DataVisualization.ShapeSize.Small, 3F, true, true, false), new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), true, "A4", "", "A4", "", "Mkr1"),
            new BriroDor.Graph.DrawEngine.Marker(new Agilent.TMFrameworkInternal.DataVisualization.Shape(System.Drawing.Color.Blue, Agilent.TMFrameworkInternal.DataVisualization.ShapeStyle.Diamond, Agilent.TMFrameworkInternal.DataVisualization.ShapeSize.Small, 3F, true, true, false), new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), true, "A4", "", "A4", "", "Mkr2")});
            this.constellationGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.constellationGraph.Location = new System.Drawing.Point(3, 3);
            this.constellationGraph.MarginLeft = 50;
            this.constellationGraph.MarginTop = 46;
            this.constellationGraph.MarkerDisplay.Border = new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false);
            this.constellationGraph.MarkerDisplay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.constellationGraph.MarkerDisplay.Location = new System.Drawing.Point(3, 2);
            this.constellationGraph.MarkerDisplay.Size = new System.Drawing.Size(288, 28);
            this.constellationGraph.MarkerDisplay.Visible = true;
            this.constellationGraph.Name = "constellationGraph";
            this.constellationGraph.PlotArea.Border = new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.WhiteSmoke, 1F, System.Drawing.Drawing2D.DashStyle.Solid, true, false);
            this.constellationGraph.Size = new System.Drawing.Size(322, 291);
            this.constellationGraph.TabIndex = 0;
            this.constellationGraph.Title.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.constellationGraph.Title.ForeColor = System.Drawing.Color.Black;
            this.constellationGraph.Title.Location = new System.Drawing.Point(50, 27);
            this.constellationGraph.Title.Position = System.Drawing.ContentAlignment.MiddleCenter;
            this.constellationGraph.Title.Size = new System.Drawing.Size(80, 15);
            this.constellationGraph.Title.Text = "Constellation";
            this.constellationGraph.TraceLegend.Border = new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false);
            this.constellationGraph.TraceLegend.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.constellationGraph.TraceLegend.Location = new System.Drawing.Point(8, 74);
            this.constellationGraph.TraceLegend.Size = new System.Drawing.Size(93, 172);
            this.constellationGraph.Traces.AddRange(new Agilent.TMFrameworkInternal.DataVisualization.XYTrace[] {
            this.xyTrace1});
            this.constellationGraph.XAxis.AutomaticScaling = true;
            this.constellationGraph.XAxis.Caption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.constellationGraph.XAxis.Caption.ForeColor = System.Drawing.Color.Black;
            this.constellationGraph.XAxis.Caption.Location = new System.Drawing.Point(160, 275);
            this.constellationGraph.XAxis.Caption.Position = System.Drawing.ContentAlignment.BottomCenter;
            this.constellationGraph.XAxis.Caption.Size = new System.Drawing.Size(22, 13);
            this.constellationGraph.XAxis.Caption.Text = "Real";
            this.constellationGraph.XAxis.Color = System.Drawing.Color.Silver;
            this.constellationGraph.XAxis.TickLabels.Color = System.Drawing.SystemColors.ControlText;
            this.constellationGraph.XAxis.TickLabels.TicksPerLabel = 2;
            this.constellationGraph.YAxis.AutomaticScaling = true;
            this.constellationGraph.YAxis.Caption.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.constellationGraph.YAxis.Caption.ForeColor = System.Drawing.Color.Black;
            this.constellationGraph.YAxis.Caption.Location = new System.Drawing.Point(3, 147);
            this.constellationGraph.YAxis.Caption.Position = System.Drawing.ContentAlignment.MiddleCenter;
            this.constellationGraph.YAxis.Caption.Size = new System.Drawing.Size(13, 24);
            this.constellationGraph.YAxis.Caption.Text = "Imag";
            this.constellationGraph.YAxis.Caption.Vertical = true;
            this.constellationGraph.YAxis.Color = System.Drawing.Color.Silver;
            this.constellationGraph.YAxis.TickLabels.Color = System.Drawing.SystemColors.ControlText;
            // 
            // xyTrace1
            // 
            this.xyTrace1.FillBarStyle = new Agilent.TMFrameworkInternal.DataVisualization.FillBar(System.Drawing.Color.LightBlue, 1, new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Blue, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0D, 1, true);
            this.xyTrace1.Line = new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Yellow, 1F, System.Drawing.Drawing2D.DashStyle.Solid, true, true);
            // 
            // xyTrace1.Markers
            // 
            this.xyTrace1.Markers.AddRange(new BriroDor.Graph.DrawEngine.Marker[] {
            new BriroDor.Graph.DrawEngine.Marker(new Agilent.TMFrameworkInternal.DataVisualization.Shape(System.Drawing.Color.Red, Agilent.TMFrameworkInternal.DataVisualization.ShapeStyle.Diamond, Agilent.TMFrameworkInternal.DataVisualization.ShapeSize.Small, 3F, true, true, false), new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), true, "A4", "", "A4", "", "Mkr1"),
            new BriroDor.Graph.DrawEngine.Marker(new Agilent.TMFrameworkInternal.DataVisualization.Shape(System.Drawing.Color.Blue, Agilent.TMFrameworkInternal.DataVisualization.ShapeStyle.Diamond, Agilent.TMFrameworkInternal.DataVisualization.ShapeSize.Small, 3F, true, true, false), new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), true, "A4", "", "A4", "", "Mkr2")});
            this.xyTrace1.Points = new Agilent.TMFrameworkInternal.DataVisualization.Shape(System.Drawing.Color.LightGreen, Agilent.TMFrameworkInternal.DataVisualization.ShapeStyle.Circle, Agilent.TMFrameworkInternal.DataVisualization.ShapeSize.Large, 1F, false, false, false);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.propertyGrid1);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(328, 297);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Numeric";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid1.Location = new System.Drawing.Point(3, 3);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(322, 291);
            this.propertyGrid1.TabIndex = 0;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.fftWindowBox);
            this.tabPage4.Controls.Add(this.samplingFreqUpDown);
            this.tabPage4.Controls.Add(this.startFreqUpDown);
            this.tabPage4.Controls.Add(this.label2);
            this.tabPage4.Controls.Add(this.correctionUpDown);
            this.tabPage4.Controls.Add(this.label5);
            this.tabPage4.Controls.Add(this.label4);
            this.tabPage4.Controls.Add(this.label3);
            this.tabPage4.Controls.Add(this.fftBtn);
            this.tabPage4.Controls.Add(this.fftGraph);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(328, 297);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "FFT";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // fftWindowBox
            // 
            this.fftWindowBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.fftWindowBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fftWindowBox.FormattingEnabled = true;
            this.fftWindowBox.Location = new System.Drawing.Point(168, 234);
            this.fftWindowBox.Name = "fftWindowBox";
            this.fftWindowBox.Size = new System.Drawing.Size(82, 21);
            this.fftWindowBox.TabIndex = 2;
            // 
            // samplingFreqUpDown
            // 
            this.samplingFreqUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.samplingFreqUpDown.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.samplingFreqUpDown.Location = new System.Drawing.Point(75, 234);
            this.samplingFreqUpDown.Maximum = new decimal(new int[] {
            1316134912,
            2328,
            0,
            0});
            this.samplingFreqUpDown.Name = "samplingFreqUpDown";
            this.samplingFreqUpDown.Size = new System.Drawing.Size(90, 20);
            this.samplingFreqUpDown.TabIndex = 11;
            this.samplingFreqUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.samplingFreqUpDown.ThousandsSeparator = true;
            this.samplingFreqUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // startFreqUpDown
            // 
            this.startFreqUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.startFreqUpDown.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.startFreqUpDown.Location = new System.Drawing.Point(0, 234);
            this.startFreqUpDown.Maximum = new decimal(new int[] {
            -727379968,
            232,
            0,
            0});
            this.startFreqUpDown.Name = "startFreqUpDown";
            this.startFreqUpDown.Size = new System.Drawing.Size(73, 20);
            this.startFreqUpDown.TabIndex = 10;
            this.startFreqUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.startFreqUpDown.ThousandsSeparator = true;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(170, 220);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Window Shape";
            // 
            // correctionUpDown
            // 
            this.correctionUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.correctionUpDown.Location = new System.Drawing.Point(254, 234);
            this.correctionUpDown.Name = "correctionUpDown";
            this.correctionUpDown.Size = new System.Drawing.Size(68, 20);
            this.correctionUpDown.TabIndex = 12;
            this.correctionUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.correctionUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(251, 220);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(74, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Correction(dB)";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(73, 220);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(93, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Sampling Freq(Hz)\r\n";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(1, 220);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Start Freq(Hz)";
            // 
            // fftBtn
            // 
            this.fftBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.fftBtn.Location = new System.Drawing.Point(258, 259);
            this.fftBtn.Name = "fftBtn";
            this.fftBtn.Size = new System.Drawing.Size(64, 23);
            this.fftBtn.TabIndex = 1;
            this.fftBtn.Text = "FFT";
            this.fftBtn.UseVisualStyleBackColor = true;
            this.fftBtn.Click += new System.EventHandler(this.fftBtn_Click);
            // 
            // fftGraph
            // 
            this.fftGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fftGraph.DefaultMarkers.AddRange(new BriroDor.Graph.DrawEngine.Marker[] {
            new BriroDor.Graph.DrawEngine.Marker(new Agilent.TMFrameworkInternal.DataVisualization.Shape(System.Drawing.Color.Red, Agilent.TMFrameworkInternal.DataVisualization.ShapeStyle.Diamond, Agilent.TMFrameworkInternal.DataVisualization.ShapeSize.Small, 3F, true, true, false), new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), true, "A4", "", "A4", "", "Mkr1")});
            this.fftGraph.Location = new System.Drawing.Point(3, 3);
            this.fftGraph.MarginBottom = 20;
            this.fftGraph.MarginLeft = 50;
            this.fftGraph.MarginTop = 33;
            this.fftGraph.MarkerDisplay.Border = new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false);
            this.fftGraph.MarkerDisplay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.fftGraph.MarkerDisplay.Location = new System.Drawing.Point(3, 2);
            this.fftGraph.MarkerDisplay.Size = new System.Drawing.Size(298, 15);
            this.fftGraph.MarkerDisplay.Visible = true;
            this.fftGraph.Name = "fftGraph";
            this.fftGraph.PlotArea.Border = new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.WhiteSmoke, 1F, System.Drawing.Drawing2D.DashStyle.Solid, true, false);
            this.fftGraph.Size = new System.Drawing.Size(322, 210);
            this.fftGraph.TabIndex = 0;
            this.fftGraph.Title.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.fftGraph.Title.ForeColor = System.Drawing.Color.Black;
            this.fftGraph.Title.Location = new System.Drawing.Point(50, 14);
            this.fftGraph.Title.Position = System.Drawing.ContentAlignment.MiddleCenter;
            this.fftGraph.Title.Size = new System.Drawing.Size(22, 15);
            this.fftGraph.Title.Text = "FFT";
            this.fftGraph.TraceLegend.Border = new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false);
            this.fftGraph.TraceLegend.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.fftGraph.TraceLegend.Location = new System.Drawing.Point(8, 61);
            this.fftGraph.TraceLegend.Size = new System.Drawing.Size(93, 114);
            this.fftGraph.Traces.AddRange(new Agilent.TMFrameworkInternal.DataVisualization.XYTrace[] {
            this.xyTrace2});
            this.fftGraph.XAxis.AutomaticScaling = true;
            this.fftGraph.XAxis.Caption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.fftGraph.XAxis.Caption.ForeColor = System.Drawing.Color.Black;
            this.fftGraph.XAxis.Caption.Location = new System.Drawing.Point(155, 204);
            this.fftGraph.XAxis.Caption.Position = System.Drawing.ContentAlignment.MiddleCenter;
            this.fftGraph.XAxis.Caption.Size = new System.Drawing.Size(28, 13);
            this.fftGraph.XAxis.Caption.Text = "XAxis";
            this.fftGraph.XAxis.Caption.Visible = false;
            this.fftGraph.XAxis.Color = System.Drawing.Color.Silver;
            this.fftGraph.XAxis.TickLabels.Color = System.Drawing.SystemColors.ControlText;
            this.fftGraph.XAxis.TickLabels.TicksPerLabel = 3;
            this.fftGraph.XAxis.TickLabels.Units = "Hz";
            this.fftGraph.YAxis.AutomaticScaling = true;
            this.fftGraph.YAxis.Caption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.fftGraph.YAxis.Caption.ForeColor = System.Drawing.Color.Black;
            this.fftGraph.YAxis.Caption.Location = new System.Drawing.Point(3, 95);
            this.fftGraph.YAxis.Caption.Position = System.Drawing.ContentAlignment.MiddleCenter;
            this.fftGraph.YAxis.Caption.Size = new System.Drawing.Size(13, 28);
            this.fftGraph.YAxis.Caption.Text = "YAxis";
            this.fftGraph.YAxis.Caption.Vertical = true;
            this.fftGraph.YAxis.Caption.Visible = false;
            this.fftGraph.YAxis.Color = System.Drawing.Color.Silver;
            this.fftGraph.YAxis.TickLabels.Color = System.Drawing.SystemColors.ControlText;
            // 
            // xyTrace2
            // 
            this.xyTrace2.FillBarStyle = new Agilent.TMFrameworkInternal.DataVisualization.FillBar(System.Drawing.Color.LightBlue, 1, new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Blue, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0D, 1, true);
            this.xyTrace2.Line = new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Lime, 1F, System.Drawing.Drawing2D.DashStyle.Solid, true, true);
            // 
            // xyTrace2.Markers
            // 
            this.xyTrace2.Markers.AddRange(new BriroDor.Graph.DrawEngine.Marker[] {
            new BriroDor.Graph.DrawEngine.Marker(new Agilent.TMFrameworkInternal.DataVisualization.Shape(System.Drawing.Color.Red, Agilent.TMFrameworkInternal.DataVisualization.ShapeStyle.Diamond, Agilent.TMFrameworkInternal.DataVisualization.ShapeSize.Small, 3F, true, true, false), new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), new Agilent.TMFrameworkInternal.DataVisualization.Line(System.Drawing.Color.Silver, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), true, "A4", "", "A4", "", "Mkr1")});
            this.xyTrace2.Points = new Agilent.TMFrameworkInternal.DataVisualization.Shape(System.Drawing.Color.LightGreen, Agilent.TMFrameworkInternal.DataVisualization.ShapeStyle.Circle, Agilent.TMFrameworkInternal.DataVisualization.ShapeSize.Large, 1F, false, false, false);
            // 
            // linearRadioBtn
            // 
            this.linearRadioBtn.AutoSize = true;
            this.linearRadioBtn.Checked = true;
            this.linearRadioBtn.Location = new System.Drawing.Point(6, 19);
            this.linearRadioBtn.Name = "linearRadioBtn";
            this.linearRadioBtn.Size = new System.Drawing.Size(54, 17);
            this.linearRadioBtn.TabIndex = 1;
            this.linearRadioBtn.TabStop = true;
            this.linearRadioBtn.Text = "Linear";
            this.linearRadioBtn.UseVisualStyleBackColor = true;
            // 
            // logRadioBtn
            // 
            this.logRadioBtn.AutoSize = true;
            this.logRadioBtn.Location = new System.Drawing.Point(64, 19);
            this.logRadioBtn.Name = "logRadioBtn";
            this.logRadioBtn.Size = new System.Drawing.Size(43, 17);
            this.logRadioBtn.TabIndex = 2;
            this.logRadioBtn.Text = "Log";
            this.logRadioBtn.UseVisualStyleBackColor = true;
            // 
            // complexRadioBtn
            // 
            this.complexRadioBtn.AutoSize = true;
            this.complexRadioBtn.Location = new System.Drawing.Point(112, 19);
            this.complexRadioBtn.Name = "complexRadioBtn";
            this.complexRadioBtn.Size = new System.Drawing.Size(65, 17);
            this.complexRadioBtn.TabIndex = 3;
            this.complexRadioBtn.Text = "Complex";
            this.complexRadioBtn.UseVisualStyleBackColor = true;
            this.complexRadioBtn.CheckedChanged += new System.EventHandler(this.complexRadioBtn_CheckedChanged);
            // 
            // traceLengthUpDown
            // 
            this.traceLengthUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.traceLengthUpDown.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.traceLengthUpDown.Location = new System.Drawing.Point(205, 373);
            this.traceLengthUpDown.Maximum = new decimal(new int[] {
            1569325055,
            23283064,
            0,
            0});
            this.traceLengthUpDown.Name = "traceLengthUpDown";
            this.traceLengthUpDown.Size = new System.Drawing.Size(65, 20);
            this.traceLengthUpDown.TabIndex = 4;
            this.traceLengthUpDown.ThousandsSeparator = true;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(204, 359);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Valid Length";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.linearRadioBtn);
            this.groupBox1.Controls.Add(this.logRadioBtn);
            this.groupBox1.Controls.Add(this.complexRadioBtn);
            this.groupBox1.Location = new System.Drawing.Point(16, 354);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(183, 41);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Trace Type";
            // 
            // updateBtn
            // 
            this.updateBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.updateBtn.Location = new System.Drawing.Point(275, 370);
            this.updateBtn.Name = "updateBtn";
            this.updateBtn.Size = new System.Drawing.Size(75, 23);
            this.updateBtn.TabIndex = 7;
            this.updateBtn.Text = "Update";
            this.updateBtn.UseVisualStyleBackColor = true;
            this.updateBtn.Click += new System.EventHandler(this.updateBtn_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.filePathBox);
            this.groupBox2.Controls.Add(this.saveOrBrowseButton);
            this.groupBox2.Location = new System.Drawing.Point(13, 399);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(337, 63);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Save Trace";
            // 
            // filePathBox
            // 
            this.filePathBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.filePathBox.Location = new System.Drawing.Point(5, 13);
            this.filePathBox.Name = "filePathBox";
            this.filePathBox.Size = new System.Drawing.Size(329, 20);
            this.filePathBox.TabIndex = 2;
            this.filePathBox.Text = "C:\\trace1.txt";
            // 
            // saveOrBrowseButton
            // 
            this.saveOrBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveOrBrowseButton.Location = new System.Drawing.Point(259, 37);
            this.saveOrBrowseButton.Name = "saveOrBrowseButton";
            this.saveOrBrowseButton.Size = new System.Drawing.Size(75, 23);
            this.saveOrBrowseButton.TabIndex = 0;
            this.saveOrBrowseButton.Text = "Save";
            this.saveOrBrowseButton.UseVisualStyleBackColor = true;
            this.saveOrBrowseButton.Click += new System.EventHandler(this.saveOrBrowseButton_Click);
            // 
            // TraceVisualizerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(361, 467);
            this.Controls.Add(this.traceLengthUpDown);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.updateBtn);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(369, 404);
            this.Name = "TraceVisualizerForm";
            this.Text = "Trace Visualizer";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.TraceVisualizerForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.samplingFreqUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startFreqUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.correctionUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.traceLengthUpDown)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private Agilent.TMFrameworkInternal.DataVisualization.ComplexGraph constellationGraph;
        private Agilent.TMFrameworkInternal.DataVisualization.YGraph waveGraph;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private Agilent.TMFrameworkInternal.DataVisualization.XYGraph fftGraph;
        private System.Windows.Forms.RadioButton linearRadioBtn;
        private System.Windows.Forms.RadioButton logRadioBtn;
        private System.Windows.Forms.RadioButton complexRadioBtn;
        private System.Windows.Forms.NumericUpDown traceLengthUpDown;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button updateBtn;
        private Agilent.TMFrameworkInternal.DataVisualization.YTrace realYTrace;
        private Agilent.TMFrameworkInternal.DataVisualization.YTrace imagYTrace;
        private Agilent.TMFrameworkInternal.DataVisualization.XYTrace xyTrace1;
        private System.Windows.Forms.ComboBox fftWindowBox;
        private System.Windows.Forms.Button fftBtn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private Agilent.TMFrameworkInternal.DataVisualization.XYTrace xyTrace2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown startFreqUpDown;
        private System.Windows.Forms.NumericUpDown samplingFreqUpDown;
        private System.Windows.Forms.NumericUpDown correctionUpDown;
        private System.Windows.Forms.CheckBox realTraceVisibleCheck;
        private System.Windows.Forms.CheckBox imagTraceVisibleCheck;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox filePathBox;
        private System.Windows.Forms.Button saveOrBrowseButton;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
    }
}
