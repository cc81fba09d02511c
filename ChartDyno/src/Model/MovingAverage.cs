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
            float[] result = new float[n];
            for (int i = 0; i < n; i++)
            {
                int first = Math.Max(0, i - (window - 1) / 2);
                int end = Math.Min(n, i + window / 2 + 1);
                double sum = 0;
                for (int k = first; k < end; k++)
                {
                    sum += values[k];
                }
                result[i] = (float)(sum / (end - first));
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
