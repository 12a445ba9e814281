/*
 * Cuts a loaded WAV recording into one clip per note-on of a chosen MIDI track, and writes a DTX
 * chart that places those clips, tempo changes and bar lengths. Shared static state holds the
 * form, the current CWave and CMidi, and a composite bitmap of waveform plus MIDI overlay.
 * LoadWave and LoadMidi each replace their object, analyze it and redraw the composite, and enable
 * the WAV output buttons once both are loaded. SetTrackCombobox fills the track list, and the
 * selection change runs SetCutList, which builds lmidinoteCut; OutputWave, OutputDTX and
 * PlayCutWaveOnCutList all read that list. Drawing on the composite is serialized through syncobj.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using static DTXGC.CMidi;

namespace DTXGC
{
    class CGuitarCutter
    {
        /// <summary>
        /// Lock shared by every method that draws on BitmapGC, and passed into DrawWave and
        /// DrawMidi so their drawing takes the same lock.
        /// </summary>
        public static object syncobj = new object();

        /// <summary>
        /// Set by Start; every other method reaches the controls through it, so Start has to run
        /// first.
        /// </summary>
        public static Form1 Form;

        /// <summary>
        /// Waveform image from cwave.DrawWave; its size sets the size of BitmapGC.
        /// </summary>
        public static Bitmap BitmapWave;
        /// <summary>
        /// MIDI overlay from cmidi.DrawMidi, always drawn after BitmapWave so it sits on top.
        /// </summary>
        public static Bitmap BitmapMidi;
        /// <summary>
        /// Composite of waveform and overlay, drawn 81 pixels high; RedrawGC copies it to the
        /// picture box.
        /// </summary>
        public static Bitmap BitmapGC;
        /// <summary>
        /// Drawing surface of the picture box itself, made once in Start.
        /// </summary>
        public static Graphics GraphicspictureBoxGC;
        /// <summary>
        /// Drawing surface on BitmapGC; it is replaced whenever BitmapGC is, inside the lock.
        /// </summary>
        public static Graphics GraphicsBitmapGC;

        /// <summary>
        /// Current wave; null until a WAV is loaded, and disposed when another one replaces it.
        /// </summary>
        public static CWave cwave;
        /// <summary>
        /// Current MIDI; null until a MIDI is loaded, and disposed when another one replaces it.
        /// </summary>
        public static CMidi cmidi;

        /// <summary>
        /// One slot per entry of lmidinoteCut, filled by PlayCutWaveOnCutList; SetCutList
        /// reallocates it so its length matches the current cut list.
        /// </summary>
        public static byte[][] CutWaves; // ノート数CMidiNote[]
        /// <summary>
        /// Only tracks with at least one note-on, in the order shown in comboBoxTrack, so the
        /// combo's SelectedIndex indexes this list directly.
        /// </summary>
        public static List<CMidiTrack> TrackOnNote; // comboBox_track.SelectedIndexからCTrackを取得


        // WAV波形の左クリック地点(Y軸は上から、X軸はGC原点起点)
        public static Point PointPictureBoxWaveClick;




        /// <summary>
        /// Gives BitmapGC a 1×1 bitmap and CutWaves an empty array, so RedrawGC and the null checks
        /// see real objects before any file is loaded.
        /// </summary>
        public static void Start(Form1 Form_)
        {
            Form = Form_;

            BitmapGC = new Bitmap(1, 1);
            GraphicsBitmapGC = Graphics.FromImage(BitmapGC);
            CutWaves = new byte[0][];
            GraphicspictureBoxGC = Form.pictureBoxGC.CreateGraphics();
        }

        /// <summary>
        /// Opens the dialog in the last WAV folder; LoadWave runs only when the user confirms.
        /// </summary>
        public static void SelectWave()
        {
            Form.openFileDialog.Filter = "WAVEファイル|*.wav|すべてのファイル|*.*";
            Form.openFileDialog.FileName = "";
            Form.openFileDialog.InitialDirectory = CSettings.InitialDirectoryWave;
            Form.openFileDialog.Multiselect = false;
            if (Form.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                LoadWave(Form.openFileDialog.FileName);
            }
        }

        /// <summary>
        /// Being async void, callers cannot await it. It validates, disposes the old wave, analyzes
        /// the new one, reports, remembers the folder, sets the output prefix, draws the waveform
        /// and rebuilds the composite with any MIDI overlay.
        /// </summary>
        public static async void LoadWave(string FilePathWave)
        {
            if (!CWave.IsWave(FilePathWave, true))
            {
                return;
            }

            Form.textBoxPathWav.Text = "Loading...\r\n";

            // The old wave is disposed before replacement; if the new analysis fails, the method
            // returns with cwave set to the new object and the path box still reading Loading.
            if (cwave != null)
            {
                cwave.Dispose();
            }

            cwave = new CWave(FilePathWave);

            cwave.bAnalyze = await cwave.Analyze();
            if (!cwave.bAnalyze)
            {
                return;
            }

            Form.textBoxPathWav.Text = cwave.FileName;
            Form.textBoxCommon.Text = "OpenWAVE\r\n";
            Form.textBoxCommon.Text += cwave.GetInfo() + "\r\n";
            Form.textBoxCommon.Text += "AnalyzedTime : " + cwave.AnalyzedTime.ToString() + "ms \r\n";
            Form.textBoxCommon.Text += cwave.Debug;

            // The folder is saved right away, so the next open dialog starts there.
            CSettings.InitialDirectoryWave = Path.GetDirectoryName(cwave.FileName);
            CSettings.Save();

            // WAV output needs both files, so the buttons are enabled here only if a MIDI is
            // already loaded; LoadMidi does the same check the other way.
            if (cmidi != null)
            {
                Form.buttonOutputWave.Enabled = true;
                Form.buttonOutputWaveOne.Enabled = true;
            }

            // 入力ファイル名からcutWavフォルダ名作成
            string prefix = Path.GetFileNameWithoutExtension(cwave.FileName);
            // For input song.wav the prefix becomes song\song_; for longername.wav (10 characters)
            // it becomes longername\cut_. Output files then append a three-digit index, as in
            // song\song_000.wav.
            if (prefix.Length <= 8)
            {
                // 8文字以下だったらフォルダにして、中にプレフィックスつけて出力
                Form.textBoxPrefix.Text = prefix + @"\" + prefix + "_";
            }
            else
            {
                // 9文字以上だったらフォルダにして、中にcut_をつけて出力
                Form.textBoxPrefix.Text = prefix + @"\cut_";
            }

            Form.Text = "DTXGC " + CCommon.Version + " - " + Path.GetFileName(cwave.FileName);

            // syncobj is passed in so DrawWave's own drawing shares the lock used below.
            BitmapWave = await cwave.DrawWave(Form.pictureBoxGC, Form.hScrollBarWave, syncobj);
            Form.textBoxCommon.Text += "DrawWaveTime : " + cwave.DrawWaveTime.ToString() + "ms \r\n";
            // The composite is resized to the new waveform, so its Graphics must be recreated too;
            // that swap happens inside the lock so RedrawGC never draws from a half-replaced pair.
            BitmapGC = new Bitmap(BitmapWave.Width, BitmapWave.Height);
            lock (syncobj)
            {
                // ロックします
                GraphicsBitmapGC = Graphics.FromImage(BitmapGC);
                // Drawn at height 81, the same height RedrawGC uses when copying to the picture
                // box.
                GraphicsBitmapGC.DrawImage(BitmapWave, 0, 0, BitmapWave.Width, 81);
                // ロック解除
            }

            // If a MIDI was loaded earlier, its overlay is redrawn against the new wave at the
            // current shift, because note positions depend on the wave's timing.
            if (cmidi != null)
            {
                BitmapMidi = await cmidi.DrawMidi(Form.pictureBoxGC, syncobj, cwave, Form.numericUpDownShift.Value);
                lock (syncobj)
                {
                    // ロックします
                    if (BitmapMidi != null)
                    {
                        GraphicsBitmapGC.DrawImage(BitmapMidi, 0, 0, BitmapWave.Width, 81);
                    }
                    // ロック解除
                }
            }
        }

        /// <summary>
        /// Opens the dialog in the last MIDI folder; LoadMidi runs only when the user confirms.
        /// </summary>
        public static void SelectMidi()
        {
            Form.openFileDialog.Filter = "MIDIファイル|*.mid;*.midi;*.smf|すべてのファイル|*.*";
            Form.openFileDialog.FileName = "";
            Form.openFileDialog.InitialDirectory = CSettings.InitialDirectoryMidi;
            Form.openFileDialog.Multiselect = false;
            if (Form.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                LoadMidi(Form.openFileDialog.FileName);
            }
        }

        /// <summary>
        /// Mirrors LoadWave for MIDI. It also enables DTX output, which needs only MIDI, fills the
        /// track list, which builds the cut list, and sets the WAV end number.
        /// </summary>
        public static async void LoadMidi(string FilePathMidi)
        {
            if (!CMidi.IsMidi(FilePathMidi))
            {
                return;
            }

            Form.textBoxPathMidi.Text = "Loading...\r\n";

            if (cmidi != null)
            {
                cmidi.Dispose();
            }

            cmidi = new CMidi(FilePathMidi);

            cmidi.bAnalyze = await cmidi.Analyze();
            if (!cmidi.bAnalyze)
            {
                return;
            }

            Form.textBoxPathMidi.Text = cmidi.FileName;
            Form.textBoxCommon.Text = "OpenMIDI\r\n";
            Form.textBoxCommon.Text += cmidi.GetInfo() + "\r\n";
            Form.textBoxCommon.Text += "AnalyzedTime : " + cmidi.AnalyzedTime.ToString() + "ms \r\n";
            Form.textBoxCommon.Text += cmidi.Debug;

            CSettings.InitialDirectoryMidi = Path.GetDirectoryName(cmidi.FileName);
            CSettings.Save();

            if (cwave != null)
            {
                Form.buttonOutputWave.Enabled = true;
                Form.buttonOutputWaveOne.Enabled = true;
            }

            // DTX output needs only the MIDI data, so it is enabled whatever the wave state.
            Form.buttonOutputDTX.Enabled = true;

            // Comboboxにトラック情報を入れて、カットリストをセット（トリガー：comboBox_track.SelectedIndexChanged）
            SetTrackCombobox(Form.comboBoxTrack);
            // Runs after SetTrackCombobox so lmidinoteCut already holds the first track's cuts
            // when the end number is counted.
            CalcAndSetWavEnd();

            if (cwave != null)
            {
                // The overlay is drawn only when a waveform image exists, since the composite
                // takes its width from BitmapWave.
                if (BitmapWave != null)
                {
                    BitmapMidi = await cmidi.DrawMidi(Form.pictureBoxGC, syncobj, cwave, Form.numericUpDownShift.Value);
                    Form.textBoxCommon.Text += "DrawMidiTime : " + cmidi.DrawMidiTime.ToString() + "ms \r\n";

                    lock (syncobj)
                    {
                        // ロックします
                        GraphicsBitmapGC.DrawImage(BitmapWave, 0, 0, BitmapWave.Width, 81);
                        GraphicsBitmapGC.DrawImage(BitmapMidi, 0, 0, BitmapWave.Width, 81);
                        // ロック解除
                    }
                }
            }
        }

        /// <summary>
        /// With OneFile, only the cut of the grid's current row is written. Otherwise one task per
        /// cut is run, each writing its file, and the UI is restored after all of them finish.
        /// </summary>
        public static async void OutputWave(bool OneFile = false)
        {
            if (cwave == null || cmidi == null)
            {
                return;
            }
            Form.textBoxCommon.Text = "OutputWave\r\n";
            int OneFileCutCount = -1;
            if (OneFile)
            {
                // 選択したセルの行番号を取得
                OneFileCutCount = Form.dataGridViewCutList.CurrentCell.RowIndex;
                Form.textBoxCommon.Text += "OneFile - " + OneFileCutCount.ToString() + "\r\n";
            }

            // バリデーションチェック
            if (Form.textBoxPrefix.Text.IndexOfAny(Path.GetInvalidFileNameChars().Where(v => v != '\\').ToArray()) >= 0)
            {
                CCommon.SimpleMessageBoxError("prefixにファイル名で使用できない文字が含まれています。");
                return;
            }

            // 出力先のフォルダ設定
            Form.folderBrowserDialog.SelectedPath = CSettings.InitialDirectoryWave;
            Form.folderBrowserDialog.Description = "カットしたWAVEファイルを出力するフォルダを選択してください。Prefixにフォルダ指定がある場合は基準フォルダ以下にフォルダが作成され、作成フォルダに出力されます。" + (OneFile ? "単体音声出力モードで出力されます。" : "");
            if (Form.folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                Form.buttonOutputWave.Enabled = false;
                Form.buttonOutputWaveOne.Enabled = false;

                CCommon.StopwatchCommon.Restart();
                string FilePath = Form.folderBrowserDialog.SelectedPath;
                // Relative prefixes are resolved against the working directory, so it is pointed
                // at the chosen folder here and restored at the end.
                Directory.SetCurrentDirectory(FilePath);

                // The empty first entry shifts the lookup by one: SelectedIndex 0 gives wav and 1
                // gives ogg, and -1 gives an empty extension, which makes WaveCutAtNoteOn write
                // nothing.
                string[] exts = { "", "wav", "ogg" };
                string outputext = exts[Form.comboBoxOutputExt.SelectedIndex + 1];
                if (outputext == "ogg")
                {
                    COggEncode.CheckEncoder();
                }
                // Each finished task raises the value by 2 and then lowers it by 1, a net step of
                // 1. The extra 1 in the maximum leaves room for the +2 of the last task: with 10
                // cuts the last step goes from 9 to 11, the maximum.
                Form.progressBarCommon.Maximum = cmidi.lmidinoteCut.Count + 1;
                Form.progressBarCommon.Value = 0;

                // Shift stays in control units; WaveCutAtNoteOn divides it by 1,000,000 and adds
                // it to each note's time in seconds.
                double Shift = (double)Form.numericUpDownShift.Value;
                // Control values are divided by 1,000,000 and multiplied by the sample rate to get
                // samples: 5000 at 44100 Hz gives 220.5, truncated to 220.
                int TrimTail_Sample = (int)((double)Form.numericUpDownTrimTail.Value / 1000000.0 * cwave.SamplingRate);
                int FadeIn_Sample = (int)((double)Form.numericUpDownFadeIn.Value / 1000000.0 * cwave.SamplingRate);
                int FadeOut_Sample = (int)((double)Form.numericUpDownFadeOut.Value / 1000000.0 * cwave.SamplingRate);
                int TimeSpace_Sample = (int)((double)Form.numericUpDownSpace.Value / 1000000.0 * cwave.SamplingRate);
                // The target folder is taken from the prefix's own directory part, resolved
                // against the chosen folder, so song\song_ creates song beneath it.
                string directoryname = Path.GetDirectoryName(Path.GetFullPath(Form.textBoxPrefix.Text + "000" + ".wav"));
                if (!File.Exists(directoryname))
                {
                    Directory.CreateDirectory(directoryname);
                }

                List<Task> tasks = new List<Task>();
                int i = 0;
                int limit = cmidi.lmidinoteCut.Count;
                int cutcount = 0;
                if (OneFile)
                {
                    i = OneFileCutCount;
                    limit = OneFileCutCount + 1;
                }

                // In single-file mode the range is narrowed to the one selected row, so the same
                // loop covers both modes.
                for (; i < limit; i++)
                {
                    // Each task gets its own copy of the index; capturing i would let tasks see
                    // later values of the loop variable.
                    int tmp = i;
                    tasks.Add(Task.Run(() =>
                    {
                        WaveCutAtNoteOn(tmp, Shift, TrimTail_Sample, FadeIn_Sample, FadeOut_Sample, TimeSpace_Sample, outputext);

                        // The progress bar belongs to the UI thread, so worker tasks update it
                        // through Invoke.
                        Form.Invoke(new Action(() =>
                        {
                            Form.progressBarCommon.Value += 2;
                            Form.progressBarCommon.Value--; // プログレスアニメーションを現在値へ戻す
                            Form.labelProgressAtProgressBarCommon();
                        }));
                    }));
                    cutcount++;
                }

                // Buttons, timing and the working directory are restored only after every cut has
                // been written.
                await Task.WhenAll(tasks);
                Form.progressBarCommon.Value = 0;
                Form.labelProgressAtProgressBarCommon();
                Form.buttonOutputWave.Enabled = true;
                Form.buttonOutputWaveOne.Enabled = true;
                CCommon.StopwatchCommon.Stop();
                Form.textBoxCommon.Text += "Extension : " + outputext + "\r\n";
                Form.textBoxCommon.Text += "FileCount : " + cutcount.ToString() + "\r\n";
                Form.textBoxCommon.Text += "OutputTime : " + CCommon.StopwatchCommon.ElapsedMilliseconds.ToString() + "ms\r\n";
                Directory.SetCurrentDirectory(CCommon.GetParentOriginal());
                CCommon.SimpleMessageBoxInformation(FilePath + "\r\n\r\n" + cutcount.ToString() + " ファイルを出力しました。");
            }
        }

        /// <summary>
        /// Parses the WAV start number, collects time signatures and tempo changes, and maps each
        /// cut to a bar and tick slot. It then writes note lines, bar lengths, BPM and WAV
        /// declarations, and appends to or overwrites the chosen file, keeping a backup.
        /// </summary>
        public static void OutputDTX()
        {
            if (cmidi == null)
            {
                return;
            }
            Form.textBoxCommon.Text = "OutputDTX\r\n";

            // The start number is base 36, and a negative result is rejected below. The end number
            // is start plus cuts minus one, so start 10 with 5 cuts covers 10 to 14.
            int DTX_wav_start = CCommon.Convert36To10(Form.textBoxDTXWAVStart.Text);
            int DTX_wav_end = DTX_wav_start + cmidi.lmidinoteCut.Count - 1;

            // バリデーションチェック
            if (DTX_wav_start < 0)
            {
                CCommon.SimpleMessageBoxError("WAV開始番号が正しくありません。");
                return;
            }
            // Two base-36 digits reach at most 1295 (ZZ), so every WAV number of the cuts must
            // stay below 1296.
            if (DTX_wav_end >= 1296)
            {
                int okValueDTX_wav_start = 1295 - (cmidi.lmidinoteCut.Count - 1);
                CCommon.SimpleMessageBoxError($"設定されたWAV開始番号ではWAVリストの上限を超えてしまうため、出力できません。\r\n" +
                                              $"\r\n" +
                                              $"WAVリストの上限 : 1295(ZZ)\r\n" +
                                              $"WAV開始番号 + (カット数 - 1) : {DTX_wav_end}\r\n" +
                                              $"カット数が収まるWAV開始番号は、リスト上限(1295) - (カット数({cmidi.lmidinoteCut.Count}) - 1) : {okValueDTX_wav_start}({CCommon.Convert10To36(okValueDTX_wav_start)})");
                return;
            }

            Form.saveFileDialog.FileName = "";
            Form.saveFileDialog.InitialDirectory = CSettings.InitialDirectoryDTX;


            // The built-in overwrite prompt is off because an existing file gets its own append,
            // overwrite or cancel choice below.
            Form.saveFileDialog.OverwritePrompt = false;
            if (Form.saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string outputDTXPath = Form.saveFileDialog.FileName;
                string outputDirectoryPath = Path.GetDirectoryName(outputDTXPath);
                // バックアップファイル名(backup_dtxgc_yyyymmdd-hhmmss)
                string backupFileName = "backup_dtxgc_" + string.Format("{0:0000}{1:00}{2:00}-{3:00}{4:00}{5:00}",
                              DateTime.Now.Year,
                              DateTime.Now.Month,
                              DateTime.Now.Day,
                              DateTime.Now.Hour,
                              DateTime.Now.Minute,
                              DateTime.Now.Second);
                // The timestamp runs to the second; a backup is made only before appending or
                // overwriting.
                string backupFilePath = outputDirectoryPath + @"\" + backupFileName + ".dtx";
                CSettings.InitialDirectoryDTX = outputDirectoryPath;
                CSettings.Save();

                // 出力開始
                string DTXOutput = "\r\n\r\n";
                DTXOutput += "; Convered by DTXGC " + CCommon.Version + "\r\n";
                // The header BPM is the MIDI's base tempo rounded to two decimals; later tempo
                // changes go through numbered BPM entries.
                DTXOutput += "#BPM: " + Math.Round(cmidi.BPM, 2).ToString() + "\r\n";
                // The lane code comes from comboBoxDTXLane's index; 24 and A4 are also the only
                // lanes that get the autoscore line further down.
                string[] lanes = { "24", "A4", "61", "62", "63", "64", "65" };
                var lane = lanes[Form.comboBoxDTXLane.SelectedIndex];
                // Keys are a three-digit bar number plus a channel code. Each value has one int
                // per tick of that bar, where 0 means an empty slot.
                Dictionary<string, int[]> dic_dtxnote = new Dictionary<string, int[]>();
                //① 拍子情報を取得
                var fromTickSignatures = new List<(int Time, int Beats, int Value)> { };

                // Meta event FF 58 stores the numerator in bytes[3] and the denominator as a power
                // of two in bytes[4], so 6/8 arrives as 6 and 3 and is stored as (time, 6, 8).
                foreach (var m in cmidi.lmidinote)
                {
                    if (
                        m.bytes[0] == 0xFF
                        && m.bytes[1] == 0x58
                        && m.bytes.Length >= 7
                        )
                    {
                        var beats = m.bytes[3];
                        var value__exponent = m.bytes[4];

                        int calcValue = (int)(Math.Pow(2, value__exponent));
                        fromTickSignatures.Add((m.Time, beats, calcValue));
                    }
                }

                if (fromTickSignatures.Count == 0)
                {
                    // With no time signature event the file is 4/4 (the SMF default), so the
                    // list gets a (0, 4, 4) entry.
                    fromTickSignatures.Add((0, 4, 4));
                }

                //② noteOn(カットした音符)から何小節目、何拍目にあるのかを計算して小節情報を作る
                Func<int, (int, int, int, int)> calcBarNumAndTick = (midiNoteTime) =>
                {
                    // The walk assumes fromTickSignatures is in time order, as collected from
                    // lmidinote; bars are counted from 1.
                    int currentBarNum = 1; // ← 次の時間signature変更が起きるまで、小節数を保持する(単位:小節)
                    int signatureChangedMidiTime = 0; // ← tick(絶対値)を保持する
                    (int Time, int Beats, int Value) signature = fromTickSignatures[0];

                    // Each signature at or before the note closes the bars of the one before it.
                    // With 480 ticks per quarter, 4/4 from 0 and 3/4 from 3840, a note at 5280
                    // adds 2 bars at 3840. It then adds 1440 / 1440 = 1 bar, giving bar 4, tick 0.
                    foreach (var nextSignature in fromTickSignatures)
                    {
                        if (nextSignature.Time > midiNoteTime)
                        {
                            // 現在の拍子情報で押下したノートまでで拍子が変わるとき
                            break;
                        }

                        // 次の拍子情報まで計算
                        double onebarTime = signature.Beats * cmidi.DeltaTime * (4d / signature.Value);
                        // Partial bars are truncated, so a signature change that falls mid-bar
                        // loses the remainder from the count.
                        int barCount = (int)((nextSignature.Time - signatureChangedMidiTime) / onebarTime);
                        currentBarNum += barCount;
                        signatureChangedMidiTime = nextSignature.Time;
                        signature = nextSignature;
                    }

                    // 現在の拍子情報で計算
                    double oneBarMidiNoteDelta = signature.Beats * cmidi.DeltaTime * (4d / signature.Value);
                    int midiTimeDelta = midiNoteTime - signatureChangedMidiTime;
                    int barsAfterSignatureChanged = (int)(midiTimeDelta / oneBarMidiNoteDelta);
                    // The remainder is taken on the double bar length and truncated, giving the
                    // slot index into the bar's tick array.
                    int currentNoteTimeInTheBar = (int)(midiTimeDelta % oneBarMidiNoteDelta);

                    return (currentBarNum + barsAfterSignatureChanged,
                        currentNoteTimeInTheBar,
                        signature.Beats,
                        signature.Value);
                };

                // Maps each cut's note time to a palette letter; Add throws if two cuts share the
                // same Time.
                Dictionary<int, string> soundChannel = new Dictionary<int, string>();
                // The first cut always starts at index 2, the B of RGBYP.
                int nextSoundChannelIndex = 2;
                string soundChannelPalette = "RGBYP";
                CMidiNote lastMidiNote = null;
                //音符の色を生成
                foreach (CMidiNote midiNote in cmidi.lmidinoteCut)
                {
                    //音符の配置場所を計算
                    (int barNum, int tick, int nowTimeSignature_Beats, int nowTimeSignature_Value) = calcBarNumAndTick(midiNote.Time);

                    string key = barNum.ToString("000") + lane;
                    if (!dic_dtxnote.ContainsKey(key))
                    {
                        // One slot per tick of the bar: DeltaTime * 4 * Beats / Value. For 480
                        // ticks per quarter in 3/4 that is 480 * 4 * 3 / 4 = 1440 slots, and each
                        // slot is written later as two base-36 digits.
                        dic_dtxnote[key] = new int[cmidi.DeltaTime * 4 * nowTimeSignature_Beats / nowTimeSignature_Value];
                    }

                    int wav_idx = DTX_wav_start + midiNote.NoteOnCount;
                    // A later cut on the same bar and tick overwrites the earlier WAV number in
                    // that slot.
                    dic_dtxnote[key][tick] = wav_idx;

                    // A higher pitch than the previous cut moves one letter forward, a lower pitch
                    // one back, and an equal pitch stays put. The index wraps within 0 to 4, so P
                    // followed by a higher note goes to R.
                    if (lastMidiNote == null)
                    {
                        // 最初だけは初期色にします
                        nextSoundChannelIndex = 2;
                    }
                    else
                    {
                        //0～4の範囲で色数が更新されていく
                        nextSoundChannelIndex += Math.Sign(midiNote.bytes[1].CompareTo(lastMidiNote.bytes[1]));
                        if (nextSoundChannelIndex >= 5)
                        {
                            nextSoundChannelIndex -= 5;
                        }
                        else if (nextSoundChannelIndex <= -1)
                        {
                            nextSoundChannelIndex += 5;
                        }
                    }

                    soundChannel.Add(midiNote.Time, soundChannelPalette[nextSoundChannelIndex].ToString());

                    lastMidiNote = midiNote;
                }

                //DTXで利用できる総表BPMは1296個
                double[] dtxBPMList = new double[1296];
                dtxBPMList[0] = cmidi.BPM;
                int dtxNextBpmIndex = 1;
                foreach (CMidiNote midiNote in cmidi.lmidinote)
                {
                    // Tempo meta FF 51 carries microseconds per quarter in three bytes, so 500000
                    // gives 60,000,000 / 500000 = 120 BPM. A tempo at time 0 is skipped because
                    // the base BPM already covers it.
                    if (midiNote.bytes[0] == 0xFF && midiNote.bytes[1] == 0x51 && midiNote.Time != 0)
                    {
                        // テンポの変更
                        byte[] tempBytes = new byte[4];
                        // The three tempo bytes go into the low end of a four-byte buffer, leaving
                        // the top byte zero.
                        System.Buffer.BlockCopy(midiNote.bytes, 3, tempBytes, 1, 3);
                        double newBpm = 60000000.0 / CCommon.BinaryToInt(tempBytes, 0, 4, true);

                        // Only the immediately preceding entry is compared, so a tempo that
                        // returns to an older value still gets a new index.
                        if (newBpm == dtxBPMList[dtxNextBpmIndex - 1])
                        {
                            //直前で同じテンポが指定されている場合は対象外にする（楽曲ファイルによく存在する）
                            continue;
                        }
                        dtxBPMList[dtxNextBpmIndex] = newBpm;

                        //音符の配置場所を計算
                        (int barNum, int tick, int nowTimeSignature_Beats, int nowTimeSignature_Value) = calcBarNumAndTick(midiNote.Time);

                        // The slot stores the index into dtxBPMList rather than the BPM itself;
                        // the matching #BPMxx lines are written below.
                        string key = barNum.ToString("000") + "08"; // BPM of the chart
                        if (!dic_dtxnote.ContainsKey(key))
                        {
                            dic_dtxnote[key] = new int[cmidi.DeltaTime * 4 * nowTimeSignature_Beats / nowTimeSignature_Value];
                        }
                        dic_dtxnote[key][tick] = dtxNextBpmIndex;

                        dtxNextBpmIndex += 1;
                    }
                }

                // 出力処理！

                // 譜面出力
                // #123LL: 01010101
                // #123LL: 5A5A5A5A

                var sb = new StringBuilder();
                // Each line is #, the key, a colon and space, then every tick slot of that bar in
                // base 36, including the empty zeros.
                foreach (var k in dic_dtxnote)
                {
                    var key = k.Key;
                    var value = k.Value;
                    var line = new StringBuilder();

                    line.Append('#');
                    line.Append(key);
                    line.Append(':');
                    line.Append(' ');

                    foreach (var v in value)
                    {
                        line.Append(CCommon.Convert10To36(v));
                    }

                    sb.Append(line.ToString());
                    sb.Append('\r');
                    sb.Append('\n');
                }
                DTXOutput += sb.ToString() + "\r\n";

                // Each signature's bar gets a length of Beats / Value, so 3/4 is written as 0.75
                // and 4/4 as 1.
                if (Form.checkBoxOutputTimeSignatures.Checked)
                {
                    // 拍子情報を小節長(#NNN02)として出力
                    sb = new StringBuilder();
                    foreach (var s in fromTickSignatures)
                    {
                        (int barNum, int tick, int _1, int _2) = calcBarNumAndTick(s.Time);
                        var line = new StringBuilder();

                        string key = barNum.ToString("000") + "02";
                        line.Append('#');
                        line.Append(key);
                        line.Append(':');
                        line.Append(' ');
                        line.Append((double)s.Beats / s.Value);
                        sb.Append(line.ToString());
                        sb.Append('\r');
                        sb.Append('\n');
                    }

                    DTXOutput += sb.ToString() + "\r\n";
                }

                for (int i = 1; i < 1296; i++)
                {
                    var BPM = dtxBPMList[i];
                    if (BPM != 0)
                    {
                        // Numbered BPM entries are written with two decimals, under the same
                        // base-36 index stored in the 08 lines.
                        DTXOutput += $"#BPM{CCommon.Convert10To36(i)}: {BPM:0.00}" + "\r\n";
                    }
                }

                // WAV宣言
                // #WAVHH: Ch12345.wav
                foreach (var midiNote in cmidi.lmidinoteCut)
                {
                    // Each cut is declared as start plus NoteOnCount, pointing at prefix plus a
                    // three-digit NoteOnCount. The extension comes from comboBoxDTXWAVExt, not
                    // from the WAV output choice. The first and last cuts get GuitarSound and
                    // GuitarEnd tags.
                    DTXOutput += "#WAV" + CCommon.Convert10To36(DTX_wav_start + midiNote.NoteOnCount) + ": " + Form.textBoxPrefix.Text + midiNote.NoteOnCount.ToString("000") + (Form.comboBoxDTXWAVExt.SelectedIndex == 0 ? ".wav" : ".ogg") + (midiNote.NoteOnCount == 0 ? "; GuitarSound" : "") + (midiNote.NoteOnCount == (cmidi.lmidinoteCut.Count - 1) ? "; GuitarEnd" : "") + "\r\n";
                }

                // 結果出力
                Form.textBoxCommon.Text += "譜面(ノート数) : " + cmidi.lmidinoteCut.Count + "\r\n";
                Form.textBoxCommon.Text += "WAVリスト : " + CCommon.Convert10To36(DTX_wav_start) + "～" + CCommon.Convert10To36(DTX_wav_end) + "\r\n";

                // With the V087 option on lane 24 or A4, the cuts' palette letters are written in
                // order as one comma-separated line.
                if (Form.comboBoxOmake.Text == "V087")
                {
                    if (lane == "24" || lane == "A4")
                    {
                        string c = new Dictionary<string, string>
                        {
                            { "24",  "G" },
                            { "A4",  "B" },
                        }[lane];
                        DTXOutput += "#DTXGC_AUTOSCORE_" + c + ": " + string.Join(",", soundChannel.Values) + "\r\n";
                    }
                }

                DTXOutput += "\r\n\r\n";
                // Yes appends and No overwrites, both after copying the old file to the backup;
                // Cancel leaves the file untouched.
                if (File.Exists(outputDTXPath))
                {
                    DialogResult selectResult = MessageBox.Show(outputDTXPath + "\r\nDTXファイルに追記しますか？" + "\r\n" + "\r\n" + "追記 : はい" + "\r\n" + "上書き : いいえ(元のファイルの内容は消去されます)" + "\r\n" + "出力を中断 : キャンセル", "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (selectResult == DialogResult.Yes)
                    {
                        File.Copy(outputDTXPath, backupFilePath, true);
                        // Appending keeps the file's existing encoding, taken from its BOM.
                        // Without a BOM it is Shift_JIS, the encoding a new or overwritten file
                        // is written in.
                        File.AppendAllText(outputDTXPath, DTXOutput, CCommon.DetectEncodingFromBOM(File.ReadAllBytes(outputDTXPath)) ?? Encoding.GetEncoding("sjis"));
                        CCommon.SimpleMessageBoxInformation(outputDTXPath + "\r\n" + "\r\n" + "DTXファイルを追記出力しました。");
                        Form.textBoxCommon.Text += outputDTXPath + "\r\n";
                    }
                    else if (selectResult == DialogResult.No)
                    {
                        File.Copy(outputDTXPath, backupFilePath, true);
                        File.WriteAllText(outputDTXPath, DTXOutput, Encoding.GetEncoding("sjis"));
                        CCommon.SimpleMessageBoxInformation(outputDTXPath + "\r\n" + "\r\n" + "DTXファイルを上書き出力しました。");
                        Form.textBoxCommon.Text += outputDTXPath + "\r\n";
                    }
                    else
                    {
                        Form.textBoxCommon.Text += "DTXファイル出力中断" + "\r\n";
                    }
                }
                else
                {
                    // A new file is written in Shift_JIS with no backup, since nothing is there to
                    // lose.
                    File.WriteAllText(outputDTXPath, DTXOutput, Encoding.GetEncoding("sjis"));
                    CCommon.SimpleMessageBoxInformation(outputDTXPath + "\r\n" + "\r\n" + "DTXファイルを出力しました。");
                    Form.textBoxCommon.Text += outputDTXPath + "\r\n";
                }



            }
            else
            {
                Form.textBoxCommon.Text += "DTXファイルの出力を中断しました。";
            }
        }

        /// <summary>
        /// Builds a complete WAV image for cut n and returns it, or null if a file is missing or
        /// the cut has no audio. The file is written only when OutputExt is wav or ogg. The cut
        /// runs from this note's start to the next cut's start, both moved by Shift.
        /// </summary>
        public static byte[] WaveCutAtNoteOn(int n, double Shift, int TrimTail_Sample, int FadeIn_Sample, int FadeOut_Sample, int TimeSpace_Sample, string OutputExt = "")
        {
            if (cwave == null || cmidi == null)
            {
                return null;
            }

            // For a note at 1.0 s, a Shift of -10000 and 44100 Hz, the start is (1.0 - 0.01) ×
            // 44100 = 43659. Starts before the wave are clamped to 0, and starts past its end
            // return null.
            int Start_WaveSample = (int)((cmidi.lmidinoteCut[n].GetTimeReal() + (Shift / 1000000.0)) * cwave.SamplingRate);
            if (Start_WaveSample < 0)
            {
                Start_WaveSample = 0;
            }
            if (Start_WaveSample >= cwave.WaveSize)
            {
                return null;
            }

            int End_WaveSample = 0;
            // The next cut is shifted by the same amount, so cuts butt against each other; the
            // last cut runs to the end of the wave.
            if (n + 1 < cmidi.lmidinoteCut.Count)
            {
                // 次のノートが出てくるまで
                End_WaveSample = (int)((cmidi.lmidinoteCut[n + 1].GetTimeReal() + (Shift / 1000000.0)) * cwave.SamplingRate);
            }
            else
            {
                // そのまま最後までスキャン
                End_WaveSample = cwave.WaveSize;
            }
            if (End_WaveSample > cwave.WaveSize)
            {
                End_WaveSample = cwave.WaveSize;
            }

            // タグ文字列
            string TagOriginalValue = "Edited by DTXGC " + CCommon.Version;

            // 書き込み済みのデータバイト数
            int CutWaveCount = 0;

            // 出力するサンプル数
            int Output_Sample = (End_WaveSample - Start_WaveSample + TimeSpace_Sample - TrimTail_Sample);
            if (Output_Sample < 0)
            {
                //音がない
                return null;
            }
            int data_size = Output_Sample * cwave.BlockSize;
            // 44 bytes of standard RIFF/WAVE header, the sample data, then 12 bytes of INFO tag
            // header plus the tag text. The tag space is always allocated but is filled only for
            // wav output.
            int RIFF_size = 44 + data_size + 12 + TagOriginalValue.Length;
            byte[] outbytes = new byte[RIFF_size];
            Buffer.BlockCopy(Encoding.GetEncoding("sjis").GetBytes("RIFF"), 0, outbytes, 0, 4);

            // The RIFF size counts what follows its own 8-byte header.
            Buffer.BlockCopy(BitConverter.GetBytes(RIFF_size - 8), 0, outbytes, 4, 4);

            Buffer.BlockCopy(Encoding.GetEncoding("sjis").GetBytes("WAVEfmt "), 0, outbytes, 8, 8);

            // The fmt chunk size is 16; the other three bytes stay zero from the fresh array. The
            // fields after it follow the standard PCM layout of format, channels, rate, byte rate,
            // block align and bit depth.
            outbytes[16] = 0x10;
            Buffer.BlockCopy(BitConverter.GetBytes((Int16)cwave.FormatID), 0, outbytes, 20, 2);

            Buffer.BlockCopy(BitConverter.GetBytes((Int16)cwave.ChannelNumber), 0, outbytes, 22, 2);

            Buffer.BlockCopy(BitConverter.GetBytes(cwave.SamplingRate), 0, outbytes, 24, 4);

            Buffer.BlockCopy(BitConverter.GetBytes(cwave.DataSpeed), 0, outbytes, 28, 4);

            Buffer.BlockCopy(BitConverter.GetBytes((Int16)cwave.BlockSize), 0, outbytes, 32, 2);

            Buffer.BlockCopy(BitConverter.GetBytes((Int16)cwave.BitPerSample), 0, outbytes, 34, 2);

            Buffer.BlockCopy(Encoding.GetEncoding("sjis").GetBytes("data"), 0, outbytes, 36, 4);

            Buffer.BlockCopy(BitConverter.GetBytes(data_size), 0, outbytes, 40, 4);

            double l;
            // Samples are written interleaved, one value per channel for each frame, from the
            // start up to the trimmed end.
            for (int j = Start_WaveSample; j < End_WaveSample - TrimTail_Sample; j++)
            {
                for (int i = 0; i < cwave.ChannelNumber; i++)
                {
                    l = cwave.WaveData[i, j];

                    // 8-bit data is unsigned around 128, and 24-bit raw values at 0x800000 and
                    // above are negative in two's complement. Both are moved to signed values so
                    // the fades scale toward zero; for example 0xFFFFFF becomes -1.
                    if (cwave.BitPerSample == 8)
                    {
                        l -= 128;
                    }
                    else if (cwave.BitPerSample == 24)
                    {
                        if(l >= 0x800000)
                        {
                            l -= 0x1000000;
                        }
                    }

                    // FadeIn
                    // 先頭がN_FadeInの領域の時は、徐々に音を大きくする
                    if (j < (Start_WaveSample + FadeIn_Sample))
                    {
                        // The factor rises from 0 at the first sample; with FadeIn_Sample at 0 the
                        // condition above is never true, so there is no division by zero.
                        l = (l * (j - Start_WaveSample) / FadeIn_Sample);
                    }

                    // FadeOut
                    // 末尾がN_FadeOutの領域の時は、徐々に音を小さくする
                    if (j >= (End_WaveSample - TrimTail_Sample - FadeOut_Sample))
                    {
                        l = (l * (End_WaveSample - TrimTail_Sample - j) / FadeOut_Sample);
                        // 例えば、終端サンプル番号の1つ前は、
                        // l * FadeOut / FadeOut
                        // なので、CWave.WaveData[i, j]（つまりl）をそのまま出力することになり
                        // デフォルトの設定で出力すると、終端がノーマライズされてないと音がブチッとなる

                        // 終端サンプル番号の時は、
                        // l * 0 / FadeOutだから、0になる
                    }

                    // Undoes the signed shift from above, so the stored 8-bit and 24-bit bytes are
                    // back in their raw form.
                    if (cwave.BitPerSample == 8)
                    {
                        l += 128;
                    }
                    else if (cwave.BitPerSample == 24)
                    {
                        if (l < 0)
                        {
                            l += 0x1000000;
                        }
                    }

                    if (cwave.BitPerSample == 16)
                    {
                        Buffer.BlockCopy(BitConverter.GetBytes((Int16)l), 0, outbytes, 44 + CutWaveCount, 2);
                    }
                    else if (cwave.BitPerSample == 8)
                    {
                        Buffer.BlockCopy(BitConverter.GetBytes((Byte)l), 0, outbytes, 44 + CutWaveCount, 1);
                    }
                    else if (cwave.BitPerSample == 24)
                    {
                        Buffer.BlockCopy(BitConverter.GetBytes((int)l).ToList().GetRange(0, 3).ToArray(), 0, outbytes, 44 + CutWaveCount, 3);
                    }
                    else if (cwave.BitPerSample == 32)
                    {
                        // 32-bit samples are written as floats.
                        Buffer.BlockCopy(BitConverter.GetBytes((float)l), 0, outbytes, 44 + CutWaveCount, 4);
                    }
                    // CutWaveCount counts bytes, not samples, so it adds bytes per channel sample.
                    CutWaveCount += cwave.BitPerSample / 8;
                }
            }

            // 末尾の無音を付与する
            if (cwave.BitPerSample == 8)
            {
                // Silence for 8-bit data is 0x80; other depths need nothing here because the new
                // array is already zero.
                Buffer.BlockCopy(Enumerable.Repeat((byte)0x80, TimeSpace_Sample * cwave.BlockSize).ToArray(), 0, outbytes, 44 + CutWaveCount, TimeSpace_Sample * cwave.BlockSize);
            }

            if (OutputExt == "wav")
            {
                // wavを保存するときはこれを付随する！
                Buffer.BlockCopy(Encoding.GetEncoding("sjis").GetBytes("INFOISFT"), 0, outbytes, 44 + data_size, 8);
                Buffer.BlockCopy(BitConverter.GetBytes(TagOriginalValue.Length), 0, outbytes, 44 + data_size + 8, 4);
                Buffer.BlockCopy(Encoding.GetEncoding("sjis").GetBytes(TagOriginalValue), 0, outbytes, 44 + data_size + 12, TagOriginalValue.Length);
            }

            if (OutputExt != "")
            {
                // 保存

                // UIスレッドと作業スレッドが違うのでinvokeが必要
                string prefix = "";
                string bitrateText = "";
                // This runs on worker tasks, so the prefix and bitrate are read on the UI thread.
                // A bitrate that is not a number falls back to 192.
                Form.Invoke(new Action(() =>
                {
                    prefix = Form.textBoxPrefix.Text;
                    bitrateText = Form.comboBoxTargetBitrate.Text;
                }));
                // The prefix is relative, so the path lands under the working directory that
                // OutputWave set.
                string outpath_wav = Path.GetFullPath(prefix + n.ToString("000") + ".wav");
                Int32 TargetBitrate;
                if (!Int32.TryParse(bitrateText, out TargetBitrate))
                {
                    TargetBitrate = 192;
                }


                if (OutputExt == "wav")
                {
                    System.IO.File.WriteAllBytes(outpath_wav, outbytes);
                }
                else if (OutputExt == "ogg")
                {
                    // Ogg output first writes the WAV under the same name, encodes it, then
                    // deletes the WAV.
                    System.IO.File.WriteAllBytes(outpath_wav, outbytes);
                    COggEncode.Encode(outpath_wav, TargetBitrate);
                    System.IO.File.Delete(outpath_wav);
                }
            }

            return outbytes;
        }

        /// <summary>
        /// Uses the same UI cut settings as OutputWave but no extension, so nothing is saved. The
        /// image is kept in CutWaves and played; the number must be a valid index into the current
        /// cut list.
        /// </summary>
        public static void PlayCutWaveOnCutList(int CutWaveNumber)
        {
            if (cwave == null || cmidi == null)
            {
                return;
            }

            double Shift = (double)Form.numericUpDownShift.Value;
            int DeleteTail_Sample = (int)((double)Form.numericUpDownTrimTail.Value / 1000000.0 * cwave.SamplingRate);
            int FadeIn_Sample = (int)((double)Form.numericUpDownFadeIn.Value / 1000000.0 * cwave.SamplingRate);
            int FadeOut_Sample = (int)((double)Form.numericUpDownFadeOut.Value / 1000000.0 * cwave.SamplingRate);
            int Space_Sample = (int)((double)Form.numericUpDownSpace.Value / 1000000.0 * cwave.SamplingRate);
            CutWaves[CutWaveNumber] = WaveCutAtNoteOn(CutWaveNumber, Shift, DeleteTail_Sample, FadeIn_Sample, FadeOut_Sample, Space_Sample);
            if (CutWaves[CutWaveNumber] == null)
            {
                return;
            }
            CCommon.PlaySound(CutWaves[CutWaveNumber], 0, 5);
        }

        public static void SetCutList()
        {
            if (cmidi == null)
            {
                return;
            }

            // The cut list becomes the note-ons of the track chosen in the combo, through
            // TrackOnNote's matching order.
            cmidi.lmidinoteCut = cmidi.GetNoteOn(TrackOnNote[Form.comboBoxTrack.SelectedIndex].Track);

            // CutWaves is reset to the new count, dropping any earlier cached images.
            CutWaves = new byte[cmidi.lmidinoteCut.Count][];

            DataGridViewRow[] dataGridViewRow = new DataGridViewRow[cmidi.lmidinoteCut.Count];
            for (int i = 0; i < cmidi.lmidinoteCut.Count; i++)
            {
                dataGridViewRow[i] = new DataGridViewRow();
                // Rows are labelled 000, 001 and so on, matching the three-digit numbering of
                // output file names.
                dataGridViewRow[i].CreateCells(Form.dataGridViewCutList, i.ToString("000"));
            }
            Form.dataGridViewCutList.Rows.Clear();
            Form.dataGridViewCutList.Rows.AddRange(dataGridViewRow);
        }

        /// <summary>
        /// Lists only tracks with note-ons, each as its 1-based track number, name and note count.
        /// It then selects the first one.
        /// </summary>
        public static void SetTrackCombobox(ComboBox comboBoxTrack)
        {
            if (cmidi == null)
            {
                return;
            }

            TrackOnNote = new List<CMidiTrack>();
            List<string> IndexList = new List<string>();
            foreach (CMidiTrack mt in cmidi.lTrack)
            {
                int notecount = cmidi.GetNoteOn(mt.Track).Count;
                if (notecount > 0)
                {
                    TrackOnNote.Add(mt);
                    IndexList.Add("Track " + (mt.Track + 1).ToString() + " : " + mt.Name + " (" + notecount.ToString() + ")");
                }
            }
            comboBoxTrack.Items.Clear();
            comboBoxTrack.Items.AddRange(IndexList.ToArray());
            // No track has note-ons: there is nothing to select, and no cuts.
            if (IndexList.Count == 0)
            {
                // No track has note-on events: nothing to select, and no cuts.
                Form.dataGridViewCutList.Rows.Clear();
                return;
            }
            // Setting the index raises SelectedIndexChanged, which rebuilds the cut list.
            comboBoxTrack.SelectedIndex = 0; // SelectedIndexChanged SetCutList()
        }

        /// <summary>
        /// Redraws the MIDI overlay, for instance after the shift changes. It runs only once the
        /// waveform, composite and an earlier overlay all exist, then rebuilds the composite with
        /// the waveform underneath.
        /// </summary>
        public static async void RedrawMidi()
        {
            if (cwave == null || cmidi == null)
            {
                return;
            }
            if (BitmapGC == null || BitmapWave == null || BitmapMidi == null)
            {
                return;
            }
            BitmapMidi = await cmidi.DrawMidi(Form.pictureBoxGC, syncobj, cwave, Form.numericUpDownShift.Value);

            lock (syncobj)
            {
                // ロックします
                GraphicsBitmapGC.DrawImage(BitmapWave, 0, 0, BitmapWave.Width, 81);
                GraphicsBitmapGC.DrawImage(BitmapMidi, 0, 0, BitmapWave.Width, 81);
                // ロック解除
            }
        }

        /// <summary>
        /// Shows the last WAV number the cuts will use: start 10 in base 36 is 36, so with 5 cuts
        /// the end is 40, shown as 14. An unparsable start leaves the end box unchanged.
        /// </summary>
        public static void CalcAndSetWavEnd()
        {
            if (cmidi == null)
            {
                return;
            }
            int DTX_wav_start = CCommon.Convert36To10(Form.textBoxDTXWAVStart.Text);
            if (DTX_wav_start != -1)
            {
                string DTX_wav_end = CCommon.Convert10To36(DTX_wav_start + cmidi.lmidinoteCut.Count - 1);
                Form.textBoxDTXWAVEnd.Text = DTX_wav_end;
            }
        }

        /// <summary>
        /// Copies the composite to the picture box shifted left by the scroll value, so scroll 300
        /// shows the composite from x = 300.
        /// </summary>
        public static void RedrawGC()
        {
            if (BitmapGC == null)
            {
                return;
            }
            lock (syncobj)
            {
                // ロックします
                GraphicspictureBoxGC.DrawImage(BitmapGC, 0 - Form.hScrollBarWave.Value, 0, BitmapGC.Width, 81);
                // ロック解除
            }
        }
    }
}
