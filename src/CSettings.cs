/*
 * Keeps the last folder each dialog used and stores every public static field of CSettings as a
 * Name=value line next to the executable. Fields are found by reflection, so adding a public
 * static field adds it to the file.
 */
using System.IO;
using System.Linq;
using System.Reflection;

namespace DTXGC
{
	/// <summary>
	/// 各ダイアログが最後に使ったフォルダを保持し、DTXGC.exeと同じフォルダの設定ファイルに「名前=値」の行で保存する
	/// </summary>
	static class CSettings
	{
		public static string InitialDirectoryWave = "";
		public static string InitialDirectoryMidi = "";
		public static string InitialDirectoryDTX = "";
		public static string InitialDirectoryDTXA = "";
		public static string InitialDirectoryOggEncode = "";
		public static string InitialDirectoryDeleteScore = "";

		static string FilePath => Path.Combine(CCommon.GetParentOriginal(), "DTXGC.settings.txt");

		static FieldInfo[] Fields => typeof(CSettings).GetFields(BindingFlags.Public | BindingFlags.Static);

		public static void Save()
		{
			File.WriteAllLines(FilePath, Fields.Select(f => f.Name + "=" + f.GetValue(null)));
		}

		public static void Load()
		{
			if (!File.Exists(FilePath))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(FilePath))
			{
				int ind = line.IndexOf('=');
				// ind > 0 skips lines without a name before '='. Names that match no field give
				// null and are ignored, and the value is everything after the first '='.
				FieldInfo field = ind > 0 ? typeof(CSettings).GetField(line.Substring(0, ind)) : null;
				field?.SetValue(null, line.Substring(ind + 1));
			}
		}
	}
}
