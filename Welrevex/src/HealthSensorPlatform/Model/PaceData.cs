namespace HealthSensorPlatform.Model
{
    /// <summary>
    /// A MAX30001 pace report: six groups (PACE0 to PACE5) of three registers (A, B, C). Each
    /// 24-bit register holds two edges of 12 bits, the first in bits 23:12; an edge is its time
    /// in bits 11:2 (in counts of twice the master clock after the tagged sample), its polarity
    /// in bit 1 (1 rising) and in bit 0 whether it is the group's last edge.
    /// </summary>
    public class PaceData
    {
        public struct PaceEdge
        {
            public int Data;
            public bool Polarity;
            public bool Last;
        }

        public class PaceRegister
        {
            public PaceEdge[] Edge = new PaceEdge[6];
        }

        PaceRegister[] groups = new PaceRegister[6];

        public PaceData(int[] data)
        {
            for (int group = 0; group < groups.Length; group++)
            {
                groups[group] = new PaceRegister();
                for (int edge = 0; edge < 6; edge++)
                {
                    int word = 3 * group + edge / 2;
                    int bits = word < data.Length ? (data[word] >> (edge % 2 == 0 ? 12 : 0)) & 0xFFF : 0;
                    groups[group].Edge[edge].Data = bits >> 2;
                    groups[group].Edge[edge].Polarity = (bits & 0x2) != 0;
                    groups[group].Edge[edge].Last = (bits & 0x1) != 0;
                }
            }
        }

        public PaceRegister PaceGroup(int group)
        {
            return groups[group];
        }
    }
}
