/*
 * Sets four vertebra corners and checks the derived points AM and PM and the two ratios.
 */
using Xunit;

namespace SkeletalAge.Tests
{
    public class VertebraTests
    {
        /// <summary>
        /// A vertebra tilted along (0.8, 0.6): low line PI–AI 20 long, AS 12 and PS 15 above it.
        /// </summary>
        [Fact]
        public void RatiosComeFromHeightsAndDepth()
        {
            Vertebra v = new Vertebra();
            v.PI = new LMPoint(100, 100);
            v.AI = new LMPoint(116, 112);
            v.AS = new LMPoint(123.2, 102.4);
            v.PS = new LMPoint(109, 88);
            v.AM = v.GetAM();
            // AM is halfway from AI to AS, while PM is PI moved 6 across the low line, which is
            // half the anterior height of 12.
            v.PM = v.GetPM();

            Assert.Equal(119.6, v.AM.X, 6);
            Assert.Equal(107.2, v.AM.Y, 6);
            Assert.Equal(103.6, v.PM.X, 6);
            Assert.Equal(95.2, v.PM.Y, 6);
            Assert.Equal(12.0 / 20, v.AHAPRatio, 6);
            Assert.Equal(12.0 / 15, v.AHPHRatio, 6);
        }
    }
}
