/*
 * Holds one skeletal-age record: vertebrae C3 and C4 with their landmark points, four corner
 * points, the image as bytes, notes and a record name. Every type is marked serializable so
 * BinaryFormatter can write it. The constructor fills in fixed starting coordinates.
 * CephalogramBinder limits which types a record file may name when it is read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace SkeletalAge
{
    [Serializable]
    public class Cephalogram
    {
        public Vertebra C3 { get; set; }
        public Vertebra C4 { get; set; }
        public bool OnScreen { get; set; }
        // There are only 4 Landmark Points of any significance
        // <TL>-------- <TR>
        //   |            |
        // BL|            |BR
        //   |            |
        // <BL>--------<BR>
        public LMPoint TL { get; set; }
        public LMPoint TR { get; set; }
        public LMPoint BL { get; set; }
        public LMPoint BR { get; set; }
        public byte[] CephImage { get; set; }
        public string Notes { get; set; }
        public string RecordName { get; set; }

        /// <summary>
        /// The default corners span x 70 to 380 and y 80 to 630, a 310 by 550 box. C3 sits above C4
        /// because its y values are smaller. RecordName stays null, and wRecord treats that as a
        /// new, unnamed record.
        /// </summary>
        public Cephalogram()
        {
            // Create reasonable default values
            C3 = new Vertebra();
            C3.Name = "C3";
            C3.AI = new LMPoint(200, 505);
            C3.AS = new LMPoint(202, 456);
            C3.PI = new LMPoint(151, 493);
            C3.PS = new LMPoint(151, 440);
            // AM and PM are assigned from GetAM and GetPM only after AI, AS, PI and PS are set.
            C3.AM = C3.GetAM();
            C3.PM = C3.GetPM();

            C4 = new Vertebra();
            C4.Name = "C4";
            C4.AI = new LMPoint(191, 568);
            C4.AS = new LMPoint(196, 528);
            C4.PI = new LMPoint(145, 553);
            C4.PS = new LMPoint(154, 503);
            C4.AM = C4.GetAM();
            C4.PM = C4.GetPM();
            TL = new LMPoint(70, 80);
            TR = new LMPoint(380, 80);
            BL = new LMPoint(70, 630);
            BR = new LMPoint(380, 630);
            RecordName = null;

        }
    }
    /// <summary>
    /// Lets a record file name only the types that a record holds, so that opening a file
    /// creates no other object.
    /// </summary>
    public class CephalogramBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // The assembly name is ignored and the type is looked up by name in this assembly
            // only. An unknown name yields null, which matches none of the three types and so ends
            // in the exception.
            Type t = typeof(Cephalogram).Assembly.GetType(typeName);
            if (t == typeof(Cephalogram) || t == typeof(Vertebra) || t == typeof(LMPoint))
                return t;
            throw new SerializationException("A record cannot hold " + typeName);
        }
    }
}
