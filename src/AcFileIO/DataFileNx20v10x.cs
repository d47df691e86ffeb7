/*
 * Reads a fixed-layout binary setup image of 119452 bytes into RecProperties entries for the UI,
 * and checks or stamps such images, by overriding hooks of the DataFileNx200 base class. LoadBinNx
 * first compares a stored 16-bit checksum with one computed over the leading 119448 bytes. Only
 * when they match does it copy each field, read at a hard-coded byte offset, into propRec under
 * its RecKey and index. ValidSetupFileBin and ValidSetupFileBinCsv accept or reject a buffer by
 * its version word at offset 4 and its length, and the CSV path also checks the model byte at
 * offset 8. SetupVerBin writes the version word and a derived word into the header. The offsets,
 * the checksum position and the size literals all describe one layout, so a change to one must be
 * matched in the others.
 */
using System;
using System.Windows.Forms;
using System.IO;

using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcDocument;


namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// nx20v10x用setupファイルの処理サブクラス（バイナリ、CSV）
	/// </summary>
	public partial class DataFileNx20v10x : DataFileNx200
	{
		#region ////// データ変換関連処理（バイナリ）

		/// <summary>
		/// バイナリデータ(nx200用）からUI表示データ(RecProperties)に変換する。
		/// </summary>
		/// <param name="pDat">バイナリデータ</param> 
		/// <param name="nFileSize">ファイルサイズ</param> 
		/// <param name="propRec">表示データ</param> 
		/// <returns>戻り値 3000:正常に読込完了 3023:チェックサムエラー</returns>
		protected unsafe override int LoadBinNx(
			void* pDat, 
			int nFileSize, 
			RecProperties propRec
			)
		{
			#region Checksum
			// The sum covers bytes 0 to 119447, and the stored value sits in the two bytes right
			// after, at 119448 and 119449, so the checksum word is not part of its own sum. Every
			// read in this method uses a fixed offset and none is checked against nFileSize, so
			// the caller must pass a buffer of at least 119450 bytes. On a mismatch nothing is
			// written to propRec and 3023 is returned.
			ushort	iSum		= SETUP_SumValue((byte*)pDat, 119448u);
			// The stored checksum is read through a ushort pointer in the host's byte order and
			// compared to SETUP_SumValue's result as a plain 16-bit value.
			ushort	iFileSum	= *(ushort*)((byte*)pDat + 119448);
			if (iSum != iFileSum) {
				// Both sums are logged as four hex digits so a mismatch can be read off the log.
				AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]",
					76, iSum, iFileSum));
				return	3023;
			}
			#endregion
			// Header bytes 8 to 11 each hold one time component and are passed on as raw byte
			// values without an int cast. The millisecond value two lines down is instead a 16-bit
			// word at offset 6.
			propRec.SetValue(RecKey.MonitorBaseDateHour	,	*((byte*)pDat + 8));
			propRec.SetValue(RecKey.MonitorBaseDateMinute,	*((byte*)pDat + 9));
			propRec.SetValue(RecKey.MonitorBaseDateSecond,	*((byte*)pDat + 10));
			propRec.SetValue(RecKey.MonitorBaseDateWDay	,	*((byte*)pDat + 11));
			propRec.SetValue(RecKey.MonitorBaseDate_msec,	*(ushort*)((byte*)pDat + 6));
			/////////////////////////////////////////////////////////////////////////
			propRec.SetValue(RecKey.MonitorBaseDeltaDate,	(int)*((byte*)pDat + 12));
			// From here each single byte is widened to int before SetValue; bytes 13 to 15 between
			// the delta date and delta time are not read.
			propRec.SetValue(RecKey.MonitorBaseDeltaTime,	(int)*((byte*)pDat + 16));
			propRec.SetValue(RecKey.MonitorBaseThreshold,	(int)*((byte*)pDat + 17));
			propRec.SetValue(RecKey.MonitorBaseOffset	,	(int)*((byte*)pDat + 18));
			propRec.SetValue(RecKey.MonitorBaseReference,	(int)*((byte*)pDat + 19));
			propRec.SetValue(RecKey.MonitorBaseDelayTime,	(int)*((byte*)pDat + 20));
			// The 16-bit words from offset 24 to 46 are not stored in key order. PixCycle0 is at
			// 24, but PixCycle1 and PixCycle2 are at 32 and 34, and PixElpOrg2 at 26 comes before
			// PixElpOrg0 at 28. The frame and elapsed times at 38 to 46 are shuffled the same way.
			// Keep each key tied to its offset, not to its place in this list.
			propRec.SetValue(RecKey.MonitorBasePixCycle0,	(int)*(ushort*)((byte*)pDat + 24));
			propRec.SetValue(RecKey.MonitorBasePixCycle1,	(int)*(ushort*)((byte*)pDat + 32));
			propRec.SetValue(RecKey.MonitorBasePixCycle2,	(int)*(ushort*)((byte*)pDat + 34));
			propRec.SetValue(RecKey.MonitorBasePixElpOrg0,	(int)*(ushort*)((byte*)pDat + 28));
			propRec.SetValue(RecKey.MonitorBasePixElpOrg1,	(int)*(ushort*)((byte*)pDat + 30));
			propRec.SetValue(RecKey.MonitorBasePixElpOrg2,	(int)*(ushort*)((byte*)pDat + 26));
			propRec.SetValue(RecKey.MonitorBase_pol      ,	(int)*(ushort*)((byte*)pDat + 36));
			propRec.SetValue(RecKey.MonitorBaseFrameTime0,	(int)*(ushort*)((byte*)pDat + 44));
			propRec.SetValue(RecKey.MonitorBaseFrameTime1,	(int)*(ushort*)((byte*)pDat + 46));
			propRec.SetValue(RecKey.MonitorBaseElapsedTim0,	(int)*(ushort*)((byte*)pDat + 40));
			propRec.SetValue(RecKey.MonitorBaseElapsedTim1,	(int)*(ushort*)((byte*)pDat + 42));
			propRec.SetValue(RecKey.MonitorBaseElapsedTim2,	(int)*(ushort*)((byte*)pDat + 38));
			propRec.SetValue(RecKey.MonitorBase_alm      ,	(int)*(ushort*)((byte*)pDat + 48));
			propRec.SetValue(RecKey.MonitorBase_Vehicle  ,	(int)*(ushort*)((byte*)pDat + 50));
			propRec.SetValue(RecKey.MonitorBaseSatellite ,	(int)*(ushort*)((byte*)pDat + 52));
			propRec.SetValue(RecKey.MonitorBase_all      ,	(int)*(ushort*)((byte*)pDat + 54));
			propRec.SetValue(RecKey.MonitorBase_num      ,	(int)*(ushort*)((byte*)pDat + 56));
			propRec.SetValue(RecKey.MonitorBase_sta      ,	(int)*(ushort*)((byte*)pDat + 58));
			propRec.SetValue(RecKey.MonitorBase_rev      ,	(int)*(ushort*)((byte*)pDat + 60));
			// data1 to data5 are five consecutive 16-bit words, at offsets 62 to 71.
			propRec.SetValue(RecKey.MonitorBase_data1    ,	(int)*(ushort*)((byte*)pDat + 62));
			propRec.SetValue(RecKey.MonitorBase_data2    ,	(int)*(ushort*)((byte*)pDat + 64));
			propRec.SetValue(RecKey.MonitorBase_data3    ,	(int)*(ushort*)((byte*)pDat + 66));
			propRec.SetValue(RecKey.MonitorBase_data4    ,	(int)*(ushort*)((byte*)pDat + 68));
			propRec.SetValue(RecKey.MonitorBase_data5    ,	(int)*(ushort*)((byte*)pDat + 70));
			/////////////////////////////////////////////////////////////////////////
			propRec.SetValue(RecKey.ModeOfSatellite		,	(int)*((byte*)pDat + 72));
			propRec.SetValue(RecKey.ModeOfVehicle		,	(int)*((byte*)pDat + 73));
			// Bytes 74 to 79 are not read; the detector values start at 80.
			propRec.SetValue(RecKey.DetProTemp			,	(int)*((byte*)pDat + 80));
			propRec.SetValue(RecKey.DetProCount			,	(int)*((byte*)pDat + 81));
			propRec.SetValue(RecKey.MonitorBaseAdjust	,	(int)*((byte*)pDat + 82));
			/////////////////////////////////////////////////////////////////////////
			for(int ii=0; ii<192; ii++) {
				// The 192 input records are 376 bytes apart, and ptr points one byte into each
				// one, so Input_NOC at ptr - 1 is the record's first byte. For ii = 1, ptr is 86 +
				// 376 = 462 and NOC is read from 461. For ii = 191, ptr is 86 + 71816 = 71902, and
				// the record's last string, EapProfile, ends at ptr + 370, byte 72272.
				void*	ptr	= (byte*)pDat + 86 + 0 + ii * 376;
				propRec.SetValue(RecKey.Input_NOC				, ii, (int)*((byte*)ptr - 1));
				propRec.SetValue(RecKey.Input_NOG				, ii, (int)*((byte*)ptr + 0));
				propRec.SetValue(RecKey.Input_TimeUnit			, ii, (int)*((byte*)ptr + 1));
				// Remarks is handed to GetStringUtf8 as a 33-byte field at ptr + 2, so it spans
				// ptr + 2 to ptr + 34, and the byte at ptr + 35 right after it is the time-stamp
				// flag.
				string	txtRemarks	= GetStringUtf8((byte*)ptr +  2, 33);	propRec.SetValue(RecKey.Input_Remarks			, ii, txtRemarks);
				propRec.SetValue(RecKey.Input_isExtTimeStampField, ii, (int)*((byte*)ptr + 35));
				propRec.SetValue(RecKey.Input_ladHoldTime		, ii, (int)*(ushort*)((byte*)ptr + 36));
				// The 256-byte CustomEapProfile field covers ptr + 38 to ptr + 293. It ends right
				// before the six raw bytes of Input_SSID_2nd at ptr + 294.
				string	CustomEapProfile = GetStringUtf8((byte*)ptr + 38, 256);	propRec.SetValue(RecKey.Input_CustomEapProfile	, ii, CustomEapProfile);
				byte[]	mac_SSID		= new byte[6];
				// Only the assignment is the loop body. The SetValue written on the next line
				// follows the loop's semicolon, so it runs once per record, after all six bytes
				// are copied. It receives a 6-byte array that is newly allocated for each record.
				for(int jj=0; jj<mac_SSID.GetLength(0); jj++)
					mac_SSID[jj]	= *((byte*)ptr + 294 + jj);	propRec.SetValue(RecKey.Input_SSID_2nd			, ii, mac_SSID);
				// This 16-bit word at ptr + 300 comes after the six bytes end at ptr + 299. The
				// two strings that follow are 33-byte fields at ptr + 302 and ptr + 338, which
				// leaves ptr + 335 to ptr + 337 unread.
				propRec.SetValue(RecKey.Input_wirelessflozen	, ii, (int)*(ushort*)((byte*)ptr + 300));
				string	WLAN_SSID		= GetStringUtf8((byte*)ptr + 302, 33);	propRec.SetValue(RecKey.Input_WLAN_SSID			, ii, WLAN_SSID);
				string	EpaProfile		= GetStringUtf8((byte*)ptr + 338, 33);	propRec.SetValue(RecKey.Input_EapProfile		, ii, EpaProfile);
			}
			/////////////////////////////////////////////////////////////////////////
			for(int label=0; label<32; label++) {
				// There are 32 status bytes, one per label index, at 72276 to 72307.
				propRec.SetValue(RecKey.delimiter_sts, label, (int)(*((byte*)pDat + 72276 + label)));
			}
			/////////////////////////////////////////////////////////////////////////
			for(int label=0; label<32; label++) {
				// The pairs of bytes are 4 bytes apart, and ptr points one byte past each pair's
				// start. So num1 comes from 72308 + label * 4 and num2 from the byte after it;
				// label 31 reads 72432 and 72433.
				void*	ptr	= (byte*)pDat + 72309 + 0 + label * 4;	// Padding(1)
				propRec.SetValue(RecKey.delimiter_num1, label, (int)*((byte*)ptr - 1));
				propRec.SetValue(RecKey.delimiter_num2, label, (int)*((byte*)ptr + 0));
			}
			/////////////////////////////////////////////////////////////////////////
			for(int Line=0; Line<2; Line++) {
				// The two line blocks are 52 bytes apart. The count byte sits 4 bytes before ptr,
				// and every other field is a 16-bit word indexed through (ushort*)ptr, so index k
				// means bytes ptr + 2k and ptr + 2k + 1. For Line = 1, ptr is 72492, the count
				// byte is 72488 and Line_add (index 23) is the word at 72538.
				void*	ptr	= (byte*)pDat + 72440 + 0 + Line * 52;	// Padding(4)
				propRec.SetValue(RecKey.LineProperty_num		, Line, (int)*((byte*)ptr - 4));
				// The word indexes are not in key order. name is word 0, p_data3 is word 1,
				// p_data1 and p_data2 are words 2 and 3, and p_sta and p_rev are words 4 and 5.
				// The second group has sta at 6, data3 at 7, data1 and data2 at 8 and 9, rev at 10
				// and nic at 11.
				propRec.SetValue(RecKey.Line_name				, Line, (int)*((ushort*)ptr + 0));
				propRec.SetValue(RecKey.Line_p_sta				, Line, (int)*((ushort*)ptr + 4));
				propRec.SetValue(RecKey.Line_p_rev				, Line, (int)*((ushort*)ptr + 5));
				propRec.SetValue(RecKey.Line_p_data1			, Line, (int)*((ushort*)ptr + 2));
				propRec.SetValue(RecKey.Line_p_data2			, Line, (int)*((ushort*)ptr + 3));
				propRec.SetValue(RecKey.Line_p_data3			, Line, (int)*((ushort*)ptr + 1));
				propRec.SetValue(RecKey.Line_sta				, Line, (int)*((ushort*)ptr + 6));
				propRec.SetValue(RecKey.Line_rev				, Line, (int)*((ushort*)ptr + 10));
				propRec.SetValue(RecKey.Line_nic				, Line, (int)*((ushort*)ptr + 11));
				propRec.SetValue(RecKey.Line_data1				, Line, (int)*((ushort*)ptr + 8));
				propRec.SetValue(RecKey.Line_data2				, Line, (int)*((ushort*)ptr + 9));
				propRec.SetValue(RecKey.Line_data3				, Line, (int)*((ushort*)ptr + 7));
				propRec.SetValue(RecKey.Line_emer				, Line, (int)*((ushort*)ptr + 12));
				propRec.SetValue(RecKey.Line_vol				, Line, (int)*((ushort*)ptr + 13));
				propRec.SetValue(RecKey.Line_spi				, Line, (int)*((ushort*)ptr + 14));
				propRec.SetValue(RecKey.Line_sou				, Line, (int)*((ushort*)ptr + 15));
				propRec.SetValue(RecKey.Line_til				, Line, (int)*((ushort*)ptr + 16));
				propRec.SetValue(RecKey.Line_pan				, Line, (int)*((ushort*)ptr + 17));
				propRec.SetValue(RecKey.Line_fav				, Line, (int)*((ushort*)ptr + 18));
				propRec.SetValue(RecKey.Line_tel				, Line, (int)*((ushort*)ptr + 19));
				propRec.SetValue(RecKey.Line_hold				, Line, (int)*((ushort*)ptr + 20));
				propRec.SetValue(RecKey.Line_mikeoff			, Line, (int)*((ushort*)ptr + 21));
				propRec.SetValue(RecKey.Line_callm				, Line, (int)*((ushort*)ptr + 22));
				propRec.SetValue(RecKey.Line_add				, Line, (int)*((ushort*)ptr + 23));
			}
			/////////////////////////////////////////////////////////////////////////
			for(int Number=0; Number<32; Number++) {
				// The 32 map entries are 8 bytes apart, with the entry number byte at ptr - 1 and
				// group as a 16-bit word at ptr + 1 to ptr + 2. For Number = 31, ptr is 72789, so
				// the mode byte is 72793.
				void*	ptr	= (byte*)pDat + 72541 + 0 + Number * 8;	// Padding(1)
				propRec.SetValue(RecKey.FCIDMapTableProperty_num, Number, (int)*((byte*)ptr - 1));
				propRec.SetValue(RecKey.FCIDMap_vvvv			, Number, (int)*((byte*)ptr + 0));
				propRec.SetValue(RecKey.FCIDMap_group			, Number, (int)*(ushort*)((byte*)ptr + 1));
				propRec.SetValue(RecKey.FCIDMap_Station_Number	, Number, (int)*((byte*)ptr + 3));
				propRec.SetValue(RecKey.FCIDMap_Mode			, Number, (int)*((byte*)ptr + 4));
			}
			// The FCID string is a 33-byte field at 72796 to 72828, placed after the map table.
			propRec.SetValue(RecKey.FCIDInfo_FCID				, GetStringUtf8((byte*)pDat + 72796, 33));
			/////////////////////////////////////////////////////////////////////////
			for(int Number=0; Number<7; Number++) {
				// Seven key bytes are read, at 72832 to 72838.
				propRec.SetValue(RecKey.CIDCTable_key			, Number, (int)*((byte*)pDat + 72832 + Number));
			}
			for(int Number=0; Number<6; Number++) {
				// The six control records are 16 bytes apart, with Target at ptr - 1, so record 0
				// starts at 72840. Bytes ptr + 4 to ptr + 6, ptr + 9, ptr + 10 and ptr + 13 onward
				// are not read.
				void*	ptr	= (byte*)pDat + 72841 + 0 + Number * 16;
				propRec.SetValue(RecKey.CIDControl_Target		, Number, (int)*((byte*)ptr - 1));
				propRec.SetValue(RecKey.CIDControl_Option		, Number, (int)*((byte*)ptr + 0));
				propRec.SetValue(RecKey.CIDControl_Data_xx		, Number, (int)*((byte*)ptr + 1));
				propRec.SetValue(RecKey.CIDControl_Data_yy		, Number, (int)*((byte*)ptr + 2));
				propRec.SetValue(RecKey.CIDControl_line			, Number, (int)*((byte*)ptr + 3));
				propRec.SetValue(RecKey.CIDControl_wl_wait		, Number, (int)*((byte*)ptr + 7));
				propRec.SetValue(RecKey.CIDControl_wl_ign		, Number, (int)*((byte*)ptr + 8));
				propRec.SetValue(RecKey.CIDControl_Parkdis		, Number, (int)*((byte*)ptr + 11));
				propRec.SetValue(RecKey.CIDControl_Medial		, Number, (int)*((byte*)ptr + 12));
			}
			for(int Number=0; Number<16; Number++) {
				// The sixteen monitor blocks are 204 bytes apart. Each has seven key bytes from
				// ptr - 8 to ptr - 2, then Kind at ptr and Count at ptr + 1. Then come 2 x 6 input
				// records of 16 bytes, laid out like the CIDControl records, with input pointing
				// one byte into each record.
				void*	ptr	= (byte*)pDat + 72944 + 0 + Number * 204;
				for(int key=0; key<7; key++) {
					propRec.SetValue(RecKey.CIDMonitorBase_key			, Number, key, (int)*((byte*)ptr - 8 + key));
				}
				propRec.SetValue(RecKey.CIDMonitorBase_Kind				, Number, (int)*((byte*)ptr + 0));
				propRec.SetValue(RecKey.CIDMonitorBase_Count			, Number, (int)*((byte*)ptr + 1));
				for(int port=0; port<2; port++) {
					for(int group=0; group<6; group++) {
						// The input records are flattened port-major, as port * 6 + group. For
						// Number = 1, port = 1 and group = 2, the index is 8, ptr is 73148, input
						// is 73148 + 5 + 128 = 73281, and Target is read from 73280. The last
						// record (index 11) begins at ptr + 180, and its Medial byte is ptr + 193,
						// inside the 204-byte block.
						void*	input	= (byte*)ptr + 5 + (port * 6 + group) * 16;
						propRec.SetValue(RecKey.CIDMonitorBase_Target		, Number, port, group, (int)*((byte*)input - 1));
						propRec.SetValue(RecKey.CIDMonitorBase_Option		, Number, port, group, (int)*((byte*)input + 0));
						propRec.SetValue(RecKey.CIDMonitorBase_Data_xx		, Number, port, group, (int)*((byte*)input + 1));
						propRec.SetValue(RecKey.CIDMonitorBase_Data_yy		, Number, port, group, (int)*((byte*)input + 2));
						propRec.SetValue(RecKey.CIDMonitorBase_line			, Number, port, group, (int)*((byte*)input + 3));
						propRec.SetValue(RecKey.CIDMonitorBase_wl_wait		, Number, port, group, (int)*((byte*)input + 7));
						propRec.SetValue(RecKey.CIDMonitorBase_wl_ign		, Number, port, group, (int)*((byte*)input + 8));
						propRec.SetValue(RecKey.CIDMonitorBase_Parkdis		, Number, port, group, (int)*((byte*)input + 11));
						propRec.SetValue(RecKey.CIDMonitorBase_Medial		, Number, port, group, (int)*((byte*)input + 12));
					}
				}
			}
			//「裏面MODIFY内容」その３
			propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_ep_cyc, (int)*((ushort*)((byte*)pDat + 76200) + 0));	// unsigned short gecg_ep_cyc;
			// ep_cyc is the 16-bit word at 76200 and 76201, so ep_rat and the beep timing byte
			// follow at 76202 and 76203.
			propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_ep_rat, (int)*((byte*)pDat + 76200 + 2));			// unsigned char gecg_ep_rat;
			propRec.SetValue(RecKey.Input_beep_output_timing,	 (int)*((byte*)pDat + 76200 + 3));				// Beep出力タイミング
			////////////////////////////////////////////////////////////
			for(int row=0; row<32; row++) {
				// The 32 rows are 12 bytes apart. AttributeId is read through (ushort*)ptr - 1,
				// which steps back one 16-bit word, that is 2 bytes, so row 0's id is at 76204 and
				// 76205 and row 31's is at 76576.
				void*	ptr	= (byte*)pDat + 76206 + 0 + row * 12;
				propRec.SetValue(RecKey.Input_AttributeId	, row,					(int)*((ushort*)ptr - 1));	// unsigned short AttributeId;
				propRec.SetValue(RecKey.Input_PayloadType	, row,					(int)*((byte*)ptr + 0));	// unsigned char PayloadType;
				propRec.SetValue(RecKey.Input_ecgType		, row,					(int)*((byte*)ptr + 1));	// unsigned char ecgType;
				propRec.SetValue(RecKey.Input_threshold_type, row,					(int)*((byte*)ptr + 2));	// unsigned char threshold_type;
				propRec.SetValue(RecKey.Input_threshold_value, row,					(int)*((byte*)ptr + 3));	// unsigned char threshold_value;
				propRec.SetValue(RecKey.Input_use_flag		, row,					(int)*((byte*)ptr + 4));	// unsigned char use_flag;
				propRec.SetValue(RecKey.Input_priority		, row,					(int)*((byte*)ptr + 5));	// unsigned char priority;
				// Adding 0 or 1 to the ushort pointer at ptr + 6 selects bytes ptr + 6 and ptr +
				// 8, so the set and reset times are adjacent words.
				propRec.SetValue(RecKey.Input_led_set_time	, row,					(int)*((ushort*)((byte*)ptr + 6) + 0));	// unsigned short led_set_time;
				propRec.SetValue(RecKey.Input_led_reset_time, row,					(int)*((ushort*)((byte*)ptr + 6) + 1));	// unsigned short led_reset_time;
			}
			///////////////////////////////////////////////////////////////////////////////
			void*	pSmartphoneApStaus	= (byte*)pDat + 76588;
			for(int ii=0; ii<32; ii++) {
				// The 32 status bytes at 76588 to 76619 are read through the named base pointer
				// above rather than directly from pDat.
				propRec.SetValue(RecKey.Input_SmartphoneApStatus, ii, (int)*((byte*)pSmartphoneApStaus + ii));	// unsigned char SmartphoneApStatus[32];
			}
			///////////////
			propRec.SetValue(RecKey.Input_Sensitivity,						(int)*((byte*)pDat + 76620));			// unsigned char gLedControl[dANALOG_SENSOR_KIND];
			// The sensitivity and recorder values are single bytes at 76620 to 76625; 76626 and
			// 76627 are not read.
			propRec.SetValue(RecKey.Input_RecorderTemperatureCompensation,	(int)*((byte*)pDat + 76621));			// unsigned char gecg_rec_temp;
			propRec.SetValue(RecKey.Input_RecorderFrq3V,					(int)*((byte*)pDat + 76622));			// unsigned char gecg_rec_frq;
			propRec.SetValue(RecKey.Input_RecorderFrq5V,					(int)*((byte*)pDat + 76623));			// unsigned char gecg_rec_frq5v
			propRec.SetValue(RecKey.Input_RecorderCompare12V,				(int)*((byte*)pDat + 76624));			// unsigned char gecg_rec_comp;
			propRec.SetValue(RecKey.Input_smapho_log,						(int)*((byte*)pDat + 76625));			//unsigned char an_smapho_log;
			for(int ii=0; ii<4; ii++) {
				// There are four retention bytes, at 76628 to 76631, one per index.
				propRec.SetValue(RecKey.delimiterRetentionTime, ii,			(int)*((byte*)pDat + 76628 + ii));
			}
			propRec.SetValue(RecKey.Input_P_LINK_LAMP_ON,	(int)*((byte*)pDat + 76632));							// byte P_LINK_LAMP_ON;
			propRec.SetValue(RecKey.Input_tm_p_link_mode,	(int)*((byte*)pDat + 76633));							// tm_p_link_mode
			for(int ii=0; ii<32; ii++) {
				// The 32 link records are 132 bytes apart. Output is the byte before pData and
				// OnOff is at pData. Then 32 slots of 4 bytes start at pData + 3, each holding a
				// mode byte and a 16-bit line mask at slot + 2. Slot 31's mask ends at pData +
				// 130, so the next record's Output at pData + 131 follows directly.
				void*	pData	= (byte*)pDat + 76637 + ii * 132;
				propRec.SetValue(RecKey.Input_TmLink_Output,				ii						,(int)*((byte*)pData - 1));		//byte Output;
				propRec.SetValue(RecKey.Input_TmLink_OnOff,					ii						,(int)*((byte*)pData + 0));		//byte TmLink_OnOff;
				for(int jj=0; jj<32; jj++) {
					propRec.SetValue(RecKey.Input_TmLink_RlMode,			ii, jj					,(int)*((byte*)pData + 3 + jj * 4));			//unsigned char TmLink_TmBase_RlMode;
					propRec.SetValue(RecKey.Input_TmLink_LineMask,			ii, jj					,(int)*(ushort*)((byte*)pData + 5 + jj * 4));	//unsigned short TmLink_TmBase_Line;
				}
			}
			///////////////
			propRec.SetValue(RecKey.Input_OMT_number_of_valid_data,		*((byte*)pDat + 80860));					//	unsigned char OMT_number_of_valid_data;
			propRec.SetValue(RecKey.Input_OMT_command_operation,		*((byte*)pDat + 80861));					//	unsigned char OMT_command_operation;
			// These records have the same 132-byte shape as the link table above but are addressed
			// straight from pDat. Record ii starts with the output number at 80864 + ii * 132,
			// followed by the order byte. Port slot jj holds a type byte at 80868 + ii * 132 + jj
			// * 4 and a data word two bytes later.
			for(int ii=0; ii<32; ii++) {
				propRec.SetValue(RecKey.Input_OMT_Item_Master_output_no,									ii, (int)*((byte*)pDat + 80865 - 1 + ii * 132));
				propRec.SetValue(RecKey.Input_OMT_Item_Master_order_data,									ii, (int)*((byte*)pDat + 80865 + 0 + ii * 132));
				for(int jj=0; jj<32; jj++) {
					propRec.SetValue(RecKey.Input_OMT_Item_Master_port_type,				ii, jj, (int)*((byte*)pDat + 80865 + 3 + ii * 132 + jj * 4));
					propRec.SetValue(RecKey.Input_OMT_Item_Master_port_data,				ii, jj, (int)*(ushort*)((byte*)pDat + 80865 + 5 + ii * 132 + jj * 4));	//	unsigned short OMT_Item_Master_port_data[OMT_OUTPUT_QTY][OMT_INPUT_QTY];
				}
			}
			///////////////
			propRec.SetValue(RecKey.Input_LogTo,						*((byte*)pDat + 85088));					// unsigned char LogTo;
			propRec.SetValue(RecKey.Input_SwapFilesystems,				*((byte*)pDat + 85089));					// unsigned char SwapFilesystems;
			// The 128 child-AP records have the same shape and start at 85092. Record 127 starts
			// at 85092 + 16764 = 101856, and its last MAC word ends at 101987, just before the
			// TmFb bytes at 101988.
			for(int ii=0; ii<128; ii++) {
				propRec.SetValue(RecKey.Input_SmartphoneApChildApMacAddress_Index,				ii, (int)*((byte*)pDat + 85093 - 1 + ii * 132));
				propRec.SetValue(RecKey.Input_SmartphoneApChildApMacAddress_SmartphoneApChildApId,	ii, (int)*((byte*)pDat + 85093 + 0 + ii * 132));	// unsigned char SmartphoneApChildApId;
				for(int jj=0; jj<32; jj++) {
					propRec.SetValue(RecKey.Input_SmartphoneApChildApMacAddress_Type,			ii, jj, (int)*((byte*)pDat + 85093 + 3 + ii * 132 + jj * 4));
					propRec.SetValue(RecKey.Input_SmartphoneApChildApMacAddress_MacAddress,			ii, jj, (int)*(ushort*)((byte*)pDat + 85093 + 5 + ii * 132 + jj * 4));
				}
			}
			///////////////
			propRec.SetValue(RecKey.Input_TmFb_Active_TmFb_BasePort_on,		*((byte*)pDat + 101988));					//byte TmFb_BasePort_on;
			propRec.SetValue(RecKey.Input_TmFb_Active_TmFb_Fb_archive,		*((byte*)pDat + 101989));					//byte TmFb_Fb_archive;
			propRec.SetValue(RecKey.Input_TmFb_Active_TmFb_ErrorPolicy,		*((byte*)pDat + 101990));					//byte TmFb_ErrorPolicy;
			for(int ii=0; ii<4; ii++) {
				// Each of the four entries is addressed from 101993 + ii * 4, with the port byte
				// just before pData; every other field is a fixed byte offset from pData.
				void*	pData	= (byte*)pDat + 101993 + 0 + ii * 4;
				propRec.SetValue(RecKey.Input_TmFb_Active_port,				ii									, (int)*((byte*)pData - 1));
				propRec.SetValue(RecKey.Input_TmFb_Active_mode,				ii									, (int)*((byte*)pData + 0));
				propRec.SetValue(RecKey.Input_TmFb_Active_FromSoftwareVer,	ii									, (int)*((byte*)pData + 1));
				propRec.SetValue(RecKey.Input_TmFb_Active_ToSoftwareVer,	ii									, (int)*((byte*)pData + 15));
				propRec.SetValue(RecKey.Input_TmFb_Active_transferCount,	ii									, (int)*((byte*)pData + 16));
			}
            // Enable and locator are single bytes at 102024 and 102025, and the edge value is a
            // 16-bit word at 102026 and 102027.
            propRec.SetValue(RecKey.Input_BodyCondition_Enable, (int)*((byte*)pDat + 102024));									// body condition enable
            propRec.SetValue(RecKey.Input_BodyCondition_Locator, (int)*((byte*)pDat + 102025));									// locator mode
            propRec.SetValue(RecKey.Input_BodyCondition_SpecEdge, (int)*(ushort*)((byte*)pDat + 102026));								// body condition edge
            // CON_OUT and CON_IN are two adjacent 32-byte arrays, at 102028 to 102059 and 102060
            // to 102091, so index ii reads one byte from each.
            for (int ii = 0; ii < 32; ii++)
            {
                propRec.SetValue(RecKey.Input_BodyCondition_CON_OUT, ii, (int)*((byte*)pDat + 102060 - 32 + ii));								// output
                propRec.SetValue(RecKey.Input_BodyCondition_CON_IN, ii, (int)*((byte*)pDat + 102060 + 0 + ii));										// input
            }
            ///////////////
            propRec.SetValue(RecKey.Input_BodyCondition_VoiceSensor, (int)*((byte*)pDat + 102092));								// VoiceSensor
            propRec.SetValue(RecKey.Input_BodyCondition_VoiceType, (int)*((byte*)pDat + 102093 + 0));											// UNMUTE設定
            propRec.SetValue(RecKey.Input_BodyCondition_ADD1, (int)*((byte*)pDat + 102094 + 0));											    // ADD1_Wait設定
            propRec.SetValue(RecKey.Input_BodyCondition_ADD2, (int)*((byte*)pDat + 102095 + 0));										        // ADD2_Wait設定
            // The thirty driver entries are 4 bytes each from 102096. Each uses bytes 0 to 2 and
            // leaves byte 3 unread, so entry 29 reads 102212 to 102214.
            for (int ii = 0; ii < 30; ii++)
            {
                propRec.SetValue(RecKey.Input_DriverTable_TARGET, ii, (int)*((byte*)pDat + 102096 + 0 + ii * 4 + 0));								// TARGET設定
                propRec.SetValue(RecKey.Input_DriverTable_Value, ii, (int)*((byte*)pDat + 102096 + 0 + ii * 4 + 1));								// Value設定
                propRec.SetValue(RecKey.Input_DriverTable_Output, ii, (int)*((byte*)pDat + 102096 + 0 + ii * 4 + 2));
            }
            ///////////////
            propRec.SetValue(RecKey.Input_BodyCondition_LedPattern, (int)*((byte*)pDat + 102216));								// LED パターン表示
            propRec.SetValue(RecKey.Input_BodyCondition_Setting_range, (int)*((byte*)pDat + 102217));							// Setting range
            for (int ii = 0; ii < 32; ii++)
            {
                // These are thirty-two 49-byte strings placed 52 bytes apart; ii = 31 starts at
                // 102220 + 1612 = 103832.
                propRec.SetValue(RecKey.Input_BodyCondition_DatSsid1, ii, GetStringUtf8((byte*)pDat + 102220 + 0 + ii * 52, 49));				// MODEM SSID１
            }
            ///////////////
            propRec.SetValue(RecKey.Input_BodyCondition_Frequency, (int)*((byte*)pDat + 103884));								// Frequency  周波数
            propRec.SetValue(RecKey.Input_BodyCondition_Interval, (int)*((byte*)pDat + 103885));								// Interval  送信間隔
            propRec.SetValue(RecKey.Input_BodyCondition_Driver_Retry, (int)*((byte*)pDat + 103886));							// Driver_Retry リトライ回数
            for (int ii = 0; ii < 32; ii++)
            {
                // Each of the 32 password bytes is stored as its own int entry rather than as a
                // string; DatPwd2 and DatPwd below are handled the same way.
                propRec.SetValue(RecKey.Input_BodyCondition_DatPwd1, ii, (int)*((byte*)pDat + 103888 + 0 + ii));						// MODEM パスワード１
            }
            ///////////////
            propRec.SetValue(RecKey.Input_BodyCondition_GPS_Locator, (int)*((byte*)pDat + 103920));							// GPS_Locator
            propRec.SetValue(RecKey.Input_BodyCondition_GPS_Power_Reset, (int)*((byte*)pDat + 103921));							// GPS_Power_Reset
            propRec.SetValue(RecKey.Input_BodyCondition_GPS_System, (int)*((byte*)pDat + 103922 + 0));										// GPS_System
            propRec.SetValue(RecKey.Input_BodyCondition_GPS_NEMA, (int)*((byte*)pDat + 103923 + 0));											// GPS_NEMA

            for (int ii = 0; ii < 40; ii++)
            {
                // The forty setting bytes at 103928 to 103967 are copied one by one into indexed
                // int entries.
                propRec.SetValue(RecKey.Input_BodyCondition_GPS_Setting, ii, (int)*((byte*)pDat + 103928 + 0 + ii));					// GPS 設定ビット
            }
            ///////////////
            bool DCD_MODE2_E200;
            propRec.SetValue(RecKey.Input_BodyCondition_USB_Keycode, (int)*((byte*)pDat + 103968));							// USB Key Code
            // Only a byte equal to 1 gives true, and 0 or any other value gives false. Every bool
            // field read below uses this same test against a single byte.
            DCD_MODE2_E200 = (1 == *((byte*)pDat + 103969 + 0));  // Num 0x00000000 / Full 0x00000001

            propRec.SetValue(RecKey.Input_BodyCondition_DCD_MODE2_E200, DCD_MODE2_E200);

            propRec.SetValue(RecKey.Input_BodyCondition_Pwd2, (int)*((byte*)pDat + 103972 + 0));									// PWD２
            propRec.SetValue(RecKey.Input_BodyCondition_SelectModem, (int)*((byte*)pDat + 103973 + 0));							// SelectModem
            propRec.SetValue(RecKey.Input_BodyCondition_TimeAlive, (int)*((byte*)pDat + 103974 + 0));								// TimeAlive
            for (int ii = 0; ii < 32; ii++)
            {
                propRec.SetValue(RecKey.Input_BodyCondition_DatPwd2, ii + 0, (int)*((byte*)pDat + 103976 + 0 + ii));					// MODEM パスワード２
            }
            ///////////////
            propRec.SetValue(RecKey.Input_BodyCondition_Default_SSID, (int)*((byte*)pDat + 104008));							// Default_SSID
            propRec.SetValue(RecKey.Input_BodyCondition_Default_Key, (int)*((byte*)pDat + 104009));							// Default_Key
            for (int ii = 0; ii < 32; ii++)
            {
                propRec.SetValue(RecKey.Input_BodyCondition_DatPwd, ii + 0, (int)*((byte*)pDat + 104012 + 0 + ii));					// MODEM パスワード
            }
            ///////////////
            for (int ii = 0; ii < 8; ii++)
            {
                // These are eight 49-byte strings, 52 bytes apart, starting at 104044; the last
                // one starts at 104408.
                propRec.SetValue(RecKey.Input_BodyCondition_DatSsid, ii + 0, GetStringUtf8((byte*)pDat + 104044 + 0 + ii * 52, 49));	// MODEM SSID
            }
            ///////////////
            propRec.SetValue(RecKey.Input_BodyCondition_ModemSearch, (int)*((byte*)pDat + 104460));							// ModemSearch 接続モデム設定
            propRec.SetValue(RecKey.Input_BodyCondition_Multi, (int)*((byte*)pDat + 104461));									// Multi モデム選択
            propRec.SetValue(RecKey.Input_BodyCondition_power, (int)*((byte*)pDat + 104462));									// TL-3510機器設定
            propRec.SetValue(RecKey.Input_BodyCondition_DrNo, (int)*((byte*)pDat + 104468));									// フレーム付加情報０

            bool Position;
            Position = (1 == *((byte*)pDat + 104469 + 0));  // 全角 0x00000000 / 半角 0x00000001

            propRec.SetValue(RecKey.Input_BodyCondition_Position, Position);

            propRec.SetValue(RecKey.Input_BodyCondition_Timer, (int)*((byte*)pDat + 104470));							// 測位処理待機時間
            propRec.SetValue(RecKey.Input_BodyCondition_Timer2, (int)*((byte*)pDat + 104471));
            propRec.SetValue(RecKey.Input_BodyCondition_Num, (int)*(ushort*)((byte*)pDat + 104472));							// 測位結果代入回数
            propRec.SetValue(RecKey.Input_BodyCondition_Num2, (int)*(ushort*)((byte*)pDat + 104474));

            byte[] wk_ip01_04 = new byte[4];
            byte[] wk_ip05_08 = new byte[4];
            byte[] wk_ip09_12 = new byte[4];
            // There are three destination entries. With base = 104492 + ii * 16, the address bytes
            // sit below base, at base - 12 to base - 9, base - 8 to base - 5 and base - 4 to base
            // - 1. For ii = 0 that is 104480 to 104491, and the flag and port bytes are 104492 and
            // 104493.
            for (int ii = 0; ii < 3; ii++)
            {
                for (int jj = 0; jj < 4; jj++)
                {
                    wk_ip01_04[jj] = *((byte*)pDat + 104492 + 0 + ii * 16 + jj - 8 - 4);						// 宛先IP01-04
                    wk_ip05_08[jj] = *((byte*)pDat + 104492 + 0 + ii * 16 + jj - 8 + 0);						// 宛先IP05-08
                    wk_ip09_12[jj] = *((byte*)pDat + 104492 + 0 + ii * 16 + jj - 8 + 4);						// 宛先IP09-12
                }
                propRec.SetValue(RecKey.Input_BodyCondition_IP01_04, ii + 0, wk_ip01_04);
                propRec.SetValue(RecKey.Input_BodyCondition_IP05_08, ii + 0, wk_ip05_08);
                propRec.SetValue(RecKey.Input_BodyCondition_IP09_12, ii + 0, wk_ip09_12);
                bool Destination;
                Destination = (1 == *((byte*)pDat + 104492 + 0 + ii * 16 + 0));		// 第２宛先設定（0ウチ／1ユニキャスト)
                propRec.SetValue(RecKey.Input_BodyCondition_Second, ii + 0, Destination);
                propRec.SetValue(RecKey.Input_BodyCondition_Second_Port, ii + 0, (int)*((byte*)pDat + 104492 + 0 + ii * 16 + 1));
            }
            propRec.SetValue(RecKey.Input_BodyCondition_Out_DAT1, (int)*((byte*)pDat + 104528 + 0));							// 送信設定
            bool NCU;
            NCU = (1 == *((byte*)pDat + 104529 + 0));  // ＯＮＬＩＮＥ 0x00000000 / ＯＦＦＬＩＮＥ 0x00000001
            propRec.SetValue(RecKey.Input_BodyCondition_NCU, NCU);
            propRec.SetValue(RecKey.Input_BodyCondition_Down_N_M, (int)*((byte*)pDat + 104530 + 0));							// Down_N m

            // SSID1 and SSID2 are kept as raw 64-byte arrays, at 104532 to 104595 and 104596 to
            // 104659, and are not decoded as strings. Each key gets its own newly allocated array.
            byte[] ssid1 = new byte[64];
            byte[] ssid2 = new byte[64];
            for (int ii = 0; ii < 64; ii++)
            {
                ssid1[ii] = *((byte*)pDat + 104596 + 0 + ii - 64);													// SSID（1）
                ssid2[ii] = *((byte*)pDat + 104596 + 0 + ii + 0);													// SSID（2）
            }
            propRec.SetValue(RecKey.Input_BodyCondition_SSID1, ssid1);
            propRec.SetValue(RecKey.Input_BodyCondition_SSID2, ssid2);
            propRec.SetValue(RecKey.Input_BodyCondition_SecMethod, (int)*((byte*)pDat + 104660));							// BODY CONDITION 認証方式
            String WInfra;
            // This is a 64-byte field at 104664; the bytes 104661 to 104663 between the method
            // byte and this field are not read.
            WInfra = GetStringUtf8((byte*)pDat + 104664, 64);											// W-INFRAモード E500用ローカルモード認証キー
            propRec.SetValue(RecKey.Input_BodyCondition_WInfra, WInfra);
            String Wpa2;
            Wpa2 = GetStringUtf8((byte*)pDat + 104728, 64);											// パスフレーズ
            propRec.SetValue(RecKey.Input_BodyCondition_Wpa2, Wpa2);
            String UrlBodyCondition;
            UrlBodyCondition = GetStringUtf8((byte*)pDat + 104792, 256);										//URL（BODY CONDITION用）
            propRec.SetValue(RecKey.Input_BodyCondition_UrlBodyCondition, UrlBodyCondition);

            propRec.SetValue(RecKey.Input_p_BusPosType, (int)*((byte*)pDat + 105048));							//端末種別

            String TfPMTMAddr;
            // The three address strings follow each other: 64 bytes at 105052, 64 at 105116, and
            // 256 at 105180 ending at 105435, next to the type byte at 105436.
            TfPMTMAddr =  GetStringUtf8((byte*)pDat + 105052, 64);														//転送先IPアドレス
            propRec.SetValue(RecKey.Input_BodyCondition_TfPMTMAddr, TfPMTMAddr);

            String UrlDrNoConfirm;
            UrlDrNoConfirm = GetStringUtf8((byte*)pDat + 105116, 64);														//URL（PM/TM 乗務員証登録用）
            propRec.SetValue(RecKey.Input_BodyCondition_UrlDrNoConfirm, UrlDrNoConfirm);

            String UrlDrNo;
            UrlDrNo = GetStringUtf8((byte*)pDat + 105180, 256);															//URL（車載IM 乗務員証登録用）
            propRec.SetValue(RecKey.Input_BodyCondition_UrlDrNo, UrlDrNo);

            propRec.SetValue(RecKey.Input_p_EcgAbnormalThreshold_ecgtype1, (int)*((byte*)pDat + 105436));			// unsigned char gecg_abnormal_threshold.ecgtype1;
            bool Fixed1;
            Fixed1 = (1 == *((byte*)pDat + 105437 + 0));  // しきい値種別1：高　0x00000000 / しきい値種別1：低　0x00000001
            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_Fixed1, Fixed1);

            bool Fixed2;
            Fixed2 = (1 == *((byte*)pDat + 105438 + 0));  // しきい値種別2：高　0x00000000 / しきい値種別2：低　0x00000001
            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_Fixed2, Fixed2);

            bool Fixed3;
            Fixed3 = (1 == *((byte*)pDat + 105439 + 0));  // しきい値種別3：高　0x00000000 / しきい値種別3：低　0x00000001	
            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_Fixed3, Fixed3);

            // volt1 is a 16-bit word at 105444; 105440 to 105443 after the last threshold flag are
            // not read.
            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_volt1, (int)*((ushort*)((byte*)pDat + 105444 + 0)));		// unsigned short gecg_abnormal_threshold.volt1;
            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_time1, (int)*((byte*)pDat + 105446 + 0));					// unsigned char gecg_abnormal_threshold.time1;
            String adr1_2;
            // The first two pairs use 512-byte fields. adr1_2 ends at 105963 and adr1_1 starts
            // right after it, at 105964.
            adr1_2 = GetStringUtf8((byte*)pDat + 105452, 512);													// unsigned char adr1_2[URL_SIZE];
            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_adr1_2, adr1_2);

            String adr1_1;
            adr1_1 = GetStringUtf8((byte*)pDat + 105964, 512);													// unsigned char adr1_1[URL_SIZE];
            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_adr1_1, adr1_1);
            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_volt2, (int)*((ushort*)((byte*)pDat + 106476 + 0)));		// unsigned short gecg_abnormal_threshold.volt2;
            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_time2, (int)*((byte*)pDat + 106478 + 0));					// unsigned char gecg_abnormal_threshold.time2;
            String adr2_2;
            adr2_2 = GetStringUtf8((byte*)pDat + 106484, 512);													// unsigned char adr2_2[URL_SIZE];
            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_adr2_2, adr2_2);

            String adr2_1;
            adr2_1 = GetStringUtf8((byte*)pDat + 106996, 512);													// unsigned char adr2_1[URL_SIZE];
            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_adr2_1, adr2_1);
            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_volt3, (int)*((ushort*)((byte*)pDat + 107508 + 0)));		// unsigned short gecg_abnormal_threshold.volt3;
            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_time3, (int)*((byte*)pDat + 107510 + 0));					// unsigned char gecg_abnormal_threshold.time3;
            String adr3_2;
            // Unlike the first two thresholds, the third has only one address, and it is 256 bytes
            // long.
            adr3_2 = GetStringUtf8((byte*)pDat + 107516, 256);													// unsigned char adr3_2[URL_SIZE3];
            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_adr3_2, adr3_2);

            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_volt4, (int)*((ushort*)((byte*)pDat + 107772 + 0)));		// unsigned short gecg_abnormal_threshold.volt4;
            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_time4, (int)*((byte*)pDat + 107774 + 0));					// unsigned char gecg_abnormal_threshold.time4;
            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_status, (int)*((byte*)pDat + 107775 + 0));					// unsigned char gecg_abnormal_threshold.status;
            String em_adr;
            em_adr = GetStringUtf8((byte*)pDat + 107776, 256);													// unsigned char em_adr[URL_SIZE3E_CHECK_TYPE3];
            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_em_adr, em_adr);

            String rcm_adr;
            rcm_adr = GetStringUtf8((byte*)pDat + 108032, 256);													// unsigned char rcm_adr[URL_SIZE3E_CHECK_TYPE3];
            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_rcm_adr, rcm_adr);

            String dr_card_adr;
            // These 33-byte fields at 108288 and 108324 are 36 bytes apart, which leaves three
            // unread bytes between them.
            dr_card_adr = GetStringUtf8((byte*)pDat + 108288, 33);												// unsigned char dr_card_adr[GPS_ID_SIZE3E_CHECK_TYPE3 + 1];
            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_dr_card_adr, dr_card_adr);

            String AConf_adr;
            AConf_adr = GetStringUtf8((byte*)pDat + 108324, 33);												// unsigned char AConf_adr[URL_SIZE3E_CHECK_TYPE3];
            propRec.SetValue(RecKey.Input_BodyCondition_AConf_adr, AConf_adr);

            String BConf_adr;
            BConf_adr = GetStringUtf8((byte*)pDat + 108360, 128);												// unsigned char BConf_adr[URL_SIZE3E_CHECK_TYPE3E_CHECK_TYPE3];
            propRec.SetValue(RecKey.Input_BodyCondition_BConf_adr, BConf_adr);

            for (int ii = 0; ii < 4; ii++)
            {
                String mngurl;
                // The four URL entries are 260 bytes apart. base = 108744 + ii * 260 is the port
                // byte, the 256-byte URL lies just below it, and proto follows it. For ii = 3,
                // base is 109524, the URL spans 109268 to 109523, and proto is 109525.
                mngurl = GetStringUtf8((byte*)pDat + 108744 + 0 + ii * 260 - 256, 256);									// unsigned char mngurl[URLSIZE];
                propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_mngurl, ii + 0, mngurl);
                propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_urlport, ii + 0, (int)*((byte*)pDat + 108744 + 0 + ii * 260 + 0));		//unsigned char urlport;
                propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_proto, ii + 0, (int)*((byte*)pDat + 108744 + 0 + ii * 260 + 1));		//unsigned char proto;
            }
            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_sd_adrs, (int)*((ushort*)((byte*)pDat + 109528 + 0)));		//unsigned short sd_adrs;
            propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_sd_flag, (int)*((byte*)pDat + 109530 + 0));				// unsigned char sd_flag;

            for (int ii = 0; ii < 8; ii++)
            {
                String sd_addr;
                // The eight 256-byte addresses are laid end to end from 109532. The last one ends
                // at 111579, next to the flag byte at 111580.
                sd_addr = GetStringUtf8((byte*)pDat + 109532 + 0 + ii * 256, 256);										//unsigned char sd_addr[URLSIZE];
                propRec.SetValue(RecKey.Input_EcgAbnormalThreshold_sd_addr, ii + 0, sd_addr);
            }
            bool Unnegotiated1;
            Unnegotiated1 = (1 == *((byte*)pDat + 111580 + 0));
            propRec.SetValue(RecKey.Input_BodyCondition_Unnegotiated1, Unnegotiated1);

            String UaConf_adr;
            UaConf_adr = GetStringUtf8((byte*)pDat + 111584, 256);													// unsigned char UaConf_adr[URL_SIZE3E_CHECK_TYPE3];
            propRec.SetValue(RecKey.Input_BodyCondition_UaConf_adr, UaConf_adr);

            String UbConf_adr;
            UbConf_adr = GetStringUtf8((byte*)pDat + 111840, 256);													// unsigned char UbConf_adr[URL_SIZE3E_CHECK_TYPE3];
            propRec.SetValue(RecKey.Input_BodyCondition_UbConf_adr, UbConf_adr);

            String DrCard_adr;
            DrCard_adr = GetStringUtf8((byte*)pDat + 112096, 33);													    //unsigned char DrCard_adr[UDrCardInquiryHttpRequestSizeMax + 1];
            propRec.SetValue(RecKey.Input_BodyCondition_DrCard_adr, DrCard_adr);

            String Unnegotiated2;
            Unnegotiated2 = GetStringUtf8((byte*)pDat + 112132, 256);													//unsigned char Unnegotiated2[256];
            propRec.SetValue(RecKey.Input_BodyCondition_Unnegotiated2, Unnegotiated2);

            String UamConf_adr;
            UamConf_adr = GetStringUtf8((byte*)pDat + 112388, 256);													//unsigned char UamConf_adr[src_id_num][URL_SIZE3E_CHECK_TYPE3];
            propRec.SetValue(RecKey.Input_BodyCondition_UamConf_adr, UamConf_adr);

            String UbmConf_adr;
            UbmConf_adr = GetStringUtf8((byte*)pDat + 112644, 256);													//unsigned char UbmConf_adr[dst_id_num][URL_SIZE3E_CHECK_TYPE3];
            propRec.SetValue(RecKey.Input_BodyCondition_UbmConf_adr, UbmConf_adr);

            String UmDrCard_adr;
            UmDrCard_adr = GetStringUtf8((byte*)pDat + 112900, 256);												//unsigned char UmDrCard_adr[ttl_dst_id_num][UDrCardInquiryHttpRequestSizeMax + 1];
            propRec.SetValue(RecKey.Input_BodyCondition_UmDrCard_adr, UmDrCard_adr);

            String Unnegotiated3;
            Unnegotiated3 = GetStringUtf8((byte*)pDat + 113156, 33);
            propRec.SetValue(RecKey.Input_BodyCondition_Unnegotiated3, Unnegotiated3);

            String Unnegotiated4;
            Unnegotiated4 = GetStringUtf8((byte*)pDat + 113192, 33);											//unsigned char Unnegotiated4[UDrCardInquiryHttpRequestSizeMax + 1];
            propRec.SetValue(RecKey.Input_BodyCondition_Unnegotiated4, Unnegotiated4);

            propRec.SetValue(RecKey.Input_BodyCondition_Frame_type, (int)*((byte*)pDat + 113228));						// frame_type

            String adr_test;
            adr_test = GetStringUtf8((byte*)pDat + 113232, 256);
            propRec.SetValue(RecKey.Input_BodyCondition_adr_test, adr_test);

            propRec.SetValue(RecKey.Input_BusinessCardMode, (int)*((byte*)pDat + 113488));				// BusinessCardMode

            propRec.SetValue(RecKey.Input_BusinessCardTestMode, (int)*((byte*)pDat + 113492));							// BusinessCardTestMode

            propRec.SetValue(RecKey.Input_BusinessCardupdStatus_enable, (int)*((byte*)pDat + 113493));					// BusinessCard updStatus_enable

            propRec.SetValue(RecKey.Input_XmlDaEnable, (int)*((byte*)pDat + 113496));									// XmlDaEnable

            // This is a 16-bit word at 113498, read after the enable byte at 113496; 113497 is not
            // read.
            propRec.SetValue(RecKey.Input_updXmlDataMode, (int)*(ushort*)((byte*)pDat + 113498));
            String UpdServerReportAddress;
            UpdServerReportAddress = GetStringUtf8((byte*)pDat + 113500, 256);							//サーバ送信先アドレス
            propRec.SetValue(RecKey.Input_UpdServerReportAddress, UpdServerReportAddress);

            String Unnegotiated5;
            Unnegotiated5 = GetStringUtf8((byte*)pDat + 113756, 256);										// unsigned char Unnegotiated5[URL_SIZE];
            propRec.SetValue(RecKey.Input_BodyCondition_Unnegotiated5, Unnegotiated5);

            propRec.SetValue(RecKey.Input_ScreenOutput_type, (int)*((byte*)pDat + 114012));				// 認証IM送信先指定

            for (int ii = 0; ii < 32; ii++)
            {
                // Indexing happens on a ushort pointer, so each step of ii moves 2 bytes. Port ii
                // is the word at 114016 + 2 * ii, and ii = 31 ends at 114079, just before the
                // switch byte at 114080.
                propRec.SetValue(RecKey.Input_ScreenOutput_CustomIpPortList, ii + 0, (int)*((ushort*)((byte*)pDat + 114016) + 0 + ii));	// 任意指定で使用する宛先ポート
            }
            propRec.SetValue(RecKey.Input_ScreenOutput_website_display_switch, (int)*((byte*)pDat + 114080));

            propRec.SetValue(RecKey.Input_ScreenOutput_volume, (int)*(ushort*)((byte*)pDat + 114082));					// volume

            bool IncomeCardReadOnly;
            // These two flags and the three card-read values below are consecutive bytes, 114088
            // to 114092.
            IncomeCardReadOnly = (1 == *((byte*)pDat + 114088 + 0));
            propRec.SetValue(RecKey.Input_ScreenOutput_IncomeCardReadOnly, IncomeCardReadOnly);
            bool UnauthorizedPowerOn;
            UnauthorizedPowerOn = (1 == *((byte*)pDat + 114089 + 0));
            propRec.SetValue(RecKey.Input_ScreenOutput_UnauthorizedPowerOn, UnauthorizedPowerOn);

            propRec.SetValue(RecKey.Input_ScreenOutput_card_read_double_disable, (int)*((byte*)pDat + 114090 + 0));	// 二重読取拒否時間
            bool card_read_double_other;
            card_read_double_other = (1 == *((byte*)pDat + 114091 + 0));
            propRec.SetValue(RecKey.Input_ScreenOutput_card_read_double_other, card_read_double_other);
            bool card_read_seqno_add_enable;
            card_read_seqno_add_enable = (1 == *((byte*)pDat + 114092 + 0));
            propRec.SetValue(RecKey.Input_ScreenOutput_card_read_seqno_add_enable, card_read_seqno_add_enable);

            for (int ii = 0; ii < 4; ii++)
            {
                // The four print groups are 8 bytes each from 114096. Each has seven flag bytes at
                // ptr + 0 to ptr + 6, so group 3 reads 114120 to 114126.
                void*	ptr	= (byte*)pDat + 114096 + 0 + ii * 8;
                bool un_print_enable;
                un_print_enable =	(1 == *((byte*)ptr + 0));
                propRec.SetValue(RecKey.Input_ScreenOutput_un_print_enable,		ii + 0, un_print_enable);

                bool upd_print_enable;
                upd_print_enable =	(1 == *((byte*)ptr + 1));
                propRec.SetValue(RecKey.Input_ScreenOutput_upd_print_enable,	ii + 0, upd_print_enable);

                bool upd_print_enable_prepay_car_ic;
                upd_print_enable_prepay_car_ic =	(1 == *((byte*)ptr + 2));
                propRec.SetValue(RecKey.Input_ScreenOutput_upd_print_enable_prepay_car_ic,	ii + 0, upd_print_enable_prepay_car_ic);

                bool upd_print_enable_pmtm;
                upd_print_enable_pmtm =	(1 == *((byte*)ptr + 3));
                propRec.SetValue(RecKey.Input_ScreenOutput_upd_print_enable_pmtm,	ii + 0, upd_print_enable_pmtm);

                bool upd_print_enable_pass_print_recdata;
                upd_print_enable_pass_print_recdata =	(1 == *((byte*)ptr + 4));
                propRec.SetValue(RecKey.Input_ScreenOutput_upd_print_enable_pass_print_recdata,	ii + 0, upd_print_enable_pass_print_recdata);

                bool upd_print_enable_error_print;
                upd_print_enable_error_print =	(1 == *((byte*)ptr + 5));
                propRec.SetValue(RecKey.Input_ScreenOutput_upd_print_enable_error_print,	ii + 0, upd_print_enable_error_print);

                bool upd_print_enable_unnecessary_card;
                upd_print_enable_unnecessary_card =	(1 == *((byte*)ptr + 6));
                propRec.SetValue(RecKey.Input_ScreenOutput_upd_print_enable_unnecessary_card,	ii + 0, upd_print_enable_unnecessary_card);

                for (int jj = 0; jj < 32; jj++)
                {
                    bool section_def;
                    // section_def uses its own table, addressed from pDat rather than ptr, with 32
                    // flags per group in 4-byte slots and 128 bytes per group. For ii = 3 and jj =
                    // 31, the flag byte is 114128 + 384 + 124 = 114636.
                    section_def =	(1 == *((byte*)pDat + 114128 + ii * 128 + jj * 4));
                    propRec.SetValue(RecKey.Input_ScreenOutput_section_def,				ii + 0, jj + 0, section_def);
                }
            }
            String nosier_sound_alert_dsp_msg;
            nosier_sound_alert_dsp_msg = GetStringUtf8((byte*)pDat + 114640, 33);		//nosier_sound_alert_dsp_msg
            // Index 0 is passed explicitly for these three single values, so they are stored as
            // indexed entry 0, while the two _num strings further down go through the unindexed
            // overload.
            propRec.SetValue(RecKey.Input_ScreenOutput_nosier_sound_alert_dsp_msg, 0 + 0, nosier_sound_alert_dsp_msg);

            String nosier_sound_alert_buz_msg;
            nosier_sound_alert_buz_msg = GetStringUtf8((byte*)pDat + 114676, 33);		//char nosier_sound_alert_buz[33]
            propRec.SetValue(RecKey.Input_ScreenOutput_nosier_sound_alert_buz_msg, 0 + 0, nosier_sound_alert_buz_msg);

            bool nosier_sound_alert_enable;
            nosier_sound_alert_enable = (1 == *((byte*)pDat + 114712 + 0));
            propRec.SetValue(RecKey.Input_ScreenOutput_nosier_sound_alert_enable, 0 + 0, nosier_sound_alert_enable);

            propRec.SetValue(RecKey.Input_ScreenOutput_ageProk, 0 + 0, (int)*((byte*)pDat + 114713 + 0));				// ageProk
            propRec.SetValue(RecKey.Input_ScreenOutput_Not24, 0 + 0, (int)*((byte*)pDat + 114714 + 0));					// Not24

            for (int ii = 0; ii < 32; ii++)
            {
                // The 32 message entries are 76 bytes apart, with ptr starting at 114716. Each has
                // the title at ptr (33 bytes), the body at ptr + 36 (33 bytes), and then the
                // enable, sound and auto-reset bytes at ptr + 72 to ptr + 74. For ii = 31, ptr is
                // 117072 and the auto-reset byte is 117146, just before the string at 117148.
                void*	ptr	= (byte*)pDat + 114752 + 0 + ii * 76 - 36;
                String section_def_lmt_msg_title;
                section_def_lmt_msg_title = GetStringUtf8((byte*)ptr, 33);		// char section_def_lmt_msg_title[33]
                propRec.SetValue(RecKey.Input_ScreenOutput_section_def_lmt_msg_title,	ii + 0, section_def_lmt_msg_title);

                String section_def_lmt_msg_body;
                section_def_lmt_msg_body = GetStringUtf8((byte*)ptr + 36 + 0, 33);		// char section_def_lmt_msg_body[33]
                propRec.SetValue(RecKey.Input_ScreenOutput_section_def_lmt_msg_body,	ii + 0, section_def_lmt_msg_body);

                bool section_def_lmt_msg_enable;
                section_def_lmt_msg_enable =	(1 == *((byte*)ptr + 72));
                propRec.SetValue(RecKey.Input_ScreenOutput_section_def_lmt_msg_enable,	ii + 0, section_def_lmt_msg_enable);

                propRec.SetValue(RecKey.Input_ScreenOutput_lmt_snd_sw,	ii + 0, (int)*((byte*)ptr + 73));						// lmt_snd_sw
                propRec.SetValue(RecKey.Input_ScreenOutput_lmt_auto_rst,	ii + 0, (int)*((byte*)ptr + 74));						// lmt_auto_rst
            }
            String nosier_sound_alert_dsp_msg_num;
            nosier_sound_alert_dsp_msg_num = GetStringUtf8((byte*)pDat + 117148, 33);		//nosier_sound_alert_dsp_msg_num
            propRec.SetValue(RecKey.Input_ScreenOutput_nosier_sound_alert_dsp_msg_num, nosier_sound_alert_dsp_msg_num);

            String nosier_sound_alert_buz_msg_num;
            nosier_sound_alert_buz_msg_num = GetStringUtf8((byte*)pDat + 117184, 33);		//char nosier_sound_alert_buz_num[33]
            propRec.SetValue(RecKey.Input_ScreenOutput_nosier_sound_alert_buz_msg_num, nosier_sound_alert_buz_msg_num);

            for (int ii = 0; ii < 32; ii++)
            {
                // The 32 destination entries are 68 bytes apart from 117220. Each has a 64-byte
                // id, then the inhibit flag, count and port bytes at ptr + 64 to ptr + 66. For ii
                // = 31, ptr is 119328 and the port byte is 119394.
                void*	ptr	= (byte*)pDat + 117284 + 0 + ii * 68 - 64;
                String destination_config_id;
                destination_config_id = GetStringUtf8((byte*)ptr, 64);//unsigned char dic[64]
                propRec.SetValue(RecKey.Input_ScreenOutput_destination_config_id,	ii + 0, destination_config_id);

                bool destination_config_inhibit;
                destination_config_inhibit = (1 == *((byte*)ptr + 64));
                propRec.SetValue(RecKey.Input_ScreenOutput_destination_config_inhibit,	ii + 0, destination_config_inhibit);

                propRec.SetValue(RecKey.Input_ScreenOutput_destination_config_dest_num,	ii + 0, (int)*((byte*)ptr + 64 + 1));	// destination_config_dest_num
                propRec.SetValue(RecKey.Input_ScreenOutput_destination_config_dest_port,	ii + 0, (int)*((byte*)ptr + 64 + 2));	// destination_config_dest_port
            }
            // Bytes 119396 to 119404 are read one after another. Two of them, 119401 and 119402,
            // are turned into bools by the equal-to-1 test, and the rest go in as ints.
            propRec.SetValue(RecKey.Input_p_BusinessCardMode, (int)*((byte*)pDat + 119396));			// businessCardMode
            propRec.SetValue(RecKey.Input_p_BusinessCardMode2, (int)*((byte*)pDat + 119397));

            propRec.SetValue(RecKey.Input_p_BusinessCard_repeatCycle0, (int)*((byte*)pDat + 119398));
            propRec.SetValue(RecKey.Input_p_BusinessCard_repeatCycle1, (int)*((byte*)pDat + 119399));
            propRec.SetValue(RecKey.Input_p_BusinessCard_repeatCycle2, (int)*((byte*)pDat + 119400));

            bool dr_change_mode;
            dr_change_mode = (1 == *((byte*)pDat + 119401 + 0));
            propRec.SetValue(RecKey.Input_BusinessCard_dr_change_mode, dr_change_mode);

            bool prepay_customerId;
            prepay_customerId = (1 == *((byte*)pDat + 119402 + 0));
            propRec.SetValue(RecKey.Input_BusinessCard_prepay_customerId, prepay_customerId);

            propRec.SetValue(RecKey.Input_BusinessCard_SegmentPrepayType, (int)*((byte*)pDat + 119403 + 0));
            propRec.SetValue(RecKey.Input_BusinessCard_NowSegmentPrepayType, (int)*((byte*)pDat + 119404 + 0));

            // These are eight single bytes at 119408 to 119415, right before the 32-byte tail;
            // 119405 to 119407 are not read.
            propRec.SetValue(RecKey.Input_p_EcgAbnormalThreshold_ecgtype2, (int)*((byte*)pDat + 119408 + 0));	// unsigned char 
            propRec.SetValue(RecKey.Input_p_EcgAbnormalThreshold_ecgtype3, (int)*((byte*)pDat + 119409 + 0));	// unsigned char 
            propRec.SetValue(RecKey.Input_p_BusinessCardMode4, (int)*((byte*)pDat + 119410 + 0));			// unsigned char businessCardMode4;
            propRec.SetValue(RecKey.Input_p_BusinessCardMode5, (int)*((byte*)pDat + 119411 + 0));			// unsigned char businessCardMode5;
            propRec.SetValue(RecKey.Input_p_BusinessCardMode6, (int)*((byte*)pDat + 119412 + 0));			// unsigned char businessCardMode6;
            propRec.SetValue(RecKey.Input_p_smap_modify1, (int)*((byte*)pDat + 119413 + 0));				// unsigned char smap_modify1;
            propRec.SetValue(RecKey.Input_p_smap_modify2, (int)*((byte*)pDat + 119414 + 0));			// unsigned char smap_modify2;
            propRec.SetValue(RecKey.Input_p_smap_modify3, (int)*((byte*)pDat + 119415 + 0));				// unsigned char smap_modify3;
            for (int ii = 0; ii < 32; ii++)
            {
                // The last 32 bytes of the summed range, 119416 to 119447, are copied as one int
                // entry each; the checksum word follows at 119448.
                propRec.SetValue(RecKey.Input_SetupFile_unused, ii + 0, (int)*((byte*)pDat + 119416 + 0 + ii));		// dummy[32]
            }
            ///////////////
            return 3000;
		}


		/// <summary>
		///　バイナリデータの有効チェックを行う。
		/// </summary>
		/// <param name="pFileBuf">バイナリデータ</param>
		/// <param name="dwFileLen">データサイズ</param>
		/// <returns>戻り値 3000:OK ・3000以外異常終了</returns>
		protected unsafe override int ValidSetupFileBin(
			byte* pFileBuf,	// ファイルデータ
			int dwFileLen	// ファイルデータサイズ
			)
		{
			// The version is checked before the size, so a buffer wrong in both reports only the
			// version result. The version word at offset 4 is read before the length is checked,
			// so the buffer must hold at least 6 bytes. Any result other than _TM_3000 from
			// CheckVerBin or CheckSizeBin is logged and returned unchanged.
			int	t;
			if(_TM_3000 != (t=CheckVerBin(*(ushort*)(pFileBuf + 4)))) {
				AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}",
					2827, *(ushort*)(pFileBuf + 4)));
				return	t;
			}
			if(_TM_3000 != (t=CheckSizeBin(dwFileLen))) {
				AppLog.Write("Size Error!:" + 2835);
				return	t;
			}
			return	_TM_3000;
		}

		/// <summary>
		/// 固有ソフトバージョンを返す。
		/// </summary>
		/// <returns>戻り値:ソフトバージョン</returns>
		protected override ushort GetSoftwareVersion()
		{
			// This constant is the version word for this layout. SetupVerBin writes it into the
			// header, CheckVerBinAll accepts only this exact value, and ValidSetupFileBinCsv
			// compares file versions against it.
			return	0xFEF6;
		}

		/// <summary>
		/// 固有ファイルサイズを返す。
		/// </summary>
		/// <returns>戻り値:バイト数</returns>
		protected override int GeFileSizeNx4()
		{
			// The full image length is the 119448 summed bytes, the 2-byte checksum and 2 further
			// bytes. CheckSizeBinAll compares against the same literal, so the two must change
			// together.
			return	119452;
		}

		/// <summary>
		/// バイナリデータのチェック及びソフトバージョンとチェックサムのセットを行う。
		/// </summary>
		/// <param name="pDat">バイナリデータ</param> 
		/// <returns>戻り値:3000(OK)</returns>
		protected unsafe override int SetupVerBin(
			void* pDat
			)
		{
			// Offset 4 gets the version word, and offset 6 gets the sum of its two bytes,
			// truncated to 16 bits. For 0xFEF6 that is 0xF6 + 0xFE = 246 + 254 = 500, so offset 6
			// holds 0x01F4. The checksum at 119448 is not written here.
			ushort	uiCodeVer	= GetSoftwareVersion();
			*(ushort*)((byte*)pDat + 4)	= (ushort)uiCodeVer;
			*(ushort*)((byte*)pDat + 6)	= (ushort)((uiCodeVer & 0x00FF) + (uiCodeVer >> 8));
			return	_TM_3000;
		}

		/// <summary>
		/// 機種コードをチェックする。
		/// </summary>
		/// <param name="pFileBuf">バイナリデータ</param> 
		/// <param name="dwFileLen">データサイズ</param>
		/// <returns>戻り値 3000:OK 3000以外：異常終了</returns>
		protected unsafe override int ValidSetupFileBinCsv(
			byte*	pFileBuf,	// ファイルデータ
			int		dwFileLen	// ファイルデータサイズ
			)
		{
			// The model byte at offset 8 is checked first, so a different model fails with
			// _TM_3014 even when the version and size would pass.
			if (pFileBuf[8] != MODEL_TYPE_NX2) {
				return (_TM_3014);
			}

			int		t;
			int		s;
			ushort	w	= *(ushort*)(pFileBuf + 4);
			// The version and size are checked only when the file's version word is at least this
			// class's version. A lower version skips both checks and returns _TM_3000. For a
			// higher one, CheckVerBinAll in this class accepts only 0xFEF6, so 0xFEF7, for
			// example, returns _TM_3024.
			if (GetSoftwareVersion() <= w) { // 以下でも対応

				s	= CheckVerBinAll(*(ushort*)(pFileBuf + 4));
				if(_TM_3000 != s) {
					AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}",
						2868, *(ushort*)(pFileBuf + 4)));
					return	s;
				}
				if(_TM_3000 != (t=CheckSizeBinAll(dwFileLen))) {
					AppLog.Write("Size Error!:" + 2876);
					return	t;
				}
			}
			return	_TM_3000;
		}
		/// <summary>
		/// This is virtual so a subclass can accept other version words; in this class exactly one
		/// value passes and every other returns _TM_3024.
		/// </summary>
		protected virtual int CheckVerBinAll(ushort fileVersion)
		{
			int	t;
			if (0xFEF6 == fileVersion) {
				t	= _TM_3000;
			}
			else {
				t	= _TM_3024;//ERROR_File_Verrsion
			}
			return t;
		}
		/// <summary>
		/// This is an exact-length check, so a buffer even one byte longer or shorter than 119452
		/// yields _TM_3022; it is also virtual for subclasses with another layout.
		/// </summary>
		protected virtual int CheckSizeBinAll(int len)
		{
			int	t;
			if (119452 == len) {
				t	= _TM_3000;
			}
			else {
				t	= _TM_3022;//ERROR_Size
			}
			return t;
		}
		#endregion
	}
}
