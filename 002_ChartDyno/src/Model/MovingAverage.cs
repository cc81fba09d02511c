using System;
using System.Collections.Generic;
using System.Linq;

namespace ChartDyno.Model
{
    public static class MovingAverageExtension
    {
        /// <summary>
        /// Centred moving average: each output is the mean of the window around the same index
        /// (an even window takes one more value after it than before it), cut short at the ends,
        /// so the output has the input's length and index. A window of 0 or 1 returns the values
        /// unchanged. An infinite or NaN input gives the same in the outputs whose window holds
        /// it, and no further.
        /// </summary>
        public static IEnumerable<float> MovingAverage2(this IEnumerable<float> source, int window)
        {
            float[] values = source.ToArray();
            if (window <= 1) return values;
            int n = values.Length;
            // Running totals over the first i values: the finite sum and the non-finite counts.
            double[] sum = new double[n + 1];
            int[] nan = new int[n + 1], positive = new int[n + 1], negative = new int[n + 1];
            for (int i = 0; i < n; i++)
            {
                float v = values[i];
                sum[i + 1] = sum[i] + (float.IsFinite(v) ? v : 0);
                nan[i + 1] = nan[i] + (float.IsNaN(v) ? 1 : 0);
                positive[i + 1] = positive[i] + (float.IsPositiveInfinity(v) ? 1 : 0);
                negative[i + 1] = negative[i] + (float.IsNegativeInfinity(v) ? 1 : 0);
            }
            float[] result = new float[n];
            for (int i = 0; i < n; i++)
            {
                int first = Math.Max(0, i - (window - 1) / 2);
                int end = Math.Min(n, i + window / 2 + 1);
                bool anyPositive = positive[end] > positive[first], anyNegative = negative[end] > negative[first];
                if (nan[end] > nan[first] || (anyPositive && anyNegative)) result[i] = float.NaN;
                else if (anyPositive) result[i] = float.PositiveInfinity;
                else if (anyNegative) result[i] = float.NegativeInfinity;
                else result[i] = (float)((sum[end] - sum[first]) / (end - first));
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
    }
}
