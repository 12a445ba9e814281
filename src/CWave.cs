/*
 * Loads a RIFF WAVE file into memory, parses its fmt and data chunks plus an optional INFOISFT
 * text block, and renders the samples as an 81-pixel-high min/max waveform bitmap. IsWave can
 * screen a file statically, the constructor records its size, and Analyze fills the format fields
 * and WaveData; GetInfo and DrawWave read those fields, so they hold real values only after
 * Analyze returns true. Analyze and DrawWave both restart the shared CCommon.StopwatchCommon and
 * store their elapsed milliseconds in AnalyzedTime and DrawWaveTime. Dispose empties bytes and
 * WaveData and clears bEnable, which the parallel workers check to stop early.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Drawing;

namespace DTXGC
{
	internal class CWave : IDisposable
	{
		/// <summary>
		/// Set true only when Analyze reaches the end of parsing; DrawWave's workers skip drawing
		/// while it is false.
		/// </summary>
		public bool bEnable;
		public string FileName;
		public int FileSize;
		public bool bAnalyze;
		public byte[] bytes;
		public int AnalyzedTime;
		public int DrawWaveTime;
		public int FileSizeInFile;
		public int FormatSize;
		public int FormatID;
		public int ChannelNumber;
		public int SamplingRate;
		public int DataSpeed;
		public int BlockSize;
		public int BitPerSample;
		public int DataSize;
		public int WaveSize;
		/// <summary>
		/// Indexed [channel, frame] and holding raw sample values as read, not normalised, so
		/// DrawWave scales them by BitPerSample.
		/// </summary>
		public double[,] WaveData;
		public string Info;
		public string Debug;
		public bool disposedValue;

		public CWave(string FileName_)
		{
			FileName = FileName_;
			bAnalyze = false;
			bEnable = false;
			// The file must exist here, since its length is read at once.
			FileSize = (int)new FileInfo(FileName).Length;
		}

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
				// A read failure shows an error and returns false, leaving the parsed fields
				// untouched.
				CCommon.SimpleMessageBoxError("ファイル読み込みに失敗しました。\nアクセス権がありません。");
				CCommon.StopwatchCommon.Stop();
				AnalyzedTime = (int)CCommon.StopwatchCommon.ElapsedMilliseconds;
				return bEnable;
			}
			await Task.Run(() =>
			{
				FileSizeInFile = CCommon.BinaryToInt(bytes, 4, 4, false);
				// The search starts at 12, past the RIFF tag, its size field and the form type.
				int p = 12;
				bool FormatIDFind = false;
				int FormatIDPointer = -1;
				while (p <= bytes.Length - 4)
				{
					// Checking the tag's first letter as a byte avoids building a string at most
					// positions.
					if (bytes[p] == 102 && CCommon.BinaryToString(bytes, p, 4) == "fmt ")
					{
						FormatIDFind = true;
						// FormatIDPointer points at the chunk's size field, not at its tag.
						FormatIDPointer = p + 4;
						break;
					}
					p++;
				}
				if (!FormatIDFind)
				{
					CCommon.SimpleMessageBoxError("fmt チャンクを検索できなかったため、\nファイル読み込みを中断しました。");
					// Returning from the lambda leaves bEnable false, so Analyze reports failure.
					return;
				}
				// Twenty bytes are needed from here: the four-byte size plus the sixteen fixed
				// format bytes read below.
				if (FormatIDPointer > bytes.Length - 20)
				{
					CCommon.SimpleMessageBoxError("fmt チャンクの内容が不正なため、\nファイル読み込みを中断しました。");
					return;
				}
				FormatSize = CCommon.BinaryToInt(bytes, FormatIDPointer, 4, false);
				FormatID = CCommon.BinaryToInt(bytes, FormatIDPointer + 4, 2, false);
				ChannelNumber = CCommon.BinaryToInt(bytes, FormatIDPointer + 6, 2, false);
				SamplingRate = CCommon.BinaryToInt(bytes, FormatIDPointer + 8, 4, false);
				DataSpeed = CCommon.BinaryToInt(bytes, FormatIDPointer + 12, 4, false);
				BlockSize = CCommon.BinaryToInt(bytes, FormatIDPointer + 16, 2, false);
				BitPerSample = CCommon.BinaryToInt(bytes, FormatIDPointer + 18, 2, false);
				int BytePerSample = BitPerSample / 8;
				// Only whole-byte widths from 8 to 32 bits pass, and a block must hold at least
				// one sample per channel; 16-bit stereo, for example, needs BlockSize of at least
				// 4.
				if (FormatSize < 16 || FormatSize > bytes.Length - FormatIDPointer - 4 ||
					ChannelNumber <= 0 || SamplingRate <= 0 ||
					BitPerSample % 8 != 0 || BytePerSample < 1 || BytePerSample > 4 ||
					BlockSize < ChannelNumber * BytePerSample)
				{
					CCommon.SimpleMessageBoxError("fmt チャンクの内容が不正なため、\nファイル読み込みを中断しました。");
					return;
				}
				// The search resumes just past the fmt body: the pointer, plus four for the size
				// field, plus FormatSize.
				p = FormatIDPointer + FormatSize + 4;
				bool DataIDFind = false;
				int DataIDPointer = -1;
				while (p <= bytes.Length - 4)
				{
					if (bytes[p] == 100 && CCommon.BinaryToString(bytes, p, 4) == "data")
					{
						DataIDFind = true;
						DataIDPointer = p + 4;
						break;
					}
					p++;
				}
				if (!DataIDFind || DataIDPointer > bytes.Length - 4)
				{
					CCommon.SimpleMessageBoxError("dataチャンクを検索できなかったため、\nファイル読み込みを中断しました。");
					return;
				}
				DataSize = CCommon.BinaryToInt(bytes, DataIDPointer, 4, false);
				// A negative or oversized declared length is clamped to the bytes actually present
				// after the size field.
				if (DataSize < 0 || DataSize > bytes.Length - DataIDPointer - 4)
				{
					DataSize = bytes.Length - DataIDPointer - 4;
				}
				// Frames are counted in whole blocks: DataSize 1000 with BlockSize 4 gives 250
				// frames, and a trailing partial block is dropped.
				WaveSize = DataSize / BlockSize;
				WaveData = new double[ChannelNumber, WaveSize];
				p = DataIDPointer + 4;
				// Each i is one interleaved sample; with 16-bit stereo, i = 5 gives channel 1,
				// frame 2, at offset p + 10.
				Parallel.For(0, WaveSize * ChannelNumber, (int i) =>
				{
					// Dispose swaps in an empty array, so this check lets the workers stop if it
					// runs during parsing.
					if (bytes.Length == 0)
					{
						return;
					}
					int ch = i % ChannelNumber;
					int time = i / ChannelNumber;
					// 32-bit data is read as an IEEE float. Every other width goes through
					// BinaryToInt as a little-endian integer: signed for 16-bit, unsigned for 8-
					// and 24-bit.
					if (BitPerSample == 32)
					{
						WaveData[ch, time] = BitConverter.ToSingle(bytes, p + (BytePerSample * i));
						return;
					}
					WaveData[ch, time] = CCommon.BinaryToInt(bytes, p + (BytePerSample * i), BytePerSample, false);
				});
				// The INFOISFT scan starts after the data body and needs 12 bytes: the eight-byte
				// tag and a four-byte length.
				p += DataSize;
				while (p <= bytes.Length - 12)
				{
					if (bytes[p] == 73 && CCommon.BinaryToString(bytes, p, 8) == "INFOISFT")
					{
						int InfoSize = CCommon.BinaryToInt(bytes, p + 8, 4, false);
						if (InfoSize < 0 || InfoSize > bytes.Length - p - 12)
						{
							InfoSize = bytes.Length - p - 12;
						}
						Info = CCommon.BinaryToString(bytes, p + 12, InfoSize).TrimEnd('\0');
						break;
					}
					p++;
				}
				bEnable = true;
			});
			CCommon.StopwatchCommon.Stop();
			AnalyzedTime = (int)CCommon.StopwatchCommon.ElapsedMilliseconds;
			return bEnable;
		}

		public string GetInfo()
		{
			// Header fields are listed one per line with CRLF; before Analyze succeeds the numbers
			// are zero and a null Info concatenates as empty text.
			return
				"FileSizeInFile : " + FileSizeInFile.ToString() + "\r\n" +
				"FormatSize : " + FormatSize.ToString() + "\r\n" +
				"FormatID : " + FormatID.ToString() + "\r\n" +
				"ChannelNumber : " + ChannelNumber.ToString() + "\r\n" +
				"SamplingRate : " + SamplingRate.ToString() + "\r\n" +
				"DataSpeed : " + DataSpeed.ToString() + "\r\n" +
				"BlockSize : " + BlockSize.ToString() + "\r\n" +
				"BitPerSample : " + BitPerSample.ToString() + "\r\n" +
				"DataSize : " + DataSize.ToString() + "\r\n" +
				"WaveSize : " + WaveSize.ToString() + "\r\n" +
				"Info : " + Info + "\r\n";
		}

		public async Task<Bitmap> DrawWave(PictureBox pictureBoxWave, HScrollBar hScrollBarWave, object syncobj)
		{
			CCommon.StopwatchCommon.Restart();
			Bitmap BitmapWave = null;
			// The scroll range is the bitmap width beyond the picture box plus 9: 441000 frames
			// give 3445 columns, so an 800-pixel box gets Maximum 2654.
			int moving = WaveSize / 128 - pictureBoxWave.Width + 9;
			if (moving < 0)
			{
				moving = 0;
			}
			hScrollBarWave.Maximum = moving;
			hScrollBarWave.Minimum = 0;
			hScrollBarWave.Value = 0;
			await Task.Run(() =>
			{
				// One column covers 128 frames, widened to the picture box so short files still
				// fill it.
				int Width = WaveSize / 128;
				if (Width < pictureBoxWave.Width)
				{
					Width = pictureBoxWave.Width;
				}
				// Height 81 gives rows 0 to 80, with row 40 as the zero line.
				BitmapWave = new Bitmap(Width, 81);
				BitmapData BitmapDataWave = BitmapWave.LockBits(new Rectangle(0, 0, BitmapWave.Width, BitmapWave.Height), ImageLockMode.WriteOnly, BitmapWave.PixelFormat);
				// A white fill, then 208-gray lines along the top, bottom and left edges and at
				// the last wave column, marking where the wave ends when the bitmap is wider.
				CCommon.DrawBoxOnBytes(BitmapDataWave, BitmapDataWave.Width, BitmapDataWave.Height, 0, 0, BitmapDataWave.Width - 1, BitmapDataWave.Height - 1, 255, 255, 255, 255);
				CCommon.DrawBoxOnBytes(BitmapDataWave, BitmapDataWave.Width, BitmapDataWave.Height, 0, 0, BitmapDataWave.Width - 1, 0, 208, 208, 208, 255);
				CCommon.DrawBoxOnBytes(BitmapDataWave, BitmapDataWave.Width, BitmapDataWave.Height, 0, BitmapDataWave.Height - 1, BitmapDataWave.Width - 1, BitmapDataWave.Height - 1, 208, 208, 208, 255);
				CCommon.DrawBoxOnBytes(BitmapDataWave, BitmapDataWave.Width, BitmapDataWave.Height, 0, 0, 0, BitmapDataWave.Height - 1, 208, 208, 208, 255);
				CCommon.DrawBoxOnBytes(BitmapDataWave, BitmapDataWave.Width, BitmapDataWave.Height, WaveSize / 128 - 1, 0, WaveSize / 128 - 1, BitmapDataWave.Height - 1, 208, 208, 208, 255);
				// One tick per tenth of a second: at 44100 Hz tick 10 falls on column 44100 / 128
				// = 344, and whole-second ticks are 20 rows tall and darker than the 10-row ones.
				Parallel.For(0, WaveSize * 10 / SamplingRate + 1, (int sper10) =>
				{
					int time128 = sper10 * SamplingRate / 10 / 128;
					CCommon.DrawBoxOnBytes(BitmapDataWave, BitmapDataWave.Width, BitmapDataWave.Height, time128, 0, time128, sper10 % 10 == 0 ? 20 : 10, (byte)(sper10 % 10 == 0 ? 128 : 208), (byte)(sper10 % 10 == 0 ? 128 : 208), (byte)(sper10 % 10 == 0 ? 128 : 208), 255);
				});
				// The extra column holds a trailing partial group, which is computed but not
				// drawn.
				int[,] WDmax = new int[ChannelNumber, (WaveSize / 128) + 1];
				int[,] WDmin = new int[ChannelNumber, (WaveSize / 128) + 1];
				for (int ch = 0; ch < ChannelNumber; ch++)
				{
					// Frames of one column update the same cells, so they are taken in order.
					for (int time = 0; time < WaveSize; time++)
					{
						int time128 = time / 128;
						double minus40to40 = WaveData[ch, time];
						// Each width is mapped to -40..40: 8-bit is unsigned around 128, so 255
						// gives 39.7, and 16-bit is divided by 32768, so -32768 gives -40.
						if (BitPerSample == 8)
						{
							minus40to40 = (minus40to40 - 128) * 40 / 128;
						}
						else if (BitPerSample == 16)
						{
							minus40to40 = minus40to40 * 40 / 32768;
						}
						else if (BitPerSample == 24)
						{
							// 24-bit values arrive unsigned, so those from 8388608 upward are
							// folded to negative; 16777215 becomes -1.
							if (minus40to40 >= 8388608)
							{
								minus40to40 -= 16777216;
							}
							minus40to40 = minus40to40 * 40 / 8388608;
						}
						else if (BitPerSample == 32)
						{
							// Float samples are scaled by 40 and clamped so out-of-range values
							// stay inside the bitmap.
							minus40to40 = minus40to40 * 40;
							if (minus40to40 <= -40)
							{
								minus40to40 = -40;
							}
							else if (minus40to40 >= 40)
							{
								minus40to40 = 40;
							}
						}
						// The first frame of a column sets both values.
						if (time % 128 == 0 || minus40to40 < WDmin[ch, time128])
						{
							// The cast truncates toward zero, so 39.7 is stored as 39.
							WDmin[ch, time128] = (int)minus40to40;
						}
						if (time % 128 == 0 || minus40to40 > WDmax[ch, time128])
						{
							WDmax[ch, time128] = (int)minus40to40;
						}
					}
				}
				// Channels are drawn one after another, so each later channel's blue covers
				// channel 0's orange where they overlap.
				for (int ch = 0; ch < ChannelNumber; ch++)
				{
					Parallel.For(0, WaveSize / 128, (int time128) =>
					{
						// Columns stop being drawn once Dispose has cleared bEnable.
						if (bEnable == false)
						{
							return;
						}
						if (ch == 0)
						{
							CCommon.DrawBoxOnBytes(BitmapDataWave, BitmapDataWave.Width, BitmapDataWave.Height, time128, 40 + WDmin[ch, time128], time128, 40 + WDmax[ch, time128], 255, 140, 0, 255);
							return;
						}
						CCommon.DrawBoxOnBytes(BitmapDataWave, BitmapDataWave.Width, BitmapDataWave.Height, time128, 40 + WDmin[ch, time128], time128, 40 + WDmax[ch, time128], 0, 0, 255, 255);
					});
				}
				// The bits are unlocked before the bitmap is returned for display.
				BitmapWave.UnlockBits(BitmapDataWave);
			});
			CCommon.StopwatchCommon.Stop();
			DrawWaveTime = (int)CCommon.StopwatchCommon.ElapsedMilliseconds;
			return BitmapWave;
		}

		public static bool IsWave(string FileName, bool showmessagebox = true)
		{
			// Files under 40 bytes are rejected before they are opened.
			if (new FileInfo(FileName).Length < 40)
			{
				if (showmessagebox)
				{
					CCommon.SimpleMessageBoxError("ファイルサイズが小さすぎるため、\nWAVEファイル読み込みを中断しました。");
				}
				return false;
			}
			try
			{
				byte[] bytes = new byte[5];
				FileStream fStream = new FileStream(FileName, FileMode.Open, FileAccess.Read);
				fStream.Read(bytes, 0, 4);
				fStream.Dispose();
				// Only the first four bytes are compared; the form type after the size field is
				// not read.
				if (CCommon.BinaryToString(bytes, 0, 4) == "RIFF")
				{
					return true;
				}
				if (showmessagebox)
				{
					CCommon.SimpleMessageBoxError("WAVEファイル以外のため、WAVEファイル読み込みを中断しました。");
				}
				return false;
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				if (showmessagebox)
				{
					CCommon.SimpleMessageBoxError("ファイル読み込みに失敗しました。\nアクセス権がありません。");
				}
				return false;
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					bEnable = false;
					// The arrays are replaced with empty ones rather than null, which the
					// bytes.Length check in Analyze's workers relies on.
					bytes = new byte[0];
					WaveData = new double[0, 0];
				}
				// Setting disposedValue makes later calls do nothing.
				disposedValue = true;
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}
	}
}
