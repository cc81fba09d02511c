/*
 * Turns a logged or streamed dyno run of engine rpm and roller sensor readings into per-sample
 * speed, distance, acceleration, torque, power and gear ratio, and cuts the run into gear-shift
 * segments for plotting. For a file, the constructor first cleans the raw samples (timestamps,
 * then rpm and Prox spikes), then computes the derived values in CalculateFile, smooths torque and
 * derives power in RefreshSmooth, and finally detects gear shifts. That order matters because each
 * step reads what the one before it wrote. In real-time mode each sample added to RawObserve is
 * processed on arrival, and its result is pushed out through NewDataAvailable. RawFileDatas and
 * ProcessFileDatas are parallel lists sharing one index, and GetData returns any series smoothed,
 * unit-converted and masked to the selected gear-shift segments.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using ChartDyno.Model;
using static ChartDyno.DynoChart;

namespace ChartDyno
{
    /// <summary>
    /// Both constructors set rollerInformation and WeightRatio from their parameter strings before
    /// any sample is processed. Only the file constructor computes anything up front; the real-time
    /// one waits for samples.
    /// </summary>
    public class DataAnalysis
    {
        public DynoParameter Parent { get; set; }

        /// <summary>
        /// gunakan yang ini untuk real-time
        /// </summary>
        public ObservableCollection<RawFileData> RawObserve { get; set; }

        /// <summary>
        /// Raised synchronously from Trigger, once for each sample processed in real-time mode,
        /// carrying the CalculatedData built for that sample.
        /// </summary>
        public event EventHandler<CalculatedData> NewDataAvailable;

        public void Trigger(CalculatedData ev)
        {
            NewDataAvailable?.Invoke(this, ev);
        }

        /// <summary>
        /// Refilled in place by RefreshGearShiftAnalysis. When it comes from DetectGearShift, entry
        /// 0 is the full record. GetData plots only samples that fall inside entries whose
        /// IsSelected is true.
        /// </summary>
        public ObservableCollection<GearShiftData> GearShiftDatas { get; set; } = new ObservableCollection<GearShiftData>();

        public ObservableCollection<CvtAnalysisDatas> CvtAnalysisDatas { get; set; }

        /// <summary>
        /// gunakan yang ini untuk data non real-time
        /// </summary>
        private List<RawFileData> RawFileDatas;

        /// <summary>
        /// Holds the derived values, one entry per RawFileDatas entry at the same index. The two
        /// lists have to stay the same length, because every loop indexes both with one counter.
        /// </summary>
        private List<CalculatedData> ProcessFileDatas;

        /// <summary>
        /// Interval Waktu Datalog
        /// </summary>
        private int TimeInterval = 1;
        /// <summary>
        /// Smooth
        /// </summary>
        private int AdjustedSmooth;

        /// <summary>
        /// Scales the smoothing that GetData applies, through AdjustedSmooth.
        /// </summary>
        public int SmoothValue = 0;
        /// <summary>
        /// The latest gap between consecutive live timestamps. It keeps its value across calls, and
        /// it stays 0 until a second live sample arrives, so the first sample computes no
        /// derivatives.
        /// </summary>
        private int dataInterval;
        // Live power and torque as calculated, before smoothing.
        private List<float> livePower = new List<float>();
        private List<float> liveTorque = new List<float>();
        /// <summary>
        /// The motor parameter string exactly as given. WeightRatio is read from its fifth and
        /// sixth fields.
        /// </summary>
        public string MotorParam;

        /// <summary>
        /// Starts with the class defaults (140, 320). The constructors replace these when the
        /// parameter string holds a valid pair.
        /// </summary>
        private RollerInformation rollerInformation = new RollerInformation();

        /// <summary>
        /// Multiplies every distance: the file distances in CalculateFile and the live Distance
        /// sent with each event. It stays 1 when the motor parameters can't be read.
        /// </summary>
        public float WeightRatio = 1;

        private int RpmAwal;
        private int RpmAkhir;
        private int DropRPm;
        private List<int> CheckdropRpm;
        private List<float> distanceShift;
        private List<float> timeShift;
        /// <summary>
        /// Filled by CalculateFile with one entry per 10 km/h step up to the run's top speed.
        /// enginespeedratio, enginerpm and timeratio run parallel to it: entry k holds the first
        /// sample that reaches (k+1)×10 km/h.
        /// </summary>
        public List<float> speedkph;
        private int akhir;

        public List<float> enginespeedratio;
        public List<float> enginerpm;
        public List<float> timeratio;

        /// <summary>
        /// Set by CalculateFile to the total distance (already scaled by WeightRatio) and to the
        /// latest time in seconds among samples from chopIndex on. Both stay 0 when CalculateFile
        /// returns early or never runs.
        /// </summary>
        public float DistanceShift = 0;
        public float TimeShift = 0;

        
        /// <summary>
        /// One CalculatedData is created per raw sample before any check runs, because FixRawData
        /// already writes ProcessFileDatas[i].Time. An empty list leaves every value at zero and
        /// produces no gear shifts. A record whose final timestamp step is 0 also skips the
        /// calculations.
        /// </summary>
        public DataAnalysis(List<RawFileData> raw, string param = "", string motorParam = "")
        {
            RawFileDatas = raw;
            ProcessFileDatas = new List<CalculatedData>();
            for (int i = 0; i < RawFileDatas.Count; i++)
            {
                ProcessFileDatas.Add(new CalculatedData { Index = i });
            }

            if (ExtractWeightDiameter(param, out short weight, out short diameter))
            {
                rollerInformation.Weight = weight;
                rollerInformation.DiameterOut = diameter;
            }

            MotorParam = motorParam;
            if (ExtractMotorParam(MotorParam, out float ratio))
            {
                WeightRatio = ratio;
            }

            if (RawFileDatas.Count > 0)
            {
                // This has to run first. It zero-bases the times, fills ProcessFileDatas Time,
                // sets TimeInterval, and replaces the rpm and Prox spikes that would otherwise
                // feed CalculateFile.
                FixRawData();

                if (TimeInterval != 0)
                {
                    // RefreshSmooth reads the torque that CalculateFile produced, and gear
                    // detection reads the GearRatio that CalculateFile stored, so these three
                    // calls keep this order.
                    CalculateFile();
                    RefreshSmooth();
                    RefreshGearShiftAnalysis();
                }
            }
        }
        /// <summary>
        /// Just for Realtime
        /// </summary>
        public DataAnalysis(bool realTimeData, string parameter, string motorParam)
        {
            // Without realTimeData, RawObserve stays null and this instance simply holds empty
            // lists.
            if (realTimeData)
            {
                RawObserve = new ObservableCollection<RawFileData>();
                RawObserve.CollectionChanged += RawObserve_CollectionChanged;
            }

            RawFileDatas = new List<RawFileData>();
            ProcessFileDatas = new List<CalculatedData>();

            // The return value is ignored because the out values already carry the defaults when
            // parsing fails.
            ExtractWeightDiameter(parameter, out short weight, out short diameterOut);
            MotorParam = motorParam;
            if (ExtractMotorParam(MotorParam, out float ratio))
            {
                WeightRatio = ratio;
            }

            rollerInformation.Weight = weight;
            rollerInformation.DiameterOut = diameterOut;
        }

        #region Gear Shift Analysis
        /// <summary>
        /// Clears and refills the same collection instead of replacing it, so anything bound to
        /// GearShiftDatas sees the new segments. With the defaults, a segment must last over 50 ms,
        /// change rpm by more than 200, and have a gear-ratio variance over mean below 0.5.
        /// </summary>
        public ObservableCollection<GearShiftData> RefreshGearShiftAnalysis(int windowSizeMs = 50, int RpmWindow = 200, int GearShiftLimitPercent = 50, bool autoPlotFull = true)
        {
            if (GearShiftDatas == null) GearShiftDatas = new ObservableCollection<GearShiftData>();
            else GearShiftDatas.Clear();

            foreach (var item in DetectGearShift(windowSizeMs, RpmWindow, GearShiftLimitPercent, autoPlotFull))
            {
                GearShiftDatas.Add(item);
            }

            return GearShiftDatas;
        }
        //set CVT Analysis dummy data
        public ObservableCollection<CvtAnalysisDatas> RefreshCvtAnalysis()
        {
            // Each call creates a new collection holding one fixed entry.
            // RefreshGearShiftAnalysis, by contrast, refills its existing collection, so
            // references taken earlier here keep the previous instance.
            CvtAnalysisDatas = new ObservableCollection<CvtAnalysisDatas>();

            CvtAnalysisDatas.Add(new CvtAnalysisDatas { Name1 = 1.1f, Name2 = 1.2f, Name3 = 1.3f, Name4 = 1.4f });

            return CvtAnalysisDatas;
        }
        /// <summary>
        /// Scans the rpm trace on a 50 ms grid to find rising stretches, then keeps as gear
        /// segments those stretches whose gear ratio stays steady and whose rpm and duration are
        /// large enough.
        /// </summary>
        private ObservableCollection<GearShiftData> DetectGearShift(int windowSizeMs, int RpmWindow, int GearShiftLimit, bool autoPlotFull = true)
        {
            int count = 0;
            CheckdropRpm = new List<int>();
            RpmAkhir = 0;
            RpmAwal = 0;

            ObservableCollection<GearShiftData> collectedGear = new ObservableCollection<GearShiftData>();
            // After TimingCheck these times are zero-based milliseconds.
            List<int> measTime = RawFileDatas.Select(x => x.Time).ToList();
            List<int> measRpmInput = RawFileDatas.Select(x => x.Rpm).ToList();

            // A lazy query over ProcessFileDatas. It is enumerated again for each candidate and
            // reads the GearRatio that CalculateFile stored.
            IEnumerable<float> awgRatio = ProcessFileDatas.Select(x => x.GearRatio);

            int hop = 50;
            // windowSize is the number of 50 ms steps in the record, e.g. 10 000 ms gives 200. It
            // is unrelated to windowSizeMs, which only sets the minimum segment length.
            int windowSize = measTime.Max() / hop;
            // This entry spans the whole record so it can be plotted alone. Its EndTime is in
            // seconds, and its StartTime is the first zero-based time.
            collectedGear.Add(new GearShiftData
            {
                StartIndex = 0,
                EndIndex = ProcessFileDatas.Count - 1,
                StartTime = measTime[0],
                EndTime = measTime[ProcessFileDatas.Count - 1] / 1000f,
                StartRpm = measRpmInput[0],
                EndRpm = measRpmInput[ProcessFileDatas.Count - 1],
                Name = "Full Data",
                IsSelected = autoPlotFull,
                Parent = this
            });

            var awgList = new { risingIndex = new List<int>() };

            List<int> fallingIndex = new List<int>();

            bool isCheck = false;
            // Each step compares the rpm at the samples nearest (i−1)×50 ms and i×50 ms. The first
            // rise after a non-rise opens a stretch at the earlier sample. The first non-rise
            // after that closes it at the later sample. A stretch still open at the last step is
            // closed there.
            for (int i = 1; i < windowSize; i++)
            {
                //find closest time-index
                GetClosestIndexByValue(measTime, 0, (i - 1) * hop, out int newPrevIndex);
                GetClosestIndexByValue(measTime, 0, i * hop, out int newCurIndex);

                //cek RPM - find rising index
                if (RawFileDatas[newPrevIndex].Rpm < RawFileDatas[newCurIndex].Rpm)
                {
                    if (!isCheck)
                    {
                        //typical windowing behaviour, limit 1 per rising
                        isCheck = true;
                        awgList.risingIndex.Add(newPrevIndex);
                    }
                }
                else
                {
                    //find falling index
                    if (isCheck)
                    {
                        isCheck = false;
                        fallingIndex.Add(newCurIndex);
                    }
                }

                if (isCheck && i == windowSize - 1) fallingIndex.Add(newCurIndex);
            }

            // Each rising index is paired with the first falling index after it. The GearRatio
            // values from the rising index up to, but not including, the falling one give a mean,
            // a sample variance (divided by n−1) and their ratio. For example, 100, 101 and 99
            // give mean 100, variance 1 and ratio 0.01.
            for (int i = 0; i < awgList.risingIndex.Count; i++)
            {
                var newPrevIndex = awgList.risingIndex[i];
                var shiftIndex = fallingIndex.FindIndex(x => x > awgList.risingIndex[i]);
                var newCurIndex = fallingIndex[shiftIndex];

                //calc variance of awg betweem rising & falling index
                var runningAwg = awgRatio.Take(newCurIndex).Skip(newPrevIndex).ToList();
                var mean = runningAwg.Average();
                var variance = runningAwg.Select(x => Math.Pow(x - mean, 2)).Sum() / (runningAwg.Count - 1);
                var meanSquareError = variance / mean;

                // runTime is the segment's length in seconds. It is stored as EndTime, and the
                // segment's StartTime is not set.
                var runTime = (float)(measTime[newCurIndex] - measTime[newPrevIndex]) / 1000f;
                // A candidate is accepted only when rpm moves by more than RpmWindow, the segment
                // lasts longer than windowSizeMs milliseconds, and the variance/mean ratio is
                // below GearShiftLimit percent. For example, 4000→6000 rpm over 2 s with ratio
                // 0.01 passes the defaults.
                if (Math.Abs(measRpmInput[newPrevIndex] - measRpmInput[newCurIndex]) > RpmWindow &&
                    Math.Abs(measTime[newPrevIndex] - measTime[newCurIndex]) > windowSizeMs &&
                    meanSquareError < GearShiftLimit / 100f)
                {
                    // count numbers accepted segments only, so the names run "Gear Shift 1", "Gear
                    // Shift 2", and so on, without gaps for rejected candidates.
                    count = count + 1;
                    int dropRpm = 0;
                    // Drop rpm is recorded only once an earlier gear was accepted and before the last
                    // rising index; it is the fall from the previous gear's end rpm to this gear's
                    // start, stored on the previous entry.
                    if (count > 1 && i < awgList.risingIndex.Count -1)
                    {
                        dropRpm = RpmAkhir - measRpmInput[newPrevIndex];
                        collectedGear[collectedGear.Count - 1].DropRpm = dropRpm;
                    }
                    
                    // Remembered so the next accepted segment can work out the drop from this end
                    // rpm.
                    RpmAkhir = measRpmInput[newCurIndex];
                    var newWindow = new GearShiftData
                    {
                        StartIndex = newPrevIndex,
                        EndIndex = newCurIndex,
                        StartRpm = measRpmInput[newPrevIndex],
                        EndRpm = measRpmInput[newCurIndex],
                        EndTime = runTime,
                        GearRatioVariance = (float)meanSquareError,
                        GearRatioAverage = mean,
                        Name = $"Gear Shift {count}",
                        IsSelected = true,
                        Parent = this
                    };

                    collectedGear.Add(newWindow);
                }
            }
            return collectedGear;
        }
        #endregion

        /// <summary>
        /// Empties the sample buffers of both modes, including the live smoothing inputs. Clearing
        /// RawObserve raises a Reset with no new items, which the handler ignores. GearShiftDatas,
        /// the speed-step lists and DistanceShift/TimeShift keep their values.
        /// </summary>
        public void ClearAll()
        {
            RawObserve?.Clear();
            RawFileDatas?.Clear();
            ProcessFileDatas?.Clear();
            livePower.Clear();
            liveTorque.Clear();
        }

        /// <summary>
        /// Runs for every change to RawObserve, but only additions are processed; each new item
        /// becomes the next entry of RawFileDatas and ProcessFileDatas. The index comes from
        /// NewStartingIndex, so items have to be appended at the end for the lists and RawObserve
        /// to line up.
        /// </summary>
        private void RawObserve_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (RawFileData item in e.NewItems)
                {
                    RawFileDatas.Add(item);
                    item.Index = e.NewStartingIndex;
                    ProcessFileDatas.Add(new CalculatedData { Index = item.Index });

                    var i = item.Index;

                    //Fix Error Data
                    if (i > 0)
                    {
                        // Measured in milliseconds between this sample and the previous one. For
                        // the first sample it keeps its earlier value.
                        dataInterval = RawObserve[i].Time - RawObserve[i - 1].Time;
                        // Jika Error Data Kurang atau Lebih > 30%, Maka Sama Kan Dengan Sebelumnya
                        if (RawObserve[i].Rpm > 1.3 * RawObserve[i - 1].Rpm ||
                            RawObserve[i].Rpm < 0.7 * RawObserve[i - 1].Rpm)
                        {
                            // RawObserve[i] is the same object that was just added to
                            // RawFileDatas, so the replaced rpm is seen there too, and the next
                            // sample is compared with this corrected value.
                            RawObserve[i].Rpm = RawObserve[i - 1].Rpm;
                        }
                    }

                    // Uses the same per-sample formulas as CalculateFile, applied to one live
                    // sample. A Prox of 0 gives infinite Frequency and velocity.
                    ProcessFileDatas[i].Frequency = (float)pembagi_prescaler / rollerInformation.WheelTeetCount / item.Prox;
                    ProcessFileDatas[i].AngularVelocity = 2 * (float)Math.PI * ProcessFileDatas[i].Frequency;
                    ProcessFileDatas[i].LinearVelocity = rollerInformation.Around * ProcessFileDatas[i].Frequency;

                    ProcessFileDatas[i].GearRatio = item.Rpm / ProcessFileDatas[i].LinearVelocity;

                    if (dataInterval > 0)
                    {
                        // Number of samples spanning about 50 ms at the current log interval, e.g.
                        // 5 at 10 ms. Readings over 50 ms apart make this 0 and, as for a file,
                        // keep their zero values.
                        int interval = 50 / dataInterval;

                        // Needs interval earlier samples. The check passes once i reaches
                        // interval, because the entry for i has already been added.
                        if (interval > 0 && ProcessFileDatas.Count > interval)
                        {
                            // Live times are still in milliseconds, hence the /1000 here and in
                            // the distance step. CalculateFile, in contrast, works on times
                            // already in seconds.
                            var timeDiff = ((float)RawObserve[i].Time - RawObserve[i - interval].Time) / 1000f;
                            //Calculate Distance Between 2 points/interval
                            ProcessFileDatas[i].Distance = (ProcessFileDatas[i - 1].LinearVelocity +
                                                            ((ProcessFileDatas[i].LinearVelocity -
                                                            ProcessFileDatas[i - 1].LinearVelocity) / 2)) *
                                                            (RawObserve[i].Time - RawObserve[i - 1].Time) / 1000 +
                                                            ProcessFileDatas[i - 1].Distance;

                            // Each distance builds on the previous one, so resetting an infinite
                            // or NaN value (from a Prox of 0) stops one bad reading from carrying
                            // into every later distance.
                            if (float.IsInfinity(ProcessFileDatas[i].Distance) || float.IsNaN(ProcessFileDatas[i].Distance))
                                ProcessFileDatas[i].Distance = 0;


                            ProcessFileDatas[i].AngularAcceleration =
                                (ProcessFileDatas[i].AngularVelocity -
                                ProcessFileDatas[i - interval].AngularVelocity) /
                                timeDiff;
                            ProcessFileDatas[i].LinearAcceleration =
                                (ProcessFileDatas[i].LinearVelocity -
                                ProcessFileDatas[i - interval].LinearVelocity) /
                                timeDiff;
                            // Roller inertia times angular acceleration, divided by gear ratio and
                            // scaled by 100. For example, inertia 1.792, 10 rad/s² and ratio 200
                            // give 8.96.
                            ProcessFileDatas[i].Torque = rollerInformation.MomentInertia * ProcessFileDatas[i].AngularAcceleration / ProcessFileDatas[i].GearRatio * 100;

                            // This power comes from unsmoothed torque. It is overwritten just
                            // below by the smoothed series.
                            ProcessFileDatas[i].Power = FtLbsToPowerHP(NmToFtLbs(ProcessFileDatas[i].Torque), RawObserve[i].Rpm);
                        }
                    }

                    // The whole power and torque series is smoothed again from the calculated values
                    // on every new reading, and negative power is clamped to zero.
                    livePower.Add(ProcessFileDatas[i].Power);
                    liveTorque.Add(ProcessFileDatas[i].Torque);
                    // Because earlier entries are rewritten on each sample, the Power and Torque
                    // already sent in earlier events can differ from what ProcessFileDatas holds
                    // later. The work done per sample grows with the record length.
                    var pwrMa = livePower.MovingAverage2(2).ToArray();
                    pwrMa = pwrMa.MovingAverage2(2).ToArray();
                    for (int ii = 0; ii < ProcessFileDatas.Count; ii++)
                    {
                        ProcessFileDatas[ii].Power = pwrMa[ii]; //Average window
                        if (ProcessFileDatas[ii].Power < 0)
                            ProcessFileDatas[ii].Power = 0;
                    }
                    var trqMa = liveTorque.MovingAverage2(2).ToArray();
                    trqMa = trqMa.MovingAverage2(2).ToArray();
                    for (int ii = 0; ii < ProcessFileDatas.Count; ii++)
                    {
                        ProcessFileDatas[ii].Torque = trqMa[ii]; //Average window
                    }
                    // Time is in seconds, distance is scaled by WeightRatio, and velocity is
                    // converted to km/h by multiplying by 3.6.
                    CalculatedData args = new CalculatedData
                    {
                        Index = i,
                        Time = RawObserve[i].Time / 1000f,
                        Distance =
                           (ProcessFileDatas[i].Distance) * WeightRatio,
                        LinearVelocity = (ProcessFileDatas[i].LinearVelocity) * 3.6f
                    };
                    // The power and torque sent are averages over the slice between 80% and 90% of
                    // all samples so far. For example, 50 samples average indices 40–44. With 10
                    // or fewer samples both stay 0. Torque is sent in lb-ft.
                    if (ProcessFileDatas.Count > 10)
                    {
                        var outVal1 = (int)(ProcessFileDatas.Count * 0.8);
                        var outVal2 = (int)(ProcessFileDatas.Count * 0.9);

                        args.Power =
                        ProcessFileDatas.Select(x => x.Power).Take(outVal2).Skip(outVal1).Average();
                        args.Torque =
                            ProcessFileDatas.Select(x => NmToFtLbs(x.Torque)).Take(outVal2).Skip(outVal1).Average();
                    }

                    Trigger(args);
                }
            }
        }

        private static float NmToFtLbs(float val)
        {
            // 0.74 approximates the N·m to lb-ft factor, which is about 0.7376.
            return val * 0.74f;
        }

        private static float FtLbsToPowerHP(float val, float rpm)
        {
            // The usual horsepower relation, hp = lb-ft × rpm / 5252. For example, 74 lb-ft at
            // 6000 rpm gives about 84.5 hp.
            return val * rpm / 5252;
        }

        /// <summary>
        /// The numerator of every Frequency computation, which is divided by the tooth count and by
        /// Prox.
        /// </summary>
        private static readonly int pembagi_prescaler = 1000000;

        /// <summary>
        /// Roller weight (kg) and outer diameter (mm) from the box's parameter field, read as its
        /// first two whole numbers (e.g. "140/320"). When it holds no such pair, false is returned
        /// with the RollerInformation defaults.
        /// </summary>
        private static bool ExtractWeightDiameter(string param, out short weight, out short diameter)
        {
            RollerInformation defaults = new RollerInformation();
            weight = (short)defaults.Weight;
            diameter = (short)defaults.DiameterOut;
            // Only digit runs are taken, so signs and decimal points split numbers: "140.5/320"
            // gives 140 and 5. Values over 32767 fail TryParse, and the defaults are kept.
            var numbers = System.Text.RegularExpressions.Regex.Matches(param ?? "", "[0-9]+");
            if (numbers.Count < 2 || !short.TryParse(numbers[0].Value, out short w) || !short.TryParse(numbers[1].Value, out short d) || w == 0 || d == 0) return false;
            weight = w;
            diameter = d;
            return true;
        }

        /// <summary>
        /// The distance ratio of the motor parameters "tyre1;tyre2;rim;tyreDiameter;riderWeight;
        /// referenceWeight": reference weight over rider weight. False, with 1, when it cannot be read.
        /// </summary>
        private static bool ExtractMotorParam(string motorParam, out float ratio)
        {
            ratio = 1;
            // Commas become dots first, so "70,5" reads as 70.5 under the invariant culture;
            // fields are split on ';' only. For example, fields 4 and 5 holding 70 and 60 give a
            // ratio of 60/70 ≈ 0.857.
            string[] fields = (motorParam ?? "").Replace(',', '.').Split(';');
            if (fields.Length < 6 ||
                !float.TryParse(fields[4], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float riderWeight) ||
                !float.TryParse(fields[5], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float referenceWeight) ||
                riderWeight == 0) return false;
            ratio = referenceWeight / riderWeight;
            return true;
        }

        /// <summary>
        /// Index of the value closest to target in an ascending list, searched from start; on a tie
        /// the earlier index.
        /// </summary>
        private static void GetClosestIndexByValue(List<int> values, int start, int target, out int index)
        {
            // When the target is absent, BinarySearch returns the complement of the insertion
            // point. For example, [0,10,20] with 14 gives insertion point 2, and since 14−10 ≤
            // 20−14 the result is 1. A target past the end yields the last index.
            index = values.BinarySearch(start, values.Count - start, target, null);
            if (index >= 0) return;
            index = ~index;
            if (index == values.Count || (index > start && target - values[index - 1] <= values[index] - target)) index--;
        }

        /// <summary>
        /// The first pass derives per-sample values that need no neighbouring samples. The second
        /// pass, starting at chopIndex, integrates distance and differentiates speed across
        /// chopIndex samples to get accelerations and torque. Samples before chopIndex keep 0 in
        /// those fields.
        /// </summary>
        private void CalculateFile()
        {
            distanceShift = new List<float>();
            timeShift = new List<float>();

            speedkph = new List<float>();
            enginespeedratio = new List<float>();
            enginerpm = new List<float>();
            timeratio = new List<float>();

            for (int i = 0; i < RawFileDatas.Count; i++)
            {
                // Example with the default roller: Prox 2000 and 24 teeth give 1 000 000/24/2000 ≈
                // 20.8. Multiplied by the ≈1.005 circumference, that is about 20.9 for
                // LinearVelocity, or about 75 km/h.
                ProcessFileDatas[i].Frequency = (float)pembagi_prescaler / rollerInformation.WheelTeetCount / RawFileDatas[i].Prox;
                ProcessFileDatas[i].AngularVelocity = 2 * (float)Math.PI * ProcessFileDatas[i].Frequency;
                ProcessFileDatas[i].LinearVelocity = rollerInformation.Around * ProcessFileDatas[i].Frequency;
                ProcessFileDatas[i].LinearVelocityKph = (float)(ProcessFileDatas[i].LinearVelocity * 3.6);

                ProcessFileDatas[i].GearRatio = RawFileDatas[i].Rpm / ProcessFileDatas[i].LinearVelocity;

                // For example, Frequency 20.8 at 6000 rpm gives 20.8×60/6000×10 ≈ 2.08.
                ProcessFileDatas[i].EngineRatio = ProcessFileDatas[i].Frequency * 60 / RawFileDatas[i].Rpm * 10;
            }

            // TimeInterval is the timestamp step found by TimingCheck; 10 ms gives 5 samples. A
            // step over 50 ms gives 0 and returns here, leaving distances, accelerations, torque
            // and the speed-step lists zero or empty.
            var chopIndex = 50 / TimeInterval;

            if (chopIndex == 0) return;

            for (int i = chopIndex; i < RawFileDatas.Count; i++)
            {
                // File times are already in seconds here (set by TimingCheck), so these
                // differences need no /1000.
                float timeDiff = ProcessFileDatas[i].Time - ProcessFileDatas[i - chopIndex].Time;
                // A trapezoidal step: the mean of the two velocities times the time step, added to
                // the previous distance. For example, 20 and 22 over 0.01 s add 0.21.
                ProcessFileDatas[i].Distance = (ProcessFileDatas[i - 1].LinearVelocity +
                        ((ProcessFileDatas[i].LinearVelocity - ProcessFileDatas[i - 1].LinearVelocity) / 2)) *
                        (ProcessFileDatas[i].Time - ProcessFileDatas[i - 1].Time) +
                        ProcessFileDatas[i - 1].Distance;
                ProcessFileDatas[i].AngularAcceleration = (ProcessFileDatas[i].AngularVelocity - ProcessFileDatas[i - chopIndex].AngularVelocity) / timeDiff;
                ProcessFileDatas[i].LinearAcceleration = (ProcessFileDatas[i].LinearVelocity - ProcessFileDatas[i - chopIndex].LinearVelocity) / timeDiff;
                ProcessFileDatas[i].Torque = rollerInformation.MomentInertia * ProcessFileDatas[i].AngularAcceleration / ProcessFileDatas[i].GearRatio * 100;
            }

            // Scaling runs in a separate pass after integration. That way each step builds on
            // unscaled distances, and WeightRatio is not applied again to the running total.
            for (int i = chopIndex; i < RawFileDatas.Count; i++)
            {
                ProcessFileDatas[i].Distance = ProcessFileDatas[i].Distance * WeightRatio;
                distanceShift.Add(ProcessFileDatas[i].Distance);
                timeShift.Add(ProcessFileDatas[i].Time);
            }

            // Acceleration is smoothed twice with an argument of one fiftieth of the sample count;
            // for example, 2000 samples give 40.
            var linAcc = ProcessFileDatas.Select(x => x.LinearAcceleration).MovingAverage2(ProcessFileDatas.Count / 50).ToArray();
            linAcc = linAcc.MovingAverage2(ProcessFileDatas.Count / 50).ToArray();
            for (int i = 0; i < ProcessFileDatas.Count; i++)
            {
                ProcessFileDatas[i].LinearAcceleration = linAcc[i];
            }

            // The second-to-last sample is used as the total distance; this needs at least two
            // samples. A record no longer than chopIndex has no shift time and keeps 0.
            DistanceShift = ProcessFileDatas[RawFileDatas.Count - 2].Distance;
            TimeShift = timeShift.DefaultIfEmpty().Max();

            // Sampling 0 - speed max
            var speedMaxvalue =
                        ProcessFileDatas.Select(x => x.LinearVelocityKph).ToList().Where(x => x != float.PositiveInfinity).Max();
            
            // Infinite speeds, from Prox readings of 0, are excluded from the top speed. Each 10
            // km/h step records the first sample reaching it, so a top speed of 75 gives steps 10
            // to 70.
            for (int i = 10; i <= speedMaxvalue; i = i + 10)
            {
                var speedIndex =
                    ProcessFileDatas.Select(x => x.LinearVelocityKph).ToList().FindIndex(x => x >= i);

                var GetLinVelocityKph = ProcessFileDatas[speedIndex].LinearVelocityKph;
                var GetRatio = ProcessFileDatas[speedIndex].EngineRatio;
                var enginer = RawFileDatas[speedIndex].Rpm;
                var waktu = ProcessFileDatas[speedIndex].Time;

                enginespeedratio.Add(GetRatio);
                enginerpm.Add(enginer);
                timeratio.Add(waktu);

                speedkph.Add(GetLinVelocityKph);



            }


        }




        /// <summary>
        /// Negative torque is set to 0 before smoothing, so negative readings don't pull the
        /// averages down. In file mode Power is written only here, from the smoothed torque
        /// converted to lb-ft and the cleaned rpm.
        /// </summary>
        private void RefreshSmooth()
        {
            //Fix Torq Minus
            foreach (var item in ProcessFileDatas.Where(x => x.Torque < 0))
            {
                item.Torque = 0;
            }
            // Torque goes through MovingAverage2 with 20, and then again with 2.
            int count = 20;

            //Calculate Power Torque and output it through Cal data
            var trqMa = ProcessFileDatas.Select(x => x.Torque).MovingAverage2(count).ToArray();
            trqMa = trqMa.MovingAverage2(2).ToArray();
            for (int i = 0; i < ProcessFileDatas.Count; i++)
            {
                ProcessFileDatas[i].Torque = trqMa[i]; //Average window
            }
            for (int i = 0; i < ProcessFileDatas.Count; i++)
            {
                ProcessFileDatas[i].Power = FtLbsToPowerHP(NmToFtLbs(ProcessFileDatas[i].Torque),
                    RawFileDatas[i].Rpm);
            }
        }

        private void FixRawData()
        {
            TimingCheck();
            RpmCheck();
            // TimingCheck changes only Time. RpmCheck and ProxCheck each rewrite their own field,
            // independently of each other.
            ProxCheck();
        }

        /// <summary>
        /// Uses AdjustedSmooth as last set by GetData, which is 0 before any call. Torque comes
        /// back in lb-ft, nothing is masked by gear-shift selection, and any other unit gives an
        /// empty list.
        /// </summary>
        public List<float> GetDataLive(Measurement.DisplayUnit type)
        {
            switch (type)
            {
                case Measurement.DisplayUnit.EngineSpeed:
                    return
                        RawFileDatas.Select(x => (float)x.Rpm).MovingAverage2(AdjustedSmooth).ToList();
                case Measurement.DisplayUnit.Power:
                    return
                        ProcessFileDatas.Select(x => x.Power).MovingAverage2(AdjustedSmooth).ToList();
                case Measurement.DisplayUnit.Torque:
                    return
                        ProcessFileDatas.Select(x => NmToFtLbs(x.Torque)).MovingAverage2(AdjustedSmooth).ToList();
                default:
                    return new List<float>();
            }
        }

        /// <summary>
        /// Each series has one value per sample. Samples outside every selected segment become NaN
        /// so the chart shows gaps; with the full-data entry selected, nothing is hidden. Time is
        /// converted but not smoothed, and the other series are smoothed after unit conversion.
        /// </summary>
        public List<float> GetData(Measurement.DisplayUnit type, UnitConverter.EuList EuList)
        {
            // For example, 2000 samples with SmoothValue 10 give 100.
            AdjustedSmooth = ProcessFileDatas.Count * SmoothValue / 200;

            List<float> dataPlotIndexSelector = new List<float>();

            for (int i = 0; i < ProcessFileDatas.Count; i++)
            {
                dataPlotIndexSelector.Add(-1);
            }

            var selectedGear = GearShiftDatas.Where(x => x.IsSelected);

            foreach (var item in selectedGear)
            {
                // Segment indices are used directly, so they must lie within the current sample
                // count.
                for (int i = item.StartIndex; i <= item.EndIndex; i++)
                {
                    dataPlotIndexSelector[i] = 0;
                }
            }

            switch (type)
            {
                case Measurement.DisplayUnit.None:
                    return new List<float>();
                case Measurement.DisplayUnit.Time:
                    return ProcessFileDatas
                        .Select(x => UnitConverter.Converting(x.Time, Measurement.MeasurementUnit.Time, EuList))
                        .ToList()
                        .Select((x, index) => dataPlotIndexSelector[index] == 0 ? x : float.NaN)
                        .ToList();
                case Measurement.DisplayUnit.EngineSpeed:
                    return
                        RawFileDatas.Select(x => UnitConverter.Converting(x.Rpm, Measurement.MeasurementUnit.EngineSpeed, EuList))
                            .ToList().MovingAverage2(AdjustedSmooth)
                            .ToList()
                            .Select((x, index) => dataPlotIndexSelector[index] == 0 ? x : float.NaN)
                            .ToList();
                case Measurement.DisplayUnit.Power:
                    return
                        ProcessFileDatas.Select(x => UnitConverter.Converting(x.Power, Measurement.MeasurementUnit.Power, EuList)).ToList().MovingAverage2(AdjustedSmooth).ToList()
                        .Select((x, index) => dataPlotIndexSelector[index] == 0 ? x : float.NaN)
                        .ToList();
                case Measurement.DisplayUnit.Torque:
                    return
                        ProcessFileDatas.Select(x =>
                                UnitConverter.Converting(x.Torque, Measurement.MeasurementUnit.Torque, EuList)).ToList().MovingAverage2(
                            AdjustedSmooth).ToList()
                        .Select((x, index) => dataPlotIndexSelector[index] == 0 ? x : float.NaN)
                        .ToList();
                case Measurement.DisplayUnit.Distance:
                    return
                        ProcessFileDatas.Select(x =>
                                UnitConverter.Converting(x.Distance, Measurement.MeasurementUnit.Length, EuList)).ToList().MovingAverage2(
                            AdjustedSmooth).ToList()
                        .Select((x, index) => dataPlotIndexSelector[index] == 0 ? x : float.NaN)
                        .ToList();
                case Measurement.DisplayUnit.Speed:
                    return
                        ProcessFileDatas.Select(x =>
                                UnitConverter.Converting(x.LinearVelocity, Measurement.MeasurementUnit.Speed, EuList)).ToList()
                            .MovingAverage2(
                                AdjustedSmooth).ToList()
                            .Select((x, index) => dataPlotIndexSelector[index] == 0 ? x : float.NaN)
                            .ToList();
                case Measurement.DisplayUnit.Acceleration:
                    return
                        ProcessFileDatas.Select(x =>
                                UnitConverter.Converting(x.LinearAcceleration, Measurement.MeasurementUnit.Acceleration, EuList)).ToList().MovingAverage2
                            (AdjustedSmooth).ToList()
                            .Select((x, index) => dataPlotIndexSelector[index] == 0 ? x : float.NaN)
                            .ToList();
                case Measurement.DisplayUnit.GearRatio:
                    return
                        ProcessFileDatas.Select(x =>
                                UnitConverter.Converting(x.GearRatio, Measurement.MeasurementUnit.GearRatio, EuList)).ToList().MovingAverage2
                            (AdjustedSmooth).ToList()
                            .Select((x, index) => dataPlotIndexSelector[index] == 0 ? x : float.NaN)
                            .ToList();
                case Measurement.DisplayUnit.AirFuelRatio1:
                    return
                        RawFileDatas.Select(x =>
                                UnitConverter.Converting(x.Afr1, Measurement.MeasurementUnit.AirFuelRatio, EuList)).ToList().MovingAverage2(
                            AdjustedSmooth).ToList()
                            .Select((x, index) => dataPlotIndexSelector[index] == 0 ? x : float.NaN)
                            .ToList();
                case Measurement.DisplayUnit.AirFuelRatio2:
                    return
                        RawFileDatas.Select(x =>
                                UnitConverter.Converting(x.Afr2, Measurement.MeasurementUnit.AirFuelRatio, EuList)).ToList().MovingAverage2(
                            AdjustedSmooth).ToList()
                            .Select((x, index) => dataPlotIndexSelector[index] == 0 ? x : float.NaN)
                            .ToList();
                case Measurement.DisplayUnit.PumpPressure:
                    return
                        RawFileDatas.Select(x =>
                                UnitConverter.Converting(x.PumpPressure, Measurement.MeasurementUnit.Pressure, EuList)).ToList().MovingAverage2(
                            AdjustedSmooth).ToList()
                            .Select((x, index) => dataPlotIndexSelector[index] == 0 ? x : float.NaN)
                            .ToList();
                case Measurement.DisplayUnit.BatteryVoltage:
                    return
                        RawFileDatas.Select(x =>
                                UnitConverter.Converting(x.Voltage, Measurement.MeasurementUnit.Voltage, EuList)).ToList().MovingAverage2(
                            AdjustedSmooth).ToList()
                            .Select((x, index) => dataPlotIndexSelector[index] == 0 ? x : float.NaN)
                            .ToList();
                // EngineRatio is passed through without unit conversion.
                case Measurement.DisplayUnit.EngineSpeedRatio:
                    return
                            ProcessFileDatas.Select(x =>

                                    x.EngineRatio).ToList().MovingAverage2(
                                AdjustedSmooth).ToList()
                            .Select((x, index) => dataPlotIndexSelector[index] == 0 ? x : float.NaN)
                            .ToList();
                default:
                    return new List<float>();
            }
        }
        #region FixData
        /// <summary>
        /// Timing Check
        /// </summary>
        private void TimingCheck()
        {
            // find tracks the current timestamp step, and counter tracks how many times in a row
            // that step has repeated.
            int a, counter = 0;
            int find = 0;
            int keep = RawFileDatas[0].Time;
            for (int i = 1; i < RawFileDatas.Count; i++)
            {
                a = RawFileDatas[i].Time - RawFileDatas[i - 1].Time;
                if (a == find)
                {
                    counter++;
                }
                else
                {
                    // A timestamp step that breaks a run longer than 1% of the record is treated
                    // as a glitch: the sample is forced back onto the established step, so a run
                    // of 10 ms steps stays 10 ms even if one sample arrives late. A shorter run
                    // ends there, and the new step's run is counted from zero.
                    if (counter > RawFileDatas.Count / 100)
                    {
                        // The next step is measured from this corrected time. A late sample
                        // therefore makes every following sample look late as well, and each one
                        // is corrected in turn: times 30, 42, 52 after a 10 ms run become 30, 40,
                        // 50.
                        RawFileDatas[i].Time = RawFileDatas[i - 1].Time + find;
                        a = find;
                    }
                    else counter = 0;
                }
                find = a;
            }
            // Times become zero-based and ProcessFileDatas gets seconds. For example, 1230 after a
            // first time of 1000 becomes 230, which is 0.23 s.
            for (int i = 0; i < RawFileDatas.Count; i++)
            {
                RawFileDatas[i].Time -= keep;
                ProcessFileDatas[i].Time = RawFileDatas[i].Time / 1000f; //second
            }
            // TimeInterval is the step in force at the end of the record, and CalculateFile uses
            // it for every sample.
            TimeInterval = find;
        }
        /// <summary>
        /// Data Error Check
        /// </summary>
        private void RpmCheck()
        {
            // A reading is accepted when it lies within ±30% of the last accepted one, or whenever
            // the last accepted value is 0. Only changes are stored, together with their index.
            // The samples between them are rebuilt by integer linear interpolation between the
            // smoothed accepted values.
            List<int> rpmnew = new List<int>();
            List<int> rpmindex = new List<int>();
            int rpm = 0;
            for (int i = 0; i < ProcessFileDatas.Count; i++)
            {
                // Rejected readings are not recorded; the interpolation below overwrites their
                // positions.
                if (rpm != 0 && ((RawFileDatas[i].Rpm > 1.3 * rpm) || (RawFileDatas[i].Rpm < 0.7 * rpm)))
                {
                }
                else
                {
                    if (RawFileDatas[i].Rpm != rpm)
                    {
                        rpmnew.Add(RawFileDatas[i].Rpm);
                        rpm = RawFileDatas[i].Rpm;
                        rpmindex.Add(i);
                    }
                }
            }
            // When no reading is nonzero, nothing is recorded and Rpm is left untouched.
            if (rpmindex.Count == 0) return;

            var rpmMa = rpmnew.MovingAverage2(2).ToArray();

            //Fix Interpolation
            List<int> rpmintopol = new List<int>();
            rpmintopol.AddRange(RawFileDatas.Select(x => x.Rpm));
            for (int i = 0; i < rpmnew.Count - 1; i++)
            {
                rpmintopol[rpmindex[i]] = rpmMa[i];

                int a = rpmMa[i];
                int b = rpmMa[i + 1];
                int m1 = rpmindex[i];
                int m2 = rpmindex[i + 1];
                // The slope uses integer division. For example, 3000 to 3050 over 5 samples gives
                // 10 per sample: 3000, 3010, …, 3040. Samples before the first accepted index keep
                // their raw values.
                int c = (b - a) / (m2 - m1);
                int p = 0;
                for (int k = rpmindex[i]; k < rpmindex[i + 1]; k++)
                {
                    rpmintopol[k] = a + c * p++;
                }
            }

            // The last accepted value is written back only when it sits on the final sample.
            // Otherwise the samples from the last accepted index onward keep their raw values.
            if (rpmindex[rpmindex.Count - 1] == RawFileDatas.Count - 1)
            {
                rpmintopol[RawFileDatas.Count - 1] = rpmMa[rpmindex.Count - 1];
            }

            for (int i = 0; i < RawFileDatas.Count; i++)
            {
                RawFileDatas[i].Rpm = rpmintopol[i];
            }
        }
        /// <summary>
        /// Blade Error Check
        /// </summary>
        private void ProxCheck()
        {
            // Applies the same acceptance and interpolation as RpmCheck to Prox, the reading from
            // which every Frequency and speed is derived.
            List<int> newprox = new List<int>();
            List<int> proxindex = new List<int>();
            int prox = 0;
            for (int i = 0; i < ProcessFileDatas.Count; i++)
            {
                if (prox != 0 && ((RawFileDatas[i].Prox > 1.3 * prox) || (RawFileDatas[i].Prox < 0.7 * prox)))
                {
                }
                else
                {
                    if (RawFileDatas[i].Prox != prox)
                    {
                        newprox.Add(RawFileDatas[i].Prox);
                        prox = RawFileDatas[i].Prox;
                        proxindex.Add(i);
                    }
                }
            }
            if (proxindex.Count == 0) return;

            var proxMa = newprox.MovingAverage2(2).ToArray();

            //Fix Interpolation
            List<int> proxintopol = new List<int>();
            proxintopol.AddRange(RawFileDatas.Select(x => x.Prox));

            for (int i = 0; i < newprox.Count - 1; i++)
            {
                proxintopol[proxindex[i]] = proxMa[i];

                int a = proxMa[i];
                int b = proxMa[i + 1];
                int m1 = proxindex[i];
                int m2 = proxindex[i + 1];
                int c = (b - a) / (m2 - m1);
                int p = 0;
                for (int k = proxindex[i]; k < proxindex[i + 1]; k++)
                {
                    proxintopol[k] = a + c * p++;
                }
            }

            if (proxindex[proxindex.Count - 1] == RawFileDatas.Count - 1)
            {
                proxintopol[RawFileDatas.Count - 1] = proxMa[proxindex.Count - 1];
            }

            for (int i = 0; i < RawFileDatas.Count; i++)
            {
                RawFileDatas[i].Prox = proxintopol[i];
            }
        }

        #endregion

        #region Class

        /// <summary>
        /// With the defaults, 320 mm gives a radius of 0.16 m and a circumference of ≈1.005 m.
        /// Weight / 2 is integer arithmetic (70), so MomentInertia = 70 × 0.0256 ≈ 1.79.
        /// </summary>
        public class RollerInformation
        {
            public int Weight = 140;
            public int DiameterOut = 320;
            public int DiameterIn = 260;

            public float RadiusOut => DiameterOut / 1000f / 2;
            public float RadiusIn => DiameterIn / 1000f / 2;

            public float Around => 2 * (float)Math.PI * RadiusOut;
            public float MomentInertia => Weight / 2 * (RadiusOut * RadiusOut);

            public int WheelTeetCount = 24;
        }

        /// <summary>
        /// One logged sample. TimingCheck rewrites Time to zero-based milliseconds, and the checks
        /// replace Rpm and Prox in place. Index is set only on the live path.
        /// </summary>
        public class RawFileData
        {
            public int Index;
            public int Rpm;
            public int Prox;
            public int Time;
            public float Afr1;
            public float Afr2;
            public float PumpPressure;
            public float Voltage;
            public float EVvoltage;
            public float EVdccurrent;
            public float EVfrequency;
            public float EVaccurrent;
            public override string ToString()
            {
                // The output order differs from the field order: Time is printed after Afr2.
                return string.Format("RAW : {0,4}:{1,6}:{2,5}:{3,5}:{4,5}:{5}:{6}:{7}", Index, Rpm, Prox, Afr1, Afr2, Time, PumpPressure, Voltage);
            }
        }

        /// <summary>
        /// Derived values for one sample, also used as the event payload. Inside ProcessFileDatas,
        /// Torque is in N·m and Power in hp; the event copy carries torque in lb-ft and speed in
        /// km/h.
        /// </summary>
        public class CalculatedData : EventArgs
        {
            public int Index;
            public float Frequency;
            public float GearRatio;
            public float EngineRatio;
            public float Time;
            public float Distance;
            public float AngularVelocity;
            public float AngularAcceleration;
            public float Torque;
            public float Power;
            public float LinearVelocity;
            public float LinearVelocityKph;
            public float LinearAcceleration;
            public float Gradient;
            public float Gradient_Rpm;
            public float Gradient_Prox;

            public override string ToString()
            {
                return
                    $"{Index,4}:{Time,7:F2}:{Torque,7:F2}:{Power,7:F2}:{Distance,7:F1}:{LinearVelocity,7:F1}";
            }
        }

        #endregion
    }
}
