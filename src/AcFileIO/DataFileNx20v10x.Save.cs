/*
 * Turns the settings in a RecProperties object into the fixed NX200 binary image, and checks that
 * image's checksum for the CSV path. SaveBinNx writes a signature at offset 0, then each setting
 * at a hard-coded byte offset. It narrows ints with (byte) or (ushort) casts, stores booleans as 1
 * or 0, copies byte arrays, and writes strings through SetStringUtf8 with a fixed field width.
 * Repeated groups use a base pointer plus index times a stride, and bytes that are never written
 * keep what the buffer held. It ends by storing a 16-bit sum of bytes 0–119447 at 119448, which
 * LoadBinCsvNx recomputes and compares.
 */
using System.Collections.Generic;

using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// nx20v10x用setupファイルの処理サブクラス（UI表示データからバイナリ、CSV）
	/// </summary>
	public partial class DataFileNx20v10x
	{
		#region ////// データ変換関連処理（バイナリ書出し、CSV）

		/// <summary>
		/// UI表示データ(RecProperties)からバイナリデータ(nx200用）に変換する。LoadBinNx と同じ位置、同じ幅に書く。
		/// </summary>
		/// <param name="pDat">バイナリデータ(0 で埋めたバッファ)</param> 
		/// <param name="nFileSize">ファイルサイズ</param> 
		/// <param name="propRec">表示データ</param> 
		/// <returns>戻り値 3000:正常に書込完了</returns>
		protected unsafe override int SaveBinNx(
			void* pDat, 
			int nFileSize, 
			RecProperties propRec
			)
		{
			// These three locals are reused for every field; each GetValue call refills one just
			// before it is narrowed and stored. Multi-byte values are written in the machine's
			// native byte order, with no Endian call.
			int		iValue	= 0;
			bool	bValue	= false;
			string	sValue	= null;

			*(int*)pDat	= DSO_BIN_SIGN;
			// The signature fills bytes 0–3, and bytes 4–5 are not written by this method.
			// Narrowing keeps only the low bits, so a value of 300 (0x12C) would be stored as 44
			// (0x2C).
			propRec.GetValue(RecKey.MonitorBaseDateHour, ref iValue);
			*((byte*)pDat + 8) = (byte)iValue;
			propRec.GetValue(RecKey.MonitorBaseDateMinute, ref iValue);
			*((byte*)pDat + 9) = (byte)iValue;
			propRec.GetValue(RecKey.MonitorBaseDateSecond, ref iValue);
			*((byte*)pDat + 10) = (byte)iValue;
			propRec.GetValue(RecKey.MonitorBaseDateWDay, ref iValue);
			*((byte*)pDat + 11) = (byte)iValue;
			// The milliseconds go to bytes 6–7, ahead of the hour at 8 even though they are
			// fetched after it. The fields do not overlap, so the order of writes does not matter.
			propRec.GetValue(RecKey.MonitorBaseDate_msec, ref iValue);
			*(ushort*)((byte*)pDat + 6) = (ushort)iValue;
			/////////////////////////////////////////////////////////////////////////
			propRec.GetValue(RecKey.MonitorBaseDeltaDate, ref iValue);
			*((byte*)pDat + 12) = (byte)iValue;
			propRec.GetValue(RecKey.MonitorBaseDeltaTime, ref iValue);
			*((byte*)pDat + 16) = (byte)iValue;
			propRec.GetValue(RecKey.MonitorBaseThreshold, ref iValue);
			*((byte*)pDat + 17) = (byte)iValue;
			propRec.GetValue(RecKey.MonitorBaseOffset, ref iValue);
			*((byte*)pDat + 18) = (byte)iValue;
			propRec.GetValue(RecKey.MonitorBaseReference, ref iValue);
			*((byte*)pDat + 19) = (byte)iValue;
			propRec.GetValue(RecKey.MonitorBaseDelayTime, ref iValue);
			*((byte*)pDat + 20) = (byte)iValue;
			// The six pixel fields are interleaved in memory: Cycle0 at 24, ElpOrg2 at 26, ElpOrg0
			// at 28, ElpOrg1 at 30, Cycle1 at 32 and Cycle2 at 34. Key order therefore does not
			// follow byte order.
			propRec.GetValue(RecKey.MonitorBasePixCycle0, ref iValue);
			*(ushort*)((byte*)pDat + 24) = (ushort)iValue;
			propRec.GetValue(RecKey.MonitorBasePixCycle1, ref iValue);
			*(ushort*)((byte*)pDat + 32) = (ushort)iValue;
			propRec.GetValue(RecKey.MonitorBasePixCycle2, ref iValue);
			*(ushort*)((byte*)pDat + 34) = (ushort)iValue;
			propRec.GetValue(RecKey.MonitorBasePixElpOrg0, ref iValue);
			*(ushort*)((byte*)pDat + 28) = (ushort)iValue;
			propRec.GetValue(RecKey.MonitorBasePixElpOrg1, ref iValue);
			*(ushort*)((byte*)pDat + 30) = (ushort)iValue;
			propRec.GetValue(RecKey.MonitorBasePixElpOrg2, ref iValue);
			*(ushort*)((byte*)pDat + 26) = (ushort)iValue;
			propRec.GetValue(RecKey.MonitorBase_pol, ref iValue);
			*(ushort*)((byte*)pDat + 36) = (ushort)iValue;
			propRec.GetValue(RecKey.MonitorBaseFrameTime0, ref iValue);
			*(ushort*)((byte*)pDat + 44) = (ushort)iValue;
			propRec.GetValue(RecKey.MonitorBaseFrameTime1, ref iValue);
			*(ushort*)((byte*)pDat + 46) = (ushort)iValue;
			// The time fields are likewise reordered: ElapsedTim2 at 38, ElapsedTim0 at 40,
			// ElapsedTim1 at 42, then FrameTime0 at 44 and FrameTime1 at 46.
			propRec.GetValue(RecKey.MonitorBaseElapsedTim0, ref iValue);
			*(ushort*)((byte*)pDat + 40) = (ushort)iValue;
			propRec.GetValue(RecKey.MonitorBaseElapsedTim1, ref iValue);
			*(ushort*)((byte*)pDat + 42) = (ushort)iValue;
			propRec.GetValue(RecKey.MonitorBaseElapsedTim2, ref iValue);
			*(ushort*)((byte*)pDat + 38) = (ushort)iValue;
			propRec.GetValue(RecKey.MonitorBase_alm, ref iValue);
			*(ushort*)((byte*)pDat + 48) = (ushort)iValue;
			propRec.GetValue(RecKey.MonitorBase_Vehicle, ref iValue);
			*(ushort*)((byte*)pDat + 50) = (ushort)iValue;
			// For ushort values a cast keeps the low 16 bits, so 70000 would be stored as 4464.
			propRec.GetValue(RecKey.MonitorBaseSatellite, ref iValue);
			*(ushort*)((byte*)pDat + 52) = (ushort)iValue;
			propRec.GetValue(RecKey.MonitorBase_all, ref iValue);
			*(ushort*)((byte*)pDat + 54) = (ushort)iValue;
			propRec.GetValue(RecKey.MonitorBase_num, ref iValue);
			*(ushort*)((byte*)pDat + 56) = (ushort)iValue;
			propRec.GetValue(RecKey.MonitorBase_sta, ref iValue);
			*(ushort*)((byte*)pDat + 58) = (ushort)iValue;
			propRec.GetValue(RecKey.MonitorBase_rev, ref iValue);
			*(ushort*)((byte*)pDat + 60) = (ushort)iValue;
			propRec.GetValue(RecKey.MonitorBase_data1, ref iValue);
			*(ushort*)((byte*)pDat + 62) = (ushort)iValue;
			propRec.GetValue(RecKey.MonitorBase_data2, ref iValue);
			*(ushort*)((byte*)pDat + 64) = (ushort)iValue;
			propRec.GetValue(RecKey.MonitorBase_data3, ref iValue);
			*(ushort*)((byte*)pDat + 66) = (ushort)iValue;
			propRec.GetValue(RecKey.MonitorBase_data4, ref iValue);
			*(ushort*)((byte*)pDat + 68) = (ushort)iValue;
			propRec.GetValue(RecKey.MonitorBase_data5, ref iValue);
			*(ushort*)((byte*)pDat + 70) = (ushort)iValue;
			/////////////////////////////////////////////////////////////////////////
			propRec.GetValue(RecKey.ModeOfSatellite, ref iValue);
			*((byte*)pDat + 72) = (byte)iValue;
			propRec.GetValue(RecKey.ModeOfVehicle, ref iValue);
			*((byte*)pDat + 73) = (byte)iValue;
			// Bytes 74–79 are not written between the two mode bytes and DetProTemp at 80.
			propRec.GetValue(RecKey.DetProTemp, ref iValue);
			*((byte*)pDat + 80) = (byte)iValue;
			propRec.GetValue(RecKey.DetProCount, ref iValue);
			*((byte*)pDat + 81) = (byte)iValue;
			propRec.GetValue(RecKey.MonitorBaseAdjust, ref iValue);
			*((byte*)pDat + 82) = (byte)iValue;
			/////////////////////////////////////////////////////////////////////////
			for(int ii=0; ii<192; ii++) {
				// Each of the 192 input records starts one byte before ptr, at 85 + ii × 376. For
				// ii = 2, ptr is 838, Input_NOC is at 837 and Remarks fills 840–872. The last
				// field written, EapProfile, ends at ptr + 370.
				void*	ptr	= (byte*)pDat + 86 + 0 + ii * 376;
				propRec.GetValue(RecKey.Input_NOC, ii, ref iValue);
				*((byte*)ptr - 1) = (byte)iValue;
				propRec.GetValue(RecKey.Input_NOG, ii, ref iValue);
				*((byte*)ptr + 0) = (byte)iValue;
				propRec.GetValue(RecKey.Input_TimeUnit, ii, ref iValue);
				*((byte*)ptr + 1) = (byte)iValue;
				propRec.GetValue(RecKey.Input_Remarks, ii, ref sValue);
				// Strings get fixed widths: 33 bytes here, ending at ptr + 34, so
				// isExtTimeStampField at ptr + 35 follows directly after.
				SetStringUtf8((byte*)ptr +  2, 33, sValue);
				propRec.GetValue(RecKey.Input_isExtTimeStampField, ii, ref iValue);
				*((byte*)ptr + 35) = (byte)iValue;
				propRec.GetValue(RecKey.Input_ladHoldTime, ii, ref iValue);
				*(ushort*)((byte*)ptr + 36) = (ushort)iValue;
				propRec.GetValue(RecKey.Input_CustomEapProfile, ii, ref sValue);
				SetStringUtf8((byte*)ptr + 38, 256, sValue);
				byte[]	mac_SSID	= new byte[6];
				// A new six-byte array is created for each record. The copy loop reads indexes
				// 0–5, so the array that GetValue leaves must hold at least six bytes.
				propRec.GetValue(RecKey.Input_SSID_2nd, ii, ref mac_SSID);
				for (int jj = 0; jj < 6; jj++)
					*((byte*)ptr + 294 + jj) = mac_SSID[jj];
				propRec.GetValue(RecKey.Input_wirelessflozen, ii, ref iValue);
				*(ushort*)((byte*)ptr + 300) = (ushort)iValue;
				propRec.GetValue(RecKey.Input_WLAN_SSID, ii, ref sValue);
				SetStringUtf8((byte*)ptr + 302, 33, sValue);
				propRec.GetValue(RecKey.Input_EapProfile, ii, ref sValue);
				// EapProfile occupies ptr + 338 to ptr + 370.
				SetStringUtf8((byte*)ptr + 338, 33, sValue);
			}
			/////////////////////////////////////////////////////////////////////////
			for(int label=0; label<32; label++) {
				// The 32 delimiter status bytes fill 72276–72307.
				propRec.GetValue(RecKey.delimiter_sts, label, ref iValue);
				*((byte*)pDat + 72276 + label) = (byte)iValue;
			}
			/////////////////////////////////////////////////////////////////////////
			for(int label=0; label<32; label++) {
				// Each label has two bytes at a four-byte stride from 72308; label 31 writes 72432
				// and 72433. The other two bytes of each slot are not written.
				void*	ptr	= (byte*)pDat + 72309 + 0 + label * 4;	// Padding(1)
				propRec.GetValue(RecKey.delimiter_num1, label, ref iValue);
				*((byte*)ptr - 1) = (byte)iValue;
				propRec.GetValue(RecKey.delimiter_num2, label, ref iValue);
				*((byte*)ptr + 0) = (byte)iValue;
			}
			/////////////////////////////////////////////////////////////////////////
			for(int Line=0; Line<2; Line++) {
				// There are two 52-byte line records, and LineProperty_num sits four bytes before
				// ptr (72436 or 72488). The ushort fields are indexed as (ushort*)ptr + k, which
				// is byte ptr + 2k. Line_data3 with k = 7 is therefore ptr + 14, and k = 23 ends
				// the record at ptr + 47.
				void*	ptr	= (byte*)pDat + 72440 + 0 + Line * 52;	// Padding(4)
				propRec.GetValue(RecKey.LineProperty_num, Line, ref iValue);
				*((byte*)ptr - 4) = (byte)iValue;
				propRec.GetValue(RecKey.Line_name, Line, ref iValue);
				*((ushort*)ptr + 0) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_p_sta, Line, ref iValue);
				*((ushort*)ptr + 4) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_p_rev, Line, ref iValue);
				*((ushort*)ptr + 5) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_p_data1, Line, ref iValue);
				*((ushort*)ptr + 2) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_p_data2, Line, ref iValue);
				*((ushort*)ptr + 3) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_p_data3, Line, ref iValue);
				*((ushort*)ptr + 1) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_sta, Line, ref iValue);
				*((ushort*)ptr + 6) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_rev, Line, ref iValue);
				*((ushort*)ptr + 10) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_nic, Line, ref iValue);
				*((ushort*)ptr + 11) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_data1, Line, ref iValue);
				*((ushort*)ptr + 8) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_data2, Line, ref iValue);
				*((ushort*)ptr + 9) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_data3, Line, ref iValue);
				*((ushort*)ptr + 7) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_emer, Line, ref iValue);
				*((ushort*)ptr + 12) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_vol, Line, ref iValue);
				*((ushort*)ptr + 13) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_spi, Line, ref iValue);
				*((ushort*)ptr + 14) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_sou, Line, ref iValue);
				*((ushort*)ptr + 15) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_til, Line, ref iValue);
				*((ushort*)ptr + 16) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_pan, Line, ref iValue);
				*((ushort*)ptr + 17) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_fav, Line, ref iValue);
				*((ushort*)ptr + 18) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_tel, Line, ref iValue);
				*((ushort*)ptr + 19) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_hold, Line, ref iValue);
				*((ushort*)ptr + 20) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_mikeoff, Line, ref iValue);
				*((ushort*)ptr + 21) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_callm, Line, ref iValue);
				*((ushort*)ptr + 22) = (ushort)iValue;
				propRec.GetValue(RecKey.Line_add, Line, ref iValue);
				*((ushort*)ptr + 23) = (ushort)iValue;
			}
			/////////////////////////////////////////////////////////////////////////
			for(int Number=0; Number<32; Number++) {
				void*	ptr	= (byte*)pDat + 72541 + 0 + Number * 8;	// Padding(1)
				propRec.GetValue(RecKey.FCIDMapTableProperty_num, Number, ref iValue);
				*((byte*)ptr - 1) = (byte)iValue;
				propRec.GetValue(RecKey.FCIDMap_vvvv, Number, ref iValue);
				*((byte*)ptr + 0) = (byte)iValue;
				propRec.GetValue(RecKey.FCIDMap_group, Number, ref iValue);
				*(ushort*)((byte*)ptr + 1) = (ushort)iValue;
				propRec.GetValue(RecKey.FCIDMap_Station_Number, Number, ref iValue);
				*((byte*)ptr + 3) = (byte)iValue;
				propRec.GetValue(RecKey.FCIDMap_Mode, Number, ref iValue);
				*((byte*)ptr + 4) = (byte)iValue;
			}
			// The FCID string takes 33 bytes from 72796; the last map entry (Number 31) ends at
			// 72793.
			propRec.GetValue(RecKey.FCIDInfo_FCID, ref sValue);
			SetStringUtf8((byte*)pDat + 72796, 33, sValue);
			/////////////////////////////////////////////////////////////////////////
			for(int Number=0; Number<7; Number++) {
				// The seven table key bytes fill 72832–72838.
				propRec.GetValue(RecKey.CIDCTable_key, Number, ref iValue);
				*((byte*)pDat + 72832 + Number) = (byte)iValue;
			}
			for(int Number=0; Number<6; Number++) {
				// There are six 16-byte control entries from 72840, and offsets 4–6, 9–10 and
				// 13–14 from ptr are not written. Number 5 writes Medial at 72933.
				void*	ptr	= (byte*)pDat + 72841 + 0 + Number * 16;
				propRec.GetValue(RecKey.CIDControl_Target, Number, ref iValue);
				*((byte*)ptr - 1) = (byte)iValue;
				propRec.GetValue(RecKey.CIDControl_Option, Number, ref iValue);
				*((byte*)ptr + 0) = (byte)iValue;
				propRec.GetValue(RecKey.CIDControl_Data_xx, Number, ref iValue);
				*((byte*)ptr + 1) = (byte)iValue;
				propRec.GetValue(RecKey.CIDControl_Data_yy, Number, ref iValue);
				*((byte*)ptr + 2) = (byte)iValue;
				propRec.GetValue(RecKey.CIDControl_line, Number, ref iValue);
				*((byte*)ptr + 3) = (byte)iValue;
				propRec.GetValue(RecKey.CIDControl_wl_wait, Number, ref iValue);
				*((byte*)ptr + 7) = (byte)iValue;
				propRec.GetValue(RecKey.CIDControl_wl_ign, Number, ref iValue);
				*((byte*)ptr + 8) = (byte)iValue;
				propRec.GetValue(RecKey.CIDControl_Parkdis, Number, ref iValue);
				*((byte*)ptr + 11) = (byte)iValue;
				propRec.GetValue(RecKey.CIDControl_Medial, Number, ref iValue);
				*((byte*)ptr + 12) = (byte)iValue;
			}
			for(int Number=0; Number<16; Number++) {
				// There are 16 monitor entries of 204 bytes, and the seven keys sit at ptr − 8 to
				// ptr − 2. For Number 0 that is 72936–72942.
				void*	ptr	= (byte*)pDat + 72944 + 0 + Number * 204;
				for(int key=0; key<7; key++) {
					propRec.GetValue(RecKey.CIDMonitorBase_key, Number, key, ref iValue);
					*((byte*)ptr - 8 + key) = (byte)iValue;
				}
				propRec.GetValue(RecKey.CIDMonitorBase_Kind, Number, ref iValue);
				*((byte*)ptr + 0) = (byte)iValue;
				propRec.GetValue(RecKey.CIDMonitorBase_Count, Number, ref iValue);
				*((byte*)ptr + 1) = (byte)iValue;
				for(int port=0; port<2; port++) {
					for(int group=0; group<6; group++) {
						// Inside an entry, 12 sub-records of 16 bytes are indexed by port × 6 +
						// group. Port 1, group 5 gives index 11, so input is ptr + 181 and Medial
						// is at ptr + 193. For Number 15 (ptr 76004) that is byte 76197, the last
						// before 76200.
						void*	input	= (byte*)ptr + 5 + (port * 6 + group) * 16;
						propRec.GetValue(RecKey.CIDMonitorBase_Target, Number, port, group, ref iValue);
						*((byte*)input - 1) = (byte)iValue;
						propRec.GetValue(RecKey.CIDMonitorBase_Option, Number, port, group, ref iValue);
						*((byte*)input + 0) = (byte)iValue;
						propRec.GetValue(RecKey.CIDMonitorBase_Data_xx, Number, port, group, ref iValue);
						*((byte*)input + 1) = (byte)iValue;
						propRec.GetValue(RecKey.CIDMonitorBase_Data_yy, Number, port, group, ref iValue);
						*((byte*)input + 2) = (byte)iValue;
						propRec.GetValue(RecKey.CIDMonitorBase_line, Number, port, group, ref iValue);
						*((byte*)input + 3) = (byte)iValue;
						propRec.GetValue(RecKey.CIDMonitorBase_wl_wait, Number, port, group, ref iValue);
						*((byte*)input + 7) = (byte)iValue;
						propRec.GetValue(RecKey.CIDMonitorBase_wl_ign, Number, port, group, ref iValue);
						*((byte*)input + 8) = (byte)iValue;
						propRec.GetValue(RecKey.CIDMonitorBase_Parkdis, Number, port, group, ref iValue);
						*((byte*)input + 11) = (byte)iValue;
						propRec.GetValue(RecKey.CIDMonitorBase_Medial, Number, port, group, ref iValue);
						*((byte*)input + 12) = (byte)iValue;
					}
				}
			}
			//「裏面MODIFY内容」その３
			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_ep_cyc, ref iValue);
			*((ushort*)((byte*)pDat + 76200) + 0) = (ushort)iValue;	// unsigned short gecg_ep_cyc;
			// ep_cyc uses 76200–76201, so the rate and the beep timing follow at 76202 and 76203.
			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_ep_rat, ref iValue);
			*((byte*)pDat + 76200 + 2) = (byte)iValue;	// unsigned char gecg_ep_rat;
			propRec.GetValue(RecKey.Input_beep_output_timing, ref iValue);
			*((byte*)pDat + 76200 + 3) = (byte)iValue;	// Beep出力タイミング
			////////////////////////////////////////////////////////////
			for(int row=0; row<32; row++) {
				// There are 32 rows of 12 bytes. AttributeId is written one ushort back from ptr,
				// at ptr − 2, so row 0 covers 76204–76215. Row 31 ends with led_reset_time at
				// 76586–76587.
				void*	ptr	= (byte*)pDat + 76206 + 0 + row * 12;
				propRec.GetValue(RecKey.Input_AttributeId, row, ref iValue);
				*((ushort*)ptr - 1) = (ushort)iValue;	// unsigned short AttributeId;
				propRec.GetValue(RecKey.Input_PayloadType, row, ref iValue);
				*((byte*)ptr + 0) = (byte)iValue;	// unsigned char PayloadType;
				propRec.GetValue(RecKey.Input_ecgType, row, ref iValue);
				*((byte*)ptr + 1) = (byte)iValue;	// unsigned char ecgType;
				propRec.GetValue(RecKey.Input_threshold_type, row, ref iValue);
				*((byte*)ptr + 2) = (byte)iValue;	// unsigned char threshold_type;
				propRec.GetValue(RecKey.Input_threshold_value, row, ref iValue);
				*((byte*)ptr + 3) = (byte)iValue;	// unsigned char threshold_value;
				propRec.GetValue(RecKey.Input_use_flag, row, ref iValue);
				*((byte*)ptr + 4) = (byte)iValue;	// unsigned char use_flag;
				propRec.GetValue(RecKey.Input_priority, row, ref iValue);
				*((byte*)ptr + 5) = (byte)iValue;	// unsigned char priority;
				propRec.GetValue(RecKey.Input_led_set_time, row, ref iValue);
				*((ushort*)((byte*)ptr + 6) + 0) = (ushort)iValue;	// unsigned short led_set_time;
				propRec.GetValue(RecKey.Input_led_reset_time, row, ref iValue);
				*((ushort*)((byte*)ptr + 6) + 1) = (ushort)iValue;	// unsigned short led_reset_time;
			}
			///////////////////////////////////////////////////////////////////////////////
			void*	pSmartphoneApStaus	= (byte*)pDat + 76588;
			// The 32 status bytes fill 76588–76619, directly after the last row.
			for(int ii=0; ii<32; ii++) {
				propRec.GetValue(RecKey.Input_SmartphoneApStatus, ii, ref iValue);
				*((byte*)pSmartphoneApStaus + ii) = (byte)iValue;	// unsigned char SmartphoneApStatus[32];
			}
			///////////////
			propRec.GetValue(RecKey.Input_Sensitivity, ref iValue);
			*((byte*)pDat + 76620) = (byte)iValue;	// unsigned char gLedControl[dANALOG_SENSOR_KIND];
			// The single-byte recorder settings run from 76620 to 76625. Bytes 76626–76627 are not
			// written before the four retention bytes at 76628–76631.
			propRec.GetValue(RecKey.Input_RecorderTemperatureCompensation, ref iValue);
			*((byte*)pDat + 76621) = (byte)iValue;	// unsigned char gecg_rec_temp;
			propRec.GetValue(RecKey.Input_RecorderFrq3V, ref iValue);
			*((byte*)pDat + 76622) = (byte)iValue;	// unsigned char gecg_rec_frq;
			propRec.GetValue(RecKey.Input_RecorderFrq5V, ref iValue);
			*((byte*)pDat + 76623) = (byte)iValue;	// unsigned char gecg_rec_frq5v
			propRec.GetValue(RecKey.Input_RecorderCompare12V, ref iValue);
			*((byte*)pDat + 76624) = (byte)iValue;	// unsigned char gecg_rec_comp;
			propRec.GetValue(RecKey.Input_smapho_log, ref iValue);
			*((byte*)pDat + 76625) = (byte)iValue;	//unsigned char an_smapho_log;
			for(int ii=0; ii<4; ii++) {
				propRec.GetValue(RecKey.delimiterRetentionTime, ii, ref iValue);
				*((byte*)pDat + 76628 + ii) = (byte)iValue;
			}
			propRec.GetValue(RecKey.Input_P_LINK_LAMP_ON, ref iValue);
			*((byte*)pDat + 76632) = (byte)iValue;	// byte P_LINK_LAMP_ON;
			propRec.GetValue(RecKey.Input_tm_p_link_mode, ref iValue);
			*((byte*)pDat + 76633) = (byte)iValue;	// tm_p_link_mode
			for(int ii=0; ii<32; ii++) {
				// There are 32 TmLink outputs of 132 bytes each: Output at pData − 1, OnOff at
				// pData, then 32 four-byte slots. Each slot has RlMode at + 3 and a ushort mask at
				// + 5. For ii = 31, pData is 80729 and its last mask ends at 80859, just before
				// 80860.
				void*	pData	= (byte*)pDat + 76637 + ii * 132;
				propRec.GetValue(RecKey.Input_TmLink_Output, ii, ref iValue);
				*((byte*)pData - 1) = (byte)iValue;	//byte Output;
				propRec.GetValue(RecKey.Input_TmLink_OnOff, ii, ref iValue);
				*((byte*)pData + 0) = (byte)iValue;	//byte TmLink_OnOff;
				for(int jj=0; jj<32; jj++) {
					propRec.GetValue(RecKey.Input_TmLink_RlMode, ii, jj, ref iValue);
					*((byte*)pData + 3 + jj * 4) = (byte)iValue;	//unsigned char TmLink_TmBase_RlMode;
					propRec.GetValue(RecKey.Input_TmLink_LineMask, ii, jj, ref iValue);
					*(ushort*)((byte*)pData + 5 + jj * 4) = (ushort)iValue;	//unsigned short TmLink_TmBase_Line;
				}
			}
			///////////////
			propRec.GetValue(RecKey.Input_OMT_number_of_valid_data, ref iValue);
			*((byte*)pDat + 80860) = (byte)iValue;	//	unsigned char OMT_number_of_valid_data;
			propRec.GetValue(RecKey.Input_OMT_command_operation, ref iValue);
			*((byte*)pDat + 80861) = (byte)iValue;	//	unsigned char OMT_command_operation;
			// This block has the same 132-byte shape as TmLink but uses absolute offsets from
			// 80865 instead of a pointer. Entry 31 ends at 85087, next to LogTo at 85088.
			for(int ii=0; ii<32; ii++) {
				propRec.GetValue(RecKey.Input_OMT_Item_Master_output_no, ii, ref iValue);
				*((byte*)pDat + 80865 - 1 + ii * 132) = (byte)iValue;
				propRec.GetValue(RecKey.Input_OMT_Item_Master_order_data, ii, ref iValue);
				*((byte*)pDat + 80865 + 0 + ii * 132) = (byte)iValue;
				for(int jj=0; jj<32; jj++) {
					propRec.GetValue(RecKey.Input_OMT_Item_Master_port_type, ii, jj, ref iValue);
					*((byte*)pDat + 80865 + 3 + ii * 132 + jj * 4) = (byte)iValue;
					propRec.GetValue(RecKey.Input_OMT_Item_Master_port_data, ii, jj, ref iValue);
					*(ushort*)((byte*)pDat + 80865 + 5 + ii * 132 + jj * 4) = (ushort)iValue;	//	unsigned short OMT_Item_Master_port_data[OMT_OUTPUT_QTY][OMT_INPUT_QTY];
				}
			}
			///////////////
			propRec.GetValue(RecKey.Input_LogTo, ref iValue);
			*((byte*)pDat + 85088) = (byte)iValue;	// unsigned char LogTo;
			propRec.GetValue(RecKey.Input_SwapFilesystems, ref iValue);
			*((byte*)pDat + 85089) = (byte)iValue;	// unsigned char SwapFilesystems;
			// There are 128 entries of the same 132-byte shape, starting at 85092. Entry 127 ends
			// at 101987, just before the TmFb bytes at 101988.
			for(int ii=0; ii<128; ii++) {
				propRec.GetValue(RecKey.Input_SmartphoneApChildApMacAddress_Index, ii, ref iValue);
				*((byte*)pDat + 85093 - 1 + ii * 132) = (byte)iValue;
				propRec.GetValue(RecKey.Input_SmartphoneApChildApMacAddress_SmartphoneApChildApId, ii, ref iValue);
				*((byte*)pDat + 85093 + 0 + ii * 132) = (byte)iValue;	// unsigned char SmartphoneApChildApId;
				for(int jj=0; jj<32; jj++) {
					propRec.GetValue(RecKey.Input_SmartphoneApChildApMacAddress_Type, ii, jj, ref iValue);
					*((byte*)pDat + 85093 + 3 + ii * 132 + jj * 4) = (byte)iValue;
					propRec.GetValue(RecKey.Input_SmartphoneApChildApMacAddress_MacAddress, ii, jj, ref iValue);
					*(ushort*)((byte*)pDat + 85093 + 5 + ii * 132 + jj * 4) = (ushort)iValue;
				}
			}
			///////////////
			propRec.GetValue(RecKey.Input_TmFb_Active_TmFb_BasePort_on, ref iValue);
			*((byte*)pDat + 101988) = (byte)iValue;	//byte TmFb_BasePort_on;
			propRec.GetValue(RecKey.Input_TmFb_Active_TmFb_Fb_archive, ref iValue);
			*((byte*)pDat + 101989) = (byte)iValue;	//byte TmFb_Fb_archive;
			propRec.GetValue(RecKey.Input_TmFb_Active_TmFb_ErrorPolicy, ref iValue);
			*((byte*)pDat + 101990) = (byte)iValue;	//byte TmFb_ErrorPolicy;
			for(int ii=0; ii<4; ii++) {
				// There are four entries at a four-byte stride, with port, mode and
				// FromSoftwareVer at pData − 1 to pData + 1 and the last two bytes at + 15 and +
				// 16. For ii = 2, bytes 102000–102002 and 102016–102017 are written. The two
				// groups span 101992–102006 and 102008–102021, so they never collide.
				void*	pData	= (byte*)pDat + 101993 + 0 + ii * 4;
				propRec.GetValue(RecKey.Input_TmFb_Active_port, ii, ref iValue);
				*((byte*)pData - 1) = (byte)iValue;
				propRec.GetValue(RecKey.Input_TmFb_Active_mode, ii, ref iValue);
				*((byte*)pData + 0) = (byte)iValue;
				propRec.GetValue(RecKey.Input_TmFb_Active_FromSoftwareVer, ii, ref iValue);
				*((byte*)pData + 1) = (byte)iValue;
				propRec.GetValue(RecKey.Input_TmFb_Active_ToSoftwareVer, ii, ref iValue);
				*((byte*)pData + 15) = (byte)iValue;
				propRec.GetValue(RecKey.Input_TmFb_Active_transferCount, ii, ref iValue);
				*((byte*)pData + 16) = (byte)iValue;
			}
			propRec.GetValue(RecKey.Input_BodyCondition_Enable, ref iValue);
			*((byte*)pDat + 102024) = (byte)iValue;	// body condition enable
			propRec.GetValue(RecKey.Input_BodyCondition_Locator, ref iValue);
			*((byte*)pDat + 102025) = (byte)iValue;	// locator mode
			propRec.GetValue(RecKey.Input_BodyCondition_SpecEdge, ref iValue);
			*(ushort*)((byte*)pDat + 102026) = (ushort)iValue;	// body condition edge
			for (int ii = 0; ii < 32; ii++)
			{
				// One OUT byte and one IN byte are written per iteration: OUT fills 102028–102059
				// and IN fills 102060–102091.
				propRec.GetValue(RecKey.Input_BodyCondition_CON_OUT, ii, ref iValue);
				*((byte*)pDat + 102060 - 32 + ii) = (byte)iValue;	// output
				propRec.GetValue(RecKey.Input_BodyCondition_CON_IN, ii, ref iValue);
				*((byte*)pDat + 102060 + 0 + ii) = (byte)iValue;	// input
			}
			///////////////
			propRec.GetValue(RecKey.Input_BodyCondition_VoiceSensor, ref iValue);
			*((byte*)pDat + 102092) = (byte)iValue;	// VoiceSensor
			propRec.GetValue(RecKey.Input_BodyCondition_VoiceType, ref iValue);
			*((byte*)pDat + 102093 + 0) = (byte)iValue;	// UNMUTE設定
			propRec.GetValue(RecKey.Input_BodyCondition_ADD1, ref iValue);
			*((byte*)pDat + 102094 + 0) = (byte)iValue;	// ADD1_Wait設定
			propRec.GetValue(RecKey.Input_BodyCondition_ADD2, ref iValue);
			*((byte*)pDat + 102095 + 0) = (byte)iValue;	// ADD2_Wait設定
			for (int ii = 0; ii < 30; ii++)
			{
				// There are 30 four-byte entries from 102096, and byte 3 of each is not written.
				// Entry 29 uses 102212–102214.
				propRec.GetValue(RecKey.Input_DriverTable_TARGET, ii, ref iValue);
				*((byte*)pDat + 102096 + 0 + ii * 4 + 0) = (byte)iValue;	// TARGET設定
				propRec.GetValue(RecKey.Input_DriverTable_Value, ii, ref iValue);
				*((byte*)pDat + 102096 + 0 + ii * 4 + 1) = (byte)iValue;	// Value設定
				propRec.GetValue(RecKey.Input_DriverTable_Output, ii, ref iValue);
				*((byte*)pDat + 102096 + 0 + ii * 4 + 2) = (byte)iValue;
			}
			///////////////
			propRec.GetValue(RecKey.Input_BodyCondition_LedPattern, ref iValue);
			*((byte*)pDat + 102216) = (byte)iValue;	// LED パターン表示
			propRec.GetValue(RecKey.Input_BodyCondition_Setting_range, ref iValue);
			*((byte*)pDat + 102217) = (byte)iValue;	// Setting range
			for (int ii = 0; ii < 32; ii++)
			{
				// There are 32 SSID fields of 49 bytes at a 52-byte stride. Entry 31 starts at
				// 103832 and ends at 103880.
				propRec.GetValue(RecKey.Input_BodyCondition_DatSsid1, ii, ref sValue);
				SetStringUtf8((byte*)pDat + 102220 + 0 + ii * 52, 49, sValue);	// MODEM SSID１
			}
			///////////////
			propRec.GetValue(RecKey.Input_BodyCondition_Frequency, ref iValue);
			*((byte*)pDat + 103884) = (byte)iValue;	// Frequency  周波数
			propRec.GetValue(RecKey.Input_BodyCondition_Interval, ref iValue);
			*((byte*)pDat + 103885) = (byte)iValue;	// Interval  送信間隔
			propRec.GetValue(RecKey.Input_BodyCondition_Driver_Retry, ref iValue);
			*((byte*)pDat + 103886) = (byte)iValue;	// Driver_Retry リトライ回数
			for (int ii = 0; ii < 32; ii++)
			{
				// The 32 password bytes fill 103888–103919.
				propRec.GetValue(RecKey.Input_BodyCondition_DatPwd1, ii, ref iValue);
				*((byte*)pDat + 103888 + 0 + ii) = (byte)iValue;	// MODEM パスワード１
			}
			///////////////
			propRec.GetValue(RecKey.Input_BodyCondition_GPS_Locator, ref iValue);
			*((byte*)pDat + 103920) = (byte)iValue;	// GPS_Locator
			propRec.GetValue(RecKey.Input_BodyCondition_GPS_Power_Reset, ref iValue);
			*((byte*)pDat + 103921) = (byte)iValue;	// GPS_Power_Reset
			propRec.GetValue(RecKey.Input_BodyCondition_GPS_System, ref iValue);
			*((byte*)pDat + 103922 + 0) = (byte)iValue;	// GPS_System
			propRec.GetValue(RecKey.Input_BodyCondition_GPS_NEMA, ref iValue);
			*((byte*)pDat + 103923 + 0) = (byte)iValue;	// GPS_NEMA

			for (int ii = 0; ii < 40; ii++)
			{
				// The 40 GPS setting bytes fill 103928–103967.
				propRec.GetValue(RecKey.Input_BodyCondition_GPS_Setting, ii, ref iValue);
				*((byte*)pDat + 103928 + 0 + ii) = (byte)iValue;	// GPS 設定ビット
			}
			///////////////
			propRec.GetValue(RecKey.Input_BodyCondition_USB_Keycode, ref iValue);
			*((byte*)pDat + 103968) = (byte)iValue;	// USB Key Code

			// Booleans become a single 1 or 0 byte. Bytes 103970–103971 are not written.
			propRec.GetValue(RecKey.Input_BodyCondition_DCD_MODE2_E200, ref bValue);
			*((byte*)pDat + 103969 + 0) = (byte)(bValue ? 1 : 0);

			propRec.GetValue(RecKey.Input_BodyCondition_Pwd2, ref iValue);
			*((byte*)pDat + 103972 + 0) = (byte)iValue;	// PWD２
			propRec.GetValue(RecKey.Input_BodyCondition_SelectModem, ref iValue);
			*((byte*)pDat + 103973 + 0) = (byte)iValue;	// SelectModem
			propRec.GetValue(RecKey.Input_BodyCondition_TimeAlive, ref iValue);
			*((byte*)pDat + 103974 + 0) = (byte)iValue;	// TimeAlive
			for (int ii = 0; ii < 32; ii++)
			{
				propRec.GetValue(RecKey.Input_BodyCondition_DatPwd2, ii + 0, ref iValue);
				*((byte*)pDat + 103976 + 0 + ii) = (byte)iValue;	// MODEM パスワード２
			}
			///////////////
			propRec.GetValue(RecKey.Input_BodyCondition_Default_SSID, ref iValue);
			*((byte*)pDat + 104008) = (byte)iValue;	// Default_SSID
			propRec.GetValue(RecKey.Input_BodyCondition_Default_Key, ref iValue);
			*((byte*)pDat + 104009) = (byte)iValue;	// Default_Key
			for (int ii = 0; ii < 32; ii++)
			{
				propRec.GetValue(RecKey.Input_BodyCondition_DatPwd, ii + 0, ref iValue);
				*((byte*)pDat + 104012 + 0 + ii) = (byte)iValue;	// MODEM パスワード
			}
			///////////////
			for (int ii = 0; ii < 8; ii++)
			{
				// Eight 49-byte SSIDs at a 52-byte stride run from 104044 to 104456.
				propRec.GetValue(RecKey.Input_BodyCondition_DatSsid, ii + 0, ref sValue);
				SetStringUtf8((byte*)pDat + 104044 + 0 + ii * 52, 49, sValue);	// MODEM SSID
			}
			///////////////
			propRec.GetValue(RecKey.Input_BodyCondition_ModemSearch, ref iValue);
			*((byte*)pDat + 104460) = (byte)iValue;	// ModemSearch 接続モデム設定
			propRec.GetValue(RecKey.Input_BodyCondition_Multi, ref iValue);
			*((byte*)pDat + 104461) = (byte)iValue;	// Multi モデム選択
			propRec.GetValue(RecKey.Input_BodyCondition_power, ref iValue);
			*((byte*)pDat + 104462) = (byte)iValue;	// TL-3510機器設定
			// Bytes 104463–104467 are not written before DrNo.
			propRec.GetValue(RecKey.Input_BodyCondition_DrNo, ref iValue);
			*((byte*)pDat + 104468) = (byte)iValue;	// フレーム付加情報０

			propRec.GetValue(RecKey.Input_BodyCondition_Position, ref bValue);
			*((byte*)pDat + 104469 + 0) = (byte)(bValue ? 1 : 0);

			propRec.GetValue(RecKey.Input_BodyCondition_Timer, ref iValue);
			*((byte*)pDat + 104470) = (byte)iValue;	// 測位処理待機時間
			propRec.GetValue(RecKey.Input_BodyCondition_Timer2, ref iValue);
			*((byte*)pDat + 104471) = (byte)iValue;
			// The two counts are ushorts at 104472–104473 and 104474–104475.
			propRec.GetValue(RecKey.Input_BodyCondition_Num, ref iValue);
			*(ushort*)((byte*)pDat + 104472) = (ushort)iValue;	// 測位結果代入回数
			propRec.GetValue(RecKey.Input_BodyCondition_Num2, ref iValue);
			*(ushort*)((byte*)pDat + 104474) = (ushort)iValue;

			// There are three destination groups of 16 bytes, based at b = 104492 + ii × 16. The
			// three IP arrays go to b − 12, b − 8 and b − 4, followed by Second at b and
			// Second_Port at b + 1. For ii = 0 that covers 104480–104493.
			for (int ii = 0; ii < 3; ii++)
			{
				byte[] wk_ip01_04 = new byte[4];
				byte[] wk_ip05_08 = new byte[4];
				byte[] wk_ip09_12 = new byte[4];
				// Each array is freshly allocated, and the copy loop reads indexes 0–3, so each
				// must hold at least four bytes after GetValue.
				propRec.GetValue(RecKey.Input_BodyCondition_IP01_04, ii + 0, ref wk_ip01_04);
				propRec.GetValue(RecKey.Input_BodyCondition_IP05_08, ii + 0, ref wk_ip05_08);
				propRec.GetValue(RecKey.Input_BodyCondition_IP09_12, ii + 0, ref wk_ip09_12);
				for (int jj = 0; jj < 4; jj++)
				{
					*((byte*)pDat + 104492 + 0 + ii * 16 + jj - 8 - 4) = wk_ip01_04[jj];						// 宛先IP01-04
					*((byte*)pDat + 104492 + 0 + ii * 16 + jj - 8 + 0) = wk_ip05_08[jj];						// 宛先IP05-08
					*((byte*)pDat + 104492 + 0 + ii * 16 + jj - 8 + 4) = wk_ip09_12[jj];						// 宛先IP09-12
				}
				propRec.GetValue(RecKey.Input_BodyCondition_Second, ii + 0, ref bValue);
				*((byte*)pDat + 104492 + 0 + ii * 16 + 0) = (byte)(bValue ? 1 : 0);
				propRec.GetValue(RecKey.Input_BodyCondition_Second_Port, ii + 0, ref iValue);
				*((byte*)pDat + 104492 + 0 + ii * 16 + 1) = (byte)iValue;
			}
			propRec.GetValue(RecKey.Input_BodyCondition_Out_DAT1, ref iValue);
			*((byte*)pDat + 104528 + 0) = (byte)iValue;	// 送信設定
			propRec.GetValue(RecKey.Input_BodyCondition_NCU, ref bValue);
			*((byte*)pDat + 104529 + 0) = (byte)(bValue ? 1 : 0);
			propRec.GetValue(RecKey.Input_BodyCondition_Down_N_M, ref iValue);
			*((byte*)pDat + 104530 + 0) = (byte)iValue;	// Down_N m

			// Both arrays must still hold 64 bytes after GetValue. SSID1 fills 104532–104595 and
			// SSID2 fills 104596–104659.
			byte[] ssid1 = new byte[64];
			byte[] ssid2 = new byte[64];
			propRec.GetValue(RecKey.Input_BodyCondition_SSID1, ref ssid1);
			propRec.GetValue(RecKey.Input_BodyCondition_SSID2, ref ssid2);
			for (int ii = 0; ii < 64; ii++)
			{
				*((byte*)pDat + 104596 + 0 + ii - 64) = ssid1[ii];													// SSID（1）
				*((byte*)pDat + 104596 + 0 + ii + 0) = ssid2[ii];													// SSID（2）
			}
			propRec.GetValue(RecKey.Input_BodyCondition_SecMethod, ref iValue);
			*((byte*)pDat + 104660) = (byte)iValue;	// BODY CONDITION 認証方式
			// Three strings follow: 64 bytes at 104664, 64 at 104728 and 256 at 104792, ending at
			// 105047 before the terminal type byte.
			propRec.GetValue(RecKey.Input_BodyCondition_WInfra, ref sValue);
			SetStringUtf8((byte*)pDat + 104664, 64, sValue);
			propRec.GetValue(RecKey.Input_BodyCondition_Wpa2, ref sValue);
			SetStringUtf8((byte*)pDat + 104728, 64, sValue);
			propRec.GetValue(RecKey.Input_BodyCondition_UrlBodyCondition, ref sValue);
			SetStringUtf8((byte*)pDat + 104792, 256, sValue);

			propRec.GetValue(RecKey.Input_p_BusPosType, ref iValue);
			*((byte*)pDat + 105048) = (byte)iValue;	//端末種別

			// These three strings cover 105052–105115, 105116–105179 and 105180–105435.
			propRec.GetValue(RecKey.Input_BodyCondition_TfPMTMAddr, ref sValue);
			SetStringUtf8((byte*)pDat + 105052, 64, sValue);

			propRec.GetValue(RecKey.Input_BodyCondition_UrlDrNoConfirm, ref sValue);
			SetStringUtf8((byte*)pDat + 105116, 64, sValue);

			propRec.GetValue(RecKey.Input_BodyCondition_UrlDrNo, ref sValue);
			SetStringUtf8((byte*)pDat + 105180, 256, sValue);

			propRec.GetValue(RecKey.Input_p_EcgAbnormalThreshold_ecgtype1, ref iValue);
			*((byte*)pDat + 105436) = (byte)iValue;	// unsigned char gecg_abnormal_threshold.ecgtype1;
			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_Fixed1, ref bValue);
			*((byte*)pDat + 105437 + 0) = (byte)(bValue ? 1 : 0);

			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_Fixed2, ref bValue);
			*((byte*)pDat + 105438 + 0) = (byte)(bValue ? 1 : 0);

			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_Fixed3, ref bValue);
			*((byte*)pDat + 105439 + 0) = (byte)(bValue ? 1 : 0);

			// volt1 is a ushort at 105444–105445 and time1 is at 105446. The first 512-byte
			// address starts at 105452.
			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_volt1, ref iValue);
			*((ushort*)((byte*)pDat + 105444 + 0)) = (ushort)iValue;	// unsigned short gecg_abnormal_threshold.volt1;
			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_time1, ref iValue);
			*((byte*)pDat + 105446 + 0) = (byte)iValue;	// unsigned char gecg_abnormal_threshold.time1;
			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_adr1_2, ref sValue);
			SetStringUtf8((byte*)pDat + 105452, 512, sValue);

			// The second 512-byte address ends at 106475, directly before volt2 at 106476.
			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_adr1_1, ref sValue);
			SetStringUtf8((byte*)pDat + 105964, 512, sValue);
			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_volt2, ref iValue);
			*((ushort*)((byte*)pDat + 106476 + 0)) = (ushort)iValue;	// unsigned short gecg_abnormal_threshold.volt2;
			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_time2, ref iValue);
			*((byte*)pDat + 106478 + 0) = (byte)iValue;	// unsigned char gecg_abnormal_threshold.time2;
			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_adr2_2, ref sValue);
			SetStringUtf8((byte*)pDat + 106484, 512, sValue);

			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_adr2_1, ref sValue);
			SetStringUtf8((byte*)pDat + 106996, 512, sValue);
			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_volt3, ref iValue);
			*((ushort*)((byte*)pDat + 107508 + 0)) = (ushort)iValue;	// unsigned short gecg_abnormal_threshold.volt3;
			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_time3, ref iValue);
			*((byte*)pDat + 107510 + 0) = (byte)iValue;	// unsigned char gecg_abnormal_threshold.time3;
			// This address is 256 bytes, not 512, and ends at 107771, before volt4 at 107772.
			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_adr3_2, ref sValue);
			SetStringUtf8((byte*)pDat + 107516, 256, sValue);

			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_volt4, ref iValue);
			*((ushort*)((byte*)pDat + 107772 + 0)) = (ushort)iValue;	// unsigned short gecg_abnormal_threshold.volt4;
			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_time4, ref iValue);
			*((byte*)pDat + 107774 + 0) = (byte)iValue;	// unsigned char gecg_abnormal_threshold.time4;
			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_status, ref iValue);
			*((byte*)pDat + 107775 + 0) = (byte)iValue;	// unsigned char gecg_abnormal_threshold.status;
			// These addresses are 256 bytes at 107776, 256 at 108032, then 33 bytes at 108288.
			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_em_adr, ref sValue);
			SetStringUtf8((byte*)pDat + 107776, 256, sValue);

			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_rcm_adr, ref sValue);
			SetStringUtf8((byte*)pDat + 108032, 256, sValue);

			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_dr_card_adr, ref sValue);
			SetStringUtf8((byte*)pDat + 108288, 33, sValue);

			propRec.GetValue(RecKey.Input_BodyCondition_AConf_adr, ref sValue);
			SetStringUtf8((byte*)pDat + 108324, 33, sValue);

			// This 128-byte field ends at 108487, where the URL table begins.
			propRec.GetValue(RecKey.Input_BodyCondition_BConf_adr, ref sValue);
			SetStringUtf8((byte*)pDat + 108360, 128, sValue);

			for (int ii = 0; ii < 4; ii++)
			{
				// There are four 260-byte URL entries, each with its 256-byte URL ahead of its
				// port and protocol bytes. For ii = 0 the URL fills 108488–108743, the port is
				// 108744 and the protocol is 108745. Entry 3 ends at 109525.
				propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_mngurl, ii + 0, ref sValue);
				SetStringUtf8((byte*)pDat + 108744 + 0 + ii * 260 - 256, 256, sValue);
				propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_urlport, ii + 0, ref iValue);
				*((byte*)pDat + 108744 + 0 + ii * 260 + 0) = (byte)iValue;	//unsigned char urlport;
				propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_proto, ii + 0, ref iValue);
				*((byte*)pDat + 108744 + 0 + ii * 260 + 1) = (byte)iValue;	//unsigned char proto;
			}
			// sd_adrs is a ushort at 109528–109529 and sd_flag is at 109530.
			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_sd_adrs, ref iValue);
			*((ushort*)((byte*)pDat + 109528 + 0)) = (ushort)iValue;	//unsigned short sd_adrs;
			propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_sd_flag, ref iValue);
			*((byte*)pDat + 109530 + 0) = (byte)iValue;	// unsigned char sd_flag;

			for (int ii = 0; ii < 8; ii++)
			{
				// Eight 256-byte addresses fill 109532–111579.
				propRec.GetValue(RecKey.Input_EcgAbnormalThreshold_sd_addr, ii + 0, ref sValue);
				SetStringUtf8((byte*)pDat + 109532 + 0 + ii * 256, 256, sValue);
			}
			propRec.GetValue(RecKey.Input_BodyCondition_Unnegotiated1, ref bValue);
			*((byte*)pDat + 111580 + 0) = (byte)(bValue ? 1 : 0);

			// A run of fixed-width strings starts here, each at the offset and width passed to
			// SetStringUtf8, ending with the 33-byte field at 113192–113224.
			propRec.GetValue(RecKey.Input_BodyCondition_UaConf_adr, ref sValue);
			SetStringUtf8((byte*)pDat + 111584, 256, sValue);

			propRec.GetValue(RecKey.Input_BodyCondition_UbConf_adr, ref sValue);
			SetStringUtf8((byte*)pDat + 111840, 256, sValue);

			propRec.GetValue(RecKey.Input_BodyCondition_DrCard_adr, ref sValue);
			SetStringUtf8((byte*)pDat + 112096, 33, sValue);

			propRec.GetValue(RecKey.Input_BodyCondition_Unnegotiated2, ref sValue);
			SetStringUtf8((byte*)pDat + 112132, 256, sValue);

			propRec.GetValue(RecKey.Input_BodyCondition_UamConf_adr, ref sValue);
			SetStringUtf8((byte*)pDat + 112388, 256, sValue);

			propRec.GetValue(RecKey.Input_BodyCondition_UbmConf_adr, ref sValue);
			SetStringUtf8((byte*)pDat + 112644, 256, sValue);

			propRec.GetValue(RecKey.Input_BodyCondition_UmDrCard_adr, ref sValue);
			SetStringUtf8((byte*)pDat + 112900, 256, sValue);

			propRec.GetValue(RecKey.Input_BodyCondition_Unnegotiated3, ref sValue);
			SetStringUtf8((byte*)pDat + 113156, 33, sValue);

			propRec.GetValue(RecKey.Input_BodyCondition_Unnegotiated4, ref sValue);
			SetStringUtf8((byte*)pDat + 113192, 33, sValue);

			propRec.GetValue(RecKey.Input_BodyCondition_Frame_type, ref iValue);
			*((byte*)pDat + 113228) = (byte)iValue;	// frame_type

			propRec.GetValue(RecKey.Input_BodyCondition_adr_test, ref sValue);
			SetStringUtf8((byte*)pDat + 113232, 256, sValue);

			propRec.GetValue(RecKey.Input_BusinessCardMode, ref iValue);
			*((byte*)pDat + 113488) = (byte)iValue;	// BusinessCardMode

			// Bytes 113489–113491 are not written between the two card mode bytes.
			propRec.GetValue(RecKey.Input_BusinessCardTestMode, ref iValue);
			*((byte*)pDat + 113492) = (byte)iValue;	// BusinessCardTestMode

			propRec.GetValue(RecKey.Input_BusinessCardupdStatus_enable, ref iValue);
			*((byte*)pDat + 113493) = (byte)iValue;	// BusinessCard updStatus_enable

			propRec.GetValue(RecKey.Input_XmlDaEnable, ref iValue);
			*((byte*)pDat + 113496) = (byte)iValue;	// XmlDaEnable

			// updXmlDataMode is a ushort at 113498–113499, just before the 256-byte report address
			// at 113500.
			propRec.GetValue(RecKey.Input_updXmlDataMode, ref iValue);
			*(ushort*)((byte*)pDat + 113498) = (ushort)iValue;
			propRec.GetValue(RecKey.Input_UpdServerReportAddress, ref sValue);
			SetStringUtf8((byte*)pDat + 113500, 256, sValue);

			propRec.GetValue(RecKey.Input_BodyCondition_Unnegotiated5, ref sValue);
			SetStringUtf8((byte*)pDat + 113756, 256, sValue);

			propRec.GetValue(RecKey.Input_ScreenOutput_type, ref iValue);
			*((byte*)pDat + 114012) = (byte)iValue;	// 認証IM送信先指定

			for (int ii = 0; ii < 32; ii++)
			{
				// (ushort*)base + ii advances two bytes per index, so the 32 ports fill
				// 114016–114079.
				propRec.GetValue(RecKey.Input_ScreenOutput_CustomIpPortList, ii + 0, ref iValue);
				*((ushort*)((byte*)pDat + 114016) + 0 + ii) = (ushort)iValue;	// 任意指定で使用する宛先ポート
			}
			propRec.GetValue(RecKey.Input_ScreenOutput_website_display_switch, ref iValue);
			*((byte*)pDat + 114080) = (byte)iValue;

			// volume is a ushort at 114082–114083.
			propRec.GetValue(RecKey.Input_ScreenOutput_volume, ref iValue);
			*(ushort*)((byte*)pDat + 114082) = (ushort)iValue;	// volume

			propRec.GetValue(RecKey.Input_ScreenOutput_IncomeCardReadOnly, ref bValue);
			*((byte*)pDat + 114088 + 0) = (byte)(bValue ? 1 : 0);
			propRec.GetValue(RecKey.Input_ScreenOutput_UnauthorizedPowerOn, ref bValue);
			*((byte*)pDat + 114089 + 0) = (byte)(bValue ? 1 : 0);

			propRec.GetValue(RecKey.Input_ScreenOutput_card_read_double_disable, ref iValue);
			*((byte*)pDat + 114090 + 0) = (byte)iValue;	// 二重読取拒否時間
			propRec.GetValue(RecKey.Input_ScreenOutput_card_read_double_other, ref bValue);
			*((byte*)pDat + 114091 + 0) = (byte)(bValue ? 1 : 0);
			propRec.GetValue(RecKey.Input_ScreenOutput_card_read_seqno_add_enable, ref bValue);
			*((byte*)pDat + 114092 + 0) = (byte)(bValue ? 1 : 0);

			for (int ii = 0; ii < 4; ii++)
			{
				// For each ii from 0 to 3, seven flag bytes are written at 114096 + ii × 8. The 32
				// nested section flags have their own block at 114128 + ii × 128 + jj × 4, so ii =
				// 3, jj = 31 gives 114636.
				void*	ptr	= (byte*)pDat + 114096 + 0 + ii * 8;
				propRec.GetValue(RecKey.Input_ScreenOutput_un_print_enable, ii + 0, ref bValue);
				*((byte*)ptr + 0) = (byte)(bValue ? 1 : 0);

				propRec.GetValue(RecKey.Input_ScreenOutput_upd_print_enable, ii + 0, ref bValue);
				*((byte*)ptr + 1) = (byte)(bValue ? 1 : 0);

				propRec.GetValue(RecKey.Input_ScreenOutput_upd_print_enable_prepay_car_ic, ii + 0, ref bValue);
				*((byte*)ptr + 2) = (byte)(bValue ? 1 : 0);

				propRec.GetValue(RecKey.Input_ScreenOutput_upd_print_enable_pmtm, ii + 0, ref bValue);
				*((byte*)ptr + 3) = (byte)(bValue ? 1 : 0);

				propRec.GetValue(RecKey.Input_ScreenOutput_upd_print_enable_pass_print_recdata, ii + 0, ref bValue);
				*((byte*)ptr + 4) = (byte)(bValue ? 1 : 0);

				propRec.GetValue(RecKey.Input_ScreenOutput_upd_print_enable_error_print, ii + 0, ref bValue);
				*((byte*)ptr + 5) = (byte)(bValue ? 1 : 0);

				propRec.GetValue(RecKey.Input_ScreenOutput_upd_print_enable_unnecessary_card, ii + 0, ref bValue);
				*((byte*)ptr + 6) = (byte)(bValue ? 1 : 0);

				for (int jj = 0; jj < 32; jj++)
				{
					propRec.GetValue(RecKey.Input_ScreenOutput_section_def, ii + 0, jj + 0, ref bValue);
					*((byte*)pDat + 114128 + ii * 128 + jj * 4) = (byte)(bValue ? 1 : 0);
				}
			}
			// The two 33-byte messages sit at 114640 and 114676, followed by three single bytes at
			// 114712–114714.
			propRec.GetValue(RecKey.Input_ScreenOutput_nosier_sound_alert_dsp_msg, 0 + 0, ref sValue);
			SetStringUtf8((byte*)pDat + 114640, 33, sValue);

			propRec.GetValue(RecKey.Input_ScreenOutput_nosier_sound_alert_buz_msg, 0 + 0, ref sValue);
			SetStringUtf8((byte*)pDat + 114676, 33, sValue);

			propRec.GetValue(RecKey.Input_ScreenOutput_nosier_sound_alert_enable, 0 + 0, ref bValue);
			*((byte*)pDat + 114712 + 0) = (byte)(bValue ? 1 : 0);

			propRec.GetValue(RecKey.Input_ScreenOutput_ageProk, 0 + 0, ref iValue);
			*((byte*)pDat + 114713 + 0) = (byte)iValue;	// ageProk
			propRec.GetValue(RecKey.Input_ScreenOutput_Not24, 0 + 0, ref iValue);
			*((byte*)pDat + 114714 + 0) = (byte)iValue;	// Not24

			for (int ii = 0; ii < 32; ii++)
			{
				// The −36 places entry 0's title at 114716. Each 76-byte entry holds a 33-byte
				// title, a 33-byte body at + 36 and three bytes at + 72 to + 74, so entry 31 ends
				// at 117146.
				void*	ptr	= (byte*)pDat + 114752 + 0 + ii * 76 - 36;
				propRec.GetValue(RecKey.Input_ScreenOutput_section_def_lmt_msg_title, ii + 0, ref sValue);
				SetStringUtf8((byte*)ptr, 33, sValue);

				propRec.GetValue(RecKey.Input_ScreenOutput_section_def_lmt_msg_body, ii + 0, ref sValue);
				SetStringUtf8((byte*)ptr + 36 + 0, 33, sValue);

				propRec.GetValue(RecKey.Input_ScreenOutput_section_def_lmt_msg_enable, ii + 0, ref bValue);
				*((byte*)ptr + 72) = (byte)(bValue ? 1 : 0);

				propRec.GetValue(RecKey.Input_ScreenOutput_lmt_snd_sw, ii + 0, ref iValue);
				*((byte*)ptr + 73) = (byte)iValue;	// lmt_snd_sw
				propRec.GetValue(RecKey.Input_ScreenOutput_lmt_auto_rst, ii + 0, ref iValue);
				*((byte*)ptr + 74) = (byte)iValue;	// lmt_auto_rst
			}
			// These two 33-byte strings sit at 117148 and 117184.
			propRec.GetValue(RecKey.Input_ScreenOutput_nosier_sound_alert_dsp_msg_num, ref sValue);
			SetStringUtf8((byte*)pDat + 117148, 33, sValue);

			propRec.GetValue(RecKey.Input_ScreenOutput_nosier_sound_alert_buz_msg_num, ref sValue);
			SetStringUtf8((byte*)pDat + 117184, 33, sValue);

			for (int ii = 0; ii < 32; ii++)
			{
				// Entry ii starts at 117220 + ii × 68 with a 64-byte id, followed by the inhibit,
				// dest_num and dest_port bytes. Entry 31 ends at 119394.
				void*	ptr	= (byte*)pDat + 117284 + 0 + ii * 68 - 64;
				propRec.GetValue(RecKey.Input_ScreenOutput_destination_config_id, ii + 0, ref sValue);
				SetStringUtf8((byte*)ptr, 64, sValue);

				propRec.GetValue(RecKey.Input_ScreenOutput_destination_config_inhibit, ii + 0, ref bValue);
				*((byte*)ptr + 64) = (byte)(bValue ? 1 : 0);

				propRec.GetValue(RecKey.Input_ScreenOutput_destination_config_dest_num, ii + 0, ref iValue);
				*((byte*)ptr + 64 + 1) = (byte)iValue;	// destination_config_dest_num
				propRec.GetValue(RecKey.Input_ScreenOutput_destination_config_dest_port, ii + 0, ref iValue);
				*((byte*)ptr + 64 + 2) = (byte)iValue;	// destination_config_dest_port
			}
			// From here on the card and threshold settings are consecutive single bytes,
			// 119396–119415.
			propRec.GetValue(RecKey.Input_p_BusinessCardMode, ref iValue);
			*((byte*)pDat + 119396) = (byte)iValue;	// businessCardMode
			propRec.GetValue(RecKey.Input_p_BusinessCardMode2, ref iValue);
			*((byte*)pDat + 119397) = (byte)iValue;

			propRec.GetValue(RecKey.Input_p_BusinessCard_repeatCycle0, ref iValue);
			*((byte*)pDat + 119398) = (byte)iValue;
			propRec.GetValue(RecKey.Input_p_BusinessCard_repeatCycle1, ref iValue);
			*((byte*)pDat + 119399) = (byte)iValue;
			propRec.GetValue(RecKey.Input_p_BusinessCard_repeatCycle2, ref iValue);
			*((byte*)pDat + 119400) = (byte)iValue;

			propRec.GetValue(RecKey.Input_BusinessCard_dr_change_mode, ref bValue);
			*((byte*)pDat + 119401 + 0) = (byte)(bValue ? 1 : 0);

			propRec.GetValue(RecKey.Input_BusinessCard_prepay_customerId, ref bValue);
			*((byte*)pDat + 119402 + 0) = (byte)(bValue ? 1 : 0);

			propRec.GetValue(RecKey.Input_BusinessCard_SegmentPrepayType, ref iValue);
			*((byte*)pDat + 119403 + 0) = (byte)iValue;
			propRec.GetValue(RecKey.Input_BusinessCard_NowSegmentPrepayType, ref iValue);
			*((byte*)pDat + 119404 + 0) = (byte)iValue;

			propRec.GetValue(RecKey.Input_p_EcgAbnormalThreshold_ecgtype2, ref iValue);
			*((byte*)pDat + 119408 + 0) = (byte)iValue;	// unsigned char
			propRec.GetValue(RecKey.Input_p_EcgAbnormalThreshold_ecgtype3, ref iValue);
			*((byte*)pDat + 119409 + 0) = (byte)iValue;	// unsigned char
			propRec.GetValue(RecKey.Input_p_BusinessCardMode4, ref iValue);
			*((byte*)pDat + 119410 + 0) = (byte)iValue;	// unsigned char businessCardMode4;
			propRec.GetValue(RecKey.Input_p_BusinessCardMode5, ref iValue);
			*((byte*)pDat + 119411 + 0) = (byte)iValue;	// unsigned char businessCardMode5;
			propRec.GetValue(RecKey.Input_p_BusinessCardMode6, ref iValue);
			*((byte*)pDat + 119412 + 0) = (byte)iValue;	// unsigned char businessCardMode6;
			propRec.GetValue(RecKey.Input_p_smap_modify1, ref iValue);
			*((byte*)pDat + 119413 + 0) = (byte)iValue;	// unsigned char smap_modify1;
			propRec.GetValue(RecKey.Input_p_smap_modify2, ref iValue);
			*((byte*)pDat + 119414 + 0) = (byte)iValue;	// unsigned char smap_modify2;
			propRec.GetValue(RecKey.Input_p_smap_modify3, ref iValue);
			*((byte*)pDat + 119415 + 0) = (byte)iValue;	// unsigned char smap_modify3;
			for (int ii = 0; ii < 32; ii++)
			{
				// The 32 bytes at 119416–119447 are the last ones covered by the checksum.
				propRec.GetValue(RecKey.Input_SetupFile_unused, ii + 0, ref iValue);
				*((byte*)pDat + 119416 + 0 + ii) = (byte)iValue;	// dummy[32]
			}

			///////////////
			#region Checksum
			*(ushort*)((byte*)pDat + 119448)	= SETUP_SumValue((byte*)pDat, 119448u);
			#endregion
			// The sum written above covers bytes 0–119447 after every field has been stored, so it
			// reflects the final values. It sits in native order at 119448–119449, where
			// LoadBinCsvNx reads it. This method has no other return value than 3000.
			return	_TM_3000;
		}

		/// <summary>
		/// バイナリデータ(nx200用）のCSVレコードを作成する。v1.0 の設定のレコードはなく、チェックサムのみ確認する。
		/// </summary>
		/// <param name="pDat">バイナリデータ</param> 
		/// <param name="nFileSize">ファイルサイズ</param> 
		/// <param name="recProp">CSVレコード</param> 
		/// <param name="model">モデル名</param> 
		/// <returns>戻り値 3000:正常 3023:チェックサムエラー</returns>
		protected unsafe override int LoadBinCsvNx(
			void* pDat, 
			int nFileSize, 
			ref List<RecStructData> recProp, 
			string model
			)
		{
			#region Checksum
			// This recomputes the same sum that SaveBinNx stores and reads the stored value the
			// same native-order way. The buffer must therefore hold at least 119450 bytes.
			ushort	iSum		= SETUP_SumValue((byte*)pDat, 119448u);
			ushort	iFileSum	= *(ushort*)((byte*)pDat + 119448);
			if (iSum != iFileSum) {
				AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]",
					76, iSum, iFileSum));
				// 3023 is returned on a mismatch. No record is added to recProp on either path.
				return	3023;
			}
			#endregion
			// The result depends only on the checksum comparison.
			return	_TM_3000;
		}

		#endregion
	}
}
