/*
 * Saves and loads files with DataFileNx20v10x (v1.0) and DataFileNx20v43x (v4.3), checks that
 * string values are cut to their fields, and checks the codes Load and LoadCsv return for bad
 * checksums, other versions, wrong sizes and a changed model byte. Files are stored with every
 * byte inverted. ReadPlain and WritePlain apply or undo that bitwise NOT whenever a test needs to
 * see or build the plain bytes. NewV43Record builds one value set over keys 980 to 1031 that
 * several tests save, and Int reads a plain int while asserting the key was found. Nx200Sum lets a
 * test compute the same checksum the class uses, so a hand-made file passes Load.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Lorvolin.Bus.AdminConsole.AcDocument;
    using Xunit;

    public class Nx200Tests : IDisposable
    {
        /// <summary>
        /// Expected file lengths; the v1.0 main checksum written at 119448 lies 4 bytes before the
        /// end of SizeV10.
        /// </summary>
        private const int SizeV10 = 119452;
        /// <summary>
        /// Used to cut exactly 4 bytes off a v4.3 file in the size test.
        /// </summary>
        private const int SizeV43 = 125908;

        /// <summary>
        /// A unique folder per test instance keeps the files of different tests apart.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "nx200-" + Guid.NewGuid().ToString("N"));

        public Nx200Tests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void V10SaveAndLoadGiveBackEveryValueSet()
        {
            string file = Path.Combine(dir, "v10.bin");
            RecProperties rec = new RecProperties();
            // One value of each shape: plain int, one, two and three indexes, bool, Japanese text,
            // a 512-character string, and byte arrays of 6 and 4 bytes.
            rec.SetValue(RecKey.MonitorBaseDateHour, 18);
            rec.SetValue(RecKey.MonitorBasePixCycle1, 54321);
            rec.SetValue(RecKey.Line_name, 1, 4321);
            rec.SetValue(RecKey.CIDMonitorBase_Target, 15, 1, 5, 9);
            rec.SetValue(RecKey.Input_BodyCondition_NCU, true);
            rec.SetValue(RecKey.Input_Remarks, 191, "カメラ");
            // Because the whole 512-character string comes back, this field holds at least 512
            // characters.
            rec.SetValue(RecKey.Input_EcgAbnormalThreshold_adr2_1, new string('u', 512));
            rec.SetValue(RecKey.Input_SSID_2nd, 3, new byte[] { 1, 2, 3, 4, 5, 6 });
            rec.SetValue(RecKey.Input_BodyCondition_IP05_08, 2, new byte[] { 10, 0, 0, 7 });
            rec.SetValue(RecKey.Input_SetupFile_unused, 31, 200);

            Assert.Equal(3000, new DataFileNx20v10x().Save(rec, file));
            // The stored file starts with the same four bytes that the v1.0 test of
            // SetupFileLoader checks.
            Assert.Equal(new byte[] { 0x81, 0x18, 0x81, 0x18 }, File.ReadAllBytes(file).Take(4));

            RecProperties back = new RecProperties();
            Assert.Equal(3000, new DataFileNx20v10x().Load(file, back));
            Assert.Equal(18, Int(back, RecKey.MonitorBaseDateHour));
            Assert.Equal(54321, Int(back, RecKey.MonitorBasePixCycle1));
            int value = 0;
            back.GetValue(RecKey.Line_name, 1, ref value);
            Assert.Equal(4321, value);
            back.GetValue(RecKey.CIDMonitorBase_Target, 15, 1, 5, ref value);
            Assert.Equal(9, value);
            back.GetValue(RecKey.Input_SetupFile_unused, 31, ref value);
            Assert.Equal(200, value);
            bool flag = false;
            back.GetValue(RecKey.Input_BodyCondition_NCU, ref flag);
            Assert.True(flag);
            string text = null;
            back.GetValue(RecKey.Input_Remarks, 191, ref text);
            Assert.Equal("カメラ", text);
            back.GetValue(RecKey.Input_EcgAbnormalThreshold_adr2_1, ref text);
            Assert.Equal(new string('u', 512), text);
            byte[] data = null;
            back.GetValue(RecKey.Input_SSID_2nd, 3, ref data);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, data);
            back.GetValue(RecKey.Input_BodyCondition_IP05_08, 2, ref data);
            Assert.Equal(new byte[] { 10, 0, 0, 7 }, data);
        }

        [Fact]
        public void V10SaveWritesEveryLoadedFieldBackInPlace()
        {
            string file = Path.Combine(dir, "random.bin");
            // The fixed seed 200 makes the random source file the same on every run.
            Random random = new Random(200);
            byte[] plain = new byte[SizeV10];
            for (int i = 0; i < plain.Length; i++)
            {
                // Values from 1 to 127 leave no zero in the source. A zero after the re-save can
                // therefore only come from Save, and kept counts only copied bytes.
                plain[i] = (byte)random.Next(1, 128);
            }

            // The version word at offset 4 must be one the v1.0 class accepts, or Load would
            // refuse the file before reading any value.
            BitConverter.GetBytes((ushort)0xFEF6).CopyTo(plain, 4);
            // The main checksum covers bytes 0 to 119447 and is stored at 119448. It is computed
            // after the version is written because the version bytes are part of the sum.
            BitConverter.GetBytes(new Nx200Sum().Sum(plain, 119448)).CopyTo(plain, 119448);
            // WritePlain inverts every byte, matching how the class stores its files.
            WritePlain(file, plain);

            RecProperties rec = new RecProperties();
            Assert.Equal(3000, new DataFileNx20v10x().Load(file, rec));
            string saved = Path.Combine(dir, "saved.bin");
            // Saving the loaded values to a new file rewrites each field that the loader read.
            Assert.Equal(3000, new DataFileNx20v10x().Save(rec, saved));
            byte[] again = ReadPlain(saved);

            int kept = 0;
            // Offsets 0 to 7 and the checksum are skipped, because the saved header and sum can
            // differ from the random source.
            for (int i = 8; i < 119448; i++)
            {
                // Any other value would mean Save wrote something at this place that Load had not
                // read from it.
                Assert.True(again[i] == plain[i] || 0 == again[i], "offset " + i);
                kept += again[i] == plain[i] && 0 != plain[i] ? 1 : 0;
            }

            // More than 100000 of the 119440 compared bytes must be copied back, so fields cover
            // most of the main section.
            Assert.True(kept > 100000, "kept " + kept);
        }

        [Fact]
        public void V43SaveAndLoadGiveBackWhatV11ToV43Add()
        {
            string file = Path.Combine(dir, "v43.bin");
            RecProperties rec = NewV43Record();

            Assert.Equal(3000, new DataFileNx20v43x().Save(rec, file));

            RecProperties back = new RecProperties();
            Assert.Equal(3000, new DataFileNx20v43x().Load(file, back));
            // Int also asserts that each key was found; -5 at key 982 checks that a negative value
            // survives the round trip.
            Assert.Equal(30000, Int(back, 980));
            Assert.Equal(-5, Int(back, 982));
            Assert.Equal(1, Int(back, 985));
            Assert.Equal(3, Int(back, 997));
            Assert.Equal(1, Int(back, 1012));
            Assert.Equal(1, Int(back, 1014));
            Assert.Equal(1, Int(back, 1016));
            Assert.Equal(1, Int(back, 1028));
            Assert.Equal(1, Int(back, 1030));
            Assert.Equal(1, Int(back, 1031));
            int value = 0;
            back.GetValue(1003, 191, ref value);
            Assert.Equal(1, value);
            back.GetValue(1008, 31, ref value);
            Assert.Equal(1, value);
            back.GetValue(1009, 2, 3, ref value);
            Assert.Equal(2, value);
            back.GetValue(1017, 5, ref value);
            Assert.Equal(1, value);
            back.GetValue(1027, 7, ref value);
            Assert.Equal(4660, value);
            back.GetValue(1029, 7, ref value);
            Assert.Equal(9, value);
            string text = null;
            back.GetValue(992, 1, ref text);
            Assert.Equal("http://nx200/a", text);
            back.GetValue(1002, ref text);
            Assert.Equal("public", text);
            back.GetValue(1021, ref text);
            Assert.Equal("pass", text);
            back.GetValue(1026, 7, ref text);
            // A single CJK character checks non-ASCII text in the later sections.
            Assert.Equal("門", text);
            byte[] data = null;
            back.GetValue(1005, 19, ref data);
            Assert.Equal(new byte[] { 192, 168, 0, 1 }, data);
        }

        [Fact]
        public void V43SaveCutsSnmpAndAlarmNamesToTheirFields()
        {
            string file = Path.Combine(dir, "long.bin");
            RecProperties rec = NewV43Record();
            // Key 1021 gets 40 characters and index 0 of 1026 gets 60, both longer than their
            // fields. The short values at 1022 and at index 1 of 1026 check that the cut leaves
            // the next field alone.
            rec.SetValue(1021, new string('u', 40));
            rec.SetValue(1022, "e");
            rec.SetValue(1026, 0, new string('n', 60));
            rec.SetValue(1026, 1, "b");

            Assert.Equal(3000, new DataFileNx20v43x().Save(rec, file));
            RecProperties back = new RecProperties();
            Assert.Equal(3000, new DataFileNx20v43x().Load(file, back));
            string text = null;
            back.GetValue(1021, ref text);
            Assert.Equal(new string('u', 33), text);
            back.GetValue(1022, ref text);
            Assert.Equal("e", text);
            back.GetValue(1026, 0, ref text);
            // 49 of the 60 characters remain.
            Assert.Equal(new string('n', 49), text);
            back.GetValue(1026, 1, ref text);
            Assert.Equal("b", text);
        }

        [Fact]
        public void LoadRefusesABadSectionChecksum()
        {
            string file = Path.Combine(dir, "sum.bin");
            new DataFileNx20v43x().Save(NewV43Record(), file);
            byte[] good = File.ReadAllBytes(file);

            // The offsets run from the main section (100) to near the end of the 125908-byte file.
            // Each one is a stored byte, so XOR 0x40 flips one bit of the inverted data.
            foreach (int offset in new[] { 100, 119452, 121300, 125350, 125896 })
            {
                // Cloning means each pass corrupts only one byte of the good file.
                byte[] bad = (byte[])good.Clone();
                bad[offset] ^= 0x40;
                File.WriteAllBytes(file, bad);
                Assert.Equal(3023, new DataFileNx20v43x().Load(file, new RecProperties()));
            }
        }

        [Fact]
        public void LoadRefusesAnotherVersionAndAWrongSize()
        {
            string v10 = Path.Combine(dir, "v10.bin");
            string v43 = Path.Combine(dir, "v43.bin");
            RecProperties rec = NewV43Record();
            // The same values are saved in both formats, so only version and size differ between
            // the two files.
            new DataFileNx20v10x().Save(rec, v10);
            new DataFileNx20v43x().Save(rec, v43);

            Assert.Equal(3024, new DataFileNx20v43x().Load(v10, new RecProperties()));
            Assert.Equal(3025, new DataFileNx20v10x().Load(v43, new RecProperties()));

            // Dropping the last 4 bytes gives the v4.3 class a file of the wrong length, which is
            // answered with 3022.
            File.WriteAllBytes(v43, File.ReadAllBytes(v43).Take(SizeV43 - 4).ToArray());
            Assert.Equal(3022, new DataFileNx20v43x().Load(v43, new RecProperties()));
        }

        [Fact]
        public void LoadCsvListsTheRecordsV11ToV43Add()
        {
            string file = Path.Combine(dir, "csv.bin");
            new DataFileNx20v43x().Save(NewV43Record(), file);

            List<RecStructData> records = new List<RecStructData>();
            // For this file, LoadCsv returns 2777 named text records.
            Assert.Equal(3000, new DataFileNx20v43x().LoadCsv(file, ref records));
            Assert.Equal(2777, records.Count);
            Assert.Equal("30000", records.First(r => r.Name == "sSubStream.wFrameRate_H264").Value);
            Assert.Equal("1", records.Single(r => r.Name == "sEventOnvif.bEveRecExtend").Value);
        }

        [Fact]
        public void LoadCsvRefusesAnotherModelAndABadChecksum()
        {
            string file = Path.Combine(dir, "model.bin");
            new DataFileNx20v43x().Save(NewV43Record(), file);
            byte[] good = ReadPlain(file);
            List<RecStructData> records = new List<RecStructData>();

            byte[] plain = (byte[])good.Clone();
            // Offset 8 of the plain data is changed to 17 without updating the checksum. The
            // expected result is still 3014 and not 3023, so LoadCsv checks this byte before the
            // sums.
            plain[8] = 17;
            WritePlain(file, plain);
            Assert.Equal(3014, new DataFileNx20v43x().LoadCsv(file, ref records));

            plain = (byte[])good.Clone();
            // Starting again from the good bytes, a change in the main section gives the checksum
            // code, and the list must be empty after the refusal.
            plain[100] ^= 0x40;
            WritePlain(file, plain);
            Assert.Equal(3023, new DataFileNx20v43x().LoadCsv(file, ref records));
            Assert.Empty(records);
        }

        /// <summary>
        /// MonitorBaseDateHour is the only named key; the rest are raw keys from 980 to 1031 with
        /// plain, one-index and two-index ints, strings and a byte array.
        /// </summary>
        private static RecProperties NewV43Record()
        {
            RecProperties rec = new RecProperties();
            rec.SetValue(RecKey.MonitorBaseDateHour, 18);
            rec.SetValue(980, 30000);
            rec.SetValue(982, -5);
            rec.SetValue(985, 1);
            rec.SetValue(992, 1, "http://nx200/a");
            rec.SetValue(997, 3);
            rec.SetValue(1002, "public");
            rec.SetValue(1003, 191, 1);
            rec.SetValue(1005, 19, new byte[] { 192, 168, 0, 1 });
            rec.SetValue(1008, 31, 1);
            rec.SetValue(1009, 2, 3, 2);
            rec.SetValue(1012, 1);
            rec.SetValue(1014, 1);
            rec.SetValue(1016, 1);
            rec.SetValue(1017, 5, 1);
            rec.SetValue(1021, "pass");
            rec.SetValue(1026, 7, "門");
            rec.SetValue(1027, 7, 4660);
            rec.SetValue(1028, 1);
            rec.SetValue(1029, 7, 9);
            rec.SetValue(1030, 1);
            rec.SetValue(1031, 1);
            return rec;
        }

        private static int Int(RecProperties rec, int key)
        {
            int value = 0;
            // GetValue returning 0 means the key was found, so a missing key fails here instead of
            // yielding the default 0.
            Assert.Equal(0, rec.GetValue(key, ref value));
            return value;
        }

        private static byte[] ReadPlain(string file)
        {
            // ~b is the bitwise NOT of each byte; applying it twice restores the original, so
            // ReadPlain and WritePlain undo each other.
            return File.ReadAllBytes(file).Select(b => (byte)~b).ToArray();
        }

        private static void WritePlain(string file, byte[] plain)
        {
            File.WriteAllBytes(file, plain.Select(b => (byte)~b).ToArray());
        }

        /// <summary>
        /// Deriving from the v1.0 class lets the test call its SETUP_SumValue routine for the
        /// checksum written into the hand-made file.
        /// </summary>
        private class Nx200Sum : DataFileNx20v10x
        {
            public unsafe ushort Sum(byte[] data, int len)
            {
                // fixed pins the array so the pointer stays valid while the routine reads len
                // bytes from it.
                fixed (byte* p = data)
                {
                    return SETUP_SumValue(p, (uint)len);
                }
            }
        }
    }
}
