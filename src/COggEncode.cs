/*
 * Runs the external oggenc program to write an Ogg file next to a WAVE file. EncoderPath prefers
 * an oggenc in the executable's folder and otherwise uses the bare name found through the system
 * search path. CheckEncoder reports when oggenc can't start, and Encode waits until the conversion
 * ends.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

namespace DTXGC
{
	/// <summary>
	/// oggenc(vorbis-tools)でWAVEファイルをOGGファイルに変換する
	/// </summary>
	class COggEncode
	{
		static string EncoderPath
		{
			get
			{
				string besideExe = Path.Combine(CCommon.GetParentOriginal(), "oggenc");
				return File.Exists(besideExe) ? besideExe : "oggenc";
			}
		}

		static Process StartEncoder(string Arguments)
		{
			return Process.Start(new ProcessStartInfo(EncoderPath, Arguments)
			{
				UseShellExecute = false,
				CreateNoWindow = true
			});
		}

		public static void CheckEncoder()
		{
			try
			{
				StartEncoder("--version").WaitForExit();
			}
			catch (Win32Exception)
			{
				CCommon.SimpleMessageBoxError("Oggエンコーダ(oggenc)を起動できませんでした。\r\noggencをインストールするか、DTXGC.exeと同じフォルダに置いてください。");
			}
		}

		public static void Encode(string wavePath, int targetBitrateKbps)
		{
			// oggenc is another program, so a backslash in the prefix is turned into this system's separator here.
			wavePath = wavePath.Replace('\\', Path.DirectorySeparatorChar);
			// For example, a.wav becomes a.ogg in the same folder.
			string oggPath = Path.ChangeExtension(wavePath, ".ogg");
			// Quoting keeps paths with spaces intact; unlike CheckEncoder, a failure to start is
			// not caught here.
			StartEncoder("-Q -b " + targetBitrateKbps + " -o \"" + oggPath + "\" \"" + wavePath + "\"").WaitForExit();
		}
	}
}
