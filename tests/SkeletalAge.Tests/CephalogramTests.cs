/*
 * Writes a record to a temporary file with BinaryFormatter, then reads it back with
 * CephalogramBinder set as the binder. It checks that the name, notes, image bytes and a moved
 * landmark survive the trip, and that a stream holding another type is refused with
 * SerializationException.
 */
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace SkeletalAge.Tests
{
    public class CephalogramTests
    {
        [Fact]
        public void RecordFileKeepsNameNotesImageAndMovedPoint()
        {
            Cephalogram ceph = new Cephalogram();
            ceph.RecordName = "Jane Doe";
            ceph.Notes = "First visit";
            ceph.CephImage = new byte[] { 0xFF, 0xD8, 1, 2, 3 };
            ceph.C4.PS.X = 160.5;
            // A random name in the temp folder keeps separate runs from writing to the same file.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".SAGE");

            try
            {
                using (Stream fs = File.Open(file, FileMode.Create))
                {
                    new BinaryFormatter().Serialize(fs, ceph);
                }
                Cephalogram read;
                // The writing stream has already been closed by its using block, so all bytes are
                // on disk before the file is opened for reading.
                using (Stream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    BinaryFormatter bfm = new BinaryFormatter();
                    bfm.Binder = new CephalogramBinder();
                    read = (Cephalogram)bfm.Deserialize(fs);
                }

                Assert.Equal("Jane Doe", read.RecordName);
                Assert.Equal("First visit", read.Notes);
                Assert.Equal(ceph.CephImage, read.CephImage);
                Assert.Equal(160.5, read.C4.PS.X);
                // Comparing against the original object, not a literal, requires this value,
                // derived from the landmark points, to come out the same after reading.
                Assert.Equal(ceph.C4.AHPHRatio, read.C4.AHPHRatio);
            }
            finally
            {
                // This runs even when an assertion fails, so no temporary file is left behind.
                File.Delete(file);
            }
        }

        [Fact]
        public void RecordFileHoldingAnotherTypeIsRefused()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, new ArrayList { "not a record" });
                // Without rewinding, Deserialize would start reading at the end of what was just
                // written.
                ms.Position = 0;
                BinaryFormatter bfm = new BinaryFormatter();
                bfm.Binder = new CephalogramBinder();

                Assert.Throws<SerializationException>(() => bfm.Deserialize(ms));
            }
        }
    }
}
