/*
 * These tests drive CGuitarCutter through the main window. Files writes small SMF and WAVE files
 * into one temp folder, and the tests load them. They then check the track list, the note times,
 * the cut list, the clips written out, and the lines of the DTX output in Shift JIS. Several tests
 * rewrite the same song.mid and song.wav, so each test loads its own input again instead of
 * relying on an earlier one.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DTXGC.Tests
{
	public class GuitarCutterTests
	{
		// Track 1: tempo 120, 3/4 from tick 0, tempo 240 from tick 960. Track 2, "Guitar": note-ons at 0, 480 (two
		// keys, one with running status) and 1440, each ended by a velocity-0 note-on under running status.
		const string TempoTrack = "00FF510307A120 00FF580403021808 8740FF510303D090 00FF2F00";
		const string GuitarTrack = "00FF0306477569746172 00914064 83604000 004364 004764 87404300 004700 004864 83604800 00FF2F00";

		/// <summary>
		/// A single folder is created when the class is first used, and every test in it shares
		/// that folder.
		/// </summary>
		static string folder = Files.NewFolder();

		static void LoadMidi(string path)
		{
			Ui.Run(() => CGuitarCutter.LoadMidi(path));
			// The MIDI load counts as finished once the path box shows the path.
			Ui.WaitFor(() => Ui.Form.textBoxPathMidi.Text == path);
		}

		static void LoadWave(string path)
		{
			Ui.Run(() => CGuitarCutter.LoadWave(path));
			// The WAVE load counts as finished once the path box shows the path and textBoxCommon
			// has reported DrawWaveTime.
			Ui.WaitFor(() => Ui.Form.textBoxPathWav.Text == path && Ui.Form.textBoxCommon.Text.Contains("DrawWaveTime"));
		}

		[Fact]
		public void LoadingWaveAndMidiFillsCutListAndEnablesOutput()
		{
			LoadMidi(Files.Midi(Path.Combine(folder, "song.mid"), TempoTrack, GuitarTrack));
			LoadWave(Files.Wave(Path.Combine(folder, "song.wav"), 2));

			// There is one cut-list row for each of the three note-ons, named from 000 upward.
			Assert.Equal(new[] { "000", "001", "002" }, Ui.Get(() => Ui.Form.dataGridViewCutList.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray()));
			Assert.True(Ui.Get(() => Ui.Form.buttonOutputWave.Enabled && Ui.Form.buttonOutputWaveOne.Enabled && Ui.Form.buttonOutputDTX.Enabled));
		}

		[Fact]
		public void MidiTracksTemposAndRunningStatusAreRead()
		{
			LoadMidi(Files.Midi(Path.Combine(folder, "song.mid"), TempoTrack, GuitarTrack));

			// Only the track with note-ons is listed, labelled by its number, its name, and its
			// note-on count in brackets.
			Assert.Equal(new object[] { "Track 2 : Guitar (3)" }, Ui.Get(() => Ui.Form.comboBoxTrack.Items.Cast<object>().ToArray()));
			var cut = CGuitarCutter.cmidi.lmidinoteCut;
			Assert.Equal(new[] { 0, 480, 1440 }, cut.Select(n => n.Time));
			// The running-status note keeps its 0x91 status byte, so it is stored as a full
			// three-byte message.
			Assert.Equal(new byte[] { 0x91, 0x43, 0x64 }, cut[1].bytes);
			// At tempo 120 a 480-tick quarter lasts 0.5 s, so tick 480 falls at 0.5 s and tick 960
			// at 1.0 s. Tempo 240 then halves the quarter to 0.25 s, which puts tick 1440 at 1.25
			// s.
			Assert.Equal(new[] { 0, 0.5, 1.25 }, cut.Select(n => n.GetTimeReal()));
			// BPM holds the first tempo, 120, not the 240 that starts later.
			Assert.Equal(120, CGuitarCutter.cmidi.BPM);
		}

		[Fact]
		public void OutputDTXWithoutTimeSignaturePutsNotesIn44Bars()
		{
			// Format 0, no tempo or time signature: note-ons at ticks 0, 1920 and 2400.
			LoadMidi(Files.Midi(Path.Combine(folder, "nosig.mid"), "00904064 83604000 8B204164 83604100 004264 83604200 00FF2F00"));
			string dtx = Path.Combine(folder, "nosig.dtx");
			// Setting the WAV start to 01 numbers the three clips 01, 02 and 03.
			Ui.Run(() => { Ui.Form.textBoxDTXWAVStart.Text = "01"; Ui.Form.textBoxPrefix.Text = "nosig_"; });

			Ui.Start(() => CGuitarCutter.OutputDTX());
			Ui.Answer("Save", dtx);
			Ui.Answer("OK");

			var lines = File.ReadAllLines(dtx, System.Text.Encoding.GetEncoding("sjis"));
			// With no time signature, bars are 4/4 and 1920 ticks long. Bar 001 holds clip 01 at
			// slot 0 out of 1920.
			Assert.Contains("#00124: 01" + string.Concat(Enumerable.Repeat("00", 1919)), lines);
			// Tick 1920 starts bar 002, so clip 02 goes in slot 0 and tick 2400 goes in slot 480.
			Assert.Contains("#00224: 02" + string.Concat(Enumerable.Repeat("00", 479)) + "03" + string.Concat(Enumerable.Repeat("00", 1439)), lines);
			// The last clip's WAV line carries the GuitarEnd remark.
			Assert.Contains("#WAV03: nosig_002.wav; GuitarEnd", lines);
		}

		[Fact]
		public void OutputDTXTakesTempoChangesAndTimeSignaturesFromMidi()
		{
			LoadMidi(Files.Midi(Path.Combine(folder, "song.mid"), TempoTrack, GuitarTrack));
			string dtx = Path.Combine(folder, "song.dtx");
			Ui.Run(() => { Ui.Form.textBoxDTXWAVStart.Text = "01"; Ui.Form.checkBoxOutputTimeSignatures.Checked = true; });

			Ui.Start(() => CGuitarCutter.OutputDTX());
			Ui.Answer("Save", dtx);
			Ui.Answer("OK");

			// 3/4 bars of 1440 ticks: notes at ticks 0 and 480 of bar 1 and 0 of bar 2; tempo 240 from tick 960.
			var lines = File.ReadAllLines(dtx, System.Text.Encoding.GetEncoding("sjis"));
			// In 3/4 a bar is 1440 ticks: clip 01 goes in slot 0 and clip 02 in slot 480.
			Assert.Contains("#00124: 01" + string.Concat(Enumerable.Repeat("00", 479)) + "02" + string.Concat(Enumerable.Repeat("00", 959)), lines);
			Assert.Contains("#00224: 03" + string.Concat(Enumerable.Repeat("00", 1439)), lines);
			// Channel 08 puts tempo 01 at slot 960 of bar 001, and #BPM01 defines that tempo as
			// 240.00.
			Assert.Contains("#00108: " + string.Concat(Enumerable.Repeat("00", 960)) + "01" + string.Concat(Enumerable.Repeat("00", 479)), lines);
			Assert.Contains("#BPM01: 240.00", lines);
			// Bar 001's length is written as 0.75, the ratio of 3/4 to a full 4/4 bar.
			Assert.Contains("#00102: 0.75", lines);
		}

		[Fact]
		public void OutputDTXAppendsToItsOwnChartInShiftJIS()
		{
			LoadMidi(Files.Midi(Path.Combine(folder, "song.mid"), TempoTrack, GuitarTrack));
			string dtx = Path.Combine(folder, "append.dtx");
			// The Japanese prefix checks that the output is written in Shift JIS.
			Ui.Run(() => { Ui.Form.textBoxDTXWAVStart.Text = "01"; Ui.Form.textBoxPrefix.Text = "ギター_"; });

			// Written new, then appended to.
			Ui.Start(() => CGuitarCutter.OutputDTX());
			Ui.Answer("Save", dtx);
			Ui.Answer("OK");
			Ui.Start(() => CGuitarCutter.OutputDTX());
			Ui.Answer("Save", dtx);
			Ui.Answer("Yes");
			Ui.Answer("OK");

			var lines = File.ReadAllLines(dtx, System.Text.Encoding.GetEncoding("sjis"));
			// Two copies of the last WAV line show that the second output was added to the file
			// instead of replacing it.
			Assert.Equal(2, lines.Count(l => l == "#WAV03: ギター_002.wav; GuitarEnd"));
		}

		[Fact]
		public void OutputWaveWritesOneClipPerNoteOn()
		{
			LoadMidi(Files.Midi(Path.Combine(folder, "song.mid"), TempoTrack, GuitarTrack));
			string wave = Files.Wave(Path.Combine(folder, "song.wav"), 2);
			LoadWave(wave);

			Ui.Start(() => CGuitarCutter.OutputWave());
			Ui.Answer("OK");
			Ui.Answer("OK");

			// Clips start at 0, 0.5 and 1.25 s (samples 0, 22050 and 55125) and run to the next one.
			byte[] original = File.ReadAllBytes(wave);
			// At 44100 Hz, 0.5 s is sample 22050 and 1.25 s is sample 55125. The last clip runs to
			// the end of the 2-second file, sample 88200.
			foreach (var (n, start, end) in new[] { (0, 0, 22050), (1, 22050, 55125), (2, 55125, 88200) })
			{
				byte[] clip = File.ReadAllBytes(Path.Combine(folder, "song", "song_00" + n + ".wav"));
				// Offset 40 of the 44-byte header holds the data size, two bytes per mono 16-bit
				// sample; for clip 1 that is (55125 - 22050) * 2 = 66150.
				Assert.Equal((end - start) * 2, System.BitConverter.ToInt32(clip, 40));
				// The sample bytes after the header must match the source file byte for byte.
				Assert.Equal(original.Skip(44 + start * 2).Take((end - start) * 2), clip.Skip(44).Take((end - start) * 2));
			}
		}

		[Fact]
		public void ChangingWavStartUpdatesWavEnd()
		{
			LoadMidi(Files.Midi(Path.Combine(folder, "song.mid"), TempoTrack, GuitarTrack));
			Ui.Run(() => Ui.Form.textBoxDTXWAVStart.Text = "0Y");
			// With three clips, counting in base 36 from 0Y gives 0Y, 0Z and 10, so the last
			// number is 10.
			Assert.Equal("10", Ui.Get(() => Ui.Form.textBoxDTXWAVEnd.Text));
		}

		[Fact]
		public void ClickingCutListRowPlaysThatClip()
		{
			LoadMidi(Files.Midi(Path.Combine(folder, "song.mid"), TempoTrack, GuitarTrack));
			LoadWave(Files.Wave(Path.Combine(folder, "song.wav"), 2));
			string played = Path.Combine(folder, "played.wav");
			// The test expects the bytes of the played clip to appear at this path.
			System.Environment.SetEnvironmentVariable("PLAYSOUND_FILE", played);

			// OnCellClick is called by reflection with column 0 and row 1, so the form's CellClick
			// handler runs just as it would for a real click on the second row.
			Ui.Run(() => typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(Ui.Form.dataGridViewCutList, new object[] { new DataGridViewCellEventArgs(0, 1) }));

			byte[] clip = CGuitarCutter.WaveCutAtNoteOn(1, 0, 0, 0, 0, 0);
			// Only the header and the data size given at offset 40 are compared, so bytes past the
			// data chunk do not count.
			Assert.Equal(clip.Take(44 + System.BitConverter.ToInt32(clip, 40)), File.ReadAllBytes(played));
		}

		[Fact]
		public void OggClipLeavesOggAndNoWave()
		{
			string oggFolder = Path.Combine(folder, "ogg");
			Directory.CreateDirectory(oggFolder);
			LoadMidi(Files.Midi(Path.Combine(oggFolder, "song.mid"), TempoTrack, GuitarTrack));
			// Loading the WAVE sets the prefix to song\song_, a folder part with a backslash.
			LoadWave(Files.Wave(Path.Combine(oggFolder, "song.wav"), 2));
			// Index 1 of the extension combo makes the clips come out as .ogg, as the checks below
			// expect.
			Ui.Run(() => Ui.Form.comboBoxOutputExt.SelectedIndex = 1);

			Ui.Start(() => CGuitarCutter.OutputWave());
			Ui.Answer("OK");
			Ui.Answer("OK");

			for (int n = 0; n < 3; n++)
			{
				// Each clip must start with the Ogg page marker OggS.
				Assert.Equal("OggS", File.ReadAllText(Path.Combine(oggFolder, "song", "song_00" + n + ".ogg")).Substring(0, 4));
			}
			// No .wav clips are left behind in the output folder.
			Assert.Empty(Directory.GetFiles(Path.Combine(oggFolder, "song"), "*.wav"));
		}

		[Fact]
		public void NotMidiOrBrokenFileIsRefused()
		{
			string path = Files.Wave(Path.Combine(folder, "notmidi.mid"), 0.1);
			// A track chunk that claims more bytes than the file holds.
			string broken = Files.Midi(Path.Combine(folder, "broken.mid"), "00904064 83604000");
			// The 14-byte header, the 8-byte track header and 4 of the 8 event bytes make 26
			// bytes, while the track length still claims 8.
			File.WriteAllBytes(broken, File.ReadAllBytes(broken).Take(26).ToArray());
			string unreadable = Files.Mode(Files.Midi(Path.Combine(folder, "unreadable.mid"), GuitarTrack), "000");
			foreach (var file in new[] { path, broken, unreadable })
			{
				Ui.Start(() => CGuitarCutter.LoadMidi(file));
				Ui.Answer("OK");
				// A refused file never replaces the MIDI path shown in the box.
				Assert.NotEqual(file, Ui.Get(() => Ui.Form.textBoxPathMidi.Text));
			}
		}
	}
}
