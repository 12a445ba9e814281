/*
 * The main window hands its controls to static tool classes (CGuitarCutter, CDTXAnalyze,
 * COggEncodeTool, CMiniTool) and has little logic of its own. On load it reads the settings and
 * starts each tool with this form, then runs a timer that redraws two views. It shows the about
 * text and asks the network for a version number. If that version is newer and the user agrees, it
 * starts a copy of the exe to do the update and closes. The remaining event handlers pass straight
 * through to the tools.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace DTXGC
{
	public partial class Form1 : Form
	{
		public Form1()
		{
			InitializeComponent();
			// Each combo box starts on its first entry, so code that reads SelectedIndex never
			// gets the -1 of a combo with no selection.
			comboBoxOutputExt.SelectedIndex = 0;
			comboBoxDTXLane.SelectedIndex = 0;
			comboBoxDTXWAVExt.SelectedIndex = 0;
			comboBoxOmake.SelectedIndex = 0;
			Text = "DTXGC " + CCommon.Version;
		}

		private async void Form1_Load(object sender, EventArgs e)
		{
			// Settings are loaded before any tool starts.
			CSettings.Load();
			CGuitarCutter.Start(this);
			CDTXAnalyze.Start(this);
			COggEncodeTool.Start(this);
			CMiniTool.Start(this);
			// The timer starts only after every tool has started, since each tick calls into two
			// of them.
			timerRedraw.Start();

			textBoxCommon.Text = await CCommon.GetAbout();
			try
			{
				// A WebException from the version check ends the load quietly, with no update
				// offer; other exceptions are not caught here.
				await CCommon.GetNetVersion();
			}
			catch (WebException)
			{
				return;
			}
			// The update is offered only when the trimmed network text parses as a Version and is
			// greater than the running one, e.g. "1.3.0\r\n" becomes 1.3.0, which is greater than
			// 1.2.
			if (Version.TryParse(CCommon.NetVersion.Trim(), out Version NetVersion) && NetVersion > new Version(CCommon.Version)
				&& MessageBox.Show("新しいバージョン(" + NetVersion + ")があります。\r\nアップデートしますか？", "DTXGC " + CCommon.Version, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// 実行中のDTXGC.exeを上書きできるように、コピーしたDTXGC.tmp.exeにアップデートさせる(Program.Mainの-vs)
				string tmpexe = Path.Combine(CCommon.GetParentOriginal(), "DTXGC.tmp.exe");
				// The true argument overwrites a DTXGC.tmp.exe left from an earlier update.
				File.Copy(Path.Combine(CCommon.GetParentOriginal(), "DTXGC.exe"), tmpexe, true);
				Process.Start(tmpexe, "-vs " + NetVersion);
				Close();
			}
		}

		/// <summary>
		/// With Maximum set to 11 for ten items and Value at 3, the label reads "3 / 10".
		/// </summary>
		public void labelProgressAtProgressBarCommon()
		{
			// 呼び出し側はMaximumを件数+1にして、1件ごとにValueを1つ進める
			labelProgressCommon.Text = progressBarCommon.Value + " / " + (progressBarCommon.Maximum - 1);
		}

		/// <summary>
		/// Both views are redrawn on every tick, whether or not anything has changed.
		/// </summary>
		private void timerRedraw_Tick(object sender, EventArgs e)
		{
			CGuitarCutter.RedrawGC();
			CDTXAnalyze.RedrawDTXA();
		}

		private void buttonSelectWave_Click(object sender, EventArgs e) => CGuitarCutter.SelectWave();
		private void buttonSelectMidi_Click(object sender, EventArgs e) => CGuitarCutter.SelectMidi();
		private void hScrollBarWave_Scroll(object sender, ScrollEventArgs e) => CGuitarCutter.RedrawGC();

		/// <summary>
		/// The order matters: the cut list is rebuilt for the new track first, so the WAV end
		/// number and the MIDI view are worked out from that track's notes.
		/// </summary>
		private void comboBoxTrack_SelectedIndexChanged(object sender, EventArgs e)
		{
			CGuitarCutter.SetCutList();
			CGuitarCutter.CalcAndSetWavEnd();
			CGuitarCutter.RedrawMidi();
		}

		private void dataGridViewCutList_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// A header click gives RowIndex -1 and plays nothing.
			if (e.RowIndex >= 0)
			{
				CGuitarCutter.PlayCutWaveOnCutList(e.RowIndex);
			}
		}

		private void numericUpDownShift_ValueChanged(object sender, EventArgs e) => CGuitarCutter.RedrawMidi();
		private void buttonOutputWave_Click(object sender, EventArgs e) => CGuitarCutter.OutputWave();
		private void buttonOutputWaveOne_Click(object sender, EventArgs e) => CGuitarCutter.OutputWave(true);
		private void textBoxDTXWAVStart_TextChanged(object sender, EventArgs e) => CGuitarCutter.CalcAndSetWavEnd();
		private void buttonOutputDTX_Click(object sender, EventArgs e) => CGuitarCutter.OutputDTX();

		private void buttonSelectDTX_Click(object sender, EventArgs e) => CDTXAnalyze.SelectDTXPath();
		private void vScrollBarDTXA_Scroll(object sender, ScrollEventArgs e) => CDTXAnalyze.RedrawDTXA();

		private void buttonAddWaveFile_Click(object sender, EventArgs e) => COggEncodeTool.AddWaveFile();
		private void buttonAddWaveFolder_Click(object sender, EventArgs e) => COggEncodeTool.AddWaveFolder();
		private void buttonClearEncodeList_Click(object sender, EventArgs e) => COggEncodeTool.ClearEncodeList();
		private void buttonClearEncodeListSelected_Click(object sender, EventArgs e) => COggEncodeTool.ClearEncodeList(true);
		private void buttonOggEncodeOnList_Click(object sender, EventArgs e) => COggEncodeTool.OggEncodeOnEncodeList();

		private void buttonDeleteScoreFile_Click(object sender, EventArgs e) => CMiniTool.DeleteScoreFile();
	}
}
