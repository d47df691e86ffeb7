/*
 * Tests DeviceInfoBasicCsv, which writes a list of devices as tab-separated lines and reads them
 * back. Each test calls Save, then Load or a direct read of the file bytes, and checks either the
 * values or the return code. A return code is a DLL_RETCODE kind combined with a DLL_APPCODE
 * through FileCtrl.MakeDllRetCode. Every instance has its own temporary folder, created in the
 * constructor and deleted with its contents in Dispose. The cases cover plain output, the
 * AuthOutput and Encryption switches, bad addresses, ports and column counts on load, and refused
 * arguments on save.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO.Tests
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;
    using Xunit;

    public class DeviceInfoBasicCsvTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so each instance gets a folder name
        /// of its own that is safe to use in a path.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "devcsv-" + Guid.NewGuid().ToString("N"));

        public DeviceInfoBasicCsvTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Lets an assert name the expected result by its kind and application code instead of by a
        /// raw integer.
        /// </summary>
        private static int Code(DLL_RETCODE kind, DLL_APPCODE app)
        {
            return FileCtrl.MakeDllRetCode(kind, app);
        }

        /// <summary>
        /// Every column gets a known value. The password contains a tab, which is also the column
        /// separator, so the auth test can show that the tab survives encoding.
        /// </summary>
        private static DeviceInfoBasic Device(int modelNo, string ip)
        {
            DeviceInfoBasic dev = new DeviceInfoBasic();
            dev.DevType = DeviceInfoBasic.DEVICE_NVR;
            dev.ModelNo = modelNo;
            dev.IpAddress = IPAddress.Parse(ip);
            dev.HttpPort = 80;
            dev.FtpPort = 21;
            dev.TelnetPort = 23;
            dev.UserName = "admin";
            dev.Password = "pa\tss";
            dev.Version = "4.30";
            dev.SerialNo = "SN0001";
            return dev;
        }

        /// <summary>
        /// Both calls must pass IsSuccess. The list comes back through the ref parameter, which
        /// starts as null so no earlier array can be mistaken for the result.
        /// </summary>
        private DeviceInfoBasic[] SaveAndLoad(DeviceInfoBasicCsv csv, string file, params DeviceInfoBasic[] list)
        {
            Assert.True(csv.IsSuccess(csv.Save(file, list)));
            DeviceInfoBasic[] loaded = null;
            Assert.True(csv.IsSuccess(csv.Load(file, ref loaded)));
            return loaded;
        }

        /// <summary>
        /// Three devices are saved, but the third repeats the first one's model and address, so
        /// only two come back. The first one loaded keeps port 80, not the repeat's 81.
        /// </summary>
        [Fact]
        public void SaveThenLoadGivesEveryColumnBackAndWritesARepeatedModelAndIpOnce()
        {
            string file = Path.Combine(dir, "list.csv");
            DeviceInfoBasic first = Device((int)CsvDeviceModelId.Nx100, "192.168.0.10");
            first.MacAddr = new byte[] { 0x00, 0x80, 0x45, 0xAB, 0xCD, 0xEF };
            first.Https = true;
            DeviceInfoBasic second = Device((int)CsvDeviceModelId.Nv300, "10.1.2.3");
            second.HttpPort = 8080;
            second.FtpPort = 2121;
            second.TelnetPort = 2323;
            DeviceInfoBasic repeated = Device((int)CsvDeviceModelId.Nx100, "192.168.0.10");
            repeated.HttpPort = 81;

            DeviceInfoBasic[] loaded = SaveAndLoad(new DeviceInfoBasicCsv(), file, first, second, repeated);

            byte[] raw = File.ReadAllBytes(file);
            // The file starts with the UTF-16 little-endian byte order mark.
            Assert.Equal(new byte[] { 0xFF, 0xFE }, new[] { raw[0], raw[1] });
            string[] lines = File.ReadAllText(file, Encoding.Unicode).TrimEnd('\r', '\n').Split('\n');
            // Columns for the first device, in order: model name, address, HTTP port, FTP port,
            // two empty columns that hold user and password only under AuthOutput, the MAC as
            // hyphen-separated hex, version, serial, telnet port, and HTTPS because Https is true.
            Assert.Equal("NX100\t192.168.0.10\t80\t21\t\t\t00-80-45-AB-CD-EF\t4.30\tSN0001\t23\tHTTPS", lines[0].TrimEnd('\r'));
            Assert.Equal(2, loaded.Length);
            DeviceInfoBasic a = loaded[0];
            DeviceInfoBasic b = loaded[1];
            // ModelNo loads as 19 and 14 for the two models. User and password load as empty
            // strings because plain output leaves those columns blank.
            Assert.Equal(new object[] { DeviceInfoBasic.DEVICE_NVR, 19, "NX100", "192.168.0.10", 80, 21, 23, "", "", "4.30", "SN0001", true },
                new object[] { a.DevType, a.ModelNo, a.ModelName, a.IpAddress.ToString(), a.HttpPort, a.FtpPort, a.TelnetPort, a.UserName, a.Password, a.Version, a.SerialNo, a.Https });
            Assert.Equal(first.MacAddr, a.MacAddr);
            Assert.Equal(new object[] { DeviceInfoBasic.DEVICE_NVR, 14, "NV300", "10.1.2.3", 8080, 2121, 2323, false },
                new object[] { b.DevType, b.ModelNo, b.ModelName, b.IpAddress.ToString(), b.HttpPort, b.FtpPort, b.TelnetPort, b.Https });
            // A device saved without a MAC loads with MacAddr null, not an empty array.
            Assert.Null(b.MacAddr);
        }

        [Fact]
        public void AuthOutputWritesUserAndPasswordEncodedAndLoadsThemBack()
        {
            string file = Path.Combine(dir, "auth.csv");
            DeviceInfoBasicCsv csv = new DeviceInfoBasicCsv();
            // With AuthOutput on, columns 4 and 5 hold an encoded form instead of plain text. The
            // line still splits into exactly 11 columns, so the tab inside the password is not
            // written raw.
            csv.AuthOutput = true;

            DeviceInfoBasic[] loaded = SaveAndLoad(csv, file, Device((int)CsvDeviceModelId.Nx200, "192.168.0.20"));

            string[] columns = File.ReadAllText(file, Encoding.Unicode).TrimEnd('\r', '\n').Split('\t');
            Assert.Equal(11, columns.Length);
            Assert.NotEqual("admin", columns[4]);
            Assert.NotEqual(string.Empty, columns[5]);
            Assert.Equal("admin", loaded[0].UserName);
            Assert.Equal("pa\tss", loaded[0].Password);
        }

        [Fact]
        public void EncryptionMakesTheFileUnreadableAndLoadsTheSameListBack()
        {
            string file = Path.Combine(dir, "enc.csv");
            DeviceInfoBasicCsv csv = new DeviceInfoBasicCsv();
            // Encrypted output contains no tab, model name or address text, yet Load with
            // Encryption on restores both devices in their saved order.
            csv.Encryption = true;

            DeviceInfoBasic[] loaded = SaveAndLoad(csv, file,
                Device((int)CsvDeviceModelId.Nx300, "192.168.0.30"), Device((int)CsvDeviceModelId.Nx400, "192.168.0.40"));

            string text = File.ReadAllText(file, Encoding.Unicode);
            Assert.DoesNotContain("\t", text);
            Assert.DoesNotContain("NX300", text);
            Assert.DoesNotContain("192.168", text);
            Assert.Equal(new[] { "NX300", "NX400" }, Array.ConvertAll(loaded, d => d.ModelName));
            Assert.Equal(new[] { "192.168.0.30", "192.168.0.40" }, Array.ConvertAll(loaded, d => d.IpAddress.ToString()));
        }

        [Fact]
        public void LoadRefusesEmptyNameAndUnreadableFile()
        {
            DeviceInfoBasicCsv csv = new DeviceInfoBasicCsv();
            DeviceInfoBasic[] loaded = null;
            string plain = Path.Combine(dir, "plain.csv");
            csv.Save(plain, new[] { Device((int)CsvDeviceModelId.Nx100, "192.168.0.10") });

            // An empty name gives AC_ERR_P_FILE_NO. A missing file and a plain file read with
            // Encryption on both give AC_ERR_P_NORMAL, so these two cases can't be told apart by
            // the return code.
            Assert.Equal(Code(DLL_RETCODE.LIB_ERR, DLL_APPCODE.AC_ERR_P_FILE_NO), csv.Load(string.Empty, ref loaded));
            Assert.Equal(Code(DLL_RETCODE.LIB_ERR, DLL_APPCODE.AC_ERR_P_NORMAL), csv.Load(Path.Combine(dir, "none.csv"), ref loaded));
            csv.Encryption = true;
            Assert.Equal(Code(DLL_RETCODE.LIB_ERR, DLL_APPCODE.AC_ERR_P_NORMAL), csv.Load(plain, ref loaded));
        }

        [Fact]
        public void LoadRefusesEachKindOfAddressCheckParamRejects()
        {
            DeviceInfoBasicCsv csv = new DeviceInfoBasicCsv();
            string file = Path.Combine(dir, "ip.csv");
            // The list holds a three-part address, the all-zero and all-ones addresses, a 0.x
            // address, 224.x, 240.x, loopback and 169.254.x. Each line has four columns, enough to
            // pass the column count, so only the address can fail.
            string[] bad = { "192.168.0", "0.0.0.0", "255.255.255.255", "0.1.2.3", "224.0.0.1", "240.0.0.1", "127.0.0.1", "169.254.1.1" };

            foreach (string ip in bad)
            {
                File.WriteAllText(file, "NX100\t" + ip + "\t80\t21\n", Encoding.Unicode);
                DeviceInfoBasic[] loaded = null;
                Assert.Equal(Code(DLL_RETCODE.LIB_ERR, DLL_APPCODE.AC_ERR_P_FILE_ITEM_NO), csv.Load(file, ref loaded));
            }
        }

        [Fact]
        public void LoadRefusesPortsOutOfRangeAndLinesWithTooFewOrForeignColumns()
        {
            DeviceInfoBasicCsv csv = new DeviceInfoBasicCsv();
            string file = Path.Combine(dir, "bad.csv");
            int item = Code(DLL_RETCODE.LIB_ERR, DLL_APPCODE.AC_ERR_P_FILE_ITEM_NO);
            int list = Code(DLL_RETCODE.LIB_ERR, DLL_APPCODE.AC_ERR_P_FILE_LIST_NO);
            DeviceInfoBasic[] loaded = null;

            DeviceInfoBasic http = Device((int)CsvDeviceModelId.Nx100, "192.168.0.10");
            // Port 0 for HTTP and 65536 for FTP, one step outside the 16-bit range at each end,
            // both fail as item errors.
            http.HttpPort = 0;
            csv.Save(file, new[] { http });
            Assert.Equal(item, csv.Load(file, ref loaded));
            DeviceInfoBasic ftp = Device((int)CsvDeviceModelId.Nx100, "192.168.0.10");
            ftp.FtpPort = 65536;
            csv.Save(file, new[] { ftp });
            Assert.Equal(item, csv.Load(file, ref loaded));
            csv.Save(file, new[] { Device((int)CsvDeviceModelId.Nx100, "192.168.0.10") });
            string[] columns = File.ReadAllText(file, Encoding.Unicode).TrimEnd('\r', '\n').Split('\t');
            // Column 9 is the telnet port. Leaving it blank is also an item error, so an empty
            // port is not read as a default.
            columns[9] = string.Empty;
            File.WriteAllText(file, string.Join("\t", columns) + "\n", Encoding.Unicode);
            Assert.Equal(item, csv.Load(file, ref loaded));

            // Two columns, three columns, or a plain word in the user column while AuthOutput is
            // off all fail at list level, not item level.
            foreach (string line in new[] { "NX100\t192.168.0.10", "NX100\t192.168.0.10\t80", "NX100\t192.168.0.10\t80\t21\tnot-encoded" })
            {
                File.WriteAllText(file, line + "\n", Encoding.Unicode);
                Assert.Equal(list, csv.Load(file, ref loaded));
            }
        }

        [Fact]
        public void SaveRefusesEmptyNameOrListAndUnwritableFile()
        {
            DeviceInfoBasicCsv csv = new DeviceInfoBasicCsv();
            DeviceInfoBasic[] one = { Device((int)CsvDeviceModelId.Nx100, "192.168.0.10") };
            // Save reports bad arguments with the LIB_IF kind, while Load uses LIB_ERR.
            int none = Code(DLL_RETCODE.LIB_IF, DLL_APPCODE.AC_ERR_P_FILE_NO);

            Assert.Equal(none, csv.Save(string.Empty, one));
            Assert.Equal(none, csv.Save(Path.Combine(dir, "a.csv"), null));
            Assert.Equal(none, csv.Save(Path.Combine(dir, "a.csv"), new DeviceInfoBasic[0]));
            // The folder itself can't be opened as a file for writing, which gives
            // AC_ERR_P_WR_NORMAL.
            Assert.Equal(Code(DLL_RETCODE.LIB_IF, DLL_APPCODE.AC_ERR_P_WR_NORMAL), csv.Save(dir, one));
        }
    }
}
