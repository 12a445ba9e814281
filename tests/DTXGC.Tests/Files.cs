using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace DTXGC.Tests
{
	/// <summary>Small WAVE and SMF files that the tests write.</summary>
	static class Files
	{
		public static string NewFolder()
		{
			string path = Path.Combine(Path.GetTempPath(), "dtxgc-test-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>Gives the file or folder that mode: 555 keeps a folder's entries, 000 refuses all access.</summary>
		public static string Mode(string path, string mode)
		{
			Process.Start("chmod", mode + " " + path).WaitForExit();
			return path;
		}

		/// <summary>16-bit mono PCM at 44100 Hz: sample i is (i % 200) * 100 - 10000.</summary>
		public static string Wave(string path, double seconds)
		{
			int count = (int)(seconds * 44100);
			var writer = new BinaryWriter(File.Create(path));
			writer.Write("RIFF".ToCharArray());
			writer.Write(36 + count * 2);
			writer.Write("WAVEfmt ".ToCharArray());
			writer.Write(new int[] { 16, 0x10001, 44100, 88200, 0x100002 }.SelectMany(BitConverter.GetBytes).ToArray());
			writer.Write("data".ToCharArray());
			writer.Write(count * 2);
			for (int i = 0; i < count; i++)
			{
				writer.Write((short)((i % 200) * 100 - 10000));
			}
			writer.Dispose();
			return path;
		}

		/// <summary>An SMF with 480 ticks a quarter; each track is given as the hex of its events.</summary>
		public static string Midi(string path, params string[] tracks)
		{
			var bytes = Hex("4D546864 00000006 000" + (tracks.Length > 1 ? 1 : 0) + " 000" + tracks.Length + " 01E0").ToList();
			foreach (var track in tracks)
			{
				var data = Hex(track);
				bytes.AddRange(Hex("4D54726B"));
				bytes.AddRange(BitConverter.GetBytes(data.Length).Reverse());
				bytes.AddRange(data);
			}
			File.WriteAllBytes(path, bytes.ToArray());
			return path;
		}

		static byte[] Hex(string hex)
		{
			hex = hex.Replace(" ", "");
			return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
		}
	}
}
