/*
 * Reads a DTX chart as Shift-JIS text, turns its lines into timed notes, computes a difficulty
 * estimate into the Debug text, and paints the chart onto a shared bitmap. Analyze must finish
 * before GetInfo or DrawDTX are used. Analyze runs GetParameterOnLine over every line in parallel
 * to fill ldtxnote, ListBPM, ListBarSize and the counters. It then adds bar and beat marker notes
 * and rescales all times, first by bar length and then by tempo, into seconds. DrawDTX reads the
 * finished notes to size and fill CDTXAnalyze.BitmapDTXA. Both methods time themselves with the
 * one CCommon.StopwatchCommon, so calls that overlap share that stopwatch.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace DTXGC
{
    /// <summary>
    /// Holds the parsed state of one chart. Analyze fills the fields and DrawDTX reads them;
    /// bEnable and bDraw report which of the two has completed.
    /// </summary>
    class CDTX : IDisposable
    {
        public bool bEnable;
        public string FileName;
        public int FileSize;
        public bool bAnalyze;
        public bool bDraw;
        public string[] strings;
        public int AnalyzedTime;
        public int DrawDTXTime;
        /// <summary>
        /// A concurrent bag, because GetParameterOnLine adds to it from parallel threads. It has no
        /// order, so every lookup below scans the whole bag.
        /// </summary>
        public ConcurrentBag<CDTXNote> ldtxnote;
        /// <summary>
        /// Tempo per two-character number from #BPMxx lines, indexed by the value
        /// CCommon.Convert36To10 returns for those two characters.
        /// </summary>
        public Double[] ListBPM;
        public string Title;
        public string Artist;
        public Double BPM;
        public DGB<int> Level;
        public DGB<int> LaneType;
        /// <summary>
        /// Length multiplier per measure, indexed by measure number; 1 is a normal measure and 0
        /// means not set.
        /// </summary>
        public Double[] ListBarSize;
        /// <summary>
        /// Count of parsed notes per converted channel number, incremented with Interlocked.
        /// </summary>
        public int[] NoteCountAtChannel;
        /// <summary>
        /// A struct field of this class, so Interlocked.Increment can take its members by ref and
        /// update them in place.
        /// </summary>
        public DGB<int> NoteCountAtDGB;

        /// <summary>
        /// Collects the analysis report lines, including the estimated level, which is not written
        /// to Level.
        /// </summary>
        public string Debug;

        public CDTX(string FileName_)
        {
            FileName = FileName_;
            // FileInfo.Length throws FileNotFoundException when the file does not exist, so
            // construction fails for a missing path.
            FileSize = (int)new FileInfo(FileName).Length;
            bAnalyze = false;
            bEnable = false;
            bDraw = false;
            Debug = "";
        }

        /// <summary>
        /// Returns false when the file cannot be read. Any exception raised later, for example by
        /// Double.Parse on a bad value, propagates through the await with bEnable still false.
        /// </summary>
        public async Task<bool> Analyze()
        {
            CCommon.StopwatchCommon.Restart();

            try
            {
                await Task.Run(() =>
                {
                    strings = File.ReadAllLines(FileName, Encoding.GetEncoding("sjis"));
                });
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                CCommon.SimpleMessageBoxError("ファイル読み込みに失敗しました。\nアクセス権がありません。");
                // bEnable is still false at this point.
                return bEnable;
            }


            await Task.Run(() =>
            {
                // New collections on every call, so a repeated Analyze starts from empty state.
                ldtxnote = new ConcurrentBag<CDTXNote>();
                ListBPM = new Double[1297];
                ListBarSize = new Double[999];
                NoteCountAtChannel = new int[1296];
                // Seeds measure 0 so the fill-forward loop below has a first value to carry.
                ListBarSize[0] = 1;
                // Default lane count; it is raised to 9 below if any of the extra channels are in
                // use.
                LaneType.D = 6;

                // Lines are handled in any order. Shared counters use Interlocked and the note
                // list is the concurrent bag, so the result does not depend on line order.
                Parallel.ForEach(strings, delegate (string line)
                {
                    GetParameterOnLine(line);
                });
                

                foreach (CDTXNote note in ldtxnote)
                {
                    if (note.Channel == 2)
                    {
                        Double t = Double.Parse(note.Option);
                        ListBarSize[note.Bar] = t;
                    }
                }
                // Trims the array to the measure of the last D note plus two. Times are still in
                // measure units here. For example, a last D note at 31.75 gives length 33,
                // covering measures 0 to 32.
                Array.Resize(ref ListBarSize, (int)GetLastNote(CDTXNote.EType.D).Time + 2);
                // Carries each bar length forward over unset measures: [1, 0, 0.75, 0] becomes [1,
                // 1, 0.75, 0.75].
                for (int i = 1; i < ListBarSize.Length; i++)
                {
                    if (ListBarSize[i] == 0) ListBarSize[i] = ListBarSize[i - 1];
                }



                // For each measure, adds a bar-line note on channel "50" at time i whose Option is
                // the bar length. Every measure except the last also gets beat notes on channel
                // "51", one per quarter of a normal measure. With length 0.75, j runs 1 and 2,
                // giving i+0.333 and i+0.667. The compression step below turns these into i+0.25
                // and i+0.5.
                Parallel.For(0, ListBarSize.Length, delegate (int i)
                {
                    CDTXNote note = new CDTXNote(i, CCommon.Convert36To10("50"), 0, i, this, ListBarSize[i].ToString());
                    ldtxnote.Add(note);
                    if (i <= ListBarSize.Length - 2)
                    {
                        for (int j = 1; j < ListBarSize[i] * 4; j++)
                        {
                            CDTXNote note2 = new CDTXNote(i + j * 0.25 / ListBarSize[i], CCommon.Convert36To10("51"), 0, i, this);
                            ldtxnote.Add(note2);
                        }
                    }
                });

                // For each bar-line note of a measure whose length is not 1, scales the times
                // inside that measure toward its start and shifts every later measure by the
                // difference. For measure 3 with length 0.75, a note at 3.5 becomes 3.375 and a
                // note at 5.0 becomes 4.75. Each step is a linear shift, so the result does not
                // depend on bag order.
                foreach (CDTXNote note in ldtxnote)
                {
                    if (note.Type == CDTXNote.EType.Bar && ListBarSize[note.Bar] != 1)
                    {
                        Double time_ = note.Time;
                        foreach (CDTXNote note2 in ldtxnote)
                        {
                            if (note2.Bar == note.Bar)
                                note2.Time = (note2.Time - time_) * ListBarSize[note.Bar] + time_;
                            if (note2.Bar > note.Bar)
                                note2.Time = note2.Time - (1 - ListBarSize[note.Bar]);
                        }
                    }
                }

                // One measure is four beats, so 240/BPM seconds per measure unit; at BPM 120 a
                // note at 3.0 moves to 6.0 s.
                Parallel.ForEach(ldtxnote, delegate (CDTXNote cdtxnote)
                {
                    cdtxnote.Time *= 240 / BPM;
                });

                // For each tempo-change note on channel 8, finds the latest earlier channel-8 note
                // to get the tempo in effect. It then stretches every time at or after the change
                // around the change point by BPMBefore/BPMChange. Base 120 with a change to 240 at
                // 4 s moves a note at 6 s to 5 s.
                foreach (CDTXNote cdtxnotebpmchange in ldtxnote)
                {
                    if (cdtxnotebpmchange.Channel == 8)
                    {
                        // Starting below zero lets an earlier change note at time 0 still be
                        // picked up.
                        Double time_ = -0.1;
                        Double BPMBefore = 0;
                        foreach (CDTXNote cdtxnote in ldtxnote)
                        {
                            if (cdtxnote.Channel == 8 && cdtxnote.Time < cdtxnotebpmchange.Time && time_ < cdtxnote.Time)
                            {
                                time_ = cdtxnote.Time;
                                BPMBefore = ListBPM[cdtxnote.Number];
                            }
                        }
                        // Zero means no earlier change was found, or that the earlier change's BPM
                        // slot was never set, so the base BPM applies.
                        if (BPMBefore == 0) BPMBefore = BPM;
                        Double BPMChangeTime = cdtxnotebpmchange.Time;
                        Double BPMChange = ListBPM[cdtxnotebpmchange.Number];

                        Parallel.ForEach(ldtxnote, delegate (CDTXNote cdtxnote)
                        {
                            // The change note itself meets the condition, but its time maps onto
                            // itself.
                            if (cdtxnote.Time >= cdtxnotebpmchange.Time)
                                cdtxnote.Time = (cdtxnote.Time - BPMChangeTime) * (BPMBefore / BPMChange) + BPMChangeTime;
                        });
                    }
                }

                Debug += "D : " + NoteCountAtDGB.D.ToString() + "\r\n";
                Debug += "G : " + NoteCountAtDGB.G.ToString() + "\r\n";
                Debug += "B : " + NoteCountAtDGB.B.ToString() + "\r\n";

                // Sums a weight for every ordered pair of distinct D notes whose times lie in
                // [t-0.4, t+0.4). The weight is 0.03 for the same channel or 0.08 for different
                // channels when the first note is on 1B or 1C, and 0.1 or 0.2 otherwise. Each pair
                // is counted from both sides, possibly with different weights.
                Double AddLevel = 0;

                foreach (CDTXNote note1 in ldtxnote)
                {
                    if (note1.Type == CDTXNote.EType.D)
                    {
                        foreach (CDTXNote note2 in ldtxnote)
                        {
                            if (note2.Type == CDTXNote.EType.D)
                            {
                                if (note1 != note2)
                                {
                                    if (note2.Time < note1.Time + 0.4 && note2.Time >= note1.Time - 0.4)
                                    {
                                        if (note1.Channel == CCommon.Convert36To10("1B") || note1.Channel == CCommon.Convert36To10("1C"))
                                        {
                                            if (note1.Channel == note2.Channel)
                                                AddLevel += 0.03;
                                            else
                                                AddLevel += 0.08;
                                        }
                                        else
                                        {
                                            if (note1.Channel == note2.Channel)
                                                AddLevel += 0.1;
                                            else
                                                AddLevel += 0.2;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


                // Combined count of channels 13, 1B and 1C; it feeds the third score below.
                int NoteCountAtB = NoteCountAtChannel[CCommon.Convert36To10("13")] + NoteCountAtChannel[CCommon.Convert36To10("1B")] + NoteCountAtChannel[CCommon.Convert36To10("1C")];


                // The break stops after the first D note, so the loop only makes sure the check
                // runs when at least one D note exists. With no D notes the lane count stays 6.
                foreach (CDTXNote note in ldtxnote)
                {
                    if (note.Type == CDTXNote.EType.D)
                    {
                        if (NoteCountAtChannel[CCommon.Convert36To10("1A")] > 0 ||
                            NoteCountAtChannel[CCommon.Convert36To10("1B")] > 0 ||
                            NoteCountAtChannel[CCommon.Convert36To10("1C")] > 0 ||
                            NoteCountAtChannel[CCommon.Convert36To10("17")] > 0)
                        {
                            LaneType.D = 9;
                            break;
                        }
                    }
                }



                // Turns the sum into an average per D note, then maps it to 10 + 58x. A sum of 50
                // over 500 D notes gives 0.1, which maps to 15.8.
                AddLevel = AddLevel / NoteCountAtDGB.D;
                AddLevel = 10 + 58 * AddLevel;

                // Time of the latest bar-line note, in seconds after the rescaling above.
                Double Duration = GetLastNote(CDTXNote.EType.Bar).Time;
                Double NPS = NoteCountAtDGB.D / Duration;
                int ReferenceNPS = (LaneType.D == 6) ? 15 : 18;
                // Notes per second as a percentage of the reference rate: 1000 D notes over 100 s
                // with 9 lanes gives 10 / 18 * 100 = 55.6.
                Double AddLevel2 = NPS / ReferenceNPS * 100;
                // The 1.0 forces floating division. 300 of 1000 D notes gives 0.3 / 0.6 * 100 =
                // 50.
                Double AddLevel3 = 1.0 * NoteCountAtB / NoteCountAtDGB.D / 0.6 * 100;
                Debug += "Time : " + Duration.ToString() + "\r\n";
                Debug += "Ana-A : " + AddLevel2.ToString() + "\r\n";
                Debug += "Ana-B : " + AddLevel.ToString() + "\r\n";
                Debug += "Ana-C : " + AddLevel3.ToString() + "\r\n";
                // Weights 0.15, 0.8 and 0.05, then truncation: 55.6, 15.8 and 50 give 8.34 + 12.64
                // + 2.5 = 23.48, shown as 23.
                Debug += "AnalyzedLevel : " + ((int)(AddLevel2 * 0.15 + AddLevel * 0.8 + AddLevel3 * 0.05)).ToString() + "\r\n";

                // Reached only if every step above completed without throwing.
                bEnable = true;

            });

            CCommon.StopwatchCommon.Stop();
            // The elapsed time includes reading the file, because the stopwatch was restarted
            // before the read.
            AnalyzedTime = (int)CCommon.StopwatchCommon.ElapsedMilliseconds;

            return bEnable;

        }

        /// <summary>
        /// The latest note of the requested type. The first note in the bag is taken whatever its
        /// type, so a chart with no note of that type still gets one; a note of the requested type
        /// replaces a note of another type or an earlier one of its own.
        /// </summary>
        CDTXNote GetLastNote(CDTXNote.EType type)
        {
            CDTXNote LastNote = null;
            foreach (CDTXNote note in ldtxnote)
            {
                // On equal times the note seen first is kept, and the bag's enumeration order is
                // unspecified.
                if (LastNote == null || (note.Type == type && (LastNote.Type != type || note.Time > LastNote.Time)))
                {
                    LastNote = note;
                }
            }
            return LastNote;
        }

        /// <summary>
        /// Counts notes of the given type by a full scan; the generated bar and beat notes count
        /// too when those types are requested.
        /// </summary>
        int GetNoteCount(CDTXNote.EType type)
        {
            int c = 0;
            foreach (CDTXNote note in ldtxnote)
            {
                if (note.Type == type)
                {
                    c++;
                }
            }
            return c;
        }

        /// <summary>
        /// Three values of one type, keyed D, G and B. As a value type it is changed in place only
        /// through the field that holds it.
        /// </summary>
        public struct DGB<T>
        {
            public T D;
            public T G;
            public T B;

        }

        /// <summary>
        /// Handles only lines starting with '#'. The text before the first ':' is the key and the
        /// text after it is the value; a line with no ':' is split at its first space, and one with
        /// neither is skipped. For a numeric key, the first three characters are the measure and
        /// the next two are the channel in base 36.
        /// </summary>
        void GetParameterOnLine(string line)
        {
            // Checked before line[0] so an empty line cannot index past the end.
            if (line.Length == 0) return;
            if (line[0] != '#') return;

            int ind = line.IndexOf(':');
            if (ind < 0) ind = line.IndexOf(' ');
            if (ind < 0) return;
            // Data1 excludes the '#'. For "#00113: 0011", Data1 is "00113" and Data2 is "0011".
            string Data1 = line.Substring(1, ind - 1);
            string Data2 = line.Substring(ind + 1).TrimStart(' ');
            int measure = 0;

            // A key shorter than three characters makes Substring throw; inside Parallel.ForEach
            // this reaches Analyze as an AggregateException.
            if (Data1.Substring(0, 3) == "WAV")
            {
                //sound chip

            }
            else if (Data1.Substring(0, 3) == "BPM" && Data1.Length == 5)
            {
                int no = CCommon.Convert36To10(Data1.Substring(3, 2));
                ListBPM[no] = Double.Parse(Data2);
            }
            else if (int.TryParse(Data1.Substring(0, 3), out measure))
            {
                int channel = CCommon.Convert36To10(Data1.Substring(3, 2));
                // Bar length is stored straight into the array and creates no note.
                if (channel == 2)
                {
                    ListBarSize[measure] = Double.Parse(Data2);
                }
                else if (channel == 8)
                {
                    // Each two-character pair is one slot, and the measure is divided evenly among
                    // the slots, so an odd trailing character is ignored. For eight characters at
                    // measure 1 there are 4 slots; if only slots 1 and 3 convert to nonzero, notes
                    // land at 1.25 and 1.75.
                    int notecountinchannel = Data2.Length / 2;
                    for (int i = 0; i < notecountinchannel; i++)
                    {
                        int number = CCommon.Convert36To10(Data2.Substring(i * 2, 2));
                        if (number != 0)
                        {
                            Double time1 = measure + (Double)i / notecountinchannel;
                            CDTXNote dtxnote = new CDTXNote(time1, channel, number, measure, this, Data2);
                            ldtxnote.Add(dtxnote);
                        }
                    }
                }
                else
                {
                    int notecountinchannel = Data2.Length / 2;
                    for (int i = 0; i < notecountinchannel; i++)
                    {
                        int number = CCommon.Convert36To10(Data2.Substring(i * 2, 2));
                        if (number != 0)
                        {
                            Double time1 = measure + (Double)i / notecountinchannel;
                            CDTXNote dtxnote = new CDTXNote(time1, channel, number, measure, this);
                            ldtxnote.Add(dtxnote);
                            // Interlocked, because several lines update the same counters at once.
                            // Every counted channel is included here, not only those typed D, G or
                            // B.
                            Interlocked.Increment(ref NoteCountAtChannel[channel]);
                            if (dtxnote.Type == CDTXNote.EType.D)
                                Interlocked.Increment(ref NoteCountAtDGB.D);
                            else if (dtxnote.Type == CDTXNote.EType.G)
                                Interlocked.Increment(ref NoteCountAtDGB.G);
                            else if (dtxnote.Type == CDTXNote.EType.B)
                                Interlocked.Increment(ref NoteCountAtDGB.B);
                        }
                    }
                }
            }
            else if (Data1 == "TITLE")
            {
                Title = Data2;
            }
            else if (Data1 == "ARTIST")
            {
                Artist = Data2;
            }
            else if (Data1 == "BPM")
            {
                BPM = Double.Parse(Data2);
            }
            else if (Data1 == "DLEVEL")
            {
                // int.Parse throws on a non-integer level, and the exception ends Analyze the same
                // way as a short key.
                Level.D = int.Parse(Data2);
            }
            else if (Data1 == "GLEVEL")
            {
                Level.G = int.Parse(Data2);
            }
            else if (Data1 == "BLEVEL")
            {
                Level.B = int.Parse(Data2);
            }
        }

        public string GetInfo()
        {
            string info = "";

            info += ("Title : " + Title + "\r\n");
            info += ("Artist : " + Artist + "\r\n");
            info += ("BPM : " + BPM.ToString() + "\r\n");
            info += ("DLevel : " + Level.D.ToString() + "\r\n");
            info += ("GLevel : " + Level.G.ToString() + "\r\n");
            info += ("BLevel : " + Level.B.ToString() + "\r\n");


            return info;
        }

        /// <summary>
        /// async void, so callers cannot await it. Completion is signalled only through bDraw, and
        /// the notes must already be analysed, because ldtxnote is read right away.
        /// </summary>
        public async void DrawDTX(Form1 Form)
        {
            CCommon.StopwatchCommon.Restart();

            // Pixels per second, since note times are in seconds after Analyze.
            int m = 128;

            int height = Form.pictureBoxDTXA.Height;
            Double TimeMax = 0;
            foreach (CDTXNote note in ldtxnote)
            {
                TimeMax = Math.Max(note.Time, TimeMax);
            }
            // At least the visible height; otherwise tall enough for the latest note plus one
            // second of margin.
            height = Math.Max(height, (int)(TimeMax * m + m));

            Form.vScrollBarDTXA.Maximum = height - Form.pictureBoxDTXA.Height + 9;
            // Maximum + 1 - LargeChange is the largest value a WinForms scroll bar reaches by user
            // input. The view therefore starts at the bottom of the image, where time 0 is drawn.
            Form.vScrollBarDTXA.Value = Form.vScrollBarDTXA.Maximum + 1 - Form.vScrollBarDTXA.LargeChange;

            await Task.Run(() =>
            {

                // Replaces the shared static bitmap that other code reads after drawing.
                CDTXAnalyze.BitmapDTXA = new Bitmap(Form.pictureBoxDTXA.Width, height);
                // The locked bits are written directly by CCommon.DrawBoxOnBytes and must be
                // unlocked at the end before the bitmap is used.
                BitmapData BitmapDataDTXA = CDTXAnalyze.BitmapDTXA.LockBits(new Rectangle(0, 0, CDTXAnalyze.BitmapDTXA.Width,
                              CDTXAnalyze.BitmapDTXA.Height), ImageLockMode.WriteOnly, CDTXAnalyze.BitmapDTXA.PixelFormat);
                // Fills the whole bitmap with the values 0, 0, 0, 255 as the background.
                CCommon.DrawBoxOnBytes(BitmapDataDTXA, BitmapDataDTXA.Width, BitmapDataDTXA.Height, 0, 0, BitmapDataDTXA.Width - 1, BitmapDataDTXA.Height - 1, 0, 0, 0, 255);
                // Fourteen vertical lines at x = 10 + 15i, from 10 to 205, bound 13 lane cells of
                // 15 px. D notes use cells 0 to 8 and G notes use cells 10 to 12.
                for (int i = 0; i < 14; i++)
                {
                    int x1 = 0, y1 = 0, x2 = 0, y2 = 0;
                    x1 = 10 + i * 15;
                    y1 = 0;
                    x2 = 10 + i * 15;
                    y2 = BitmapDataDTXA.Height - 1;
                    CCommon.DrawBoxOnBytes(BitmapDataDTXA, BitmapDataDTXA.Width, BitmapDataDTXA.Height, x1, y1, x2, y2, 16, 16, 16, 255);

                }
                // Bar lines are drawn at level 32 and beat lines at level 16 across the full
                // width. y is the height minus time times m, so time 0 falls on the bottom row.
                foreach (CDTXNote note in ldtxnote)
                {
                    int x1 = 0, y1 = 0, x2 = 0, y2 = 0;

                    if (note.Channel == CCommon.Convert36To10("50"))
                    {
                        x1 = 0;
                        y1 = (int)(height - note.Time * m) - 1;
                        x2 = BitmapDataDTXA.Width - 1;
                        y2 = y1;
                        CCommon.DrawBoxOnBytes(BitmapDataDTXA, BitmapDataDTXA.Width, BitmapDataDTXA.Height, x1, y1, x2, y2, 32, 32, 32, 255);
                    }
                    else
                    {
                        if (note.Channel == CCommon.Convert36To10("51"))
                        {
                            x1 = 0;
                            y1 = (int)(height - note.Time * m) - 1;
                            x2 = BitmapDataDTXA.Width - 1;
                            y2 = y1;
                            CCommon.DrawBoxOnBytes(BitmapDataDTXA, BitmapDataDTXA.Width, BitmapDataDTXA.Height, x1, y1, x2, y2, 16, 16, 16, 255);
                        }
                    }

                }
                // Drawn after the lines so notes sit on top. Only D and G types are drawn; B and
                // other notes are skipped.
                foreach (CDTXNote note in ldtxnote)
                {
                    int x1 = 0, y1 = 0, x2 = 0, y2 = 0;
                    Color color = Color.Gray;
                    if (note.Type == CDTXNote.EType.D)
                    {
                        int lane = 0;
                        // Channels share cells in pairs: 11 and 18, 1B and 1C, and 16 and 19. A D
                        // channel not listed keeps cell 0 and gray.
                        switch (CCommon.Convert10To36(note.Channel))
                        {
                            case "1A":
                                lane = 0;
                                color = Color.FromArgb(0, 128, 255);
                                break;
                            case "11":
                                lane = 1;
                                color = Color.FromArgb(0, 255, 255);
                                break;
                            case "18":
                                lane = 1;
                                color = Color.FromArgb(128, 255, 255);
                                break;
                            case "1B":
                                lane = 2;
                                color = Color.FromArgb(224, 128, 192);
                                break;
                            case "1C":
                                lane = 2;
                                color = Color.FromArgb(192, 128, 224);
                                break;
                            case "12":
                                lane = 3;
                                color = Color.FromArgb(255, 255, 0);
                                break;
                            case "14":
                                lane = 4;
                                color = Color.FromArgb(0, 192, 0);
                                break;
                            case "13":
                                lane = 5;
                                color = Color.FromArgb(192, 128, 192);
                                break;
                            case "15":
                                lane = 6;
                                color = Color.FromArgb(255, 0, 0);
                                break;
                            case "17":
                                lane = 7;
                                color = Color.FromArgb(255, 0, 255);
                                break;
                            case "16":
                                lane = 8;
                                color = Color.FromArgb(0, 128, 255);
                                break;
                            case "19":
                                lane = 8;
                                color = Color.FromArgb(0, 64, 255);
                                break;
                        }
                        // A box 12 px wide inside the 15 px cell and 3 rows tall around the note's
                        // row; cell 3 spans x 57 to 68.
                        x1 = 10 + lane * 15 + 2;
                        x2 = 10 + lane * 15 + 13;
                        y1 = (int)(height - note.Time * m) - 1 - 1;
                        y2 = y1 + 2;
                        CCommon.DrawBoxOnBytes(BitmapDataDTXA, BitmapDataDTXA.Width, BitmapDataDTXA.Height, x1, y1, x2, y2, color.R, color.G, color.B, 255);
                    }
                    else
                    {
                        if (note.Type == CDTXNote.EType.G)
                        {
                            // A three-digit mask where digit i stands for cell 10+i: 0 skips the
                            // cell, 1 draws red, green or blue by position, and 2 draws the shared
                            // colour. Channel 25 maps to "101", which draws cells 10 and 12 in red
                            // and blue.
                            string GuitarLane = "222";
                            switch (CCommon.Convert10To36(note.Channel))
                            {
                                case "20":
                                    GuitarLane = "222";
                                    break;
                                case "21":
                                    GuitarLane = "001";
                                    break;
                                case "22":
                                    GuitarLane = "010";
                                    break;
                                case "23":
                                    GuitarLane = "011";
                                    break;
                                case "24":
                                    GuitarLane = "100";
                                    break;
                                case "25":
                                    GuitarLane = "101";
                                    break;
                                case "26":
                                    GuitarLane = "110";
                                    break;
                                case "27":
                                    GuitarLane = "111";
                                    break;


                            }
                            for (int i = 0; i < 3; i++)
                            {
                                int lane = 0;
                                switch (int.Parse(GuitarLane[i].ToString()))
                                {
                                    case 0:
                                        // Inside the switch, continue moves to the next digit of
                                        // the for loop and skips the draw.
                                        continue;
                                    case 1:
                                        lane = 10 + i;
                                        if (i == 0)
                                        {
                                            color = Color.FromArgb(255, 0, 0);
                                        }
                                        else if (i == 1)
                                        {
                                            color = Color.FromArgb(0, 192, 0);
                                        }
                                        else if (i == 2)
                                        {
                                            color = Color.FromArgb(0, 128, 255);
                                        }

                                        break;
                                    case 2:
                                        lane = 10 + i;
                                        color = Color.FromArgb(192, 128, 192);
                                        break;
                                }
                                x1 = 10 + lane * 15 + 2;
                                x2 = 10 + lane * 15 + 13;
                                y1 = (int)(height - note.Time * m) - 1 - 1;
                                y2 = y1 + 2;
                                CCommon.DrawBoxOnBytes(BitmapDataDTXA, BitmapDataDTXA.Width, BitmapDataDTXA.Height, x1, y1, x2, y2, color.R, color.G, color.B, 255);
                            }

                        }
                    }
                }
                CDTXAnalyze.BitmapDTXA.UnlockBits(BitmapDataDTXA);
            });

            // Set after the await finishes, so it marks a bitmap that is complete and unlocked.
            bDraw = true;
            CCommon.StopwatchCommon.Stop();
            DrawDTXTime = (int)CCommon.StopwatchCommon.ElapsedMilliseconds;

        }

        /// <summary>
        /// Files under 40 bytes are rejected first. The extension must then equal ".dtx" exactly,
        /// because == is case-sensitive, so ".DTX" is refused. Each rejection shows a message box
        /// before returning false.
        /// </summary>
        public static bool IsDTX(string FileName)
        {
            if ((int)new FileInfo(FileName).Length < 40)
            {
                CCommon.SimpleMessageBoxError("ファイルサイズが小さすぎるため、\nDTXファイル読み込みを中断しました。");
                return false;
            }
            try
            {
                if (Path.GetExtension(FileName) == ".dtx")
                {
                    return true;
                }
                CCommon.SimpleMessageBoxError("DTXファイル以外のため、DTXファイル読み込みを中断しました。");
                return false;
            }
            catch (IOException)
            {
                CCommon.SimpleMessageBoxError("ファイル読み込みに失敗しました。\nアクセス権がありません。");
                return false;
            }
        }


        /// <summary>
        /// One timed event. Time starts in measure units plus a fraction and becomes seconds in
        /// Analyze. Option holds the raw text for channel 8 and the bar length for bar-line notes.
        /// </summary>
        public class CDTXNote : IDisposable
        {

            public bool bEnable;
            public Double Time;
            public int Channel;
            public int Number;
            public int Bar;
            readonly CDTX cdtx;
            public string Option;
            public EType Type;

            public CDTXNote(double Time_, int Channel_, int Number_, int Bar_, CDTX cdtx_, string Option_ = "")
            {
                Time = Time_;
                Channel = Channel_;
                Number = Number_;
                Bar = Bar_;
                cdtx = cdtx_;
                Option = Option_;
                // Type is derived once here, so changing Channel later does not update it.
                Type = GetTypeAtChannel();
                bEnable = true;
            }



            public enum EType
            {
                Other,
                D,
                G,
                B,
                Bar,
                Beat
            }

            EType GetTypeAtChannel()
            {
                // D covers converted channels 11 to 1C, G covers 20 to 27 and B covers A0 to A7;
                // "50" marks a bar line and "51" a beat line.
                if (Channel >= CCommon.Convert36To10("11") && Channel <= CCommon.Convert36To10("1C"))
                {
                    return EType.D;
                }
                else if (Channel >= CCommon.Convert36To10("20") && Channel <= CCommon.Convert36To10("27"))
                {
                    return EType.G;
                }
                else if (Channel >= CCommon.Convert36To10("A0") && Channel <= CCommon.Convert36To10("A7"))
                {
                    return EType.B;
                }
                else if (Channel == CCommon.Convert36To10("50"))
                {
                    return EType.Bar;
                }
                else if (Channel == CCommon.Convert36To10("51"))
                {
                    return EType.Beat;
                }
                else
                {
                    return EType.Other;
                }
            }

            #region IDisposable Support
            public bool disposedValue = false;

            /// <summary>
            /// Only clears flags; disposedValue makes a repeated call do nothing.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (!disposedValue)
                {
                    if (disposing)
                    {
                        bEnable = false;
                    }

                    disposedValue = true;
                }
            }


            public void Dispose()
            {
                Dispose(true);
            }
            #endregion

        }

        #region IDisposable Support
        public bool disposedValue = false;

        /// <summary>
        /// Clears bEnable and the line array but leaves the notes and the other arrays in place.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    bEnable = false;
                    strings = new string[0];
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

    }
}
