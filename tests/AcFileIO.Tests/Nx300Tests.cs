/*
 * Tests SetupDataFileV10 and the DataFileNx30v… classes: full round trips, checksum refusal in
 * each section, version and size refusal, and the CSV listing of what later versions add.
 * RandomFile builds a stored file from seeded random bytes, a version word and the checksums that
 * Sum computes at the places the Sections table gives, so Load accepts it and fills a
 * RecProperties with every key the class reads. Entries reads the private value table of
 * RecProperties through reflection, so two loaded sets can be compared entry by entry. Create
 * picks the v1.0 or the v4.3 class for the theory.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO.Tests
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using Lorvolin.Bus.AdminConsole.AcDocument;
    using Xunit;

    public class Nx300Tests : IDisposable
    {
        // 各セクション [開始, 長さ) → チェックサム位置(ファイル順、メイン [0, 119448) は最後)
        private static readonly int[,] Sections =
        {
            { 119452, 12, 119464 }, { 119468, 1384, 120852 }, { 120856, 40, 120896 }, { 120900, 320, 121220 },
            { 121224, 4096, 125320 }, { 125324, 8, 125332 }, { 125336, 8, 125344 }, { 125348, 80, 125428 },
            { 125432, 448, 125880 }, { 125884, 8, 125892 }, { 125896, 8, 125904 }, { 0, 119448, 119448 },
        };

        private readonly string dir = Path.Combine(Path.GetTempPath(), "nx300-" + Guid.NewGuid().ToString("N"));

        public Nx300Tests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Theory]
        [InlineData("v10", 120856, 65012)]
        [InlineData("v43", 125908, 65002)]
        public void SaveThenLoadWithTheSameClassGivesBackEveryValue(string version, int size, int fileVersion)
        {
            // 保存する値: 乱数のファイルから読んだクラスの全キー
            string source = Path.Combine(dir, "source.dat");
            // Loading a random source gives values for all keys the class reads, not only a few
            // set by hand.
            File.WriteAllBytes(source, RandomFile(size, (ushort)fileVersion));
            RecProperties values = new RecProperties();
            Assert.Equal(3000, Create(version).Load(source, values));

            string file = Path.Combine(dir, "saved.dat");
            RecProperties loaded = new RecProperties();
            Assert.Equal(3000, Create(version).Save(values, file));
            // The saved length must equal the source size for that version.
            Assert.Equal(size, new FileInfo(file).Length);
            Assert.Equal(3000, Create(version).Load(file, loaded));

            Dictionary<object, object> expected = Entries(values);
            Dictionary<object, object> actual = Entries(loaded);
            // More than 18000 entries guards against a load that reads almost nothing and so
            // matches trivially.
            Assert.True(expected.Count > 18000);
            // An equal count plus every expected key found with an equal value means no entry was
            // lost or added.
            Assert.Equal(expected.Count, actual.Count);
            foreach (KeyValuePair<object, object> entry in expected)
            {
                Assert.Equal(entry.Value, actual[entry.Key]);
            }
        }

        [Fact]
        public void LoadRefusesABadChecksumInAnySection()
        {
            string file = Path.Combine(dir, "sum.dat");
            // An empty RecProperties is enough, since Save still writes every section and its
            // checksum.
            Assert.Equal(3000, new DataFileNx30v43x().Save(new RecProperties(), file));
            byte[] good = File.ReadAllBytes(file);

            // By Sections: 100 is in the main section, 119460 in [119452, 119464), 120000 in
            // [119468, 120852), 125340 in [125336, 125344) and 125900 in [125896, 125904). 125904
            // is that last section's checksum itself.
            foreach (int at in new[] { 100, 119460, 120000, 125340, 125900, 125904 })
            {
                byte[] bad = (byte[])good.Clone();
                bad[at] ^= 0x01;
                File.WriteAllBytes(file, bad);
                Assert.Equal(3023, new DataFileNx30v43x().Load(file, new RecProperties()));
            }
        }

        [Fact]
        public void LoadRefusesAnotherVersionOrSize()
        {
            string v10 = Path.Combine(dir, "v10.dat");
            string v43 = Path.Combine(dir, "v43.dat");
            // Empty sets are saved in each format, so only version and size differ.
            Assert.Equal(3000, new SetupDataFileV10().Save(new RecProperties(), v10));
            Assert.Equal(3000, new DataFileNx30v43x().Save(new RecProperties(), v43));

            Assert.Equal(3024, new DataFileNx30v43x().Load(v10, new RecProperties()));
            Assert.Equal(3025, new SetupDataFileV10().Load(v43, new RecProperties()));

            byte[] data = File.ReadAllBytes(v43);
            // A file one byte short gives 3022.
            File.WriteAllBytes(v43, data.Take(data.Length - 1).ToArray());
            Assert.Equal(3022, new DataFileNx30v43x().Load(v43, new RecProperties()));
        }

        [Fact]
        public void CsvOfAV43FileListsWhatV20ToV43Add()
        {
            string file = Path.Combine(dir, "csv.dat");
            RecProperties values = new RecProperties();
            // Key 477 is set to 17 before saving in each CSV test here.
            values.SetValue(477, 17);
            values.SetValue((int)sEveRec.bEveRecExtend, 1);
            Assert.Equal(3000, new DataFileNx30v43x().Save(values, file));

            List<RecStructData> records = new List<RecStructData>();
            Assert.Equal(3000, new DataFileNx30v43x().LoadCsv(file, ref records));

            Assert.Equal(2771, records.Count);
            // The list starts with sHddViewer.bMode and ends with sSecPcTls.bVersion[3], a name
            // that the DataFileNx10v43x CSV listing also contains.
            Assert.Equal("sHddViewer.bMode", records[0].Name);
            Assert.Equal("sSecPcTls.bVersion[3]", records[records.Count - 1].Name);
            Assert.Equal("1", records.Single(r => r.Name == "sEventOnvif.bEveRecExtend").Value);
        }

        [Fact]
        public void CsvOfAnOlderFileListsOnlyWhatItsVersionsAdd()
        {
            string file = Path.Combine(dir, "v24.dat");
            RecProperties values = new RecProperties();
            values.SetValue(477, 17);
            // The file is saved with the v2.4 class but read with the v4.3 class, which lists
            // records only for the versions the file holds.
            Assert.Equal(3000, new DataFileNx30v24x().Save(values, file));

            List<RecStructData> records = new List<RecStructData>();
            Assert.Equal(3000, new DataFileNx30v43x().LoadCsv(file, ref records));

            // v2.0 2, v2.2 272, v2.3 2081, v2.4 3
            Assert.Equal(2358, records.Count);
        }

        [Fact]
        public void CsvRefusesAnotherModelByteOrABadChecksum()
        {
            string file = Path.Combine(dir, "model.dat");
            RecProperties values = new RecProperties();
            values.SetValue(477, 17);
            Assert.Equal(3000, new DataFileNx30v43x().Save(values, file));
            byte[] good = File.ReadAllBytes(file);
            List<RecStructData> records = new List<RecStructData>();

            byte[] bad = (byte[])good.Clone();
            // Storing ~16 makes the plain byte at offset 8 read as 16. The checksum no longer
            // matches, yet 3014 is expected, so this byte is checked before the sums.
            bad[8] = unchecked((byte)~16);
            File.WriteAllBytes(file, bad);
            Assert.Equal(3014, new DataFileNx30v43x().LoadCsv(file, ref records));

            // v1.0 のメインセクション、v3.0 のセクション
            foreach (int at in new[] { 100, 125336 })
            {
                bad = (byte[])good.Clone();
                bad[at] ^= 0x01;
                File.WriteAllBytes(file, bad);
                Assert.Equal(3023, new DataFileNx30v43x().LoadCsv(file, ref records));
            }
        }

        private static DataFileCtrlNx Create(string version)
        {
            // Both classes are used through the DataFileCtrlNx base, so the theory calls Load and
            // Save the same way for either version.
            return "v10" == version ? (DataFileCtrlNx)new SetupDataFileV10() : new DataFileNx30v43x();
        }

        /// <summary>
        /// 0x80 未満の乱数、指定バージョン、サイズに収まる全セクションのチェックサムを持つファイル(反転済み)
        /// </summary>
        private static byte[] RandomFile(int size, ushort version)
        {
            // Seeding with the size keeps each version's file the same across runs.
            Random random = new Random(size);
            byte[] buf = new byte[size];
            for (int ix = 0; ix < size; ix++)
            {
                buf[ix] = (byte)random.Next(0x80);
            }

            // The version is written before the sums because the main section includes offset 4.
            BitConverter.GetBytes(version).CopyTo(buf, 4);
            for (int s = 0; s < Sections.GetLength(0); s++)
            {
                // Only sections whose 2-byte checksum fits in the file get one. For the v1.0 size
                // of 120856 that means the first two rows and the main section; for 125908 it
                // means every row.
                if (Sections[s, 2] + 2 <= size)
                {
                    BitConverter.GetBytes(Sum(buf, Sections[s, 0], Sections[s, 1])).CopyTo(buf, Sections[s, 2]);
                }
            }

            // Inversion comes last, after all sums have been computed on the plain bytes.
            return buf.Select(b => (byte)~b).ToArray();
        }

        /// <summary>
        /// リトルエンディアン 16 ビットワードの 1 の補数和(セクションのチェックサム)
        /// </summary>
        private static ushort Sum(byte[] buf, int start, int len)
        {
            uint sum = 0;
            for (int ix = 0; ix < len; ix += 2)
            {
                // Bytes pair up little endian, and an odd last byte becomes a low byte with a zero
                // high byte. For example, bytes 01 02 03 give 0x0201 + 0x0003 = 0x0204.
                sum += (uint)(buf[start + ix] | (ix + 1 < len ? buf[start + ix + 1] << 8 : 0));
                // Any carry above 16 bits is folded back in: 0xFFFF + 0x0002 = 0x10001 becomes
                // 0x0001 + 1 = 0x0002.
                sum = (sum & 0xFFFF) + (sum >> 16);
            }

            return (ushort)sum;
        }

        /// <summary>
        /// RecProperties の全設定値(byte[] は内容で比べるためリストにする)
        /// </summary>
        private static Dictionary<object, object> Entries(RecProperties prop)
        {
            // This depends on a non-public instance field named m_values that holds an
            // IDictionary. If no such field exists, field is null and field.GetValue throws
            // NullReferenceException.
            FieldInfo field = typeof(RecProperties).GetField("m_values", BindingFlags.Instance | BindingFlags.NonPublic);
            Dictionary<object, object> entries = new Dictionary<object, object>();
            foreach (DictionaryEntry entry in (IDictionary)field.GetValue(prop))
            {
                byte[] data = entry.Value as byte[];
                entries.Add(entry.Key, null == data ? entry.Value : data.ToList());
            }

            return entries;
        }
    }
}
