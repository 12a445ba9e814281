namespace DTXGC
{
	partial class Form1
	{
		private System.ComponentModel.IContainer components = null;
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナーで生成されたコード

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ColumnCutNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnEncodeCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.ColumnEncodeNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnEncodeFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnEncodeState = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.timerRedraw = new System.Windows.Forms.Timer(this.components);
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageGC = new System.Windows.Forms.TabPage();
			this.tabPageDTXA = new System.Windows.Forms.TabPage();
			this.tabPageOggEncode = new System.Windows.Forms.TabPage();
			this.tabPageMiniTool = new System.Windows.Forms.TabPage();
			this.tabPageLog = new System.Windows.Forms.TabPage();
			this.buttonSelectWave = new System.Windows.Forms.Button();
			this.textBoxPathWav = new System.Windows.Forms.TextBox();
			this.buttonSelectMidi = new System.Windows.Forms.Button();
			this.textBoxPathMidi = new System.Windows.Forms.TextBox();
			this.pictureBoxGC = new System.Windows.Forms.PictureBox();
			this.hScrollBarWave = new System.Windows.Forms.HScrollBar();
			this.labelTrack = new System.Windows.Forms.Label();
			this.comboBoxTrack = new System.Windows.Forms.ComboBox();
			this.dataGridViewCutList = new System.Windows.Forms.DataGridView();
			this.labelShift = new System.Windows.Forms.Label();
			this.numericUpDownShift = new System.Windows.Forms.NumericUpDown();
			this.labelTrimTail = new System.Windows.Forms.Label();
			this.numericUpDownTrimTail = new System.Windows.Forms.NumericUpDown();
			this.labelFadeIn = new System.Windows.Forms.Label();
			this.numericUpDownFadeIn = new System.Windows.Forms.NumericUpDown();
			this.labelFadeOut = new System.Windows.Forms.Label();
			this.numericUpDownFadeOut = new System.Windows.Forms.NumericUpDown();
			this.labelSpace = new System.Windows.Forms.Label();
			this.numericUpDownSpace = new System.Windows.Forms.NumericUpDown();
			this.labelPrefix = new System.Windows.Forms.Label();
			this.textBoxPrefix = new System.Windows.Forms.TextBox();
			this.labelOutputExt = new System.Windows.Forms.Label();
			this.comboBoxOutputExt = new System.Windows.Forms.ComboBox();
			this.labelTargetBitrate = new System.Windows.Forms.Label();
			this.comboBoxTargetBitrate = new System.Windows.Forms.ComboBox();
			this.buttonOutputWave = new System.Windows.Forms.Button();
			this.buttonOutputWaveOne = new System.Windows.Forms.Button();
			this.labelDTXWAVStart = new System.Windows.Forms.Label();
			this.textBoxDTXWAVStart = new System.Windows.Forms.TextBox();
			this.labelDTXWAVEnd = new System.Windows.Forms.Label();
			this.textBoxDTXWAVEnd = new System.Windows.Forms.TextBox();
			this.labelDTXLane = new System.Windows.Forms.Label();
			this.comboBoxDTXLane = new System.Windows.Forms.ComboBox();
			this.labelDTXWAVExt = new System.Windows.Forms.Label();
			this.comboBoxDTXWAVExt = new System.Windows.Forms.ComboBox();
			this.checkBoxOutputTimeSignatures = new System.Windows.Forms.CheckBox();
			this.labelOmake = new System.Windows.Forms.Label();
			this.comboBoxOmake = new System.Windows.Forms.ComboBox();
			this.buttonOutputDTX = new System.Windows.Forms.Button();
			this.buttonSelectDTX = new System.Windows.Forms.Button();
			this.textBoxPathDTX = new System.Windows.Forms.TextBox();
			this.pictureBoxDTXA = new System.Windows.Forms.PictureBox();
			this.vScrollBarDTXA = new System.Windows.Forms.VScrollBar();
			this.textBoxCommon2 = new System.Windows.Forms.TextBox();
			this.buttonAddWaveFile = new System.Windows.Forms.Button();
			this.buttonAddWaveFolder = new System.Windows.Forms.Button();
			this.buttonClearEncodeList = new System.Windows.Forms.Button();
			this.buttonClearEncodeListSelected = new System.Windows.Forms.Button();
			this.labelOggEncodeTargetBitrate = new System.Windows.Forms.Label();
			this.comboBoxOggEncodeTargetBitrate = new System.Windows.Forms.ComboBox();
			this.buttonOggEncodeOnList = new System.Windows.Forms.Button();
			this.labelOggEncode = new System.Windows.Forms.Label();
			this.dataGridViewEncodeList = new System.Windows.Forms.DataGridView();
			this.buttonDeleteScoreFile = new System.Windows.Forms.Button();
			this.textBoxCommon = new System.Windows.Forms.TextBox();
			this.progressBarCommon = new System.Windows.Forms.ProgressBar();
			this.labelProgressCommon = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxGC)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewCutList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownShift)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTrimTail)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownFadeIn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownFadeOut)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSpace)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDTXA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewEncodeList)).BeginInit();
			this.SuspendLayout();
			//
			// ColumnCutNumber
			//
			this.ColumnCutNumber.HeaderText = "No";
			this.ColumnCutNumber.Name = "ColumnCutNumber";
			this.ColumnCutNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			//
			// ColumnEncodeCheck
			//
			this.ColumnEncodeCheck.HeaderText = "";
			this.ColumnEncodeCheck.Name = "ColumnEncodeCheck";
			this.ColumnEncodeCheck.Width = 30;
			//
			// ColumnEncodeNumber
			//
			this.ColumnEncodeNumber.HeaderText = "No";
			this.ColumnEncodeNumber.Name = "ColumnEncodeNumber";
			this.ColumnEncodeNumber.Width = 50;
			this.ColumnEncodeNumber.ReadOnly = true;
			//
			// ColumnEncodeFile
			//
			this.ColumnEncodeFile.HeaderText = "ファイル";
			this.ColumnEncodeFile.Name = "ColumnEncodeFile";
			this.ColumnEncodeFile.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.ColumnEncodeFile.ReadOnly = true;
			//
			// ColumnEncodeState
			//
			this.ColumnEncodeState.HeaderText = "状態";
			this.ColumnEncodeState.Name = "ColumnEncodeState";
			this.ColumnEncodeState.ReadOnly = true;
			//
			// openFileDialog
			//
			//
			// saveFileDialog
			//
			this.saveFileDialog.Filter = "DTXファイル|*.dtx|すべてのファイル|*.*";
			this.saveFileDialog.DefaultExt = "dtx";
			//
			// folderBrowserDialog
			//
			//
			// timerRedraw
			//
			this.timerRedraw.Interval = 30;
			this.timerRedraw.Tick += new System.EventHandler(this.timerRedraw_Tick);
			//
			// tabControl
			//
			this.tabControl.Controls.Add(this.tabPageGC);
			this.tabControl.Controls.Add(this.tabPageDTXA);
			this.tabControl.Controls.Add(this.tabPageOggEncode);
			this.tabControl.Controls.Add(this.tabPageMiniTool);
			this.tabControl.Controls.Add(this.tabPageLog);
			this.tabControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Size = new System.Drawing.Size(900, 560);
			this.tabControl.Name = "tabControl";
			//
			// tabPageGC
			//
			this.tabPageGC.Controls.Add(this.buttonSelectWave);
			this.tabPageGC.Controls.Add(this.textBoxPathWav);
			this.tabPageGC.Controls.Add(this.buttonSelectMidi);
			this.tabPageGC.Controls.Add(this.textBoxPathMidi);
			this.tabPageGC.Controls.Add(this.pictureBoxGC);
			this.tabPageGC.Controls.Add(this.hScrollBarWave);
			this.tabPageGC.Controls.Add(this.labelTrack);
			this.tabPageGC.Controls.Add(this.comboBoxTrack);
			this.tabPageGC.Controls.Add(this.dataGridViewCutList);
			this.tabPageGC.Controls.Add(this.labelShift);
			this.tabPageGC.Controls.Add(this.numericUpDownShift);
			this.tabPageGC.Controls.Add(this.labelTrimTail);
			this.tabPageGC.Controls.Add(this.numericUpDownTrimTail);
			this.tabPageGC.Controls.Add(this.labelFadeIn);
			this.tabPageGC.Controls.Add(this.numericUpDownFadeIn);
			this.tabPageGC.Controls.Add(this.labelFadeOut);
			this.tabPageGC.Controls.Add(this.numericUpDownFadeOut);
			this.tabPageGC.Controls.Add(this.labelSpace);
			this.tabPageGC.Controls.Add(this.numericUpDownSpace);
			this.tabPageGC.Controls.Add(this.labelPrefix);
			this.tabPageGC.Controls.Add(this.textBoxPrefix);
			this.tabPageGC.Controls.Add(this.labelOutputExt);
			this.tabPageGC.Controls.Add(this.comboBoxOutputExt);
			this.tabPageGC.Controls.Add(this.labelTargetBitrate);
			this.tabPageGC.Controls.Add(this.comboBoxTargetBitrate);
			this.tabPageGC.Controls.Add(this.buttonOutputWave);
			this.tabPageGC.Controls.Add(this.buttonOutputWaveOne);
			this.tabPageGC.Controls.Add(this.labelDTXWAVStart);
			this.tabPageGC.Controls.Add(this.textBoxDTXWAVStart);
			this.tabPageGC.Controls.Add(this.labelDTXWAVEnd);
			this.tabPageGC.Controls.Add(this.textBoxDTXWAVEnd);
			this.tabPageGC.Controls.Add(this.labelDTXLane);
			this.tabPageGC.Controls.Add(this.comboBoxDTXLane);
			this.tabPageGC.Controls.Add(this.labelDTXWAVExt);
			this.tabPageGC.Controls.Add(this.comboBoxDTXWAVExt);
			this.tabPageGC.Controls.Add(this.checkBoxOutputTimeSignatures);
			this.tabPageGC.Controls.Add(this.labelOmake);
			this.tabPageGC.Controls.Add(this.comboBoxOmake);
			this.tabPageGC.Controls.Add(this.buttonOutputDTX);
			this.tabPageGC.Text = "ギターカッター";
			this.tabPageGC.UseVisualStyleBackColor = true;
			this.tabPageGC.Name = "tabPageGC";
			//
			// tabPageDTXA
			//
			this.tabPageDTXA.Controls.Add(this.buttonSelectDTX);
			this.tabPageDTXA.Controls.Add(this.textBoxPathDTX);
			this.tabPageDTXA.Controls.Add(this.pictureBoxDTXA);
			this.tabPageDTXA.Controls.Add(this.vScrollBarDTXA);
			this.tabPageDTXA.Controls.Add(this.textBoxCommon2);
			this.tabPageDTXA.Text = "DTX解析";
			this.tabPageDTXA.UseVisualStyleBackColor = true;
			this.tabPageDTXA.Name = "tabPageDTXA";
			//
			// tabPageOggEncode
			//
			this.tabPageOggEncode.Controls.Add(this.buttonAddWaveFile);
			this.tabPageOggEncode.Controls.Add(this.buttonAddWaveFolder);
			this.tabPageOggEncode.Controls.Add(this.buttonClearEncodeList);
			this.tabPageOggEncode.Controls.Add(this.buttonClearEncodeListSelected);
			this.tabPageOggEncode.Controls.Add(this.labelOggEncodeTargetBitrate);
			this.tabPageOggEncode.Controls.Add(this.comboBoxOggEncodeTargetBitrate);
			this.tabPageOggEncode.Controls.Add(this.buttonOggEncodeOnList);
			this.tabPageOggEncode.Controls.Add(this.labelOggEncode);
			this.tabPageOggEncode.Controls.Add(this.dataGridViewEncodeList);
			this.tabPageOggEncode.Text = "Ogg変換";
			this.tabPageOggEncode.UseVisualStyleBackColor = true;
			this.tabPageOggEncode.Name = "tabPageOggEncode";
			//
			// tabPageMiniTool
			//
			this.tabPageMiniTool.Controls.Add(this.buttonDeleteScoreFile);
			this.tabPageMiniTool.Text = "ミニツール";
			this.tabPageMiniTool.UseVisualStyleBackColor = true;
			this.tabPageMiniTool.Name = "tabPageMiniTool";
			//
			// tabPageLog
			//
			this.tabPageLog.Controls.Add(this.textBoxCommon);
			this.tabPageLog.Text = "Log";
			this.tabPageLog.UseVisualStyleBackColor = true;
			this.tabPageLog.Name = "tabPageLog";
			//
			// buttonSelectWave
			//
			this.buttonSelectWave.Location = new System.Drawing.Point(8, 6);
			this.buttonSelectWave.Size = new System.Drawing.Size(90, 23);
			this.buttonSelectWave.Text = "WAVE選択";
			this.buttonSelectWave.UseVisualStyleBackColor = true;
			this.buttonSelectWave.Name = "buttonSelectWave";
			this.buttonSelectWave.Click += new System.EventHandler(this.buttonSelectWave_Click);
			//
			// textBoxPathWav
			//
			this.textBoxPathWav.Location = new System.Drawing.Point(104, 8);
			this.textBoxPathWav.Size = new System.Drawing.Size(776, 19);
			this.textBoxPathWav.ReadOnly = true;
			this.textBoxPathWav.Name = "textBoxPathWav";
			//
			// buttonSelectMidi
			//
			this.buttonSelectMidi.Location = new System.Drawing.Point(8, 34);
			this.buttonSelectMidi.Size = new System.Drawing.Size(90, 23);
			this.buttonSelectMidi.Text = "MIDI選択";
			this.buttonSelectMidi.UseVisualStyleBackColor = true;
			this.buttonSelectMidi.Name = "buttonSelectMidi";
			this.buttonSelectMidi.Click += new System.EventHandler(this.buttonSelectMidi_Click);
			//
			// textBoxPathMidi
			//
			this.textBoxPathMidi.Location = new System.Drawing.Point(104, 36);
			this.textBoxPathMidi.Size = new System.Drawing.Size(776, 19);
			this.textBoxPathMidi.ReadOnly = true;
			this.textBoxPathMidi.Name = "textBoxPathMidi";
			//
			// pictureBoxGC
			//
			this.pictureBoxGC.Location = new System.Drawing.Point(8, 64);
			this.pictureBoxGC.Size = new System.Drawing.Size(872, 81);
			this.pictureBoxGC.BackColor = System.Drawing.Color.White;
			this.pictureBoxGC.Name = "pictureBoxGC";
			//
			// hScrollBarWave
			//
			this.hScrollBarWave.Location = new System.Drawing.Point(8, 145);
			this.hScrollBarWave.Size = new System.Drawing.Size(872, 17);
			this.hScrollBarWave.Name = "hScrollBarWave";
			this.hScrollBarWave.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBarWave_Scroll);
			//
			// labelTrack
			//
			this.labelTrack.Location = new System.Drawing.Point(8, 173);
			this.labelTrack.AutoSize = true;
			this.labelTrack.Text = "トラック";
			this.labelTrack.Name = "labelTrack";
			//
			// comboBoxTrack
			//
			this.comboBoxTrack.Location = new System.Drawing.Point(70, 170);
			this.comboBoxTrack.Size = new System.Drawing.Size(300, 20);
			this.comboBoxTrack.Items.AddRange(new object[] {  });
			this.comboBoxTrack.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTrack.Name = "comboBoxTrack";
			this.comboBoxTrack.SelectedIndexChanged += new System.EventHandler(this.comboBoxTrack_SelectedIndexChanged);
			//
			// dataGridViewCutList
			//
			this.dataGridViewCutList.Location = new System.Drawing.Point(8, 198);
			this.dataGridViewCutList.Size = new System.Drawing.Size(160, 330);
			this.dataGridViewCutList.AllowUserToAddRows = false;
			this.dataGridViewCutList.AllowUserToDeleteRows = false;
			this.dataGridViewCutList.ReadOnly = true;
			this.dataGridViewCutList.RowHeadersVisible = false;
			this.dataGridViewCutList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewCutList.MultiSelect = false;
			this.dataGridViewCutList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.ColumnCutNumber });
			this.dataGridViewCutList.Name = "dataGridViewCutList";
			this.dataGridViewCutList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCutList_CellClick);
			//
			// labelShift
			//
			this.labelShift.Location = new System.Drawing.Point(180, 201);
			this.labelShift.AutoSize = true;
			this.labelShift.Text = "ずらし(µs)";
			this.labelShift.Name = "labelShift";
			//
			// numericUpDownShift
			//
			this.numericUpDownShift.Location = new System.Drawing.Point(300, 198);
			this.numericUpDownShift.Size = new System.Drawing.Size(120, 19);
			this.numericUpDownShift.Minimum = new decimal(new int[] { 10000000, 0, 0, -2147483648 });
			this.numericUpDownShift.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
			this.numericUpDownShift.Increment = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numericUpDownShift.ThousandsSeparator = true;
			this.numericUpDownShift.Name = "numericUpDownShift";
			this.numericUpDownShift.ValueChanged += new System.EventHandler(this.numericUpDownShift_ValueChanged);
			//
			// labelTrimTail
			//
			this.labelTrimTail.Location = new System.Drawing.Point(180, 231);
			this.labelTrimTail.AutoSize = true;
			this.labelTrimTail.Text = "末尾カット(µs)";
			this.labelTrimTail.Name = "labelTrimTail";
			//
			// numericUpDownTrimTail
			//
			this.numericUpDownTrimTail.Location = new System.Drawing.Point(300, 228);
			this.numericUpDownTrimTail.Size = new System.Drawing.Size(120, 19);
			this.numericUpDownTrimTail.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
			this.numericUpDownTrimTail.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
			this.numericUpDownTrimTail.Increment = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numericUpDownTrimTail.ThousandsSeparator = true;
			this.numericUpDownTrimTail.Name = "numericUpDownTrimTail";
			//
			// labelFadeIn
			//
			this.labelFadeIn.Location = new System.Drawing.Point(180, 261);
			this.labelFadeIn.AutoSize = true;
			this.labelFadeIn.Text = "フェードイン(µs)";
			this.labelFadeIn.Name = "labelFadeIn";
			//
			// numericUpDownFadeIn
			//
			this.numericUpDownFadeIn.Location = new System.Drawing.Point(300, 258);
			this.numericUpDownFadeIn.Size = new System.Drawing.Size(120, 19);
			this.numericUpDownFadeIn.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
			this.numericUpDownFadeIn.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
			this.numericUpDownFadeIn.Increment = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numericUpDownFadeIn.ThousandsSeparator = true;
			this.numericUpDownFadeIn.Name = "numericUpDownFadeIn";
			//
			// labelFadeOut
			//
			this.labelFadeOut.Location = new System.Drawing.Point(180, 291);
			this.labelFadeOut.AutoSize = true;
			this.labelFadeOut.Text = "フェードアウト(µs)";
			this.labelFadeOut.Name = "labelFadeOut";
			//
			// numericUpDownFadeOut
			//
			this.numericUpDownFadeOut.Location = new System.Drawing.Point(300, 288);
			this.numericUpDownFadeOut.Size = new System.Drawing.Size(120, 19);
			this.numericUpDownFadeOut.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
			this.numericUpDownFadeOut.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
			this.numericUpDownFadeOut.Increment = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numericUpDownFadeOut.ThousandsSeparator = true;
			this.numericUpDownFadeOut.Name = "numericUpDownFadeOut";
			//
			// labelSpace
			//
			this.labelSpace.Location = new System.Drawing.Point(180, 321);
			this.labelSpace.AutoSize = true;
			this.labelSpace.Text = "末尾の無音(µs)";
			this.labelSpace.Name = "labelSpace";
			//
			// numericUpDownSpace
			//
			this.numericUpDownSpace.Location = new System.Drawing.Point(300, 318);
			this.numericUpDownSpace.Size = new System.Drawing.Size(120, 19);
			this.numericUpDownSpace.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
			this.numericUpDownSpace.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
			this.numericUpDownSpace.Increment = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numericUpDownSpace.ThousandsSeparator = true;
			this.numericUpDownSpace.Name = "numericUpDownSpace";
			//
			// labelPrefix
			//
			this.labelPrefix.Location = new System.Drawing.Point(180, 351);
			this.labelPrefix.AutoSize = true;
			this.labelPrefix.Text = "Prefix";
			this.labelPrefix.Name = "labelPrefix";
			//
			// textBoxPrefix
			//
			this.textBoxPrefix.Location = new System.Drawing.Point(300, 348);
			this.textBoxPrefix.Size = new System.Drawing.Size(220, 19);
			this.textBoxPrefix.Name = "textBoxPrefix";
			//
			// labelOutputExt
			//
			this.labelOutputExt.Location = new System.Drawing.Point(180, 381);
			this.labelOutputExt.AutoSize = true;
			this.labelOutputExt.Text = "出力形式";
			this.labelOutputExt.Name = "labelOutputExt";
			//
			// comboBoxOutputExt
			//
			this.comboBoxOutputExt.Location = new System.Drawing.Point(300, 378);
			this.comboBoxOutputExt.Size = new System.Drawing.Size(80, 20);
			this.comboBoxOutputExt.Items.AddRange(new object[] { "wav", "ogg" });
			this.comboBoxOutputExt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxOutputExt.Name = "comboBoxOutputExt";
			//
			// labelTargetBitrate
			//
			this.labelTargetBitrate.Location = new System.Drawing.Point(180, 411);
			this.labelTargetBitrate.AutoSize = true;
			this.labelTargetBitrate.Text = "ビットレート(kbps)";
			this.labelTargetBitrate.Name = "labelTargetBitrate";
			//
			// comboBoxTargetBitrate
			//
			this.comboBoxTargetBitrate.Location = new System.Drawing.Point(300, 408);
			this.comboBoxTargetBitrate.Size = new System.Drawing.Size(80, 20);
			this.comboBoxTargetBitrate.Items.AddRange(new object[] { "64", "96", "128", "160", "192", "256", "320" });
			this.comboBoxTargetBitrate.Text = "192";
			this.comboBoxTargetBitrate.Name = "comboBoxTargetBitrate";
			//
			// buttonOutputWave
			//
			this.buttonOutputWave.Location = new System.Drawing.Point(180, 445);
			this.buttonOutputWave.Size = new System.Drawing.Size(150, 30);
			this.buttonOutputWave.Text = "WAVE出力";
			this.buttonOutputWave.UseVisualStyleBackColor = true;
			this.buttonOutputWave.Enabled = false;
			this.buttonOutputWave.Name = "buttonOutputWave";
			this.buttonOutputWave.Click += new System.EventHandler(this.buttonOutputWave_Click);
			//
			// buttonOutputWaveOne
			//
			this.buttonOutputWaveOne.Location = new System.Drawing.Point(340, 445);
			this.buttonOutputWaveOne.Size = new System.Drawing.Size(180, 30);
			this.buttonOutputWaveOne.Text = "選択した行のみ出力";
			this.buttonOutputWaveOne.UseVisualStyleBackColor = true;
			this.buttonOutputWaveOne.Enabled = false;
			this.buttonOutputWaveOne.Name = "buttonOutputWaveOne";
			this.buttonOutputWaveOne.Click += new System.EventHandler(this.buttonOutputWaveOne_Click);
			//
			// labelDTXWAVStart
			//
			this.labelDTXWAVStart.Location = new System.Drawing.Point(540, 201);
			this.labelDTXWAVStart.AutoSize = true;
			this.labelDTXWAVStart.Text = "WAV開始番号";
			this.labelDTXWAVStart.Name = "labelDTXWAVStart";
			//
			// textBoxDTXWAVStart
			//
			this.textBoxDTXWAVStart.Location = new System.Drawing.Point(660, 198);
			this.textBoxDTXWAVStart.Size = new System.Drawing.Size(40, 19);
			this.textBoxDTXWAVStart.MaxLength = 2;
			this.textBoxDTXWAVStart.Text = "01";
			this.textBoxDTXWAVStart.Name = "textBoxDTXWAVStart";
			this.textBoxDTXWAVStart.TextChanged += new System.EventHandler(this.textBoxDTXWAVStart_TextChanged);
			//
			// labelDTXWAVEnd
			//
			this.labelDTXWAVEnd.Location = new System.Drawing.Point(704, 201);
			this.labelDTXWAVEnd.AutoSize = true;
			this.labelDTXWAVEnd.Text = "～";
			this.labelDTXWAVEnd.Name = "labelDTXWAVEnd";
			//
			// textBoxDTXWAVEnd
			//
			this.textBoxDTXWAVEnd.Location = new System.Drawing.Point(724, 198);
			this.textBoxDTXWAVEnd.Size = new System.Drawing.Size(40, 19);
			this.textBoxDTXWAVEnd.ReadOnly = true;
			this.textBoxDTXWAVEnd.Name = "textBoxDTXWAVEnd";
			//
			// labelDTXLane
			//
			this.labelDTXLane.Location = new System.Drawing.Point(540, 231);
			this.labelDTXLane.AutoSize = true;
			this.labelDTXLane.Text = "レーン";
			this.labelDTXLane.Name = "labelDTXLane";
			//
			// comboBoxDTXLane
			//
			this.comboBoxDTXLane.Location = new System.Drawing.Point(660, 228);
			this.comboBoxDTXLane.Size = new System.Drawing.Size(150, 20);
			this.comboBoxDTXLane.Items.AddRange(new object[] { "24 ギター", "A4 ベース", "61", "62", "63", "64", "65" });
			this.comboBoxDTXLane.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDTXLane.Name = "comboBoxDTXLane";
			//
			// labelDTXWAVExt
			//
			this.labelDTXWAVExt.Location = new System.Drawing.Point(540, 261);
			this.labelDTXWAVExt.AutoSize = true;
			this.labelDTXWAVExt.Text = "WAV拡張子";
			this.labelDTXWAVExt.Name = "labelDTXWAVExt";
			//
			// comboBoxDTXWAVExt
			//
			this.comboBoxDTXWAVExt.Location = new System.Drawing.Point(660, 258);
			this.comboBoxDTXWAVExt.Size = new System.Drawing.Size(80, 20);
			this.comboBoxDTXWAVExt.Items.AddRange(new object[] { "wav", "ogg" });
			this.comboBoxDTXWAVExt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDTXWAVExt.Name = "comboBoxDTXWAVExt";
			//
			// checkBoxOutputTimeSignatures
			//
			this.checkBoxOutputTimeSignatures.Location = new System.Drawing.Point(540, 290);
			this.checkBoxOutputTimeSignatures.AutoSize = true;
			this.checkBoxOutputTimeSignatures.Text = "拍子を小節長(#xxx02)として出力";
			this.checkBoxOutputTimeSignatures.UseVisualStyleBackColor = true;
			this.checkBoxOutputTimeSignatures.Name = "checkBoxOutputTimeSignatures";
			//
			// labelOmake
			//
			this.labelOmake.Location = new System.Drawing.Point(540, 321);
			this.labelOmake.AutoSize = true;
			this.labelOmake.Text = "おまけ";
			this.labelOmake.Name = "labelOmake";
			//
			// comboBoxOmake
			//
			this.comboBoxOmake.Location = new System.Drawing.Point(660, 318);
			this.comboBoxOmake.Size = new System.Drawing.Size(80, 20);
			this.comboBoxOmake.Items.AddRange(new object[] { "なし", "V087" });
			this.comboBoxOmake.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxOmake.Name = "comboBoxOmake";
			//
			// buttonOutputDTX
			//
			this.buttonOutputDTX.Location = new System.Drawing.Point(540, 445);
			this.buttonOutputDTX.Size = new System.Drawing.Size(150, 30);
			this.buttonOutputDTX.Text = "DTX出力";
			this.buttonOutputDTX.UseVisualStyleBackColor = true;
			this.buttonOutputDTX.Enabled = false;
			this.buttonOutputDTX.Name = "buttonOutputDTX";
			this.buttonOutputDTX.Click += new System.EventHandler(this.buttonOutputDTX_Click);
			//
			// buttonSelectDTX
			//
			this.buttonSelectDTX.Location = new System.Drawing.Point(8, 6);
			this.buttonSelectDTX.Size = new System.Drawing.Size(90, 23);
			this.buttonSelectDTX.Text = "DTX選択";
			this.buttonSelectDTX.UseVisualStyleBackColor = true;
			this.buttonSelectDTX.Name = "buttonSelectDTX";
			this.buttonSelectDTX.Click += new System.EventHandler(this.buttonSelectDTX_Click);
			//
			// textBoxPathDTX
			//
			this.textBoxPathDTX.Location = new System.Drawing.Point(104, 8);
			this.textBoxPathDTX.Size = new System.Drawing.Size(776, 19);
			this.textBoxPathDTX.ReadOnly = true;
			this.textBoxPathDTX.Name = "textBoxPathDTX";
			//
			// pictureBoxDTXA
			//
			this.pictureBoxDTXA.Location = new System.Drawing.Point(8, 36);
			this.pictureBoxDTXA.Size = new System.Drawing.Size(240, 490);
			this.pictureBoxDTXA.BackColor = System.Drawing.Color.Black;
			this.pictureBoxDTXA.Name = "pictureBoxDTXA";
			//
			// vScrollBarDTXA
			//
			this.vScrollBarDTXA.Location = new System.Drawing.Point(248, 36);
			this.vScrollBarDTXA.Size = new System.Drawing.Size(17, 490);
			this.vScrollBarDTXA.Name = "vScrollBarDTXA";
			this.vScrollBarDTXA.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBarDTXA_Scroll);
			//
			// textBoxCommon2
			//
			this.textBoxCommon2.Location = new System.Drawing.Point(276, 36);
			this.textBoxCommon2.Size = new System.Drawing.Size(604, 490);
			this.textBoxCommon2.Multiline = true;
			this.textBoxCommon2.ReadOnly = true;
			this.textBoxCommon2.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxCommon2.Name = "textBoxCommon2";
			//
			// buttonAddWaveFile
			//
			this.buttonAddWaveFile.Location = new System.Drawing.Point(8, 6);
			this.buttonAddWaveFile.Size = new System.Drawing.Size(110, 23);
			this.buttonAddWaveFile.Text = "ファイル追加";
			this.buttonAddWaveFile.UseVisualStyleBackColor = true;
			this.buttonAddWaveFile.Name = "buttonAddWaveFile";
			this.buttonAddWaveFile.Click += new System.EventHandler(this.buttonAddWaveFile_Click);
			//
			// buttonAddWaveFolder
			//
			this.buttonAddWaveFolder.Location = new System.Drawing.Point(124, 6);
			this.buttonAddWaveFolder.Size = new System.Drawing.Size(110, 23);
			this.buttonAddWaveFolder.Text = "フォルダ追加";
			this.buttonAddWaveFolder.UseVisualStyleBackColor = true;
			this.buttonAddWaveFolder.Name = "buttonAddWaveFolder";
			this.buttonAddWaveFolder.Click += new System.EventHandler(this.buttonAddWaveFolder_Click);
			//
			// buttonClearEncodeList
			//
			this.buttonClearEncodeList.Location = new System.Drawing.Point(240, 6);
			this.buttonClearEncodeList.Size = new System.Drawing.Size(110, 23);
			this.buttonClearEncodeList.Text = "リスト消去";
			this.buttonClearEncodeList.UseVisualStyleBackColor = true;
			this.buttonClearEncodeList.Name = "buttonClearEncodeList";
			this.buttonClearEncodeList.Click += new System.EventHandler(this.buttonClearEncodeList_Click);
			//
			// buttonClearEncodeListSelected
			//
			this.buttonClearEncodeListSelected.Location = new System.Drawing.Point(356, 6);
			this.buttonClearEncodeListSelected.Size = new System.Drawing.Size(110, 23);
			this.buttonClearEncodeListSelected.Text = "選択行を消去";
			this.buttonClearEncodeListSelected.UseVisualStyleBackColor = true;
			this.buttonClearEncodeListSelected.Name = "buttonClearEncodeListSelected";
			this.buttonClearEncodeListSelected.Click += new System.EventHandler(this.buttonClearEncodeListSelected_Click);
			//
			// labelOggEncodeTargetBitrate
			//
			this.labelOggEncodeTargetBitrate.Location = new System.Drawing.Point(480, 11);
			this.labelOggEncodeTargetBitrate.AutoSize = true;
			this.labelOggEncodeTargetBitrate.Text = "ビットレート(kbps)";
			this.labelOggEncodeTargetBitrate.Name = "labelOggEncodeTargetBitrate";
			//
			// comboBoxOggEncodeTargetBitrate
			//
			this.comboBoxOggEncodeTargetBitrate.Location = new System.Drawing.Point(590, 7);
			this.comboBoxOggEncodeTargetBitrate.Size = new System.Drawing.Size(80, 20);
			this.comboBoxOggEncodeTargetBitrate.Items.AddRange(new object[] { "64", "96", "128", "160", "192", "256", "320" });
			this.comboBoxOggEncodeTargetBitrate.Text = "192";
			this.comboBoxOggEncodeTargetBitrate.Name = "comboBoxOggEncodeTargetBitrate";
			//
			// buttonOggEncodeOnList
			//
			this.buttonOggEncodeOnList.Location = new System.Drawing.Point(680, 6);
			this.buttonOggEncodeOnList.Size = new System.Drawing.Size(110, 23);
			this.buttonOggEncodeOnList.Text = "Ogg変換";
			this.buttonOggEncodeOnList.UseVisualStyleBackColor = true;
			this.buttonOggEncodeOnList.Name = "buttonOggEncodeOnList";
			this.buttonOggEncodeOnList.Click += new System.EventHandler(this.buttonOggEncodeOnList_Click);
			//
			// labelOggEncode
			//
			this.labelOggEncode.Location = new System.Drawing.Point(8, 38);
			this.labelOggEncode.AutoSize = true;
			this.labelOggEncode.Text = "変換待機中";
			this.labelOggEncode.Name = "labelOggEncode";
			//
			// dataGridViewEncodeList
			//
			this.dataGridViewEncodeList.Location = new System.Drawing.Point(8, 58);
			this.dataGridViewEncodeList.Size = new System.Drawing.Size(872, 470);
			this.dataGridViewEncodeList.AllowUserToAddRows = false;
			this.dataGridViewEncodeList.RowHeadersVisible = false;
			this.dataGridViewEncodeList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewEncodeList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.ColumnEncodeCheck, this.ColumnEncodeNumber, this.ColumnEncodeFile, this.ColumnEncodeState });
			this.dataGridViewEncodeList.Name = "dataGridViewEncodeList";
			//
			// buttonDeleteScoreFile
			//
			this.buttonDeleteScoreFile.Location = new System.Drawing.Point(8, 6);
			this.buttonDeleteScoreFile.Size = new System.Drawing.Size(200, 23);
			this.buttonDeleteScoreFile.Text = "スコアファイル削除";
			this.buttonDeleteScoreFile.UseVisualStyleBackColor = true;
			this.buttonDeleteScoreFile.Name = "buttonDeleteScoreFile";
			this.buttonDeleteScoreFile.Click += new System.EventHandler(this.buttonDeleteScoreFile_Click);
			//
			// textBoxCommon
			//
			this.textBoxCommon.Location = new System.Drawing.Point(8, 6);
			this.textBoxCommon.Size = new System.Drawing.Size(872, 520);
			this.textBoxCommon.Multiline = true;
			this.textBoxCommon.ReadOnly = true;
			this.textBoxCommon.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxCommon.Name = "textBoxCommon";
			//
			// progressBarCommon
			//
			this.progressBarCommon.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.progressBarCommon.Location = new System.Drawing.Point(8, 568);
			this.progressBarCommon.Size = new System.Drawing.Size(780, 20);
			this.progressBarCommon.Name = "progressBarCommon";
			//
			// labelProgressCommon
			//
			this.labelProgressCommon.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.labelProgressCommon.Location = new System.Drawing.Point(796, 571);
			this.labelProgressCommon.AutoSize = true;
			this.labelProgressCommon.Text = "0 / 0";
			this.labelProgressCommon.Name = "labelProgressCommon";
			//
			// Form1
			//
			this.ClientSize = new System.Drawing.Size(900, 596);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.progressBarCommon);
			this.Controls.Add(this.labelProgressCommon);
			this.Name = "Form1";
			this.Text = "DTXGC";
			this.Load += new System.EventHandler(this.Form1_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxGC)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewCutList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownShift)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTrimTail)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownFadeIn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownFadeOut)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSpace)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDTXA)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewEncodeList)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCutNumber;
		private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnEncodeCheck;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEncodeNumber;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEncodeFile;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEncodeState;
		public System.Windows.Forms.OpenFileDialog openFileDialog;
		public System.Windows.Forms.SaveFileDialog saveFileDialog;
		public System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.Timer timerRedraw;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabPageGC;
		private System.Windows.Forms.TabPage tabPageDTXA;
		private System.Windows.Forms.TabPage tabPageOggEncode;
		private System.Windows.Forms.TabPage tabPageMiniTool;
		private System.Windows.Forms.TabPage tabPageLog;
		private System.Windows.Forms.Button buttonSelectWave;
		public System.Windows.Forms.TextBox textBoxPathWav;
		private System.Windows.Forms.Button buttonSelectMidi;
		public System.Windows.Forms.TextBox textBoxPathMidi;
		public System.Windows.Forms.PictureBox pictureBoxGC;
		public System.Windows.Forms.HScrollBar hScrollBarWave;
		private System.Windows.Forms.Label labelTrack;
		public System.Windows.Forms.ComboBox comboBoxTrack;
		public System.Windows.Forms.DataGridView dataGridViewCutList;
		private System.Windows.Forms.Label labelShift;
		public System.Windows.Forms.NumericUpDown numericUpDownShift;
		private System.Windows.Forms.Label labelTrimTail;
		public System.Windows.Forms.NumericUpDown numericUpDownTrimTail;
		private System.Windows.Forms.Label labelFadeIn;
		public System.Windows.Forms.NumericUpDown numericUpDownFadeIn;
		private System.Windows.Forms.Label labelFadeOut;
		public System.Windows.Forms.NumericUpDown numericUpDownFadeOut;
		private System.Windows.Forms.Label labelSpace;
		public System.Windows.Forms.NumericUpDown numericUpDownSpace;
		private System.Windows.Forms.Label labelPrefix;
		public System.Windows.Forms.TextBox textBoxPrefix;
		private System.Windows.Forms.Label labelOutputExt;
		public System.Windows.Forms.ComboBox comboBoxOutputExt;
		private System.Windows.Forms.Label labelTargetBitrate;
		public System.Windows.Forms.ComboBox comboBoxTargetBitrate;
		public System.Windows.Forms.Button buttonOutputWave;
		public System.Windows.Forms.Button buttonOutputWaveOne;
		private System.Windows.Forms.Label labelDTXWAVStart;
		public System.Windows.Forms.TextBox textBoxDTXWAVStart;
		private System.Windows.Forms.Label labelDTXWAVEnd;
		public System.Windows.Forms.TextBox textBoxDTXWAVEnd;
		private System.Windows.Forms.Label labelDTXLane;
		public System.Windows.Forms.ComboBox comboBoxDTXLane;
		private System.Windows.Forms.Label labelDTXWAVExt;
		public System.Windows.Forms.ComboBox comboBoxDTXWAVExt;
		public System.Windows.Forms.CheckBox checkBoxOutputTimeSignatures;
		private System.Windows.Forms.Label labelOmake;
		public System.Windows.Forms.ComboBox comboBoxOmake;
		public System.Windows.Forms.Button buttonOutputDTX;
		private System.Windows.Forms.Button buttonSelectDTX;
		public System.Windows.Forms.TextBox textBoxPathDTX;
		public System.Windows.Forms.PictureBox pictureBoxDTXA;
		public System.Windows.Forms.VScrollBar vScrollBarDTXA;
		public System.Windows.Forms.TextBox textBoxCommon2;
		private System.Windows.Forms.Button buttonAddWaveFile;
		private System.Windows.Forms.Button buttonAddWaveFolder;
		private System.Windows.Forms.Button buttonClearEncodeList;
		private System.Windows.Forms.Button buttonClearEncodeListSelected;
		private System.Windows.Forms.Label labelOggEncodeTargetBitrate;
		public System.Windows.Forms.ComboBox comboBoxOggEncodeTargetBitrate;
		public System.Windows.Forms.Button buttonOggEncodeOnList;
		public System.Windows.Forms.Label labelOggEncode;
		public System.Windows.Forms.DataGridView dataGridViewEncodeList;
		public System.Windows.Forms.Button buttonDeleteScoreFile;
		public System.Windows.Forms.TextBox textBoxCommon;
		public System.Windows.Forms.ProgressBar progressBarCommon;
		private System.Windows.Forms.Label labelProgressCommon;
	}
}
