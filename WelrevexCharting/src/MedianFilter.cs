using System.Collections.Generic;

namespace Welrevex.Charting
{
    /// <summary>
    /// Despite the name, returns the largest value in the window, not the median.
    /// </summary>
    internal class MedianFilter
    {
        Queue<int> items;
        int depth;

        public MedianFilter(int depth)
        {
            items = new Queue<int>(depth + 1);
            this.depth = depth;
        }

        /// <summary>
        /// Until depth values are queued the input passes through unchanged.
        /// </summary>
        public int Filter(int current)
        {
            items.Enqueue(current);
            // Window holds at most depth entries, oldest dropped first.
            if (items.Count > depth) items.Dequeue();
            items.Peek();

            if (items.Count < depth) return current;
            int dict_value;
            int[] myitems = items.ToArray();
            // Starting at 0 means an all-negative window yields 0.
            int StartValue = 0;
            // Occurrence counts are gathered but only keys are used for the result.
            Dictionary<int, int> occurance = new Dictionary<int, int>();
            for (int i = 0; i < myitems.Length; i++)
            {
                bool myData = occurance.TryGetValue(myitems[i], out dict_value);
                if (myData)
                {
                    dict_value++;
                    occurance.Remove(myitems[i]);
                    occurance.Add(myitems[i], dict_value);
                }
                else
                {
                    occurance.Add(myitems[i], 1);
                }

            }
            foreach (KeyValuePair<int, int> pair in occurance)
            {
                if (pair.Key > StartValue)
                    StartValue = pair.Key;
            }
            return StartValue;
        }
    }
}
