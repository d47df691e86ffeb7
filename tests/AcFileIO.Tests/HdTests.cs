/*
 * Tests the binary setup files written and read by the Hd600 and Hd700 controllers in their v10x
 * and v22x forms, and loading through DataFileNd4V10x. Each round trip fills a RecProperties store
 * with SetSchedule, saves it through a DataFileCtrl, reloads it into a fresh store of the same
 * class and checks it with AssertSchedule. File bytes are checked directly: the length, the
 * version bytes at offsets 4 and 5, and the byte at offset 8, which is 9 or 10 depending on the
 * model. Other cases patch those bytes to show the order of the load checks, show how Merge
 * chooses schedules or DDNS by flag, and show a v22x controller reading a v10x file.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO.Tests
{
    using System;
    using System.IO;
    using Lorvolin.Bus.AdminConsole.AcDocument;
    using Xunit;

    public class HdTests : IDisposable
    {
        /// <summary>
        /// The thirteen per-event arrays that take a schedule index and an event index. SetSchedule
        /// and AssertSchedule walk them in the same order, so each position maps to a predictable
        /// value.
        /// </summary>
        private static readonly GcArrayId[] EventKeys =
        {
            GcArrayId.GcArraySchedRecDays, GcArrayId.GcArraySchedRecTimes, GcArrayId.GcArraySchedRecTimee,
            GcArrayId.GcArraySchedRecTime, GcArrayId.GcArraySchedEvtPostTime, GcArrayId.GcArraySchedEvtPostRateMode,
            GcArrayId.GcArraySchedEvtPreTime, GcArrayId.GcArraySchedEvtPreRateMode, GcArrayId.GcArraySchedEvtPreQuality,
            GcArrayId.GcArraySchRateMode, GcArrayId.GcArraySchQuality, GcArrayId.GcArraySchMnlRateMode,
            GcArrayId.GcArraySchMnlQuality,
        };

        private readonly string dir = Path.Combine(Path.GetTempPath(), "hd-" + Guid.NewGuid().ToString("N"));

        public HdTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        // schedule 3, event 5 get values from seed (1..4); HD700 also the recording mode and the max recording rate
        private static void SetSchedule(RecProperties rec, int seed)
        {
            // Seed 1 gives mode 2, resolution 2 and rate 21. Seed 2 gives mode 1, resolution 3 and
            // rate 22. The two seeds used by Merge therefore differ in everything except the
            // recording switch.
            rec.SetValue((int)GcArrayId.GcArraySchedMode, 3, 1 + seed % 2);
            rec.SetValue((int)GcArrayId.GcArraySchedResolution, 3, 1 + seed % 3);
            rec.SetValue((int)GcArrayId.GcArraySchedRecConSw, 3, 1);
            rec.SetValue((int)GcArrayId.GcArraySchedMaxRecRate, 3, 20 + seed);
            for (int i = 0; i < EventKeys.Length; i++)
            {
                // Values cycle through 1..4 by position; for example, seed 1 gives 2, 3, 4, 1, 2,
                // and so on across the thirteen keys.
                rec.SetValue((int)EventKeys[i], 3, 5, 1 + (i + seed) % 4);
            }
        }

        private static void AssertSchedule(RecProperties rec, int seed, bool hd700)
        {
            // Starts at -1, so the first read can't pass just by leaving the variable untouched.
            int value = -1;
            Assert.Equal(0, rec.GetValue((int)GcArrayId.GcArraySchedMode, 3, ref value));
            Assert.Equal(1 + seed % 2, value);
            Assert.Equal(0, rec.GetValue((int)GcArrayId.GcArraySchedResolution, 3, ref value));
            Assert.Equal(1 + seed % 3, value);
            // For the Hd600 classes, both the recording switch read and the max-rate read return 1
            // and give 0. Only Hd700 returns the stored values.
            Assert.Equal(hd700 ? 0 : 1, rec.GetValue((int)GcArrayId.GcArraySchedRecConSw, 3, ref value));
            Assert.Equal(hd700 ? 1 : 0, value);
            Assert.Equal(hd700 ? 0 : 1, rec.GetValue((int)GcArrayId.GcArraySchedMaxRecRate, 3, ref value));
            Assert.Equal(hd700 ? 20 + seed : 0, value);
            for (int i = 0; i < EventKeys.Length; i++)
            {
                Assert.Equal(0, rec.GetValue((int)EventKeys[i], 3, 5, ref value));
                Assert.Equal(1 + (i + seed) % 4, value);
            }
        }

        /// <summary>
        /// A 2340-byte pattern whose start depends on fill, so Ddns(1) and Ddns(2) differ at every
        /// byte and a block taken from the wrong file would show.
        /// </summary>
        private static byte[] Ddns(byte fill)
        {
            byte[] ddns = new byte[2340];
            for (int i = 0; i < ddns.Length; i++)
            {
                ddns[i] = (byte)(fill + i);
            }

            return ddns;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void V10SchedulesSurviveSaveAndLoad(bool hd700)
        {
            string file = Path.Combine(dir, "v10.dat");
            DataFileCtrl ctrl = hd700 ? new DataFileCtrlHd700v10x() : new DataFileCtrlHd600v10x();
            RecProperties rec = hd700 ? new RecPropertiesHd700v10x() : new RecPropertiesHd600v10x();
            SetSchedule(rec, 1);

            // 3000 is the value of NiErr.NIERR_SUCCESS. A v10x file is 25040 bytes long, with FF
            // FE at offsets 4 and 5.
            Assert.Equal(3000, ctrl.Save(rec, file));
            byte[] bytes = File.ReadAllBytes(file);
            Assert.Equal(25040, bytes.Length);
            Assert.Equal(new byte[] { 0xFF, 0xFE }, new[] { bytes[4], bytes[5] });
            Assert.Equal(hd700 ? 10 : 9, bytes[8]);

            RecProperties back = hd700 ? new RecPropertiesHd700v10x() : new RecPropertiesHd600v10x();
            // Loading into a fresh store of the same class proves that the values came from the
            // file and not from the store.
            Assert.Equal(3000, ctrl.Load(file, back));
            AssertSchedule(back, 1, hd700);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void V22SchedulesAndDdnsSurviveSaveAndLoadAndV10FileStillLoads(bool hd700)
        {
            string file = Path.Combine(dir, "v22.dat");
            string old = Path.Combine(dir, "v10.dat");
            DataFileCtrl ctrl = hd700 ? (DataFileCtrl)new DataFileCtrlHd700v22x() : new DataFileCtrlHd600v22x();
            RecProperties rec = hd700 ? (RecProperties)new RecPropertiesHd700v22x() : new RecPropertiesHd600v22x();
            SetSchedule(rec, 2);
            // The v22x file is 27380 bytes, exactly 2340 more than v10x, which is the size of this
            // DDNS block. Its version bytes are FF FD.
            rec.SetValue((int)GcArrayId.GcArrayDdns, Ddns(7));

            Assert.Equal(3000, ctrl.Save(rec, file));
            byte[] bytes = File.ReadAllBytes(file);
            Assert.Equal(27380, bytes.Length);
            Assert.Equal(new byte[] { 0xFF, 0xFD }, new[] { bytes[4], bytes[5] });

            RecProperties back = hd700 ? (RecProperties)new RecPropertiesHd700v22x() : new RecPropertiesHd600v22x();
            byte[] ddns = null;
            Assert.Equal(3000, ctrl.Load(file, back));
            AssertSchedule(back, 2, hd700);
            Assert.Equal(0, back.GetValue((int)GcArrayId.GcArrayDdns, ref ddns));
            Assert.Equal(Ddns(7), ddns);

            // The same store saved as v10x and loaded by the v22x controller still gives the
            // schedules back. The DDNS read then returns nonzero.
            DataFileCtrl v10 = hd700 ? new DataFileCtrlHd700v10x() : new DataFileCtrlHd600v10x();
            Assert.Equal(3000, v10.Save(rec, old));
            RecProperties fromOld = hd700 ? (RecProperties)new RecPropertiesHd700v22x() : new RecPropertiesHd600v22x();
            Assert.Equal(3000, ctrl.Load(old, fromOld));
            AssertSchedule(fromOld, 2, hd700);
            Assert.NotEqual(0, fromOld.GetValue((int)GcArrayId.GcArrayDdns, ref ddns));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void MergeTakesCopySchedulesOrDdnsByFlagKeepsTheBaseModelAndRefusesABadFile(bool hd700)
        {
            string baseFile = Path.Combine(dir, "base.dat");
            string copyFile = Path.Combine(dir, "copy.dat");
            string newFile = Path.Combine(dir, "new.dat");
            // Merge is reached through DataFileCtrlHd600, which both v22x controllers can be cast
            // to.
            DataFileCtrlHd600 ctrl = hd700 ? (DataFileCtrlHd600)new DataFileCtrlHd700v22x() : new DataFileCtrlHd600v22x();
            Func<RecProperties> newRec = () => hd700 ? (RecProperties)new RecPropertiesHd700v22x() : new RecPropertiesHd600v22x();
            RecProperties baseRec = newRec();
            RecProperties copyRec = newRec();
            SetSchedule(baseRec, 1);
            SetSchedule(copyRec, 2);
            baseRec.SetValue((int)GcArrayId.GcArrayDdns, Ddns(1));
            copyRec.SetValue((int)GcArrayId.GcArrayDdns, Ddns(2));
            Assert.Equal(3000, ctrl.Save(baseRec, baseFile));
            Assert.Equal(3000, ctrl.Save(copyRec, copyFile));

            RecProperties merged = newRec();
            byte[] ddns = null;
            // SetupSheduleRec takes the schedules from the copy file (seed 2) and keeps the base
            // file's DDNS block. The byte at offset 8 matches the model.
            Assert.Equal(3000, ctrl.Merge(baseFile, copyFile, newFile, (long)DataFileNd400.MergeFlags.SetupSheduleRec));
            Assert.Equal(hd700 ? 10 : 9, File.ReadAllBytes(newFile)[8]);
            Assert.Equal(3000, ctrl.Load(newFile, merged));
            AssertSchedule(merged, 2, hd700);
            merged.GetValue((int)GcArrayId.GcArrayDdns, ref ddns);
            Assert.Equal(Ddns(1), ddns);

            merged = newRec();
            // SetupDDNS does the reverse: it keeps the base file's schedules (seed 1) and takes
            // the copy file's DDNS.
            Assert.Equal(3000, ctrl.Merge(baseFile, copyFile, newFile, (long)DataFileNd400.MergeFlags.SetupDDNS));
            Assert.Equal(hd700 ? 10 : 9, File.ReadAllBytes(newFile)[8]);
            Assert.Equal(3000, ctrl.Load(newFile, merged));
            AssertSchedule(merged, 1, hd700);
            merged.GetValue((int)GcArrayId.GcArrayDdns, ref ddns);
            Assert.Equal(Ddns(2), ddns);

            // newFile is deleted first, so its absence after the failed Merge shows that nothing
            // was written. Changing the copy file's version byte makes Merge return 3024.
            File.Delete(newFile);
            byte[] bytes = File.ReadAllBytes(copyFile);
            bytes[5] = 0xFC;
            File.WriteAllBytes(copyFile, bytes);
            Assert.Equal(3024, ctrl.Merge(baseFile, copyFile, newFile, (long)DataFileNd400.MergeFlags.SetupSheduleRec));
            Assert.False(File.Exists(newFile));
        }

        [Fact]
        public void HdLoadRefusesWrongVersionFirstThenWrongSizeAndBadScheduleValue()
        {
            string file = Path.Combine(dir, "bad.dat");
            DataFileCtrl ctrl = new DataFileCtrlHd600v10x();
            Assert.Equal(3000, ctrl.Save(new RecPropertiesHd600v10x(), file));
            byte[] good = File.ReadAllBytes(file);

            // An empty file gives 3024. A wrong version byte gives 3024 at the right size and
            // again after the file is cut short, so the version is checked before the size.
            File.WriteAllBytes(file, new byte[0]);
            Assert.Equal(3024, ctrl.Load(file, new RecPropertiesHd600v10x()));

            byte[] bytes = (byte[])good.Clone();
            bytes[5] = 0xFD;
            File.WriteAllBytes(file, bytes);
            Assert.Equal(3024, ctrl.Load(file, new RecPropertiesHd600v10x()));
            Array.Resize(ref bytes, 25039);
            File.WriteAllBytes(file, bytes);
            Assert.Equal(3024, ctrl.Load(file, new RecPropertiesHd600v10x()));

            // The right version with one byte missing gives 3022.
            bytes = (byte[])good.Clone();
            Array.Resize(ref bytes, 25039);
            File.WriteAllBytes(file, bytes);
            Assert.Equal(3022, ctrl.Load(file, new RecPropertiesHd600v10x()));

            // An out-of-range schedule resolution fails with its own error code, not a size or
            // version code.
            bytes = (byte[])good.Clone();
            bytes[18] = 9; // resolution of schedule 0
            File.WriteAllBytes(file, bytes);
            Assert.Equal(EnAcErrorCode.DF_ERR_SCHED_CAM_RESOLUTION, ctrl.Load(file, new RecPropertiesHd600v10x()));
        }

        [Fact]
        public void Nd400LoadAcceptsV10FileAndRefusesWrongVersionFirstThenWrongSize()
        {
            string file = Path.Combine(dir, "nd.dat");
            DataFileCtrl ctrl = new DataFileNd4V10x();
            // A zero-filled file of 93288 bytes that contains only the FF FE version bytes loads
            // successfully.
            byte[] bytes = new byte[93288];
            bytes[4] = 0xFF;
            bytes[5] = 0xFE;
            File.WriteAllBytes(file, bytes);
            Assert.Equal(3000, ctrl.Load(file, new RecPropertiesNd4V56x()));

            // Same check order as the Hd case: a wrong version gives 3024 at either size, and only
            // after FF FE is restored does the short file give 3022.
            bytes[5] = 0xFD;
            File.WriteAllBytes(file, bytes);
            Assert.Equal(3024, ctrl.Load(file, new RecPropertiesNd4V56x()));
            Array.Resize(ref bytes, 93287);
            File.WriteAllBytes(file, bytes);
            Assert.Equal(3024, ctrl.Load(file, new RecPropertiesNd4V56x()));

            bytes[5] = 0xFE;
            File.WriteAllBytes(file, bytes);
            Assert.Equal(3022, ctrl.Load(file, new RecPropertiesNd4V56x()));
        }
    }
}
