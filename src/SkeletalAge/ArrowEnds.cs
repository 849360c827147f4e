using System;

namespace SkeletalAge
{
    /// <summary>
    /// The ends of an arrow line that carry an arrowhead.
    /// </summary>
    [Flags]
    public enum ArrowEnds
    {
        None = 0,
        Start = 1,
        End = 2,
        Both = 3
    }
}
