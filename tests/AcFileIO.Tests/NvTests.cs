/*
 * Tests the Nv25 and Nv30 data-file controllers, versions v10x and v14x, against a plain
 * RecProperties store. The round-trip test first saves an empty store and loads it back, which
 * fills the store with every field the class reads. It then gives each field a distinct value,
 * saves, reloads and compares the two stores' private m_values dictionaries through reflection.
 * Other tests patch a saved file to show that the version check comes before the size check, that
 * v14x accepts a v10x file, and that each section checksum is verified.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using Lorvolin.Bus.AdminConsole.AcDocument;
    using Xunit;

    public class NvTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "nv-" + Guid.NewGuid().ToString("N"));

        public NvTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Theory]
        [InlineData(typeof(DataFileNv30v10x))]
        [InlineData(typeof(DataFileNv30v14x))]
        public void Nv300SaveThenLoadGivesBackEveryValue(Type cls)
        {
            AssertRoundTrip(cls);
        }

        [Theory]
        [InlineData(typeof(DataFileNv25v10x))]
        [InlineData(typeof(DataFileNv25v14x))]
        public void Nv250SaveThenLoadGivesBackEveryValue(Type cls)
        {
            AssertRoundTrip(cls);
        }

        [Fact]
        public void LoadRefusesWrongVersionBeforeSizeAndAcceptsOlderVersions()
        {
            string v10 = SaveEmpty(typeof(DataFileNv30v10x), "v10.bin");
            string v14 = SaveEmpty(typeof(DataFileNv30v14x), "v14.bin");
            string nv25 = SaveEmpty(typeof(DataFileNv25v10x), "nv25.bin");
            byte[] bytes = File.ReadAllBytes(v10);
            // Undoing the inversion of bytes 4 and 5 of a v10x file gives FF FE.
            Assert.Equal(new byte[] { 0xFF, 0xFE }, new[] { (byte)~bytes[4], (byte)~bytes[5] });

            // Version 65533 plus one extra byte makes both the version and the size wrong. The
            // result 3024 shows the version is checked first.
            SetVersion(bytes, 65533);
            string bad = Path.Combine(dir, "bad.bin");
            File.WriteAllBytes(bad, bytes.Concat(new byte[1]).ToArray());

            Assert.Equal(3024, new DataFileNv30v10x().Load(bad, new RecProperties()));
            // The v10x reader refuses both the v14x file and the Nv25 file with 3024, while the
            // v14x reader accepts the v10x file.
            Assert.Equal(3024, new DataFileNv30v10x().Load(v14, new RecProperties()));
            Assert.Equal(3024, new DataFileNv30v10x().Load(nv25, new RecProperties()));
            Assert.Equal(3000, new DataFileNv30v14x().Load(v10, new RecProperties()));
        }

        [Fact]
        public void LoadRefusesWrongSize()
        {
            string file = SaveEmpty(typeof(DataFileNv30v14x), "s.bin");
            byte[] bytes = File.ReadAllBytes(file);

            File.WriteAllBytes(file, bytes.Concat(new byte[1]).ToArray());
            // One byte too many or one byte too few is a size error, 3022.
            Assert.Equal(3022, new DataFileNv30v14x().Load(file, new RecProperties()));
            File.WriteAllBytes(file, bytes.Take(bytes.Length - 1).ToArray());
            Assert.Equal(3022, new DataFileNv30v14x().Load(file, new RecProperties()));
        }

        /// <summary>
        /// Each offset lies inside one checksummed section of a file saved from an empty store.
        /// Inverting that byte makes Load return 3023, the value of SETUPNX_ERR_SETFILE. The Nv25
        /// offsets are 4 higher than the Nv30 ones.
        /// </summary>
        [Theory]
        [InlineData(typeof(DataFileNv30v10x), 100)]
        [InlineData(typeof(DataFileNv30v14x), 103300)]
        [InlineData(typeof(DataFileNv30v14x), 133912)]
        [InlineData(typeof(DataFileNv25v14x), 103304)]
        [InlineData(typeof(DataFileNv25v14x), 133916)]
        public void LoadRefusesBadChecksumOfEachSection(Type cls, int offset)
        {
            string file = SaveEmpty(cls, "c.bin");
            byte[] bytes = File.ReadAllBytes(file);
            bytes[offset] ^= 0xFF;
            File.WriteAllBytes(file, bytes);

            Assert.Equal(3023, New(cls).Load(file, new RecProperties()));
        }

        /// <summary>
        /// Every field the class reads (found by loading a saved empty file) is set to its own value,
        /// saved, loaded into a fresh store and compared.
        /// </summary>
        private void AssertRoundTrip(Type cls)
        {
            // Loading a saved empty file records every field the class reads, with its type, in
            // layout. Those entries become the keys to fill.
            RecProperties layout = new RecProperties();
            Assert.Equal(3000, New(cls).Load(SaveEmpty(cls, "empty.bin"), layout));

            RecProperties sent = new RecProperties();
            int n = 0;
            foreach (KeyValuePair<Tuple<int, int, int, int>, object> e in Values(layout))
            {
                n++;
                object old = e.Value;
                // Values are tied to the count n: ints in 1..255, bools false on every third
                // field, numbered strings, and byte arrays of the same length holding a pattern.
                // For example, n = 3 gives the int 4, the bool false, and the bytes 3, 16, 29 and
                // so on.
                object v = old is int ? (object)(n % 255 + 1)
                    : old is bool ? (object)(n % 3 != 0)
                    : old is string ? (object)("設定" + n)
                    : ((byte[])old).Select((b, ix) => (byte)(n + ix * 13)).ToArray();
                Set(sent, e.Key, v);
            }
            // Sets one int above the loop's 1..255 range; 0x1234 is 4660.
            sent.SetValue(PropRecNv.LightingLineData, 0, 0x1234);

            string file = Path.Combine(dir, "full.bin");
            RecProperties back = new RecProperties();
            Assert.Equal(3000, New(cls).Save(sent, file));
            Assert.Equal(3000, New(cls).Load(file, back));

            // More than 42000 fields must be visited. Equal counts show that Load adds no entries
            // beyond those saved.
            Assert.True(n > 42000);
            Dictionary<Tuple<int, int, int, int>, object> got = Values(back);
            Assert.Equal(Values(sent).Count, got.Count);
            foreach (KeyValuePair<Tuple<int, int, int, int>, object> e in Values(sent))
            {
                object v = got[e.Key];
                // Byte arrays are compared by content and other values by Equals. A failure
                // message shows the key and both values.
                Assert.True(e.Value is byte[] ? ((byte[])e.Value).SequenceEqual((byte[])v) : e.Value.Equals(v), e.Key + ": " + e.Value + " != " + v);
            }
        }

        private string SaveEmpty(Type cls, string name)
        {
            string file = Path.Combine(dir, name);
            Assert.Equal(3000, New(cls).Save(new RecProperties(), file));
            return file;
        }

        private static DataFileCtrl New(Type cls)
        {
            return (DataFileCtrl)Activator.CreateInstance(cls);
        }

        /// <summary>Version word on disk: big-endian at +4, every byte inverted.</summary>
        private static void SetVersion(byte[] bytes, int version)
        {
            bytes[4] = (byte)~(version >> 8);
            bytes[5] = (byte)~version;
        }

        /// <summary>The store's entries: (key, i, j, k) with -1 for no index.</summary>
        private static Dictionary<Tuple<int, int, int, int>, object> Values(RecProperties rec)
        {
            FieldInfo field = typeof(RecProperties).GetField("m_values", BindingFlags.NonPublic | BindingFlags.Instance);
            return (Dictionary<Tuple<int, int, int, int>, object>)field.GetValue(rec);
        }

        private static void Set(RecProperties rec, Tuple<int, int, int, int> k, object v)
        {
            // Unused index slots hold -1, so the first negative index decides which SetValue
            // overload is called. Strings and byte arrays take at most one index, bools two, and
            // ints up to four.
            int key = k.Item1, i = k.Item2, j = k.Item3, m = k.Item4;
            if (v is string)
            {
                if (i < 0) rec.SetValue(key, (string)v); else rec.SetValue(key, i, (string)v);
            }
            else if (v is byte[])
            {
                if (i < 0) rec.SetValue(key, (byte[])v); else rec.SetValue(key, i, (byte[])v);
            }
            else if (v is bool)
            {
                if (i < 0) rec.SetValue(key, (bool)v); else if (j < 0) rec.SetValue(key, i, (bool)v); else rec.SetValue(key, i, j, (bool)v);
            }
            else
            {
                if (i < 0) rec.SetValue(key, (int)v); else if (j < 0) rec.SetValue(key, i, (int)v); else if (m < 0) rec.SetValue(key, i, j, (int)v); else rec.SetValue(key, i, j, m, (int)v);
            }
        }
    }
}
