/*
 * Saves setting sets with SetupFileLoader (v1.0) and DataFileNx10v43x (v4.3), reads them back, and
 * checks both the values and the codes returned for files that must be refused. xUnit makes a new
 * instance for each test, so the constructor gives every test its own temporary folder and Dispose
 * deletes it with its contents. V10Settings builds v1.0 values of every kind and AssertV10Settings
 * checks them after a load. V43Settings adds raw later-version keys on top, and SaveV43 writes
 * such a set to v43.dat. Each successful Save, Load and LoadCsv here is expected to return 3000,
 * and the refusal tests corrupt saved bytes in place to get a distinct code for each case.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Lorvolin.Bus.AdminConsole.AcDocument;
    using Xunit;

    public class Nx100Tests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps tests from sharing or overwriting each other's files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "nx100-" + Guid.NewGuid().ToString("N"));

        public Nx100Tests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The recursive delete also removes the .dat files the test wrote.
            Directory.Delete(dir, true);
        }

        /// <summary>v1.0 の各種の値(u8、u16、i32、bool、文字列、byte[]、3 インデクス、PF ビット)</summary>
        private static RecProperties V10Settings()
        {
            RecProperties prop = new RecProperties();
            // REC8004_No is 19 here; CsvRefusesOtherModelVersionSizeAndChecksum saves 18 instead
            // to make LoadCsv return 3014.
            prop.SetValue(RecIndex.REC8004_No, 19);
            prop.SetValue(RecIndex.REC10000_SCNo, 0x1234);
            prop.SetValue(RecIndex.REC10726_IN2_IPaddr, -1062731775);
            prop.SetValue(RecIndex.REC11362_SpeedPriority, true);
            prop.SetValue(RecIndex.REC10099_HoldMusicUrl, 5, "http://music/5");
            prop.SetValue(RecIndex.REC10105_SipUaResFeatureCode, 191, new byte[] { 1, 2, 3, 4, 5, 6 });
            prop.SetValue(RecIndex.REC10468_Trigger, 15, 1, 5, 7);
            // Only the index pair 31,15 is set; AssertV10Settings also reads pair 0,0 to check an
            // entry that was never set.
            prop.SetValue(RecIndex.REC13433_CheckSpecificBits, 31, 15, 1);
            return prop;
        }

        private static void AssertV10Settings(RecProperties prop)
        {
            int n = 0;
            bool b = false;
            string s = null;
            byte[] a = null;
            // Only this read checks GetValue's return, where 0 means the key was found; the later
            // reads check only the value.
            Assert.Equal(0, prop.GetValue(RecIndex.REC10000_SCNo, ref n));
            Assert.Equal(0x1234, n);
            prop.GetValue(RecIndex.REC10726_IN2_IPaddr, ref n);
            Assert.Equal(-1062731775, n);
            prop.GetValue(RecIndex.REC11362_SpeedPriority, ref b);
            Assert.True(b);
            prop.GetValue(RecIndex.REC10099_HoldMusicUrl, 5, ref s);
            Assert.Equal("http://music/5", s);
            prop.GetValue(RecIndex.REC10105_SipUaResFeatureCode, 191, ref a);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, a);
            prop.GetValue(RecIndex.REC10468_Trigger, 15, 1, 5, ref n);
            Assert.Equal(7, n);
            prop.GetValue(RecIndex.REC13433_CheckSpecificBits, 31, 15, ref n);
            Assert.Equal(1, n);
            // n still holds 1 from the previous read, so getting 0 here shows the call really
            // wrote the loaded value of the untouched pair.
            prop.GetValue(RecIndex.REC13433_CheckSpecificBits, 0, 0, ref n);
            Assert.Equal(0, n);
        }

        private string SaveV43(RecProperties prop)
        {
            string file = Path.Combine(dir, "v43.dat");
            // A save result other than 3000 fails the calling test at this point.
            Assert.Equal(3000, new DataFileNx10v43x().Save(prop, file));
            return file;
        }

        private static RecProperties V43Settings()
        {
            RecProperties prop = V10Settings();
            // Raw keys beyond the v1.0 set, mixing plain, one-index, int and string values, so
            // that the later-version sections of the file carry data.
            prop.SetValue(1013, 2);
            prop.SetValue(1017, 191, 3);
            prop.SetValue(1022, "snmp-user");
            prop.SetValue(1026, 7, "message 7");
            prop.SetValue(1027, 7, 0xBEEF);
            prop.SetValue(1029, 3, 1);
            prop.SetValue(1030, 4);
            prop.SetValue(1031, 1);
            return prop;
        }

        [Fact]
        public void V10SaveAndLoadGiveBackEveryValue()
        {
            string file = Path.Combine(dir, "v10.dat");
            Assert.Equal(3000, new SetupFileLoader().Save(V10Settings(), file));

            RecProperties loaded = new RecProperties();
            Assert.Equal(3000, new SetupFileLoader().Load(file, loaded));
            AssertV10Settings(loaded);
            // The v1.0 file length is checked exactly, so any change to the written layout shows
            // up here.
            Assert.Equal(107164, new FileInfo(file).Length);
            // The first four stored bytes must match a fixed signature.
            Assert.Equal(new byte[] { 0x81, 0x18, 0x81, 0x18 }, File.ReadAllBytes(file).Take(4).ToArray());
        }

        [Fact]
        public void V43SaveAndLoadGiveBackV10AndLaterKeys()
        {
            string file = SaveV43(V43Settings());

            RecProperties loaded = new RecProperties();
            // The v4.3 class must also return the v1.0 values, so AssertV10Settings runs on the
            // same loaded set.
            Assert.Equal(3000, new DataFileNx10v43x().Load(file, loaded));
            AssertV10Settings(loaded);
            int n = 0;
            string s = null;
            // Each tuple is key, index (-1 for a key with no index) and the expected int; for
            // example (1017, 191, 3) reads GetValue(1017, 191) and expects 3.
            foreach (var kv in new[] { Tuple.Create(1013, -1, 2), Tuple.Create(1017, 191, 3), Tuple.Create(1027, 7, 0xBEEF), Tuple.Create(1029, 3, 1), Tuple.Create(1030, -1, 4), Tuple.Create(1031, -1, 1) })
            {
                if (kv.Item2 < 0)
                {
                    loaded.GetValue(kv.Item1, ref n);
                }
                else
                {
                    loaded.GetValue(kv.Item1, kv.Item2, ref n);
                }
                Assert.Equal(kv.Item3, n);
            }
            // String keys are checked outside the loop because the tuples carry only int values.
            loaded.GetValue(1022, ref s);
            Assert.Equal("snmp-user", s);
            loaded.GetValue(1026, 7, ref s);
            Assert.Equal("message 7", s);
        }

        [Fact]
        public void LoadRefusesBadChecksumOtherVersionAndWrongSize()
        {
            // Both files are made first: the v4.3 file is corrupted in turn, and the v1.0 file is
            // fed to the v4.3 class.
            string v43 = SaveV43(V43Settings());
            string v10 = Path.Combine(dir, "v10.dat");
            new SetupFileLoader().Save(V10Settings(), v10);
            byte[] data = File.ReadAllBytes(v43);

            // 各セクションのサム: v1.0 の SYS、v4.3 の追加分
            foreach (int offset in new[] { 100, 105200, 107736 })
            {
                // Each pass starts from a clean copy, so only one byte differs from the saved
                // file; XOR 0x01 changes its lowest bit.
                byte[] bad = (byte[])data.Clone();
                bad[offset] ^= 0x01;
                File.WriteAllBytes(v43, bad);
                Assert.Equal(3023, new DataFileNx10v43x().Load(v43, new RecProperties()));
            }

            // The v4.3 class reading a v1.0 file returns 3024.
            Assert.Equal(3024, new DataFileNx10v43x().Load(v10, new RecProperties()));
            // The good bytes go back on disk first, because the loop left its last corrupted copy
            // there and that would mix a checksum error into this version check.
            File.WriteAllBytes(v43, data);
            // The v1.0 loader reading a v4.3 file returns 3025, the opposite direction of the case
            // above.
            Assert.Equal(3025, new SetupFileLoader().Load(v43, new RecProperties()));

            // A single trailing byte makes the length wrong and gives 3022.
            File.WriteAllBytes(v43, data.Concat(new byte[] { 0xFF }).ToArray());
            Assert.Equal(3022, new DataFileNx10v43x().Load(v43, new RecProperties()));
        }

        [Fact]
        public void CsvRecordsOfV43FileListWhatLaterVersionsAdd()
        {
            string file = SaveV43(V43Settings());
            List<RecStructData> records = new List<RecStructData>();

            // For this v4.3 file, LoadCsv fills the list with 416 named records.
            Assert.Equal(3000, new DataFileNx10v43x().LoadCsv(file, ref records));
            Assert.Equal(416, records.Count);
            // Record values are text, so ints come back as strings such as "2".
            Assert.Equal("2", records.Single(r => r.Name == "sDisplay.sMainMoni.sExt.bNoFitModeFull").Value);
            Assert.Equal("1", records.Single(r => r.Name == "sEventOnvif.bEveRecExtend").Value);
            // These two records only have to exist; their values are not checked.
            Assert.Contains(records, r => r.Name == "sEevntComExt.bEmgAudio");
            Assert.Contains(records, r => r.Name == "sSecPcTls.bVersion[3]");
        }

        [Fact]
        public void CsvRefusesOtherModelVersionSizeAndChecksum()
        {
            RecProperties prop = V43Settings();
            // Save still writes correct checksums, so only the changed value makes LoadCsv refuse
            // the file with 3014.
            prop.SetValue(RecIndex.REC8004_No, 18);
            string file = SaveV43(prop);
            List<RecStructData> records = new List<RecStructData>();
            Assert.Equal(3014, new DataFileNx10v43x().LoadCsv(file, ref records));

            // v1.0 のファイルは v4.3 のクラスで読める(v1.0 の分はレコードなし)
            string v10 = Path.Combine(dir, "v10.dat");
            new SetupFileLoader().Save(V10Settings(), v10);
            Assert.Equal(3000, new DataFileNx10v43x().LoadCsv(v10, ref records));
            Assert.Empty(records);

            byte[] data = File.ReadAllBytes(v10);
            // Four zero bytes appended to an otherwise valid v1.0 file give 3022.
            File.WriteAllBytes(v10, data.Concat(new byte[4]).ToArray());
            Assert.Equal(3022, new DataFileNx10v43x().LoadCsv(v10, ref records));

            // 0xFFFF: どのバージョンより古く、知らないバージョン(ファイルは反転して書かれる)
            data[4] = 0;
            data[5] = 0;
            // data still has the original length, so this file differs from a valid one only in
            // its version word.
            File.WriteAllBytes(v10, data);
            Assert.Equal(3024, new DataFileNx10v43x().LoadCsv(v10, ref records));

            // SaveV43 writes v43.dat again, which is the path held in file. This replaces the
            // model-18 file with valid settings before one byte of the later section is flipped.
            data = File.ReadAllBytes(SaveV43(V43Settings()));
            data[107736] ^= 0x01;
            File.WriteAllBytes(file, data);
            Assert.Equal(3023, new DataFileNx10v43x().LoadCsv(file, ref records));
            // After this failure the test expects 414 records in the list, two fewer than the 416
            // a good file gives.
            Assert.Equal(414, records.Count);
        }
    }
}
