using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace DTXGC.Tests
{
	/// <summary>Against the update server stand-in, which tests/run starts offering this build's own version.</summary>
	public class UpdateTests
	{
		[Fact]
		public async Task VersionAndInfoComeFromTheServer()
		{
			Assert.Equal(CCommon.Version, await CCommon.GetNetVersion());
			Assert.StartsWith("DTXGC " + CCommon.Version, await CCommon.GetAbout());
		}

		[Fact]
		public void UpdateReplacesTheProgramAndRemovesTheCopy()
		{
			// The tests' own window must not take the keys meant for the update's message boxes.
			Ui.Run(() => Ui.Form.Text = "DTXGC tests");
			string folder = Files.NewFolder();
			string built = Path.Combine(CCommon.GetParentOriginal(), "DTXGC.exe");
			File.Copy(built, Path.Combine(folder, "DTXGC.tmp.exe"));
			File.WriteAllText(Path.Combine(folder, "DTXGC.exe"), "old");
			try
			{
				var update = Process.Start(new ProcessStartInfo("mono", "DTXGC.tmp.exe -vs " + CCommon.Version) { WorkingDirectory = folder, UseShellExecute = false });
				PressEnterOnMessageBox();
				Assert.True(update.WaitForExit(60000));
				// The replaced DTXGC.exe runs with -ve: its message box, then it deletes DTXGC.tmp.exe.
				PressEnterOnMessageBox();
				for (int i = 0; i < 300 && File.Exists(Path.Combine(folder, "DTXGC.tmp.exe")); i++)
				{
					Thread.Sleep(100);
				}

				Assert.False(File.Exists(Path.Combine(folder, "DTXGC.tmp.exe")));
				Assert.Equal(File.ReadAllBytes(built), File.ReadAllBytes(Path.Combine(folder, "DTXGC.exe")));
			}
			finally
			{
				Process.Start("pkill", "-f " + folder).WaitForExit();
			}
		}

		static void PressEnterOnMessageBox()
		{
			for (int i = 0; i < 300; i++)
			{
				var search = Process.Start(new ProcessStartInfo("xdotool", "search --onlyvisible --name \"^DTXGC " + CCommon.Version.Replace(".", "\\.") + "$\"") { UseShellExecute = false, RedirectStandardOutput = true });
				string window = search.StandardOutput.ReadLine();
				search.WaitForExit();
				if (window != null)
				{
					Process.Start("xdotool", "key --window " + window + " Return").WaitForExit();
					return;
				}
				Thread.Sleep(100);
			}
			throw new System.TimeoutException();
		}
	}
}
