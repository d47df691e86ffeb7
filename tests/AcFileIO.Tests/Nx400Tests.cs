/*
 * Tests SetupFileReader and the DataFileNx40v… classes: v1.0 and v4.3 round trips, checksum
 * refusal by both Load and LoadCsv, version and size refusal, the CSV listing, and the model byte
 * check. SaveV43 writes the small v4.3 file most tests start from. SetByte and FlipByte edit the
 * stored file directly. SetByte writes the inverse of the wanted value so the class sees that
 * value once it undoes the inversion, while FlipByte only spoils one byte.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Lorvolin.Bus.AdminConsole.AcDocument;
    using Xunit;

    public class Nx400Tests : IDisposable
    {
        /// <summary>
        /// A unique folder per test instance keeps the files of different tests apart.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "nx400-" + Guid.NewGuid().ToString("N"));

        public Nx400Tests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>Saves a v4.3 file (model byte 16, some later-version values) and returns its name.</summary>
        private string SaveV43(string name)
        {
            RecProperties rec = new RecProperties();
            rec.SetValue((int)E_RECKEY_IX.nDisplayMode, 16);
            rec.SetValue(1002, "viewer-pass");
            rec.SetValue(1031, 1);
            string file = Path.Combine(dir, name);
            Assert.Equal(3000, new DataFileNx40v43x().Save(rec, file));
            return file;
        }

        /// <summary>Changes one byte of a file as it is seen after the byte inversion is undone.</summary>
        private static void SetByte(string file, int offset, byte value)
        {
            byte[] data = File.ReadAllBytes(file);
            data[offset] = (byte)~value;
            File.WriteAllBytes(file, data);
        }

        private static void FlipByte(string file, int offset)
        {
            byte[] data = File.ReadAllBytes(file);
            // XOR 0x5A changes four bits of the stored byte, and therefore of the plain byte too.
            data[offset] ^= 0x5A;
            File.WriteAllBytes(file, data);
        }

        [Fact]
        public void SaveThenLoadV10GivesBackEveryValueSet()
        {
            RecProperties rec = new RecProperties();
            // One value per shape, with indexes up to 127 and 191, a 64-byte table, a
            // 512-character string and the value 255.
            rec.SetValue((int)E_RECKEY_IX.nDisplayMode, 16);
            rec.SetValue((int)E_RECKEY_IX.nHolidayDsipTime, 0x1234);
            rec.SetValue((int)E_RECKEY_IX.nMessageHeadColor, 191, 200);
            rec.SetValue((int)E_RECKEY_IX.sMessageName, 5, "メッセージ");
            rec.SetValue((int)E_RECKEY_IX.nDate, 191, new byte[] { 1, 2, 3, 4, 5, 6 });
            rec.SetValue((int)E_RECKEY_IX.nEnaForceSw, 15, 6, 7);
            rec.SetValue((int)E_RECKEY_IX.nPriNoBrakeTime, 15, 1, 5, 9);
            // 0xBEEF is above 0x7FFF, so getting it back unchanged shows that it does not come
            // back as a negative 16-bit number.
            rec.SetValue((int)E_RECKEY_IX.nEntrance, 127, 127, 0xBEEF);
            rec.SetValue((int)E_RECKEY_IX.sSeriesName, "Series");
            rec.SetValue((int)E_RECKEY_IX.bEntMode2Sw, true);
            byte[] table = new byte[64];
            // Setting the first and last bytes checks that all 64 bytes are kept, not a shorter
            // prefix.
            table[0] = 9;
            table[63] = 0x7F;
            rec.SetValue((int)E_RECKEY_IX.nUsedBpTable, table);
            rec.SetValue((int)E_RECKEY_IX.sCessUpDownTunerAsLm, new string('t', 512));
            rec.SetValue((int)E_RECKEY_IX.CassetteAutoModeLife, 3, 127, true);
            rec.SetValue((int)E_RECKEY_IX.nNitoRouteSel, 255);
            string file = Path.Combine(dir, "v10.dat");

            Assert.Equal(3000, new SetupFileReader().Save(rec, file));
            RecProperties back = new RecProperties();
            Assert.Equal(3000, new SetupFileReader().Load(file, back));

            int n = 0;
            bool b = false;
            string s = null;
            byte[] bytes = null;
            back.GetValue((int)E_RECKEY_IX.nDisplayMode, ref n);
            Assert.Equal(16, n);
            back.GetValue((int)E_RECKEY_IX.nHolidayDsipTime, ref n);
            Assert.Equal(0x1234, n);
            back.GetValue((int)E_RECKEY_IX.nMessageHeadColor, 191, ref n);
            Assert.Equal(200, n);
            back.GetValue((int)E_RECKEY_IX.sMessageName, 5, ref s);
            Assert.Equal("メッセージ", s);
            back.GetValue((int)E_RECKEY_IX.nDate, 191, ref bytes);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, bytes);
            back.GetValue((int)E_RECKEY_IX.nEnaForceSw, 15, 6, ref n);
            Assert.Equal(7, n);
            back.GetValue((int)E_RECKEY_IX.nPriNoBrakeTime, 15, 1, 5, ref n);
            Assert.Equal(9, n);
            back.GetValue((int)E_RECKEY_IX.nEntrance, 127, 127, ref n);
            Assert.Equal(0xBEEF, n);
            back.GetValue((int)E_RECKEY_IX.sSeriesName, ref s);
            Assert.Equal("Series", s);
            back.GetValue((int)E_RECKEY_IX.bEntMode2Sw, ref b);
            Assert.True(b);
            back.GetValue((int)E_RECKEY_IX.nUsedBpTable, ref bytes);
            Assert.Equal(table, bytes);
            back.GetValue((int)E_RECKEY_IX.sCessUpDownTunerAsLm, ref s);
            Assert.Equal(new string('t', 512), s);
            back.GetValue((int)E_RECKEY_IX.CassetteAutoModeLife, 3, 127, ref b);
            Assert.True(b);
            back.GetValue((int)E_RECKEY_IX.nNitoRouteSel, ref n);
            Assert.Equal(255, n);
        }

        [Fact]
        public void SaveThenLoadV43GivesBackEveryValueSet()
        {
            RecProperties rec = new RecProperties();
            rec.SetValue((int)E_RECKEY_IX.sLanSVSttArea, "area");
            rec.SetValue(980, 0x4321);
            // 40 characters at key 999 come back as 33, so this field cuts longer strings.
            rec.SetValue(999, 0, new string('a', 40));
            rec.SetValue(1000, 0, "p");
            rec.SetValue(1002, "viewer-pass");
            rec.SetValue(1005, 19, new byte[] { 192, 168, 0, 1 });
            // Named keys from RecPropertiesNx4V23x to RecPropertiesNx4V31x go in beside raw keys
            // in the same set.
            rec.SetValue(RecPropertiesNx4V23x.SECT_CAM_PARTITION_CAM_DISP, 31, 127, 1);
            rec.SetValue(RecPropertiesNx4V24x.NO_FITMODE_FULLSCRN_MAIN_MONI_DISPLAY, 1);
            rec.SetValue(RecPropertiesNx4V30x.SECT_EV_SURV_SNMPV3_LIST, 191, 2);
            rec.SetValue(RecPropertiesNx4V31x.SNMPV3_USER_NAME, "snmp-user");
            rec.SetValue(1026, 7, "alarm");
            rec.SetValue(1027, 7, 0xABCD);
            rec.SetValue(1029, 7, 3);
            rec.SetValue(1030, 4);
            rec.SetValue(1031, 1);
            string file = Path.Combine(dir, "v43.dat");

            Assert.Equal(3000, new DataFileNx40v43x().Save(rec, file));
            RecProperties back = new RecProperties();
            Assert.Equal(3000, new DataFileNx40v43x().Load(file, back));

            int n = 0;
            string s = null;
            byte[] bytes = null;
            back.GetValue((int)E_RECKEY_IX.sLanSVSttArea, ref s);
            Assert.Equal("area", s);
            back.GetValue(980, ref n);
            Assert.Equal(0x4321, n);
            back.GetValue(999, 0, ref s);
            Assert.Equal(new string('a', 33), s);
            back.GetValue(1000, 0, ref s);
            Assert.Equal("p", s);
            back.GetValue(1002, ref s);
            Assert.Equal("viewer-pass", s);
            back.GetValue(1005, 19, ref bytes);
            Assert.Equal(new byte[] { 192, 168, 0, 1 }, bytes);
            back.GetValue(RecPropertiesNx4V23x.SECT_CAM_PARTITION_CAM_DISP, 31, 127, ref n);
            Assert.Equal(1, n);
            back.GetValue(RecPropertiesNx4V24x.NO_FITMODE_FULLSCRN_MAIN_MONI_DISPLAY, ref n);
            Assert.Equal(1, n);
            back.GetValue(RecPropertiesNx4V30x.SECT_EV_SURV_SNMPV3_LIST, 191, ref n);
            Assert.Equal(2, n);
            back.GetValue(RecPropertiesNx4V31x.SNMPV3_USER_NAME, ref s);
            Assert.Equal("snmp-user", s);
            back.GetValue(1026, 7, ref s);
            Assert.Equal("alarm", s);
            back.GetValue(1027, 7, ref n);
            Assert.Equal(0xABCD, n);
            back.GetValue(1029, 7, ref n);
            Assert.Equal(3, n);
            back.GetValue(1030, ref n);
            Assert.Equal(4, n);
            back.GetValue(1031, ref n);
            Assert.Equal(1, n);
        }

        [Theory]
        [InlineData(100)]       // v1.0 main section
        [InlineData(310000)]    // v2.3 camera partition section
        [InlineData(320880)]    // v4.3 section checksum
        public void LoadAndLoadCsvRefuseABadSectionChecksum(int offset)
        {
            string file = SaveV43("sum.dat");
            // Spoiling one byte in any of the three sections must be refused the same way by both
            // entry points.
            FlipByte(file, offset);

            List<RecStructData> records = new List<RecStructData>();
            Assert.Equal(3023, new DataFileNx40v43x().Load(file, new RecProperties()));
            Assert.Equal(3023, new DataFileNx40v43x().LoadCsv(file, ref records));
        }

        [Fact]
        public void LoadRefusesAnotherVersionAndAWrongSize()
        {
            string v43 = SaveV43("v43.dat");
            string v42 = Path.Combine(dir, "v42.dat");
            // An empty v4.2 file is enough for the version check.
            Assert.Equal(3000, new DataFileNx40v42x().Save(new RecProperties(), v42));

            Assert.Equal(3024, new DataFileNx40v43x().Load(v42, new RecProperties()));
            Assert.Equal(3025, new DataFileNx40v42x().Load(v43, new RecProperties()));

            byte[] data = File.ReadAllBytes(v43);
            // One byte short of the v4.3 size gives 3022.
            Array.Resize(ref data, data.Length - 1);
            File.WriteAllBytes(v43, data);
            Assert.Equal(3022, new DataFileNx40v43x().Load(v43, new RecProperties()));
        }

        [Fact]
        public void LoadCsvOfV43FileListsTheRecordsOfTheLaterVersions()
        {
            string file = SaveV43("csv.dat");
            List<RecStructData> records = new List<RecStructData>();

            Assert.Equal(3000, new DataFileNx40v43x().LoadCsv(file, ref records));

            // The 8915 records start with sHddViewer.bMode, the same first name as in the
            // DataFileNx30v43x listing.
            Assert.Equal(8915, records.Count);
            Assert.Equal("sHddViewer.bMode", records[0].Name);
            // The string saved under key 1002 shows up as the value of sHddViewer.bPassword. Find
            // returns null for a missing name, so that case fails with NullReferenceException
            // rather than an assert.
            Assert.Equal("viewer-pass", records.Find(r => r.Name == "sHddViewer.bPassword").Value);
            Assert.Equal("1", records.Find(r => r.Name == "sEventOnvif.bEveRecExtend").Value);
        }

        [Fact]
        public void LoadCsvRefusesAModelByteOtherThan16()
        {
            string file = SaveV43("model.dat");
            // The checksum is not updated, yet 3014 is expected, so the model byte is checked
            // before the sums.
            SetByte(file, 8, 15);

            List<RecStructData> records = new List<RecStructData>();
            Assert.Equal(3014, new DataFileNx40v43x().LoadCsv(file, ref records));
            Assert.Empty(records);
        }
    }
}
