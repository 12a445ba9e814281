/*
 * Loads a Standard MIDI File into one list of events sorted by tick, and turns ticks into seconds
 * so cut points can be drawn over a waveform. Analyze reads the file on a worker task and walks
 * the header and each MTrk chunk through ReadTrack and ReadVariableLength. It then sorts every
 * event into lmidinote and takes the starting BPM. GetNoteOn, GetTimeReal and DrawMidi read
 * lmidinote and DeltaTime, so they rely on Analyze having succeeded. Analyze and DrawMidi share
 * CCommon.StopwatchCommon, so overlapping calls would mix their timings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DTXGC
{
	/// <summary>
	/// Standard MIDI File(フォーマット0/1、四分音符あたりのティック数による分解能)を読み込む
	/// </summary>
	internal class CMidi : IDisposable
	{
		/// <summary>
		/// Set to true only when Analyze parses to the end; Analyze returns it and Dispose clears
		/// it.
		/// </summary>
		public bool bEnable;
		public string FileName;
		public bool bAnalyze;
		public byte[] bytes;
		/// <summary>
		/// Milliseconds measured with the shared stopwatch.
		/// </summary>
		public int AnalyzedTime;
		public int DrawMidiTime;
		public int Format;
		public int TrackCount;
		/// <summary>
		/// Ticks per quarter note from the header; GetTimeReal divides by it.
		/// </summary>
		public int DeltaTime;
		public double BPM;
		/// <summary>
		/// Events of all tracks sorted by absolute tick; GetNoteOn and GetTimeReal depend on this
		/// order.
		/// </summary>
		public List<CMidiNote> lmidinote;
		public List<CMidiNote> lmidinoteCut;
		/// <summary>
		/// One entry per MTrk chunk in file order; its index is the Track value of that chunk's
		/// events.
		/// </summary>
		public List<CMidiTrack> lTrack;
		public string Debug;
		public bool disposedValue;

		public CMidi(string FileName_)
		{
			FileName = FileName_;
			bAnalyze = false;
			bEnable = false;
			lmidinote = new List<CMidiNote>();
			lmidinoteCut = new List<CMidiNote>();
			lTrack = new List<CMidiTrack>();
		}

		/// <summary>
		/// Malformed data surfaces as IndexOutOfRangeException or ArgumentException, is reported by
		/// message, and leaves bEnable unchanged.
		/// </summary>
		public async Task<bool> Analyze()
		{
			CCommon.StopwatchCommon.Restart();
			Debug = "";
			try
			{
				await Task.Run(() =>
				{
					bytes = File.ReadAllBytes(FileName);
				});
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				CCommon.SimpleMessageBoxError("ファイル読み込みに失敗しました。\nアクセス権がありません。");
				CCommon.StopwatchCommon.Stop();
				AnalyzedTime = (int)CCommon.StopwatchCommon.ElapsedMilliseconds;
				return bEnable;
			}
			await Task.Run(() =>
			{
				try
				{
					int HeaderSize = CCommon.BinaryToInt(bytes, 4, 4, true);
					Format = CCommon.BinaryToInt(bytes, 8, 2, true);
					TrackCount = CCommon.BinaryToInt(bytes, 10, 2, true);
					DeltaTime = CCommon.BinaryToInt(bytes, 12, 2, true);
					// A division with the top bit set means SMPTE timing rather than ticks per
					// quarter note. This return only leaves the lambda, so the timing below is
					// still recorded.
					if (DeltaTime <= 0 || DeltaTime >= 0x8000)
					{
						CCommon.SimpleMessageBoxError("分解能の指定に対応していないため、\nファイル読み込みを中断しました。");
						return;
					}
					var notes = new List<CMidiNote>();
					// Skips the 8-byte chunk header plus the header body, e.g. 8 + 6 = 14. The
					// loop needs 8 bytes left for the next chunk's ID and size.
					int p = 8 + HeaderSize;
					while (p <= bytes.Length - 8)
					{
						int ChunkSize = CCommon.BinaryToInt(bytes, p + 4, 4, true);
						// A size running past the file end is sent to the catch below instead of
						// being read.
						if (ChunkSize < 0 || ChunkSize > bytes.Length - p - 8)
						{
							throw new IndexOutOfRangeException();
						}
						if (CCommon.BinaryToString(bytes, p, 4) == "MTrk")
						{
							ReadTrack(p + 8, p + 8 + ChunkSize, notes);
						}
						p += 8 + ChunkSize;
					}
					// 同じ時間のイベントはファイル内の順番のまま並べる
					lmidinote = notes.OrderBy(n => n.Time).ToList();
					CMidiNote tempo = lmidinote.FirstOrDefault(n => n.Time == 0 && n.IsMeta(0x51));
					// Tempo is microseconds per quarter note: 500000 gives 60000000 / 500000 =
					// 120. If there is no tempo event at tick 0, 120 is used.
					BPM = tempo == null ? 120 : 60000000.0 / tempo.GetTempo();
					bEnable = true;
				}
				catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException)
				{
					CCommon.SimpleMessageBoxError("MIDIファイルの内容が不正なため、\nファイル読み込みを中断しました。");
				}
			});
			CCommon.StopwatchCommon.Stop();
			AnalyzedTime = (int)CCommon.StopwatchCommon.ElapsedMilliseconds;
			return bEnable;
		}

		/// <summary>
		/// MTrkチャンク1つ分のイベントを読む。ランニングステータスで省略されたステータスバイトは補ってbytesに入れる
		/// </summary>
		void ReadTrack(int p, int end, List<CMidiNote> notes)
		{
			var track = new CMidiTrack { Track = lTrack.Count, Name = "" };
			lTrack.Add(track);
			int Time = 0;
			byte RunningStatus = 0;
			while (p < end)
			{
				Time += ReadVariableLength(bytes, ref p);
				int start = p;
				byte status = bytes[p];
				// A data byte here means running status, so the previous channel status applies
				// and p is not advanced. For example, 3C 40 after a 90 event is stored as 90 3C
				// 40.
				if (status < 0x80)
				{
					if (RunningStatus == 0)
					{
						throw new IndexOutOfRangeException();
					}
					status = RunningStatus;
				}
				else
				{
					p++;
				}
				int length = 0;
				// Meta event: skip the type byte, then a variable-length size and that many bytes.
				// Meta and SysEx events leave RunningStatus unchanged.
				if (status == 0xFF)
				{
					p++;
					length = ReadVariableLength(bytes, ref p);
					p += length;
				}
				else if (status == 0xF0 || status == 0xF7)
				{
					length = ReadVariableLength(bytes, ref p);
					p += length;
				}
				else
				{
					RunningStatus = status;
					// Cx and Dx messages carry one data byte; other channel messages carry two.
					p += (status & 0xF0) == 0xC0 || (status & 0xF0) == 0xD0 ? 1 : 2;
				}
				if (p > end)
				{
					throw new IndexOutOfRangeException();
				}
				// EventBytes always begins with the effective status, so IsMeta and GetTempo can
				// use fixed offsets.
				int DataStart = bytes[start] < 0x80 ? start : start + 1;
				byte[] EventBytes = new byte[1 + p - DataStart];
				EventBytes[0] = status;
				Buffer.BlockCopy(bytes, DataStart, EventBytes, 1, p - DataStart);
				var note = new CMidiNote(this, track.Track, Time, EventBytes);
				notes.Add(note);
				if (note.IsMeta(0x03) && track.Name == "")
				{
					// The name is the last length bytes of the event; only the first 03 meta event
					// in a track sets it.
					track.Name = CCommon.BinaryToString(bytes, p - length, length);
				}
				if (note.IsMeta(0x2F))
				{
					// End of track stops reading even if the chunk has bytes left.
					break;
				}
			}
		}

		/// <summary>
		/// 可変長数値(7ビットずつ、最上位ビットが続きの印、最大4バイト)を読み、pを次のバイトへ進める
		/// </summary>
		static int ReadVariableLength(byte[] data, ref int p)
		{
			int value = 0;
			for (int i = 0; i < 4; i++)
			{
				// For example, 81 48 gives (1 << 7) | 0x48 = 200 and advances p by two. A fourth
				// byte that still has its high bit set throws.
				value = (value << 7) | (data[p] & 0x7F);
				if ((data[p++] & 0x80) == 0)
				{
					return value;
				}
			}
			throw new IndexOutOfRangeException();
		}

		/// <summary>
		/// トラックのノートオン(ベロシティ0はノートオフ)を時間順に返す。同じティックのノートオンは最初の1つだけにする
		/// </summary>
		public List<CMidiNote> GetNoteOn(int track)
		{
			var list = new List<CMidiNote>();
			foreach (CMidiNote note in lmidinote)
			{
				// Since lmidinote is sorted, matches on the same tick are adjacent, so checking
				// the last kept note is enough. For example, ticks 0, 0 and 480 keep two notes,
				// with counts 0 and 1.
				if (note.Track == track && (note.bytes[0] & 0xF0) == 0x90 && note.bytes[2] > 0 && (list.Count == 0 || list[list.Count - 1].Time != note.Time))
				{
					note.NoteOnCount = list.Count;
					list.Add(note);
				}
			}
			return list;
		}

		public string GetInfo()
		{
			return
				"Format : " + Format.ToString() + "\r\n" +
				"TrackCount : " + TrackCount.ToString() + "\r\n" +
				"DeltaTime : " + DeltaTime.ToString() + "\r\n" +
				"BPM : " + BPM.ToString() + "\r\n";
		}

		/// <summary>
		/// CWave.DrawWaveと同じ大きさの透明な画像に、カットするノートの位置(=切れ目)を縦線で描く
		/// </summary>
		public async Task<Bitmap> DrawMidi(PictureBox pictureBoxWave, object syncobj, CWave cwave, decimal Shift)
		{
			CCommon.StopwatchCommon.Restart();
			Bitmap BitmapMidi = null;
			await Task.Run(() =>
			{
				lock (syncobj)
				{
					// Each pixel column covers 128 samples. The lock keeps this drawing apart from
					// other code that locks on syncobj.
					BitmapMidi = new Bitmap(Math.Max(cwave.WaveSize / 128, pictureBoxWave.Width), 81, PixelFormat.Format32bppArgb);
					BitmapData BitmapDataMidi = BitmapMidi.LockBits(new Rectangle(0, 0, BitmapMidi.Width, BitmapMidi.Height), ImageLockMode.WriteOnly, BitmapMidi.PixelFormat);
					CCommon.DrawBoxOnBytes(BitmapDataMidi, BitmapDataMidi.Width, BitmapDataMidi.Height, 0, 0, BitmapDataMidi.Width - 1, BitmapDataMidi.Height - 1, 0, 0, 0, 0);
					foreach (CMidiNote note in lmidinoteCut)
					{
						// For example, a note at 1.5 s at 44100 Hz with Shift 0 gives 1.5 * 44100
						// / 128, so x = 516.
						int x = (int)((note.GetTimeReal() + (double)Shift / 1000000) * cwave.SamplingRate / 128);
						if (x >= 0 && x < BitmapDataMidi.Width)
						{
							CCommon.DrawBoxOnBytes(BitmapDataMidi, BitmapDataMidi.Width, BitmapDataMidi.Height, x, 0, x, BitmapDataMidi.Height - 1, 0, 160, 0, 255);
						}
					}
					BitmapMidi.UnlockBits(BitmapDataMidi);
				}
			});
			CCommon.StopwatchCommon.Stop();
			DrawMidiTime = (int)CCommon.StopwatchCommon.ElapsedMilliseconds;
			return BitmapMidi;
		}

		/// <summary>
		/// Checks only the size and the MThd tag; Analyze validates the rest.
		/// </summary>
		public static bool IsMidi(string FileName)
		{
			// ヘッダチャンク(14バイト)に満たないファイルは開かない
			if (new FileInfo(FileName).Length < 14)
			{
				CCommon.SimpleMessageBoxError("ファイルサイズが小さすぎるため、\nMIDIファイル読み込みを中断しました。");
				return false;
			}
			try
			{
				byte[] bytes = new byte[4];
				FileStream fStream = new FileStream(FileName, FileMode.Open, FileAccess.Read);
				fStream.Read(bytes, 0, 4);
				fStream.Dispose();
				if (CCommon.BinaryToString(bytes, 0, 4) == "MThd")
				{
					return true;
				}
				CCommon.SimpleMessageBoxError("MIDIファイル以外のため、MIDIファイル読み込みを中断しました。");
				return false;
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				CCommon.SimpleMessageBoxError("ファイル読み込みに失敗しました。\nアクセス権がありません。");
				return false;
			}
		}

		public class CMidiNote
		{
			/// <summary>
			/// Effective status byte followed by the event's data, as built by ReadTrack.
			/// </summary>
			public byte[] bytes;
			public int Time;
			public int Track;
			/// <summary>
			/// Set by GetNoteOn to this note's index in the list it returns.
			/// </summary>
			public int NoteOnCount;
			readonly CMidi cmidi;

			public CMidiNote(CMidi cmidi_, int Track_, int Time_, byte[] bytes_)
			{
				cmidi = cmidi_;
				Track = Track_;
				Time = Time_;
				bytes = bytes_;
			}

			public bool IsMeta(byte type)
			{
				return bytes[0] == 0xFF && bytes[1] == type;
			}

			/// <summary>
			/// テンポ(FF 51 03 tt tt tt)の四分音符あたりのマイクロ秒
			/// </summary>
			public int GetTempo()
			{
				return CCommon.BinaryToInt(bytes, 3, 3, true);
			}

			/// <summary>
			/// 曲の先頭からの秒数。それまでの全てのテンポ変更(最初の変更までは四分音符500000µs)を通して計算する
			/// </summary>
			public double GetTimeReal()
			{
				double Seconds = 0;
				int LastTime = 0;
				int Tempo = 500000;
				foreach (CMidiNote note in cmidi.lmidinote)
				{
					// Tempo changes at or after this tick don't apply, and the break is correct
					// only because lmidinote is sorted.
					if (note.Time >= Time)
					{
						break;
					}
					if (note.IsMeta(0x51))
					{
						// With DeltaTime 480, 960 ticks at 500000 give 1.0 s. If the tempo then
						// becomes 250000, a note at tick 1440 adds 0.25 s, for 1.25 s.
						Seconds += (double)(note.Time - LastTime) * Tempo / cmidi.DeltaTime / 1000000;
						LastTime = note.Time;
						Tempo = note.GetTempo();
					}
				}
				return Seconds + (double)(Time - LastTime) * Tempo / cmidi.DeltaTime / 1000000;
			}
		}

		public class CMidiTrack
		{
			public int Track;
			public string Name;
		}

		/// <summary>
		/// Replaces bytes and lmidinote with empty ones and clears bEnable; calls after the first
		/// do nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					bEnable = false;
					bytes = new byte[0];
					lmidinote = new List<CMidiNote>();
				}
				disposedValue = true;
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}
	}
}
