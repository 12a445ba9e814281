/*
 * Keeps a grid of WAVE files waiting for Ogg conversion and runs the conversion. The add methods
 * turn picked files or a folder into a path list. AddInEncodeList searches and checks those paths
 * on a background task, then appends numbered, checked rows with status 待機. OggEncodeOnEncodeList
 * starts one thread-pool task per row and encodes each checked file through COggEncode, reporting
 * status and progress back through Form.Invoke. Start must set Form first, since every method
 * works through it.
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
    class COggEncodeTool
    {
        public static Form1 Form;

        public static int RowClickOnEncodeList = default;

        public static void Start(Form1 Form_)
        {
            Form = Form_;


        }








        public static void AddWaveFile()
        {
            Form.openFileDialog.Filter = "WAVEファイル|*.wav|すべてのファイル|*.*";
            Form.openFileDialog.FileName = "";
            Form.openFileDialog.InitialDirectory = InitialDirectoryOggEncode;
            Form.openFileDialog.Multiselect = true;
            if (Form.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // FileName is the first selected file, so only its folder is remembered as the
                // next starting folder when several files are picked.
                InitialDirectoryOggEncode = Path.GetDirectoryName(Form.openFileDialog.FileName);
                Save();

                AddInEncodeList(Form.openFileDialog.FileNames);
            }
        }
        public static void AddWaveFolder()
        {
            Form.folderBrowserDialog.SelectedPath = InitialDirectoryOggEncode;
            Form.folderBrowserDialog.Description = "";
            if (Form.folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                var path = Form.folderBrowserDialog.SelectedPath;
                InitialDirectoryOggEncode = path;
                Save();

                // The single folder is wrapped in an array so it takes the same path as picked
                // files; AddInEncodeList sees that it is a directory and searches it.
                string[] fileandfolderlist = { path };
                AddInEncodeList(fileandfolderlist);
            }
        }

        /// <summary>
        /// 変換リストを消去する
        /// </summary>
        /// <param name="selectedrows">選択された行のみを消去する</param>
        public static void ClearEncodeList(bool selectedrows = false)
        {
            if (!selectedrows)
            {
                Form.dataGridViewEncodeList.Rows.Clear();
            }
            else
            {
                foreach (DataGridViewRow row in Form.dataGridViewEncodeList.SelectedRows)
                {
                    Form.dataGridViewEncodeList.Rows.Remove(row);
                }
                // Remaining rows are renumbered from their new indexes, so removing the second of
                // three rows turns the old third row into 2.
                foreach (DataGridViewRow row in Form.dataGridViewEncodeList.Rows)
                {
                    row.Cells[1].Value = row.Index + 1;
                }
            }
        }

        /// <summary>
        /// 変換リストに入っているファイルをすべてogg変換する
        /// </summary>
        public static async void OggEncodeOnEncodeList()
        {
            CCommon.StopwatchCommon.Restart();

            Form.labelOggEncode.Text = "Ogg変換中…";
            Form.buttonOggEncodeOnList.Enabled = false;

            // Text that is not a whole number, empty text included, falls back to 192 kbps.
            if(!int.TryParse(Form.comboBoxOggEncodeTargetBitrate.Text, out var TargetBitrateKbps))
            {
                TargetBitrateKbps = 192;
            }

            // Only checked rows are counted. The count sizes the progress bar, and a count of zero
            // ends the call with the button enabled again.
            int count = default;
            foreach (DataGridViewRow row in Form.dataGridViewEncodeList.Rows)
            {
                if ((bool)row.Cells[0].Value)
                {
                    count++;
                }
            }
            if (count == 0)
            {
                Form.labelOggEncode.Text = "ファイルが選択されていません";
                Form.buttonOggEncodeOnList.Enabled = true;
                return;
            }

            /// エンコーダの確認
            COggEncode.CheckEncoder();

            var tasklist = new List<Task>();
            // The extra step again lets each file add 2 and then subtract 1 without passing
            // Maximum. With 2 files, Maximum is 3 and the last file moves Value 1, 3, 2.
            Form.progressBarCommon.Maximum = count + 1;
            Form.progressBarCommon.Value = 0;
            foreach (DataGridViewRow row in Form.dataGridViewEncodeList.Rows)
            {
                // The cells are read here on the UI thread, which owns the grid.
                bool check = (bool)row.Cells[0].Value;
                var waveorgfile = (string)row.Cells[2].Value;
                // A task is started for every row at once. Unchecked rows finish immediately, and
                // checked ones encode in parallel as the thread pool schedules them.
                tasklist.Add(
                    Task.Run(() =>
                    {
                        if (check)
                        {
                            // Grid cells and the progress bar belong to the UI thread, so each
                            // change goes through Invoke, which waits until the UI thread has
                            // applied it.
                            Form.Invoke((Action)(() =>
                            {
                                // Clearing the check before encoding means a converted row is
                                // skipped by the next run unless it is checked again.
                                row.Cells[0].Value = false;
                                row.Cells[3].Value = "処理中";
                            }));
                            COggEncode.Encode(waveorgfile, TargetBitrateKbps);
                            Form.Invoke((Action)(() =>
                            {
                                row.Cells[3].Value = "完了";
                                Form.progressBarCommon.Value += 2;
                                Form.progressBarCommon.Value -= 1;
                                Form.labelProgressAtProgressBarCommon();
                            }));
                        }
                    })
                );
            }
            // The code after this await resumes on the UI thread, so the controls are reset
            // directly once every task has finished.
            await Task.WhenAll(tasklist);
            Form.progressBarCommon.Value = 0;
            Form.labelProgressAtProgressBarCommon();
            Form.labelOggEncode.Text = "変換完了 " + CCommon.StopwatchCommon.ElapsedMilliseconds.ToString() + "ms";
            Form.buttonOggEncodeOnList.Enabled = true;
            CCommon.StopwatchCommon.Stop();
        }

        /// <summary>
        /// 変換リストにアイテムを追加する。
        /// </summary>
        /// <param name="fileandfolderlist">追加するファイル及びフォルダ。フォルダの場合ディレクトリ以下の.wavファイルを検索しすべて取り込む。</param>
        public static async void AddInEncodeList(string[] fileandfolderlist)
        {
            Form.labelOggEncode.Text = "検索中…";
            List<string> wavelist = new List<string>();

            // The search and the IsWave checks run on a pool thread. wavelist is filled only there
            // and read only after the await, so two threads never use it at once.
            await Task.Run(() =>
            {
                foreach (var fileorfolder in fileandfolderlist)
                {
                    // フォルダ
                    if ((File.GetAttributes(fileorfolder) & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        Form.Invoke((Action)(() =>
                        {
                            Form.labelOggEncode.Text = "フォルダ内のファイル検索中…";
                        }));


                        var filelist = GetWaveList(fileorfolder);
                        /// 指定したフォルダ内にある.wavファイルを検索しwavelistに追加する。
                        foreach (var wavefile in filelist)
                        {
                            // Files for which CWave.IsWave returns false are dropped without
                            // notice.
                            if (!CWave.IsWave(wavefile, false))
                            {
                                continue;
                            }


                            wavelist.Add(wavefile);
                        }

                    }
                    // ファイル
                    else
                    {
                        Form.Invoke((Action)(() =>
                        {
                            Form.labelOggEncode.Text = "ファイル検索中…";
                        }));

                        if (!CWave.IsWave(fileorfolder, false))
                        {
                            continue;
                        }


                        wavelist.Add(fileorfolder);
                    }
                }
            });

            Form.labelOggEncode.Text = "ファイルリスト作成中…";

            // Numbering continues after the existing rows: with 5 rows present, two new files
            // become 6 and 7.
            int rowcount = Form.dataGridViewEncodeList.Rows.Count;
            var addrowlist = new List<DataGridViewRow>();
            foreach (var wavefile in wavelist)
            {
                DataGridViewRow row = new DataGridViewRow();
                // Cells go in column order: check box, number, path, status. The check box is left
                // null here and set to true on the next line, so new rows start selected.
                row.CreateCells(Form.dataGridViewEncodeList, null, (1 + rowcount).ToString(), wavefile, "待機");
                row.Cells[0].Value = true;
                addrowlist.Add(row);
                rowcount++;
            }

            Form.dataGridViewEncodeList.Rows.AddRange(addrowlist.ToArray());

            Form.labelOggEncode.Text = "変換待機中";
        }

        /// <summary>
        /// An unreadable folder shows an error and yields an empty array, so it adds no rows while
        /// the remaining entries are still processed.
        /// </summary>
        private static string[] GetWaveList(string path)
        {
            try
            {
                return Directory.EnumerateFiles(path,"*.wav", SearchOption.AllDirectories).ToArray();
            }
            catch (UnauthorizedAccessException)
            {
                SimpleMessageBoxError(path + "\r\nフォルダ内のファイル検索に失敗しました。\nアクセス権がありません。");
                return new string[0];
            }
        }
        private static async Task<string[]> GetWaveListAsync(string path)
        {
            return await Task.Run(() => {
                return Directory.EnumerateFiles(path, "*.wav", SearchOption.AllDirectories).ToArray();
            });
        }
    }
}
