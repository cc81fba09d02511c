/*
 * Reads one element of a string array as an int or float, falling back to a default value.
 */
namespace SelreZa
{
    static class Helper
    {
        public static int TryGetInt(string[] array, int index, int defaultValue = 0)
        {
            int i;
            // An index at or past the end, or text that does not parse, returns defaultValue.
            return index < array.Length && int.TryParse(array[index], out i) ? i : defaultValue;
        }

        public static float TryGetFloat(string[] array, int index, float defaultValue = 0)
        {
            float f;
            return index < array.Length && float.TryParse(array[index], out f) ? f : defaultValue;
        }
    }
}
