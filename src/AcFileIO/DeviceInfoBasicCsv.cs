/*
 * Reads and writes a device list as tab-separated lines, one device per line, with the eleven
 * columns indexed by ColNum, and converts between those lines and DeviceInfoBasic objects. Load
 * builds a new array from the file. It checks the IP address and the HTTP and FTP ports, decrypts
 * credentials, and stops at the first bad line with an error code. Save formats one line per
 * distinct model and address pair and overwrites the file. The public flags AuthOutput and
 * Encryption, set before a call, choose whether credentials are saved and whether the whole text
 * is encrypted as one block.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    using Lorvolin.Bus.AdminConsole.AcCommon;
    using System;
    using System.Collections;
    using System.IO;
    using System.Net;
    using System.Text;

    /// <summary>
    /// 機器情報CSVファイルの処理を提供するクラス
    /// </summary>
    public class DeviceInfoBasicCsv : FileCtrl
    {
		/// <summary>
		/// 機器情報CSVを書き込む行の列番号
		/// </summary>
		public enum ColNum
		{
			/// <summary>
			/// Values are zero-based positions in a tab-split line, and both Load and Save depend
			/// on this order, so inserting or reordering a member shifts every later column of
			/// existing files.
			/// </summary>
			ColModel = 0,				// 機種名
			ColIpAddr,				    // IPアドレス
			ColHttpPort,				// HTTPポート番号
			ColFtpPort,				    // FTPポート番号
			ColUserName,				// Basic認証 ユーザ名
			ColPassword,				// Basic認証 パスワード
			ColMacAddr,				    // MACアドレス
			ColVersion,				    // バージョン
			ColSerialNo,				// シリアル番号
			ColTelnetPortNo,            // Telnetポート番号
            ColHttpConnection,          // 接続プロトコル
		}

        /// <summary>
        /// Save writes one of these two words as the last column. Load marks a device as HTTPS only
        /// when that column, upper-cased, equals OUTPUT_HTTPS, so any other text, including
        /// OUTPUT_HTTP, reads back as false.
        /// </summary>
        public String OUTPUT_HTTP = "HTTP"; // 出力文字列 HTTP使用
        public String OUTPUT_HTTPS = "HTTPS"; // 出力文字列 HTTPS使用

        /// <summary>
        /// When true, Save writes encrypted user name and password columns; when false those
        /// columns are written empty. Load decrypts any non-empty credential column whatever this
        /// flag holds.
        /// </summary>
        public Boolean AuthOutput;
        /// <summary>
        /// When true, Save encrypts all lines joined as one block, and Load decrypts the whole file
        /// before splitting it into lines, so a file must be read with the setting it was written
        /// with.
        /// </summary>
        public Boolean Encryption;

        /// <summary>
        /// Delegates to FileCtrl's static result check, for use on the codes returned by Load and
        /// Save.
        /// </summary>
        public virtual bool IsSuccess(int ret)
        {
            return FileCtrl.IsSuccess(ret);
        }

        public DeviceInfoBasicCsv()
		{
            // Both flags start false, so by default credentials are not saved and the file is
            // plain text.
            AuthOutput = false; // 保存モード
            Encryption = false; // 保存モード
        }

		/// <summary>
        /// 要求された機器情報をCSVファイルから取得する
		/// </summary>
		/// <param name="fileName">CSVファイルの完全修飾名</param>
		/// <param name="listDevInfo">機器情報を格納する配列</param>
		/// <returns>処理結果コード</returns>
		public int Load(string fileName, ref DeviceInfoBasic[] listDevInfo)
		{
            const bool OK = true;

			string[]		items		= null;
			string[]		records		= null;
			string          allText     = null;
            string          stringBuf   = null;
            string          tmpUserName = null;
            string          tmpPassWord = null;
			string			tmpRecord	= null;
			FileStream		tmpFs       = null;
			StreamReader	tmpStream	= null;
            ArrayList       lineList    = null;

			int		retCode		= 0;
			int		listDevNum  = 0;
			int		i			= 0;
            AESCryptographyManager decryptionManager = null;
            
			// ファイル名のチェック
			if (true == String.IsNullOrEmpty(fileName)) {
				// A null or empty name fails before any file access and leaves listDevInfo as the
				// caller passed it.
				retCode = MakeDllRetCode(DLL_RETCODE.LIB_ERR, DLL_APPCODE.AC_ERR_P_FILE_NO);
				return retCode;
			}

			try {
				tmpFs		= new FileStream(fileName, FileMode.Open, FileAccess.Read);
                tmpStream = new StreamReader(tmpFs);
                
                // ファイルの文字エンコードがUnicode以外なら読みなおし
                if (System.Text.Encoding.Unicode != tmpStream.CurrentEncoding)
                {
                    // Save writes with Encoding.Unicode, so lines are read as UTF-16. The new
                    // reader wraps the same FileStream, which nothing has read from yet.
                    tmpStream = new StreamReader(tmpFs, System.Text.Encoding.Unicode);
                }

                lineList = new ArrayList();
                stringBuf = string.Empty;

                // 暗号化されている場合は全体を復号してから行に分割
                if (Encryption == OK)
                {
                    // ReadToEnd consumes the stream, so in this branch the ReadLine loop below
                    // adds nothing and the decrypted text is the only source of lines.
                    allText = tmpStream.ReadToEnd();
                    decryptionManager = new AESCryptographyManager(SharedInstance.DeviceCsvAES);
                    stringBuf = decryptionManager.Decode(allText);
                    // Splitting on '\n' mirrors Save, which joins its lines with '\n' before
                    // encrypting.
                    records = stringBuf.Split('\n');
                    foreach(var temp in records)
                    {
                        lineList.Add(temp);
                    }
                }
                // ファイルから行を順次取得しリストに追加
                while ((tmpRecord = tmpStream.ReadLine()) != null) {
                    lineList.Add(tmpRecord);
				}
				// Reader and stream are closed here on success and in the catch on failure;
				// setting them to null marks them as already closed.
				tmpStream.Close();
                tmpStream = null;
                tmpFs.Close();
                tmpFs = null;
            }
            catch (Exception tmpException)
            {
				WriteAppLog(String.Format(null, "[DeviceInfoBasicCsv::Load] FileName:{0:s} / ExceptionMsg:{1:s}", fileName, tmpException.Message));
                if(null != tmpStream)
                {
                    tmpStream.Close();
                    tmpStream = null;
                }
                if (null != tmpFs)
                {
                    tmpFs.Close();
                    tmpFs = null;
                }
				// Open, read and decrypt failures all return this same code; the exception message
				// goes only to the log.
				retCode = MakeDllRetCode(DLL_RETCODE.LIB_ERR, DLL_APPCODE.AC_ERR_P_NORMAL);
				return retCode;
			}

			// listDevInfo is replaced before any line is checked, so a caller whose Load fails on
			// a later line still holds the new, partly filled array.
			int listCount = lineList.Count;

			// DeviceInfoBasic 配列生成
			listDevInfo = new DeviceInfoBasic[listCount];
			// Every slot gets a default object, so fields in columns a line does not reach keep
			// DeviceInfoBasic's defaults.
			for (listDevNum = 0; listDevNum < listDevInfo.Length; listDevNum++) {
				listDevInfo[listDevNum] = new DeviceInfoBasic();
			}

			// 機器情報CSVから取得したレコードの数分繰り返す
			for (i = 0; i < listCount; i++) {

				// 機器情報CSVの1レコードをTABで分割した配列を作成
				items = ((string)lineList[i]).Split('\t');

				// １レコードあたりの項目数を取得
				int itemNum = items.Length;

				// 項目数分だけループ
				if (0 < itemNum) {

					// 機器情報CSV:機種
					int devType = 0;
					int modelNo = 0;
					// An unrecognised model name leaves DevType, ModelNo and ModelName at their
					// defaults, but the line is still accepted.
					if (OK == DeviceInfoBasic.ChangeModelNo(items[(int)ColNum.ColModel], ref devType, ref modelNo)) { // デバイス種別とモデル番号を取得
						listDevInfo[i].DevType = devType;
						listDevInfo[i].ModelNo = modelNo;
                        listDevInfo[i].ModelName = items[(int)ColNum.ColModel]; // モデル名を取得
					}

					if (1 < itemNum) {

						// 機器情報CSV:IPアドレス
						if (false == CheckIpAddr(items[(int)ColNum.ColIpAddr])) {
							WriteAppLog(String.Format(null, "[DeviceInfoBasicCsv::Load] FileName:{0:s} / IpCheckErr:{1:s}", fileName, items[(int)ColNum.ColIpAddr]));
							retCode = MakeDllRetCode(DLL_RETCODE.LIB_ERR, DLL_APPCODE.AC_ERR_P_FILE_ITEM_NO);
							return retCode;
						}
						// The text passed CheckIpAddr just above, so it is converted straight to
						// address bytes.
						listDevInfo[i].IpAddress = new IPAddress(ConvertIp.ToByteArray(items[(int)ColNum.ColIpAddr]));
					}

					if (2 < itemNum) {

						// 機器情報CSV:HTTPポート番号
						if (false == CheckPortNum(items[(int)ColNum.ColHttpPort])) {
							WriteAppLog(String.Format(null, "[DeviceInfoBasicCsv::Load] FileName:{0:s} / HttpCheckErr:{1:s}", fileName, items[(int)ColNum.ColHttpPort]));
							retCode = MakeDllRetCode(DLL_RETCODE.LIB_ERR, DLL_APPCODE.AC_ERR_P_FILE_ITEM_NO);
							return retCode;
						}
						// CheckPortNum parsed this same text and accepted 1 to 65535, so this
						// parse succeeds.
						listDevInfo[i].HttpPort = Int32.Parse(items[(int)ColNum.ColHttpPort], null);

						if (3 < itemNum) {

							// 機器情報CSV:FTPポート番号
							if (false == CheckPortNum(items[(int)ColNum.ColFtpPort])) {
								WriteAppLog(String.Format("[DeviceInfoBasicCsv::Load] FileName:{0:s} / FtpCheckErr:{1:s}", fileName, items[(int)ColNum.ColFtpPort]));
								retCode = MakeDllRetCode(DLL_RETCODE.LIB_ERR, DLL_APPCODE.AC_ERR_P_FILE_ITEM_NO);
								return retCode;
							}
							listDevInfo[i].FtpPort = Int32.Parse(items[(int)ColNum.ColFtpPort], null);

							if (4 < itemNum) {

								// 機器情報CSV:UserName
								AESCryptographyManager AES_UserName = new AESCryptographyManager(SharedInstance.UnAuthCsvAES_UserName);
								tmpUserName = items[(int)ColNum.ColUserName];
								if (0 < tmpUserName.Length)
								{
									try
									{
										tmpUserName = AES_UserName.DecodeHash(tmpUserName);
									}
									catch (Exception)
									{
										WriteAppLog(String.Format("[DeviceInfoBasicCsv::Load] FileName:{0:s} / DataLengthErr:Line->{1:d}, Len->{2:d}", fileName, i, itemNum));
										retCode = MakeDllRetCode(DLL_RETCODE.LIB_ERR, DLL_APPCODE.AC_ERR_P_FILE_LIST_NO);
										return retCode;
									}
								}
								listDevInfo[i].UserName = tmpUserName;
							}

							if (5 < itemNum) {

								// 機器情報CSV:Password
								AESCryptographyManager AES_Password = new AESCryptographyManager(SharedInstance.UnAuthCsvAES_Password);
								tmpPassWord = items[(int)ColNum.ColPassword];
								if (0 < tmpPassWord.Length)
								{
									try
									{
										tmpPassWord = AES_Password.DecodeHash(tmpPassWord);
									}
									catch (Exception)
									{
										WriteAppLog(String.Format("[DeviceInfoBasicCsv::Load] FileName:{0:s} / DataLengthErr:Line->{1:d}, Len->{2:d}", fileName, i, itemNum));
										retCode = MakeDllRetCode(DLL_RETCODE.LIB_ERR, DLL_APPCODE.AC_ERR_P_FILE_LIST_NO);
										return retCode;
									}
								}
								listDevInfo[i].Password = tmpPassWord;
							}

							if (6 < itemNum) {

								// 機器情報CSV:MacAddr
								listDevInfo[i].MacAddr = ConvertMAC.ToByteArry(items[(int) ColNum.ColMacAddr]);
							}

							if (7 < itemNum) {

								// 機器情報CSV:Version
								listDevInfo[i].Version = items[(int)ColNum.ColVersion];
							}

							if (8 < itemNum) {

								// 機器情報CSV:SerialNo
								listDevInfo[i].SerialNo = items[(int)ColNum.ColSerialNo];
							}

							if (9 < itemNum) {

								// 機器情報CSV:TelnetポートNo
								int tmpTelnetPort;
								// Unlike the HTTP and FTP ports, only numeric parsing is checked
								// here, so values such as 0 or 70000 are stored.
								if (false == Int32.TryParse(items[(int)ColNum.ColTelnetPortNo], out tmpTelnetPort)) {
									WriteAppLog(String.Format(null, "[DeviceInfoBasicCsv::Load] FileName:{0:s} / TelnetCheckErr:{1:s}", fileName, items[(int)ColNum.ColTelnetPortNo]));
									retCode = MakeDllRetCode(DLL_RETCODE.LIB_ERR, DLL_APPCODE.AC_ERR_P_FILE_ITEM_NO);
									return retCode;
								}
								listDevInfo[i].TelnetPort = tmpTelnetPort;
							}

							if (10 < itemNum) {

								// 機器情報CSV:接続プロトコル
								if (items[(int)ColNum.ColHttpConnection].ToUpper() == OUTPUT_HTTPS)
								{
									listDevInfo[i].Https = true;
								}
								else
								{
									listDevInfo[i].Https = false;
								}
							}

						}
						else {

							// 指定ファイルのi行目でデータの長さが異常がある。
							WriteAppLog(String.Format("[DeviceInfoBasicCsv::Load] FileName:{0:s} / DataLengthErr:Line->{1:d}, Len->{2:d}", fileName, i, itemNum));
							retCode = MakeDllRetCode(DLL_RETCODE.LIB_ERR, DLL_APPCODE.AC_ERR_P_FILE_LIST_NO);
							return retCode;
						}

					} else {

						// 指定ファイルのi行目でデータの長さが異常がある。
						WriteAppLog(String.Format(null, "[DeviceInfoBasicCsv::Load] FileName:{0:s} / DataLengthErr:Line->{1:d}, Len->{2:d}", fileName, i, itemNum));
						retCode = MakeDllRetCode(DLL_RETCODE.LIB_ERR, DLL_APPCODE.AC_ERR_P_FILE_LIST_NO);
						return retCode;
					}
				} else {

					// 指定ファイルのi行目でデータの長さが異常がある。
					WriteAppLog(String.Format(null, "[DeviceInfoBasicCsv::Load] FileName:{0:s} / DataLengthErr:Line->{1:d}, Len->{2:d}", fileName, i, itemNum));
					retCode = MakeDllRetCode(DLL_RETCODE.LIB_ERR, DLL_APPCODE.AC_ERR_P_FILE_LIST_NO);
					return retCode;
				}
			}

			// 正常に終了した
			retCode = MakeDllRetCode(DLL_RETCODE.SUCCESS_OK, DLL_APPCODE.SUCCESS_OK);
			// An empty file gives no lines, a zero-length array and this success code.
			return retCode;
		}

		/// <summary>
        /// 機器情報をCSVファイルに保存する
		/// </summary>
		/// <param name="fileName">CSVファイルの完全修飾名</param>
		/// <param name="listDevInfo">機器情報</param>
		/// <returns>処理結果コード</returns>
		public int Save(string fileName, DeviceInfoBasic[] listDevInfo)
		{
            const bool OK = true;

			string		deviceType  = String.Empty;
			string		hosname		= null;
			string		macAddr		= null;
            int retCode = 0;
			int			i			= 0;
			StringBuilder stringBuf = null;
			Hashtable       sCsvBuf = null;
			StreamWriter	outFile = null;
			ArrayList       OutputBuf = null;
            AESCryptographyManager csvEncryptionManager = null;
            string EncodeData = null;

			// ファイル名のチェック
			if ((true == String.IsNullOrEmpty(fileName)) || (null == listDevInfo) || (0 >= listDevInfo.Length)) {
				// A null name, a null array or an empty array returns an interface error (LIB_IF),
				// unlike Load's LIB_ERR, and no file is touched.
				retCode = MakeDllRetCode(DLL_RETCODE.LIB_IF, DLL_APPCODE.AC_ERR_P_FILE_NO);
				return retCode;
			}

			OutputBuf = new ArrayList();
			// Used only as a set of keys: model text and address text concatenated. The first
			// entry for a pair is written and later ones are skipped silently. Every entry needs a
			// non-null IpAddress, which is read before the try block that guards only the file
			// write.
			sCsvBuf   = new Hashtable();

			for (i = 0; i < listDevInfo.Length; i++) {

				// デバイス種別
				if ((DeviceInfoBasic.DEVICE_NULL == listDevInfo[i].DevType) || (DeviceInfoBasic.DEVICE_NVR == listDevInfo[i].DevType)) {
					// デバイス種別が不明かNVRの時
					deviceType = SharedInstance.GetModelName((SystemAdmin.eSaDeviceKinds)listDevInfo[i].DevType, listDevInfo[i].ModelNo);
                    // For unknown or NVR types, the shared model lookup is tried first and the
                    // DeviceInfoBasic conversion only when it yields nothing. If both fail, the
                    // model column is empty.
                    if (String.IsNullOrEmpty(deviceType))
                    {
                        if (OK != DeviceInfoBasic.ChangeModelNoToModelName((SystemAdmin.eSaDeviceKinds)listDevInfo[i].DevType, listDevInfo[i].ModelNo, ref deviceType))
						{
							deviceType = string.Empty;
						}
					}
				} else if (1 == listDevInfo[i].DevType) {
					// 派生モデル番号は代表モデル番号に置き換えてモデル名を取得
					int modelNo = listDevInfo[i].ModelNo;
					// Example: ModelNo 14 is written with the name for model 16, and 19 with the
					// name for 21. The entry's own ModelNo is not changed.
					if ((12 <= modelNo) && (modelNo <= 15)) {
						modelNo = 16;
					} else if ((17 <= modelNo) && (modelNo <= 20)) {
						modelNo = 21;
					}
					if (OK != DeviceInfoBasic.ChangeModelNoToModelName((SystemAdmin.eSaDeviceKinds)listDevInfo[i].DevType, modelNo, ref deviceType)) {
						deviceType = string.Empty;
					}
				} else if (DeviceInfoBasic.DEVICE_OTHER_UNI == listDevInfo[i].DevType) {
                    // デバイス種別がその他UNI, モデル名で処理
                    if (OK == String.IsNullOrEmpty(listDevInfo[i].ModelName))
                    {
                        // For DEVICE_OTHER_UNI an explicit ModelName wins and the shared lookup is
                        // the fallback. The final branch below uses ModelName or leaves the column
                        // empty.
                        deviceType = SharedInstance.GetModelName((SystemAdmin.eSaDeviceKinds)listDevInfo[i].DevType, listDevInfo[i].ModelNo);
                    }
                    else
                    {
                        deviceType = listDevInfo[i].ModelName;
                    }
                } else {
                    // その他のデバイス種別の時　モデル名で処理
                    if (OK == String.IsNullOrEmpty(listDevInfo[i].ModelName))
                    {
                        deviceType = string.Empty;
                    }
                    else
                    {
                        deviceType = listDevInfo[i].ModelName;
                    }
				}

				// ホスト名
				hosname = ConvertIp.ToString(listDevInfo[i].IpAddress.GetAddressBytes());

                // 名称とホスト名が重複してるかを確認
				if (false == sCsvBuf.Contains(deviceType + hosname)) {
					stringBuf = new StringBuilder();
					sCsvBuf.Add(deviceType + hosname, null);

					stringBuf.Append(deviceType);
					stringBuf.Append("\t" + hosname);
					stringBuf.Append(String.Format(null, "{0}{1:d}", "\t", listDevInfo[i].HttpPort));
					stringBuf.Append(String.Format(null, "{0}{1:d}", "\t", listDevInfo[i].FtpPort));

                    string resultUsername;
                    string resultPassword;
                    if (AuthOutput == OK)
                    {
                        AESCryptographyManager AES_UserName = new AESCryptographyManager(SharedInstance.UnAuthCsvAES_UserName);
                        resultUsername = AES_UserName.EncodeHash(listDevInfo[i].UserName);
                        // resultUsername is a string, so the d format has no effect and the
                        // encoded text is appended as is.
                        stringBuf.Append(String.Format(null, "{0}{1:d}", "\t", resultUsername));
                    }
                    else
                    {
                        // Writing empty credential columns keeps every line at eleven columns, so
                        // Load still finds the MAC, version and later fields in place.
                        stringBuf.Append("\t" + string.Empty);
                    }

                    // パスワード
                    if (AuthOutput == OK)
                    {
                        AESCryptographyManager AES_Password = new AESCryptographyManager(SharedInstance.UnAuthCsvAES_Password);
                        resultPassword = AES_Password.EncodeHash(listDevInfo[i].Password);
                        stringBuf.Append(String.Format(null, "{0}{1:d}", "\t", resultPassword));
                    }
                    else
                    {
                        stringBuf.Append("\t" + string.Empty);
                    }

                    // MACアドレス
                    macAddr = ConvertMAC.ToString(listDevInfo[i].MacAddr, "-");
                    stringBuf.Append("\t" + macAddr);

					// ファームウェアバージョン
					stringBuf.Append("\t" + listDevInfo[i].Version);

					// シリアル番号
					stringBuf.Append("\t" + listDevInfo[i].SerialNo);

					// TelnetポートNo
					stringBuf.Append(String.Format(null, "{0}{1:d}", "\t", listDevInfo[i].TelnetPort));

                    // 接続プロトコル
                    if (false == listDevInfo[i].Https)
                    {
                        stringBuf.Append("\t" + OUTPUT_HTTP);
                    }
                    else
                    {
                        stringBuf.Append("\t" + OUTPUT_HTTPS);
                    }

                    // Lines are only buffered here, and the file is opened only after every entry
                    // has been formatted.
                    OutputBuf.Add(stringBuf.ToString());
				}
			}

			outFile = null;
			try {
				// Passing false overwrites any existing file. Encoding.Unicode matches the
				// encoding Load reads with.
				outFile = new StreamWriter(fileName, false, System.Text.Encoding.Unicode);
                if (Encryption == OK)
                {
                    // Lines are joined with '\n' so Load can split the decrypted text the same
                    // way. The whole ciphertext is then written as a single line.
                    string addEnter = string.Join("\n", OutputBuf.ToArray());
                    csvEncryptionManager = new AESCryptographyManager(SharedInstance.DeviceCsvAES);
                    EncodeData = csvEncryptionManager.Encode(addEnter);
                    outFile.WriteLine(EncodeData);
                }
                else
                {
                    for (i = 0; i < OutputBuf.Count; i++)
                    {
                        outFile.WriteLine(OutputBuf[i]);
                    }
                }
                outFile.Close();
			} catch (Exception ex) {
                SharedInstance.AppLog.Write(String.Format(null, "[DeviceInfoBasicCsv::Save] FileName:{0:s} / ExceptionMsg:{1:s}", fileName, ex.Message));
				if (null != outFile) {
					outFile.Close();
				}
				retCode = MakeDllRetCode(DLL_RETCODE.LIB_IF, DLL_APPCODE.AC_ERR_P_WR_NORMAL);
				return retCode;
			}

			retCode = MakeDllRetCode(DLL_RETCODE.SUCCESS_OK, DLL_APPCODE.SUCCESS_OK);

			return retCode;
		}

		/// <summary>
		/// IPアドレスのチェックを行う。
		/// </summary>
		/// <param name="strIpAddr">IPアドレス 文字列</param>
		/// <returns>true: 問題なし　false: 問題あり</returns>
        private bool CheckIpAddr(string strIpAddr)
		{
			bool	blChk;
			int		tmpIP;

			// Accepts the text only when the format check returns IPCHK_ADDR and each of the seven
			// detailed checks returns IPCHK_NG. The first detailed check that returns anything
			// else rejects the text. The address is converted to an int once and that value is
			// passed to every check.
			blChk = false;

			// 形式チェック
			if (CheckParam.IpFormat(strIpAddr) == CheckParam.IPCHK_ADDR) {
				tmpIP = ConvertIp.ToInt(strIpAddr);

				// IP詳細チェック
				if (CheckParam.IpAllZero(tmpIP) != CheckParam.IPCHK_NG) {
					blChk = false;
				} else if (CheckParam.IpAllOne(tmpIP) != CheckParam.IPCHK_NG) {
					blChk = false;
				} else if (CheckParam.IpOctet1Zero(tmpIP) != CheckParam.IPCHK_NG) {
					blChk = false;
				} else if (CheckParam.IpClassD(tmpIP) != CheckParam.IPCHK_NG) {
					blChk = false;
				} else if (CheckParam.IpClassE(tmpIP) != CheckParam.IPCHK_NG) {
					blChk = false;
				} else if (CheckParam.IpLoopBack(tmpIP) != CheckParam.IPCHK_NG) {
					blChk = false;
				} else if (CheckParam.IpLinkLocal(tmpIP) != CheckParam.IPCHK_NG) {
					blChk = false;
				} else {
					blChk = true;
				}
			} else {
				blChk = false;
			}

			return blChk;
		}

		/// <summary>
		/// ポート番号のチェックを行う。
		/// </summary>
		/// <param name="strPortNum">ポート番号 文字列</param>
		/// <returns>true: 問題なし　false: 問題あり</returns>
        private bool CheckPortNum(string strPortNum)
		{
			// Accepts 1 to 65535. For example, "80" passes; "0" and "65536" fail the range test;
			// "abc" fails with FormatException; "99999999999" fails with OverflowException; null
			// fails with ArgumentNullException. Any other exception type propagates.
			bool blChk = true;
			int	 nPortNum;

			try {
				nPortNum = Int32.Parse(strPortNum, null);
				if ((true == (0 >= nPortNum)) || (true == (nPortNum >= 65536))) {
					blChk = false;
				}
			} catch (ArgumentNullException) {
				blChk = false;
			} catch (FormatException) {
				blChk = false;
			} catch (OverflowException) {
				blChk = false;
			}

			return blChk;
		}
	}
}
