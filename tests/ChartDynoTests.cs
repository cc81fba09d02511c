/*
 * Runs the dyno analysis end to end on made-up runs whose true torque is worked out ahead of time.
 * Helpers build a roller that speeds up evenly from 5 m/s through two gears. The run comes either
 * as the semicolon rows a saved run holds or as live readings added one at a time to a
 * DataAnalysis. Each test then reads back power, torque, distance, units or gear segments and
 * compares them with values worked out here from the same roller constants. Near compares with a
 * relative tolerance, so small rounding in the analysis still passes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ChartDyno;
using ChartDyno.Model;
using Xunit;

namespace SelreZa.Tests
{
    public class ChartDynoTests
    {
        // Roller defaults of DataAnalysis.RollerInformation: 140 kg, 320 mm, 24 teeth.
        private const double Around = 2 * Math.PI * 0.16;
        /// <summary>
        /// 140 / 2 is integer division and gives exactly 70, so Inertia is 70 × 0.16² = 1.792.
        /// Around is the roller circumference, about 1.0053 m for a 0.16 m radius.
        /// </summary>
        private const double Inertia = 140 / 2 * 0.16 * 0.16;

        /// <summary>
        /// Time between two tooth pulses in microseconds at a given surface speed. For example, 5
        /// m/s is 4.974 rev/s, or 119.4 teeth/s, which gives about 8378.
        /// </summary>
        private static int Prox(double speed)
        {
            return (int)Math.Round(1e6 / 24 / (speed / Around));
        }

        // Torque the analysis should find for a steady gear: inertia times roller angular
        // acceleration over rpm per m/s, scaled by 100.
        private static double Torque(double accel, double ratio, double weightFactor = 1)
        {
            // The roller's angular acceleration is accel / 0.16 m, so 2.5 m/s² gives 15.625 rad/s²
            // and 28.0 N·m at the roller. Dividing by 600 and scaling by 100 gives about 4.67, and
            // dividing by 360 gives about 7.78, which is why torque jumps after the shift.
            return weightFactor * Inertia * (2 * Math.PI * accel / Around) / ratio * 100;
        }

        // Gear 1 (600 rpm per m/s) until 4 s, a 0.3 s shift, then gear 2 (360 rpm per m/s), while
        // the roller speeds up evenly from 5 m/s.
        private static double Ratio(double t)
        {
            // The ratio falls linearly during the shift: at 4.15 s it is 600 − 0.5 × 240 = 480.
            return t < 4 ? 600 : t < 4.3 ? 600 - (t - 4) / 0.3 * 240 : 360;
        }

        // A recorded run in the row layout Stop_Sampling writes (rpm;prox;afr2;afr1;time;pump;
        // voltage;evV;evDC;evAC), in a culture that writes decimal commas.
        private static string Rows(double accel = 2.5, int samples = 800)
        {
            // Every value is formatted through this culture, which turns 13.2 into "13,2", so
            // reading back has to cope with decimal commas.
            CultureInfo id = new CultureInfo("id-ID");
            StringWriter sw = new StringWriter();
            for (int i = 0; i < samples; i++)
            {
                // Rows are 10 ms apart, so 800 samples cover 0 to 7.99 s. Index 200 is t = 2 s in
                // gear 1, and index 700 is t = 7 s in gear 2.
                double t = i * 0.01, v = 5 + accel * t;
                // Engine rpm is cut to an int, so the ratio the analysis recovers is only close to
                // 600 and 360. The time column starts at 12340, not zero, and rises by 10 per row.
                object[] row = { (int)(Ratio(t) * v), Prox(v), 13.2, 12.8, 12340 + i * 10, 1.5, 12.25, 321.5, 10.5, 20.5 };
                sw.WriteLine(string.Join(";", row.Select(x => Convert.ToString(x, id))));
            }
            return sw.ToString();
        }

        private static DataAnalysis Live(string parameter, int samples, List<DataAnalysis.CalculatedData> events = null, int step = 10)
        {
            // Live mode with the same motor string the saved-run test writes, except the last
            // field is 70 here instead of 35.
            DataAnalysis live = new DataAnalysis(true, parameter, "90;80;17;0,5758;70;70");
            // Subscribe before adding readings: each Add to RawObserve is counted as one event,
            // and LiveRunRaisesPowerAndTorque expects 200 events for 200 readings.
            if (events != null) live.NewDataAvailable += (s, e) => events.Add(e);
            for (int i = 0; i < samples; i++)
            {
                double v = 5 + 2.5 * i * 0.01;
                // Same speed ramp as Rows but in gear 1 throughout. Time starts at 100 and rises
                // by step, so a step of 60 leaves readings more than 50 ms apart.
                live.RawObserve.Add(new DataAnalysis.RawFileData { Rpm = (int)(600 * v), Prox = Prox(v), Time = 100 + i * step });
            }
            return live;
        }

        private static void Near(double expected, double actual, double tolerance = 0.1)
        {
            // With the default 0.1, Near(100, x) accepts 90 to 110.
            Assert.InRange(actual, expected * (1 - tolerance), expected * (1 + tolerance));
        }

        [Fact]
        public void SavedRunReadsBackWithPowerTorqueAndGearShifts()
        {
            // A unique temp name keeps runs apart. The file is deleted right after reading, before
            // any assertion can fail and leave it behind.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            File.WriteAllText(path, DynoParameter.CreateFormatedFile(Rows(), "AA", "90;80;17;0,5758;70;35", "ICE", "17"));
            DynoParameter run = DynoParameter.ReadFormatedFile(path);
            File.Delete(path);

            Assert.True(run.FileValid);
            DataAnalysis analysis = run.DataAnalysis;
            List<float> rpm = analysis.GetData(Measurement.DisplayUnit.EngineSpeed, null);
            List<float> torque = analysis.GetData(Measurement.DisplayUnit.Torque, null);
            List<float> power = analysis.GetData(Measurement.DisplayUnit.Power, null);
            Assert.Equal(800, rpm.Count);
            // Torque follows each gear; power is torque (ft-lb) times rpm over 5252.
            Near(Torque(2.5, 600), torque[200]);
            Near(Torque(2.5, 360), torque[700]);
            // Torque comes out in Nm by default, so 0.74 takes it to ft-lb before dividing by
            // 5252. Here the tolerance is 1 %, against 10 % elsewhere.
            Near(0.74 * torque[700] * rpm[700] / 5252, power[700], 0.01);
            // At index 350 (3.5 s) the roller is faster than at index 100 (1 s), and both are in
            // gear 1, so power must have risen.
            Assert.True(power[350] > power[100]);

            // The whole run, then one segment per gear with that gear's ratio.
            List<GearShiftData> gears = analysis.GearShiftDatas.ToList();
            Assert.Equal(new[] { "Full Data", "Gear Shift 1", "Gear Shift 2" }, gears.Select(x => x.Name));
            Near(600, gears[1].GearRatioAverage, 0.03);
            Near(360, gears[2].GearRatioAverage, 0.03);
            // The shift starts at index 400 (t = 4 s) and ends near 430. The end of gear 1 may
            // land up to 0.2 s late, and gear 2 must start by 450.
            Assert.InRange(gears[1].EndIndex, 395, 420);
            Assert.InRange(gears[2].StartIndex, gears[1].EndIndex, 450);

            // Version 1.1 carries the motor parameters: reference 35 kg over rider 70 kg halves
            // the distance against a 1.0 read of the same rows.
            DynoParameter old = new DynoParameter("run.txt", Rows(), new Version(1, 0), new List<string> { "AA" });
            // old is read as version 1.0 with no motor string, so its distance is unscaled.
            Near(old.DataAnalysis.DistanceShift / 2, analysis.DistanceShift, 0.001);
        }

        [Fact]
        public void RollerParameterSetsTorqueAndUnreadableKeepsDefaults()
        {
            // A heavier roller takes more torque for the same acceleration; a parameter with no
            // weight and diameter in it ("AA", as the simulated box sends) keeps 140 kg, 320 mm.
            foreach (var (param, factor) in new[] { ("280/320", 2.0), ("AA", 1.0), (null, 1.0) })
            {
                // The second parameter is the motor string; leaving it null keeps distance
                // unscaled, so only the roller parameter varies between passes.
                DynoParameter run = new DynoParameter("run.txt", Rows(), new Version(1, 1), new List<string> { param, null });
                Near(Torque(2.5, 600, factor), run.DataAnalysis.GetData(Measurement.DisplayUnit.Torque, null)[200]);
            }
        }

        [Fact]
        public void MotorParamThatCannotBeReadKeepsDistanceUnscaled()
        {
            float plain = new DynoParameter("a", Rows(), new Version(1, 0), new List<string> { "AA" }).DataAnalysis.DistanceShift;
            // No motor string, a zero in the fifth field, or an unreadable fifth field must each
            // give exactly the 1.0 distance. Equality is tested, not Near.
            foreach (string motor in new[] { null, "90;80;17;0,57;0;35", "90;80;17;0,57;x;35" })
            {
                Assert.Equal(plain, new DynoParameter("a", Rows(), new Version(1, 1), new List<string> { "AA", motor }).DataAnalysis.DistanceShift);
            }
        }

        [Fact]
        public void LegacyCsvKeepsEveryRow()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            List<string> lines = new List<string> { "RPM;PROX;AFR1;AFR2;TIME" };
            for (int i = 0; i < 60; i++)
            {
                double v = 5 + 2.5 * i * 0.01;
                lines.Add($"{(int)(600 * v)};{Prox(v)};13.1;12.9;{i * 10}");
                // A blank line goes in after row 30; the rows on either side of it must both
                // survive.
                if (i == 30) lines.Add("");
            }
            File.WriteAllLines(path, lines);
            // A plain CSV has no formatted header, so ReadFormatedFile gives null and the
            // constructor that takes an extension is used instead.
            Assert.Null(DynoParameter.ReadFormatedFile(path));
            DynoParameter run = new DynoParameter(path, ".csv");
            File.Delete(path);

            Assert.True(run.FileValid);
            List<float> time = run.DataAnalysis.GetData(Measurement.DisplayUnit.Time, null);
            // The time column i × 10 comes back in seconds, counted from the first row: row 59 is
            // 0.59 s, and no row is lost around the blank line.
            Assert.Equal(Enumerable.Range(0, 60).Select(i => i / 100f), time);
            Assert.Equal(13.1f, run.DataAnalysis.GetData(Measurement.DisplayUnit.AirFuelRatio1, null)[59]);
        }

        [Fact]
        public void LiveRunRaisesPowerAndTorque()
        {
            List<DataAnalysis.CalculatedData> events = new List<DataAnalysis.CalculatedData>();
            DataAnalysis live = Live("AA", 200, events);

            Assert.Equal(200, events.Count);
            DataAnalysis.CalculatedData last = events[199];
            // Torque comes in ft-lb; both are the mean of the 80-90 % slice of the run so far.
            Near(0.74 * Torque(2.5, 600), last.Torque);
            // The bounds use rpm at t = 1.6 s (9 m/s, 5400 rpm) and t = 2.0 s (10 m/s, 6000 rpm),
            // around the 1.6 to 1.8 s slice that is averaged.
            Assert.InRange(last.Power, last.Torque * 600 * (5 + 2.5 * 1.6) / 5252, last.Torque * 600 * (5 + 2.5 * 2) / 5252);
            Assert.True(last.Distance > 0);

            // Points already shown keep their values as later readings come in.
            Assert.Equal(Live("AA", 100).GetDataLive(Measurement.DisplayUnit.Nm).Take(90), live.GetDataLive(Measurement.DisplayUnit.Nm).Take(90));

            // Readings more than 50 ms apart give no acceleration span: no NaN reaches the dials.
            events.Clear();
            // A 60 ms step is above the 50 ms span, so every event goes through the path with no
            // acceleration span.
            Live("AA", 50, events, 60);
            Assert.All(events, e => Assert.False(float.IsNaN(e.Power) || float.IsNaN(e.Torque)));
        }

        [Fact]
        public void ShortRecordOrRepeatedLastTimeStillReads()
        {
            // Three rows, shorter than the 50 ms span acceleration needs.
            DataAnalysis shortRun = new DynoParameter("a", Rows(samples: 3), new Version(1, 0), new List<string> { "AA" }).DataAnalysis;
            // Three rows span only 20 ms, so no time shift is found, yet every row still gets a
            // torque entry.
            Assert.Equal(0, shortRun.TimeShift);
            Assert.Equal(3, shortRun.GetData(Measurement.DisplayUnit.Torque, null).Count);

            // The last row twice: no log interval, so nothing is calculated and no segment plots.
            string rows = Rows(samples: 2);
            // TrimEnd drops the final newline, so Last is the second row. Appended as a third row,
            // it repeats the time 12350.
            rows += rows.TrimEnd().Split('\n').Last();
            DataAnalysis repeated = new DynoParameter("a", rows, new Version(1, 0), new List<string> { "AA" }).DataAnalysis;
            List<float> power = repeated.GetData(Measurement.DisplayUnit.Power, null);
            Assert.Equal(3, power.Count);
            // With no interval, every plotted power value is NaN, but the list still keeps one
            // entry per row.
            Assert.All(power, x => Assert.True(float.IsNaN(x)));
        }

        [Fact]
        public void DataComesInTheAskedUnit()
        {
            DataAnalysis analysis = new DynoParameter("a", Rows(), new Version(1, 0), new List<string> { "AA" }).DataAnalysis;
            // Only speed and gear ratio are set here. The factors below show the other defaults to
            // be seconds, rpm, hp, Nm, metres and m/s².
            UnitConverter.EuList si = new UnitConverter.EuList
            {
                SpeedEu = Measurement.SpeedEu.MeterPerSecond,
                GearRatioEu = Measurement.GearRatioEu.RpmPerMeterPerSecond
            };
            UnitConverter.EuList other = new UnitConverter.EuList
            {
                TimeEu = Measurement.TimeEu.Millisecond,
                EngineSpeedEu = Measurement.EngineSpeedEu.Krpm,
                PowerEu = Measurement.PowerEu.KW,
                TorqueEu = Measurement.TorqueEu.FtLb,
                LengthEu = Measurement.LengthEu.Feet,
                SpeedEu = Measurement.SpeedEu.Kph,
                AccelerationEu = Measurement.AccelerationEu.G,
                GearRatioEu = Measurement.GearRatioEu.RpmPerKph
            };
            var factors = new (Measurement.DisplayUnit, double)[]
            {
                (Measurement.DisplayUnit.Time, 1000), (Measurement.DisplayUnit.EngineSpeed, 0.001),
                (Measurement.DisplayUnit.Power, 0.7457), (Measurement.DisplayUnit.Torque, 0.73756),
                (Measurement.DisplayUnit.Distance, 3.28084), (Measurement.DisplayUnit.Speed, 3.6),
                (Measurement.DisplayUnit.Acceleration, 1 / 9.80665), (Measurement.DisplayUnit.GearRatio, 1 / 3.6)
            };
            foreach (var (unit, factor) in factors)
            {
                // Index 600 is t = 6 s. Each value in the other units must equal the default value
                // times its factor, within 0.1 %.
                Near(analysis.GetData(unit, si)[600] * factor, analysis.GetData(unit, other)[600], 0.001);
            }
            // For the last row, 5 + 2.5 × 7.99 = 24.975 m/s, which is about 89.9 km/h.
            Near((5 + 2.5 * 7.99) * 3.6, analysis.GetData(Measurement.DisplayUnit.Speed, other)[799], 0.01);
            Assert.Equal("PS", DescriptionExtractor.GetDescription(Measurement.PowerEu.PS));

            // The live window asks for PS, Nm and Rpm: power, torque and engine speed.
            DataAnalysis live = Live("AA", 100);
            // Live rpm comes back unconverted, one value per reading, as floats of the truncated
            // ints that were fed in.
            Assert.Equal(Enumerable.Range(0, 100).Select(i => (float)(int)(600 * (5 + 0.025 * i))), live.GetDataLive(Measurement.DisplayUnit.Rpm));
            Assert.Equal(live.GetDataLive(Measurement.DisplayUnit.Power), live.GetDataLive(Measurement.DisplayUnit.PS));
            Assert.Equal(live.GetDataLive(Measurement.DisplayUnit.Torque), live.GetDataLive(Measurement.DisplayUnit.Nm));
            Assert.True(live.GetDataLive(Measurement.DisplayUnit.PS).Last() > 0);
        }

        [Fact]
        public void OnlySelectedSegmentsArePlotted()
        {
            DataAnalysis analysis = new DynoParameter("a", Rows(), new Version(1, 0), new List<string> { "AA" }).DataAnalysis;
            analysis.GearShiftDatas[0].IsSelected = false;
            analysis.GearShiftDatas[1].IsSelected = false;
            GearShiftData second = analysis.GearShiftDatas[2];
            List<float> rpm = analysis.GetData(Measurement.DisplayUnit.EngineSpeed, null);
            // Every point outside gear 2's StartIndex to EndIndex (both ends included) must be
            // NaN, and every point inside must not be. This holds even though the deselected
            // full-data segment covers the whole run.
            Assert.True(rpm.Select((x, i) => float.IsNaN(x) == (i < second.StartIndex || i > second.EndIndex)).All(x => x));
        }

        [Fact]
        public void MovingAverageKeepsLengthAndIndex()
        {
            float[] values = { 1, 3, 5, float.PositiveInfinity, 7, 9, 11 };
            // A window of 0 returns the values unchanged.
            Assert.Equal(values, values.MovingAverage2(0));
            // A window of 2 averages each element with the next one and keeps the last element as
            // is: (1 + 3) / 2 = 2, 5 + ∞ gives ∞, and 11 stays. Length and indexes are kept.
            Assert.Equal(new float[] { 2, 4, float.PositiveInfinity, float.PositiveInfinity, 8, 10, 11 }, values.MovingAverage2(2));
            // Integer input is averaged in integers: (20 + 24) / 2 = 22.
            Assert.Equal(new[] { 15, 22, 24 }, new[] { 10, 20, 24 }.MovingAverage2(2));
        }
    }
}
