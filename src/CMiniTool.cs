/*
 * Finds every *.score.ini, *.ghost and *.ghost.score file beneath a chosen folder, then either
 * deletes them or only lists them. DeleteScoreFile drives the flow on the UI thread. The three
 * helpers each run one recursive search on the thread pool and return an array. The button is
 * disabled for the run and enabled again on every exit path. Start must set Form before any other
 * call.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading.Tasks;

using static DTXGC.CCommon;
using static DTXGC.CSettings;

namespace DTXGC
{
    class CMiniTool
    {
        public static Form1 Form;

        public static void Start(Form1 Form_)
        {
            Form = Form_;


        }



        public static async void DeleteScoreFile()
        {
            Form.buttonDeleteScoreFile.Enabled = false;

            Form.folderBrowserDialog.SelectedPath = InitialDirectoryDeleteScore;
            Form.folderBrowserDialog.Description = "選択したフォルダ以下のスコアファイル及びゴーストファイルを検索します。検索後にファイルを削除するかどうか選択できます。";
            if(Form.folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                var path = Form.folderBrowserDialog.SelectedPath;
                // The chosen folder becomes the next starting folder and is saved before the
                // search, so it is kept even if the search then fails.
                InitialDirectoryDeleteScore = path;
                Save();

                // The question is asked first, but its answer is only used after the search, so
                // the matching files are gathered for both OK and Cancel.
                var result = MessageBox.Show(path + "\r\n上記フォルダ以下の全ての*.score.iniと*.ghostと*.ghost.scoreファイルを削除してもよろしいですか？\r\n\r\nキャンセルすると検索されたファイル一覧をLogタブで見ることができます。", "",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                List<string> DeleteTargetList = new List<string>();

                try
                {
                    // An access error from any helper's enumeration reaches the catch below
                    // through the await, so one unreadable subfolder aborts the run before
                    // anything is deleted.
                    DeleteTargetList.AddRange(await GetDTXScoreFileListAsync(path));
                    DeleteTargetList.AddRange(await GetDTXGhostFileListAsync(path));
                    DeleteTargetList.AddRange(await GetDTXGhostScoreFileListAsync(path));
                }
                catch (UnauthorizedAccessException)
                {
                    SimpleMessageBoxError(path + "\r\nフォルダ内のファイル検索に失敗しました。\nアクセス権がありません。");
                    Form.buttonDeleteScoreFile.Enabled = true;
                    return;
                }

                if(result == DialogResult.OK)
                {
                    // The extra step lets each file add 2 and then subtract 1 without passing
                    // Maximum. With 3 files, Maximum is 4 and the last file moves Value 2, 4, 3.
                    // Without the extra step Maximum would be 3, and the +2 would exceed it, which
                    // ProgressBar rejects with an exception.
                    Form.progressBarCommon.Maximum = DeleteTargetList.Count + 1;
                    Form.progressBarCommon.Value = 0;
                    List<string> DeleteList = new List<string>();
                    List<string> UnDeleteList = new List<string>();
                    foreach (var deletetarget in DeleteTargetList)
                    {
                        try
                        {
                            File.Delete(deletetarget);

                            DeleteList.Add(deletetarget);
                            Form.progressBarCommon.Value += 2;
                            Form.progressBarCommon.Value -= 1;
                            Form.labelProgressAtProgressBarCommon();

                        }
                        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                        {
                            // Files that are in use or denied are noted and skipped, so one
                            // failure neither stops the loop nor advances the progress bar.
                            UnDeleteList.Add(deletetarget);
                        }
                    }

                    Form.textBoxCommon.Text = DeleteTargetList.Count + "ファイル中 " + DeleteList.Count + "個のスコアファイル及びゴーストファイルを削除\r\n";
                    foreach (var d in DeleteList)
                    {
                        Form.textBoxCommon.Text += "削除 : " + d + "\r\n";
                    }
                    foreach (var d in UnDeleteList)
                    {
                        Form.textBoxCommon.Text += "非削除 : " + d + "\r\n";
                    }

                    Form.progressBarCommon.Value = 0;
                    Form.labelProgressAtProgressBarCommon();

                    SimpleMessageBoxInformation(DeleteList.Count +  "個のスコアファイル及びゴーストファイルを削除しました。");
                }
                else
                {
                    Form.textBoxCommon.Text = "スコアファイル削除中断\r\n";
                    Form.textBoxCommon.Text += "全" + DeleteTargetList.Count + "ファイル 検索された削除対象のファイル一覧(削除していません)\r\n";
                    foreach (var d in DeleteTargetList)
                    {
                        Form.textBoxCommon.Text += d + "\r\n";
                    }
                }
            }
            Form.buttonDeleteScoreFile.Enabled = true;
        }

        /// <summary>
        /// ToArray forces the whole recursive walk inside Task.Run, so the disk search happens off
        /// the UI thread rather than lazily on it; the three helpers differ only in the file mask.
        /// </summary>
        private static async Task<string[]> GetDTXScoreFileListAsync(string path)
        {
            return await Task.Run(() =>
            {
                return Directory.EnumerateFiles(path, "*.score.ini", SearchOption.AllDirectories).ToArray();
            });
        }
        private static async Task<string[]> GetDTXGhostFileListAsync(string path)
        {
            return await Task.Run(() =>
            {
                return Directory.EnumerateFiles(path, "*.ghost", SearchOption.AllDirectories).ToArray();
            });
        }
        private static async Task<string[]> GetDTXGhostScoreFileListAsync(string path)
        {
            return await Task.Run(() =>
            {
                return Directory.EnumerateFiles(path, "*.ghost.score", SearchOption.AllDirectories).ToArray();
            });
        }
    }
}
