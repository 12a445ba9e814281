/*
 * Starts the application, first handling two self-update modes chosen by the second argument. With
 * -vs it downloads a zip named after the third argument into the folder from GetParentOriginal. It
 * then extracts DTXGC.exe over the copy there, deletes the zip and launches that exe with -ve,
 * ending this process without opening a window. With -ve, it first reports success and removes
 * DTXGC.tmp.exe. With -ve or any other arguments, it then opens the main form.
 */
#pragma warning disable 1591
#pragma warning disable 1592

using System;
using System.IO.Compression;
using System.Windows.Forms;

using static DTXGC.CCommon;

namespace DTXGC
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            if (Args.Length >= 2)
            {
                if (Args[1] == "-vs")
                {
                    SimpleMessageBox("DTXGCのアップデートを開始します。");

                    var localzipfilename = "DTXGC " + Args[2] + ".zip";
                    var localfilepath = GetParentOriginal();
                    var localzippath = localfilepath + "\\" + localzipfilename;
                    if (!System.IO.File.Exists(localfilepath))
                    {
                        System.IO.Directory.CreateDirectory(localfilepath);
                    }

                    var wc = new System.Net.WebClient();
                    wc.DownloadFile("https://updates.example/dtxgc/Versions/" + localzipfilename, localfilepath + "\\" + localzipfilename);
                    wc.Dispose();

                    try
                    {
                        var zip = System.IO.Compression.ZipFile.OpenRead(localzippath);
                        // Extraction overwrites an existing DTXGC.exe; an IO failure here stops
                        // the update before anything is launched.
                        zip.GetEntry("DTXGC.exe").ExtractToFile(GetParentOriginal() + "\\DTXGC.exe", true);
                        zip.Dispose();
                    }
                    catch (System.IO.IOException)
                    {
                        SimpleMessageBoxError("DTXGCのアップデート中にZipファイルの解凍に失敗しました。\r\nアップデートを中断します。");
                        return;
                    }

                    try
                    {
                        // Failing to remove the downloaded zip only shows a warning, and the
                        // update still continues.
                        System.IO.File.Delete(localzippath);
                    }
                    catch (System.IO.IOException)
                    {
                        SimpleMessageBoxError("中間ファイルの削除に失敗しました。");
                    }

                    System.Diagnostics.Process.Start(GetParentOriginal() + "\\DTXGC.exe", "-ve");
                    return;
                }
                else if (Args[1] == "-ve")
                {
                    SimpleMessageBox("DTXGCのアップデートが完了しました。");
                    try
                    {
                        // A leftover file that cannot be deleted is reported, but startup still
                        // continues.
                        System.IO.File.Delete(GetParentOriginal() + "\\DTXGC.tmp.exe");
                    }
                    catch (System.IO.IOException)
                    {
                        SimpleMessageBoxError("中間ファイルの削除に失敗しました。");
                    }
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
