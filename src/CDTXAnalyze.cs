/*
 * Keeps the DTX analysis view in static state. Start must run first, because it stores the form
 * and a Graphics for its picture box. LoadDTX replaces the current CDTX, analyses it and, on
 * success, writes a report to the form, hands drawing to CDTX and saves the chosen folder.
 * RedrawDTXA repaints the stored bitmap at the scroll offset, and the two async helpers move file
 * enumeration and counting onto the thread pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace DTXGC
{
	class CDTXAnalyze
	{
		public static Form1 Form;
		public static CDTX cdtx;

		public static Bitmap BitmapDTXA;
		public static Graphics GraphicspictureBoxDTXA;

		public static void Start(Form1 Form_)
		{
			Form = Form_;
			// A Graphics from CreateGraphics paints straight onto the control, so its drawing is
			// not kept when the control repaints itself.
			GraphicspictureBoxDTXA = Form.pictureBoxDTXA.CreateGraphics();
		}

		public static void SelectDTXPath()
		{
			Form.openFileDialog.Filter = "DTXファイル|*.dtx|すべてのファイル|*.*";
			Form.openFileDialog.FileName = "";
			Form.openFileDialog.InitialDirectory = CSettings.InitialDirectoryDTXA;
			Form.openFileDialog.Multiselect = false;
			if (Form.openFileDialog.ShowDialog() == DialogResult.OK)
			{
				LoadDTX(Form.openFileDialog.FileName);
			}
		}

		public static async void LoadDTX(string FilePathDTX)
		{
			// Files that CDTX.IsDTX rejects are ignored without any message.
			if (!CDTX.IsDTX(FilePathDTX))
			{
				return;
			}
			Form.textBoxPathDTX.Text = "Loading...\r\n";
			if (cdtx != null)
			{
				cdtx.Dispose();
			}
			cdtx = new CDTX(FilePathDTX);
			// The local keeps the instance being analysed, so the result is stored on it even if
			// another LoadDTX replaces cdtx during the await.
			CDTX cDTX = cdtx;
			bool bAnalyze = await cdtx.Analyze();
			cDTX.bAnalyze = bAnalyze;
			if (cdtx.bAnalyze)
			{
				Form.textBoxPathDTX.Text = cdtx.FileName;
				Form.textBoxCommon2.Text = "OpenDTX\r\n";
				Form.textBoxCommon2.Text += cdtx.GetInfo() + "\r\n";
				Form.textBoxCommon2.Text = Form.textBoxCommon2.Text + "AnalyzedTime : " + cdtx.AnalyzedTime.ToString() + "ms \r\n";
				Form.textBoxCommon2.Text += cdtx.Debug;
				cdtx.DrawDTX(Form);
				CSettings.InitialDirectoryDTXA = Path.GetDirectoryName(cdtx.FileName);
				CSettings.Save();
			}
		}

		public static void RedrawDTXA()
		{
			if (BitmapDTXA == null || cdtx == null || !cdtx.bDraw)
			{
				return;
			}
			// Drawing at minus the scroll value moves the image up, so a scroll value of 200 puts
			// the bitmap's top at y=-200.
			GraphicspictureBoxDTXA.DrawImage(BitmapDTXA, 0, 0 - Form.vScrollBarDTXA.Value, BitmapDTXA.Width, BitmapDTXA.Height);
		}

		public static async Task<IEnumerable<string>> GetDTXList(string path)
		{
			// EnumerateFiles is lazy, so files are found as the result is enumerated, and
			// GetCountForEnumerable runs that walk on the thread pool.
			return await Task.Run(() => Directory.EnumerateFiles(path, "*.dtx", SearchOption.AllDirectories));
		}

		public static async Task<int> GetCountForEnumerable(IEnumerable<string> elist)
		{
			return await Task.Run(() => elist.Count());
		}
	}
}
