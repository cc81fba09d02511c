using System;
using System.Collections.Generic;
using System.Linq;

namespace ChartDyno.Model
{
    public static class MovingAverageExtension
    {
        /// <summary>
        /// Trailing moving average: each output is the mean of the input at that index and up to
        /// window - 1 values before it, so the output has the input's length and index. A window
        /// of 0 or 1 returns the values unchanged. An infinite or NaN input gives the same in the
        /// outputs whose window holds it, and no further.
        /// </summary>
        public static IEnumerable<float> MovingAverage2(this IEnumerable<float> source, int window)
        {
            float[] values = source.ToArray();
            if (window <= 1) return values;
            float[] result = new float[values.Length];
            double sum = 0;
            int nan = 0, positive = 0, negative = 0;
            for (int i = 0; i < values.Length; i++)
            {
                Count(values[i], 1, ref sum, ref nan, ref positive, ref negative);
                if (i >= window) Count(values[i - window], -1, ref sum, ref nan, ref positive, ref negative);
                if (nan > 0 || (positive > 0 && negative > 0)) result[i] = float.NaN;
                else if (positive > 0) result[i] = float.PositiveInfinity;
                else if (negative > 0) result[i] = float.NegativeInfinity;
                else result[i] = (float)(sum / Math.Min(i + 1, window));
            }
            return result;
        }

        /// <summary>
        /// The same average for whole numbers, rounded to the nearest one.
        /// </summary>
        public static IEnumerable<int> MovingAverage2(this IEnumerable<int> source, int window)
        {
            return source.Select(x => (float)x).MovingAverage2(window).Select(x => (int)Math.Round(x)).ToArray();
        }

        private static void Count(float value, int sign, ref double sum, ref int nan, ref int positive, ref int negative)
        {
            if (float.IsNaN(value)) nan += sign;
            else if (float.IsPositiveInfinity(value)) positive += sign;
            else if (float.IsNegativeInfinity(value)) negative += sign;
            else sum += sign * (double)value;
        }
    }
}
