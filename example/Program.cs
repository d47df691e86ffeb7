/*
 * Builds a settings set for the NX100 v4.3 setup file and saves it with DataFileNx10v43x. It then
 * loads the file into a fresh RecProperties, reads three values back, and prints them. Last, it
 * loads the same file as CSV records and prints up to the final five name/value pairs. The file
 * path is the first argument, or Setup.dat in the temp folder.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO.Example
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Lorvolin.Bus.AdminConsole.AcDocument;

    /// <summary>
    /// NX100 v4.3 のセットアップファイルを書き、読み戻し、CSV レコードを表示する例
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string file = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "Setup.dat");

            // v1.0 の設定(機種 NX100 = 19、市外局番、保留音 URL)と v4.3 で追加された設定
            RecProperties settings = new RecProperties();
            settings.SetValue(RecIndex.REC8004_No, 19);
            settings.SetValue(RecIndex.REC10000_SCNo, 3);
            // The value is stored under index 0, so it must be read back with the indexed GetValue
            // overload; a non-indexed read looks up a different key tuple and misses.
            settings.SetValue(RecIndex.REC10099_HoldMusicUrl, 0, "http://example/hold.wav");
            // A raw integer key is stored just like the named RecIndex keys, because RecProperties
            // keys on the int alone.
            settings.SetValue(1031, 1);

            DataFileNx10v43x nx100 = new DataFileNx10v43x();
            Console.WriteLine("Save: {0} -> {1}", file, nx100.Save(settings, file));

            RecProperties loaded = new RecProperties();
            Console.WriteLine("Load: {0}", nx100.Load(file, loaded));
            // The results of GetValue are not checked; a missing value leaves 0 in value or an
            // empty string in text.
            int value = 0;
            string text = null;
            loaded.GetValue(RecIndex.REC10000_SCNo, ref value);
            Console.WriteLine("  REC10000_SCNo = {0}", value);
            loaded.GetValue(RecIndex.REC10099_HoldMusicUrl, 0, ref text);
            Console.WriteLine("  REC10099_HoldMusicUrl[0] = {0}", text);
            loaded.GetValue(1031, ref value);
            Console.WriteLine("  1031 (v4.3) = {0}", value);

            List<RecStructData> records = new List<RecStructData>();
            Console.WriteLine("LoadCsv: {0}, {1} records", nx100.LoadCsv(file, ref records), records.Count);
            // This takes the last five records, or fewer. With 12 records it starts at 7 and takes
            // 5 (7..11); with 3 it starts at 0 and takes 3; with none the range is empty.
            foreach (RecStructData record in records.GetRange(Math.Max(0, records.Count - 5), Math.Min(5, records.Count)))
            {
                Console.WriteLine("  {0} = {1}", record.Name, record.Value);
            }

            return 0;
        }
    }
}
