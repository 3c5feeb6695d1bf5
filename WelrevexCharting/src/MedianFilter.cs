/*
 * Keeps a sliding window of recent whole-number values and, once it holds depth entries, returns
 * the largest of them; until then each value passes straight through.
 */
using System.Collections.Generic;

namespace Welrevex.Charting
{
    internal class MedianFilter
    {
        Queue<int> items;
        int depth;

        public MedianFilter(int depth)
        {
            items = new Queue<int>(depth + 1);
            this.depth = depth;
        }

        public int Filter(int current)
        {
            items.Enqueue(current);
            // The window is capped by dropping the oldest entry after each enqueue, so with depth
            // 8 the ninth call drops the first value.
            if (items.Count > depth) items.Dequeue();

            if (items.Count < depth) return current;
            int count;
            int[] window = items.ToArray();
            int largest = 0;
            Dictionary<int, int> occurrences = new Dictionary<int, int>();
            for (int i = 0; i < window.Length; i++)
            {
                if (occurrences.TryGetValue(window[i], out count))
                {
                    count++;
                    occurrences.Remove(window[i]);
                    occurrences.Add(window[i], count);
                }
                else
                {
                    occurrences.Add(window[i], 1);
                }

            }
            // The search starts from 0, so a window of only negative values yields 0.
            foreach (KeyValuePair<int, int> pair in occurrences)
            {
                if (pair.Key > largest)
                    largest = pair.Key;
            }
            return largest;
        }
    }
}
