/*
 * These tests cover the other tools: the settings round trip, the DTX chart summary and a chart
 * that cannot be read, deleting score and ghost files, and the Ogg encode list. Permission cases
 * use chmod modes set through Files.Mode, and each case ends with a message instead of a crash.
 * All the tests write their inputs into one shared temp folder.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace DTXGC.Tests
{
	public class ToolTests
	{
		static string folder = Files.NewFolder();

		[Fact]
		public void SavedFolderComesBackThroughLoad()
		{
			CSettings.InitialDirectoryDTXA = folder;
			CSettings.Save();
			// Blanking the value in memory means only Load can bring the folder back.
			CSettings.InitialDirectoryDTXA = "";

			CSettings.Load();

			Assert.Equal(folder, CSettings.InitialDirectoryDTXA);
		}

		[Fact]
		public void DTXAnalysisShowsNoteCountsAndLength()
		{
			string dtx = Path.Combine(folder, "a.dtx");
			// The drum lines hold 4 + 2 + 1 = 7 notes. The #ARTIST line has no colon and is still
			// read.
			File.WriteAllLines(dtx, new[] { "#TITLE: test", "#ARTIST someone", "#BPM: 120", "#DLEVEL: 50", "#00920: 01", "#00924: 01", "#00111: 01010101", "#00112: 00010001", "#00213: 01" });

			Ui.Run(() => CDTXAnalyze.LoadDTX(dtx));
			Ui.WaitFor(() => Ui.Form.textBoxPathDTX.Text == dtx);

			// Seven drum notes; bar lines at measures 0 to 3, 2 s each at 120 BPM, whatever the guitar notes after them.
			string info = Ui.Get(() => Ui.Form.textBoxCommon2.Text);
			Assert.Contains("Title : test\r\n", info);
			Assert.Contains("Artist : someone\r\n", info);
			Assert.Contains("D : 7\r\n", info);
			// Three 4/4 bars at 120 BPM take 2 s each, 6 s in all, and the guitar lines at bar 009
			// do not lengthen that.
			Assert.Contains("Time : 6\r\n", info);
		}

		[Fact]
		public void DTXAnalysisStopsAtAChartItCannotRead()
		{
			string dtx = Path.Combine(folder, "held.dtx");
			File.WriteAllLines(dtx, new[] { "#TITLE: held", "#BPM: 120", "#00111: 01010101" });
			// The chart object is made before the file is locked, so only Analyze meets the I/O
			// error.
			var chart = new CDTX(dtx);
			Task<bool> analyze = null;
			// Held open with no sharing, the chart gives an I/O error: a message, and the analysis ends there.
			using (new FileStream(dtx, FileMode.Open, FileAccess.Read, FileShare.None))
			{
				Ui.Start(() => analyze = chart.Analyze());
				// The message appears while the FileShare.None stream still holds the file open.
				Ui.Answer("OK");
			}
			Ui.WaitFor(() => analyze?.IsCompleted == true);

			// Analyze finishes with false once it has shown the error.
			Assert.False(analyze.Result);
		}

		[Fact]
		public void DeleteScoreFileDeletesScoreAndGhostFilesOnly()
		{
			string songs = Path.Combine(folder, "songs");
			Directory.CreateDirectory(Path.Combine(songs, "sub"));
			// The three targets cover .score.ini, .ghost and .ghost.score, some in a subfolder;
			// keep.dtx must survive.
			var targets = new[] { "a.score.ini", "sub/b.ghost", "sub/c.ghost.score" }.Select(n => Path.Combine(songs, n)).ToArray();
			foreach (var path in targets.Append(Path.Combine(songs, "sub/keep.dtx")))
			{
				File.WriteAllText(path, "x");
			}
			// Set once the window has started, since its start loads the settings.
			Ui.Run(() => CSettings.InitialDirectoryDeleteScore = songs);

			Ui.Start(() => CMiniTool.DeleteScoreFile());
			Ui.Answer("OK");
			Ui.Answer("OK");
			Ui.Answer("OK");

			Assert.DoesNotContain(targets, File.Exists);
			Assert.True(File.Exists(Path.Combine(songs, "sub/keep.dtx")));
		}

		[Fact]
		public void DeleteScoreFileKeepsWhatItMayNotDeleteAndStopsAtAFolderItMayNotRead()
		{
			// A score file in a folder that refuses changes is listed as not deleted.
			string locked = Path.Combine(folder, "locked");
			Directory.CreateDirectory(locked);
			File.WriteAllText(Path.Combine(locked, "a.score.ini"), "x");
			// Mode 555 lets the folder be listed but not changed, so its score file cannot be
			// deleted.
			Files.Mode(locked, "555");
			// A subfolder that refuses reading stops the search with a message.
			string shut = Path.Combine(folder, "shut");
			// Mode 000 on the subfolder stops the search when it reaches it.
			Files.Mode(Directory.CreateDirectory(Path.Combine(shut, "sub")).FullName, "000");

			foreach (var songs in new[] { locked, shut })
			{
				Ui.Run(() => CSettings.InitialDirectoryDeleteScore = songs);
				Ui.Start(() => CMiniTool.DeleteScoreFile());
				Ui.Answer("OK");
				Ui.Answer("OK");
				Ui.Answer("OK");
				// The button is enabled again once a run has finished, before the next folder
				// starts.
				Ui.WaitFor(() => Ui.Form.buttonDeleteScoreFile.Enabled);
			}

			Assert.True(File.Exists(Path.Combine(locked, "a.score.ini")));
			// The kept file is reported on a 非削除 line with its full path.
			Assert.Contains("非削除 : " + Path.Combine(locked, "a.score.ini"), Ui.Get(() => Ui.Form.textBoxCommon.Text));
		}

		[Fact]
		public void OggEncodeOnEncodeListEncodesCheckedRows()
		{
			var waves = new[] { "a.wav", "b.wav" }.Select(n => Files.Wave(Path.Combine(folder, n), 0.5)).ToArray();
			Ui.Run(() => COggEncodeTool.AddInEncodeList(waves));
			// The label text 変換待機中 marks the files as added and waiting.
			Ui.WaitFor(() => Ui.Form.labelOggEncode.Text == "変換待機中");

			Ui.Run(() => COggEncodeTool.OggEncodeOnEncodeList());
			Ui.WaitFor(() => Ui.Form.labelOggEncode.Text.StartsWith("変換完了"));

			foreach (var wave in waves)
			{
				Assert.Equal("OggS", File.ReadAllText(Path.ChangeExtension(wave, ".ogg")).Substring(0, 4));
			}
			// Column 3 holds each row's state, and every row must read 完了.
			Assert.All(Ui.Get(() => Ui.Form.dataGridViewEncodeList.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[3].Value).ToList()), state => Assert.Equal("完了", state));
		}

		[Fact]
		public void AddInEncodeListLeavesOutWhatItMayNotRead()
		{
			string readable = Files.Wave(Path.Combine(folder, "c.wav"), 0.1);
			// Mode 000 makes d.wav unreadable.
			string unreadable = Files.Mode(Files.Wave(Path.Combine(folder, "d.wav"), 0.1), "000");
			// A folder whose subfolder refuses reading: a message, and nothing is added from it.
			string waves = Path.Combine(folder, "waves");
			Files.Mode(Directory.CreateDirectory(Path.Combine(waves, "sub")).FullName, "000");
			Files.Wave(Path.Combine(waves, "e.wav"), 0.1);
			Ui.Run(() => COggEncodeTool.ClearEncodeList());

			Ui.Run(() => COggEncodeTool.AddInEncodeList(new[] { readable, unreadable }));
			Ui.WaitFor(() => Ui.Form.labelOggEncode.Text == "変換待機中");
			Ui.Start(() => COggEncodeTool.AddInEncodeList(new[] { waves }));
			Ui.Answer("OK");
			Ui.WaitFor(() => Ui.Form.labelOggEncode.Text == "変換待機中");

			// Only c.wav stays in the list: d.wav cannot be read, and e.wav is not added because
			// its folder's subfolder is shut.
			Assert.Equal(new object[] { readable }, Ui.Get(() => Ui.Form.dataGridViewEncodeList.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value).ToArray()));
		}
	}
}
