/*
 * Gathers static helpers used across the program: the version and command-line values, MD5 hex
 * digests, raw 32-bit pixel writes and rectangle copies on bitmaps, message boxes, two-character
 * base-36 conversion, Shift_JIS and integer decoding of byte ranges, BOM detection and two web
 * downloads. Most members stand alone. The message boxes read Version, the base-36 methods share
 * one digit table, and GetNetVersion stores its result in NetVersion.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Security.Cryptography;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.IO;
using System.Text;
using System.Linq;

namespace DTXGC
{
	class CCommon
	{
		/// <summary>
		/// Read from the file version of the running assembly and shown in the title of every
		/// SimpleMessageBox.
		/// </summary>
		public static readonly string Version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;

		public static readonly string[] Args = Environment.GetCommandLineArgs();

		public static readonly Font FontMeiryo = new Font("meiryo", 11f);

		public static readonly Stopwatch StopwatchCommon = new Stopwatch();

		public static readonly MD5 md5 = MD5.Create();

		public static string NetVersion;

		[DllImport("winmm.dll", EntryPoint = "PlaySound")]
		public static extern int PlaySound([MarshalAs(UnmanagedType.LPArray)] byte[] pszSound, int hModule, int dwFlags);



		public static string GetMD5(byte[] bytes)
		{
			// Gives 32 lowercase hex digits, because the dashes BitConverter puts between bytes
			// are removed.
			return BitConverter.ToString(md5.ComputeHash(bytes)).ToLower().Replace("-", "");
		}

		/// <summary>
		/// Fills the inclusive rectangle (x1,y1)-(x2,y2) with one colour on data the caller has
		/// locked. It assumes 4 bytes per pixel, stored as blue, green, red, alpha, and rows
		/// exactly w*4 bytes long. No bounds are checked.
		/// </summary>
		public static unsafe void DrawBoxOnBytes(System.Drawing.Imaging.BitmapData bitmapdata, int w, int h
			, int x1, int y1, int x2, int y2, byte r, byte g, byte b, byte a = 0xff)
		{
			var ptr = (byte*)bitmapdata.Scan0;
			for (int y = y1; y < y2 + 1; ++y)
			{
				for (int x = x1; x < x2 + 1; ++x)
				{
					// Byte offset of pixel (x,y) is x*4 + y*w*4, so x=2, y=1, w=10 gives 8+40=48.
					int index = (x << 2) + (y * w << 2);
					ptr[index + 0] = b;
					ptr[index + 1] = g;
					ptr[index + 2] = r;
					ptr[index + 3] = a;
				}
			}
		}

		/// <summary>
		/// Copies the inclusive rectangle (x1,y1)-(x2,y2) of b1 into b2, starting at b2's top-left
		/// corner, four bytes per pixel. Rows are taken as Width*4 bytes in both bitmaps.
		/// </summary>
		public static unsafe void CopyBitmapRect(Bitmap b1, Bitmap b2, int x1, int y1, int x2, int y2)
		{//持ってくる画像に不透明以外があると座標がおかしくなる
			var b1data = b1.LockBits(new Rectangle(0, 0, b1.Width, b1.Height)
				, System.Drawing.Imaging.ImageLockMode.ReadOnly, b1.PixelFormat);
			var b2data = b2.LockBits(new Rectangle(0, 0, b2.Width, b2.Height)
				, System.Drawing.Imaging.ImageLockMode.WriteOnly, b2.PixelFormat);
			var ptr1 = (byte*)b1data.Scan0;
			var ptr2 = (byte*)b2data.Scan0;

			for (int y = y1; y < y2 + 1; ++y)
			{
				for (int x = x1; x < x2 + 1; ++x)
				{
					int b1Index = (x * 4) + (y * b1.Width * 4);
					// Shifts to b2's origin: with x1=10, y1=5 and b2 20 pixels wide, source pixel
					// (12,6) lands at 2*4 + 1*80 = 88.
					int b2Index = ((x - x1) * 4) + ((y - y1) * b2.Width * 4);

					ptr2[b2Index + 0] = ptr1[b1Index + 0];
					ptr2[b2Index + 1] = ptr1[b1Index + 1];
					ptr2[b2Index + 2] = ptr1[b1Index + 2];
					ptr2[b2Index + 3] = ptr1[b1Index + 3];
				}
			}
			b1.UnlockBits(b1data);
			b2.UnlockBits(b2data);
		}

		public static string GetParentOriginal()
		{
			return Directory.GetParent(Assembly.GetExecutingAssembly().Location).ToString();
		}

		public static void SimpleMessageBox(string Message, MessageBoxIcon messageBoxIcon = MessageBoxIcon.None)
		{
			MessageBox.Show(Message, "DTXGC " + Version, MessageBoxButtons.OK, messageBoxIcon);
		}

		public static void SimpleMessageBoxError(string Message)
		{
			SimpleMessageBox(Message, MessageBoxIcon.Error);
		}

		public static void SimpleMessageBoxInformation(string Message)
		{
			SimpleMessageBox(Message, MessageBoxIcon.Asterisk);
		}

		private static readonly char[] n36sChar = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();

		/// <summary>
		/// Reads two base-36 digits, high digit first and case-insensitive, so "1Z" gives
		/// 1*36+35=71. Any length other than 2 gives -1, and a character outside the table counts
		/// as -1, so "#1" gives -36+1=-35.
		/// </summary>
		public static int Convert36To10(string n36)
		{
			if (n36.Length != 2)
			{
				return -1;
			}
			return Array.IndexOf(n36sChar, n36.ToUpper()[0]) * 36 + Array.IndexOf(n36sChar, n36.ToUpper()[1]);
		}

		/// <summary>
		/// Reverses Convert36To10 for 0 to 1295 (36*36-1), so 71 gives "1Z". Values outside that
		/// range give "--".
		/// </summary>
		public static string Convert10To36(int n10)
		{
			if (n10 >= 1296 || n10 <= -1)
			{
				return "--";
			}
			return new string(new char[] { n36sChar[n10 / 36], n36sChar[n10 % 36] });
		}

		public static string BinaryToString(byte[] bytes, int StartIndex, int Length)
		{
			// The length is clamped to the bytes left, so Length 5 from index 8 of a 10-byte array
			// decodes only 2 bytes.
			return Encoding.GetEncoding("sjis").GetString(new ArraySegment<byte>(bytes, StartIndex, Math.Min(Length, bytes.Length - StartIndex)).ToArray());
		}

		/// <summary>
		/// Decodes 1 to 4 bytes as an integer, little-endian unless bBigEndian is set; any other
		/// Length gives -1. Little-endian 2-byte reads are signed (FF FF gives -1), while
		/// big-endian 2-byte reads and all 3-byte reads are unsigned (FF FF gives 65535).
		/// </summary>
		public static int BinaryToInt(byte[] bytes, int StartIndex, int Length, bool bBigEndian = false)
		{
			int result;
			if (Length == 4)
			{
				result = BitConverter.ToInt32(bytes, StartIndex);
				if (bBigEndian)
				{
					result = bytes[StartIndex] * 16777216 + bytes[StartIndex + 1] * 65536 + bytes[StartIndex + 2] * 256 + bytes[StartIndex + 3];
				}
			}
			else if (Length == 3)
			{
				result = bytes[StartIndex] + bytes[StartIndex + 1] * 256 + bytes[StartIndex + 2] * 65536;
				if (bBigEndian)
				{
					result = bytes[StartIndex] * 65536 + bytes[StartIndex + 1] * 256 + bytes[StartIndex + 2];
				}
			}
			else if (Length == 2)
			{
				result = BitConverter.ToInt16(bytes, StartIndex);
				if (bBigEndian)
				{
					result = bytes[StartIndex] * 256 + bytes[StartIndex + 1];
				}
			}
			else if (Length == 1)
			{
				result = bytes[StartIndex];
			}
			else
			{
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// ファイルの先頭バイトから、BOM付きのエンコード方法を調べる
		/// </summary>
		/// <param name="bytes">ファイルの読み込んだバイト配列を指定する</param>
		/// <returns>エンコード方法</returns>
		public static Encoding DetectEncodingFromBOM(byte[] bytes)
		{
			if (bytes.Length < 2)
			{
				//サイズが小さすぎる
				return null;
			}

			if (bytes[0] == 0xfe && bytes[1] == 0xff)
			{
				//UTF-16 BE
				return new UnicodeEncoding(true, true);
			}
			if (bytes[0] == 0xff && bytes[1] == 0xfe)
			{
				// FF FE is also the start of the UTF-32 LE mark FF FE 00 00, so the longer mark is
				// tested first.
				if (4 <= bytes.Length && bytes[2] == 0x00 && bytes[3] == 0x00)
				{
					//UTF-32 LE
					return new UTF32Encoding(false, true);
				}
				//UTF-16 LE
				return new UnicodeEncoding(false, true);
			}
			if (bytes.Length < 3)
			{
				return null;
			}
			if (bytes[0] == 0xef && bytes[1] == 0xbb && bytes[2] == 0xbf)
			{
				//UTF-8
				return new UTF8Encoding(true, true);
			}
			if (bytes.Length < 4)
			{
				return null;
			}
			if (bytes[0] == 0x00 && bytes[1] == 0x00 && bytes[2] == 0xfe && bytes[3] == 0xff)
			{
				//UTF-32 BE
				return new UTF32Encoding(true, true);
			}
			// When no BOM is recognised, or the array is too short for the mark being tested, the
			// caller gets null rather than a default encoding.
			return null;
		}

		public static async Task<string> GetNetVersion()
		{
			string getHtml = "";
			// With Proxy set to null, the request bypasses the system proxy.
			WebClient wc = new WebClient
			{
				Encoding = Encoding.GetEncoding("utf-8"),
				Proxy = null
			};
			try
			{
				getHtml = await wc.DownloadStringTaskAsync("https://toolsite.example/dtxgc/GetDTXGCVersion/");
			}
			catch (WebException ex)
			{
				// The WebException is rethrown, so NetVersion keeps its earlier value and the
				// caller sees the failure.
				getHtml = "-";
				throw ex;
			}
			wc.Dispose();
			NetVersion = getHtml;
			return NetVersion;
		}

		public static async Task<string> GetAbout()
		{
			string getHtml = "";
			WebClient wc = new WebClient
			{
				Encoding = Encoding.GetEncoding("utf-8"),
				Proxy = null
			};
			try
			{
				getHtml = await wc.DownloadStringTaskAsync("http://toolsite.example/dtxgc/GetDTXGCInfo/");
			}
			catch (WebException)
			{
				// A failure is not rethrown here. The returned text becomes a Japanese message
				// saying the info could not be fetched.
				getHtml = "Infoの取得に失敗しました";
			}
			wc.Dispose();
			return getHtml;
		}
	}
}
