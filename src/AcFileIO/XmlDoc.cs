/*
 * Extends XmlDocument to work on one file whose root element is xml_data, with element paths given
 * relative to that root. Load creates a minimal file when none exists and remembers its path. Save
 * writes back to that path, and SetText calls it after every change, so Load must succeed before
 * any change can be persisted. Getters and setters report failure by returning false and recording
 * a code and text instead of throwing. The two keyword methods parse the text passed to them and
 * never touch the document.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	using Lorvolin.Bus.AdminConsole.AcCommon;
	using System;
	using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Windows.Forms;

	/// <summary>
	/// Xmlファイルの処理を提供する基本クラス
	/// </summary>
	public class XmlDoc : XmlDocument
	{
		/// <summary>
		/// 処理結果コード
		/// </summary>
		public enum eRetCode
		{
			///<summary>正常</summary>
			OK = 0,
			///<summary>不明なエラー</summary>
			ERROR = 1,
			///<summary>ノードはテキストタイプではない</summary>
			NODE_TYPE_NOT_TEXT = 2,
			///<summary>アクセスできない</summary>
			CANNOT_ACCESS = 3,
		}

		/// <summary>
		/// No method clears this on success, so LastErrorCode and LastErrorText describe the most
		/// recent failure rather than the last call. It starts at 0, which equals eRetCode.OK.
		/// </summary>
		private int m_nLastErrCode;
		private string m_strLastErrText;
		/// <summary>
		/// Null until Load succeeds; while it is null, Save returns false without writing.
		/// </summary>
		private string m_strOpenedXmlFile;

		/// <summary> XmlAccessの最後のエラーを示すコードを返す。 </summary>
		public int LastErrorCode
		{
			get
			{
				return m_nLastErrCode;
			}
		}

		/// <summary> XmlAccessの最後のエラーテキストを返す。 </summary>
		public string LastErrorText
		{
			get
			{
				return m_strLastErrText;
			}
		}

		public XmlDoc()
			: base()
		{
			m_strLastErrText		= string.Empty;
			m_strOpenedXmlFile		= null;
		}

		/// <summary>
		/// 指定したXMLのロード
		/// </summary>
		/// <param name="strXmlFileName"></param>
		/// <returns>処理結果コード</returns>
        public virtual bool Load(string strXmlFileName)
		{
			// ファイルが無ければ新規作成
			if ( false == File.Exists(strXmlFileName) ) {
				StreamWriter outFile;
				// The skeleton declares UTF-16 and is written with Encoding.Unicode, so the two
				// agree. Errors creating the file occur before the try block, so they propagate to
				// the caller instead of setting the last-error fields.
				outFile = new StreamWriter(new FileStream(strXmlFileName, FileMode.CreateNew), Encoding.Unicode);
				outFile.Write("<?xml version=\"1.0\" encoding=\"UTF-16\"?>\n");
				outFile.Write("<xml_data>\n");
				outFile.Write("</xml_data>\n");
				outFile.Close();
			}
			
			//本体であるXML文書読み込む
			try {
				base.Load(strXmlFileName);
			}
			catch (Exception e) {
				m_nLastErrCode = (int)XmlDoc.eRetCode.ERROR;
				m_strLastErrText = e.Message;
				return false;
			}
			// The path is stored only after a successful parse, so a failed Load leaves any
			// earlier path as Save's target.
			m_strOpenedXmlFile = strXmlFileName;
			return true;
		}

		/// <summary>
		/// 上書き保存
		/// </summary>
		/// <returns>処理結果コード</returns>
        public virtual bool Save()
		{
			if (null == m_strOpenedXmlFile) {
				return false;
			}

			try {
				base.Save(m_strOpenedXmlFile);
			}
			catch (Exception e) {
				m_nLastErrCode = (int)XmlDoc.eRetCode.ERROR;
				m_strLastErrText = e.Message;
				return false;
			}
			return true;
		}

		/// <summary>
		/// 指定した要素のテキスト文字列を取得する。
		/// </summary>
		/// <param name="strElementPath">データの取得先要素へのパス</param>
		/// <param name="strValue">取得したデータ</param>
		/// <returns>処理結果コード</returns>
        public bool GetText(string strElementPath, ref string strValue)
		{
			strValue = string.Empty;
			bool	bReturn;
			bReturn = false;

			XmlNode	cend;
			// "//xml_data" matches that element at any depth, and the first match is taken. So
			// "Net/Port" selects the first Port under the first matching Net.
			cend = SelectSingleNode("//xml_data" + "/" + strElementPath);
			if (null != cend) {
				foreach (XmlNode xNode in cend.ChildNodes) {
						
					//***XmlNode.NodeTypeがTextか調べる
					if (XmlNodeType.Text == xNode.NodeType) {
						// All direct text children are concatenated, so text split by child
						// elements or comments comes back joined.
						strValue += xNode.Value;
						bReturn = true;
					}
				}
				// NodeTypeがTextでなかった場合
				if (false == bReturn) {
					// With no text children the call still succeeds. It returns the node's outer
					// XML with every "/>" removed and one leading '<' dropped, so an empty element
					// yields its tag name, plus any space before "/>", instead of an empty string.
					strValue = cend.OuterXml.Replace("/>", string.Empty);
					if (0 < strValue.Length) {
						if ('<' == strValue[0]) {
							strValue = strValue.Substring(1);
						}
					}
					bReturn = true;
				}
			} else {
				m_nLastErrCode = (int)XmlDoc.eRetCode.CANNOT_ACCESS;
				m_strLastErrText = "Not exist node.";
				bReturn = false;
			}
			return bReturn;
		}

		/// <summary>
		/// 指定した要素にテキスト文字列を設定する。
		/// </summary>
		/// <param name="strElementPath">データの設定先要素へのパス</param>
		/// <param name="newText">設定するデータ</param>
		/// <returns>処理結果コード</returns>
        public bool SetText(string strElementPath, string newText)
		{
			bool	bReturn;
			bReturn = false;
			try {
				XmlNode	cend;

				// 存在チェック
				cend = SelectSingleNode("//xml_data" + "/" + strElementPath);

				// あったら修正
				if (null != cend) {
					// Setting InnerText replaces all existing children of the node with a single
					// text node.
					cend.InnerText = newText;
					bReturn = true;

				// なかったら追加
				} else {
					string	 strPath;
					string[] splitPath;
					// パス区切りで配列に詰める
					splitPath = strElementPath.Split('/');

					// 順に要素挿入
					strPath = "//xml_data";
					// Each missing segment is created under the one above it; for "Net/Port" in an
					// empty root, Net is made first and then Port inside it. InsertAfter with the
					// parent's FirstChild places the new element second when the parent already
					// has children, and first when it has none.
					for (int i = 0; i < splitPath.Length ; ++i) {
						string	strPathPrev;
						// ひとつ前のパス(一つ上の階層)
						strPathPrev = strPath;

						// 順に連結　要素指定のパスにする
						strPath = strPath + "/" + splitPath[i];

						cend = SelectSingleNode(strPath);
						if (null != cend) {
						} else {
							XmlElement	xe;
							XmlNode		xc;
							// CreateElement throws for a segment that is not a valid element name,
							// and the catch below turns that into false.
							xe = CreateElement(splitPath[i]);
							xc = SelectSingleNode(strPathPrev);
							xc.InsertAfter(xe, xc.FirstChild);
						}			
					}
					cend = SelectSingleNode("//xml_data" + "/" + strElementPath);
					cend.InnerText = newText;
					// This value is replaced by Save's result right after the branch. So SetText
					// returns false when the file cannot be written or Load never succeeded, even
					// though the in-memory document has already changed.
					bReturn = true;
				}

				//save
				bReturn = Save();
				
			}catch(XmlException e){
				//***ログファイル保存処理
				if(null != SharedInstance.AppLog)
					SharedInstance.AppLog.Write(e.ToString());
				bReturn = false;
			} catch (Exception e) {
				//***ログファイル保存処理
				if(null != SharedInstance.AppLog)
					SharedInstance.AppLog.Write(e.ToString());
				bReturn = false;
			}
			return bReturn;
		}

		/// <summary>
		/// 指定要素の直下のノードをすべて取得して配列にして返す
		/// </summary>
		/// <param name="strElementPath">キー名</param>
		/// <param name="childNodes">取得してきた配列</param>
		/// <returns>処理結果コード</returns>
        public bool GetChildNodeNames(string strElementPath, ref string[] childNodes)
		{
			bool bRet = true;

			try {
				XmlNode xNode = SelectSingleNode("//xml_data" + "/" + strElementPath);
				
				if (null != xNode) {
					// 子ノード数分の配列を取得
					List<string> tmpList = new List<string>();

					// 子データの数回ループ
					foreach (XmlNode temp in xNode.ChildNodes) {
						// Non-element children are listed too, such as text nodes named "#text".
						// On failure childNodes is left as the caller passed it.
						tmpList.Add(temp.Name); // 見つけたノードの文字列を取得
					}

					childNodes = tmpList.ToArray(); // 取得したノード文字列をポインタに代入
				} else {
					m_nLastErrCode = (int)XmlDoc.eRetCode.CANNOT_ACCESS;
					m_strLastErrText = "Not exist node.";
					bRet = false;
				}
			} catch (Exception tmpError) {
				m_nLastErrCode = (int)XmlDoc.eRetCode.CANNOT_ACCESS;
				m_strLastErrText = tmpError.ToString();
				bRet = false;
			}

			return bRet;
		}

		/// <summary>
		/// 指定要素の直下のノードのテキストをすべて取得してリストにして返す
		/// </summary>
		/// <param name="strElementPath">キー名</param>
		/// <param name="values">取得してきたリスト</param>
		/// <returns>処理結果コード</returns>
        public bool GetChildTexts(string strElementPath, ref List<string> values)
		{
			bool bRet = true;

			try {
				XmlNode xNode = SelectSingleNode("//xml_data" + "/" + strElementPath);
				
				if (null != xNode) {
					// 子ノード数分の配列を取得
					List<string> tmpList = new List<string>();

					// 子データの数回ループ
					foreach (XmlNode temp in xNode.ChildNodes) {
						// InnerText of each direct child, with all text nested under it
						// concatenated.
						tmpList.Add(temp.InnerText); // 見つけたテキスト値を取得
					}

					values = tmpList; // 取得したノード文字列をポインタに代入
				} else {
					m_nLastErrCode = (int)XmlDoc.eRetCode.CANNOT_ACCESS;
					m_strLastErrText = "Not exist node.";
					bRet = false;
				}
			} catch (Exception tmpError) {
				m_nLastErrCode = (int)XmlDoc.eRetCode.CANNOT_ACCESS;
				m_strLastErrText = tmpError.ToString();
				bRet = false;
			}

			return bRet;
		}

		/// <summary>
		/// 指定した要素から数値を取得する。
		/// </summary>
		/// <param name="strElementPath">データの取得先要素へのパス</param>
		/// <param name="tagValue">取得した数値</param>
		/// <returns>処理結果コード</returns>
        public bool GetValue(string strElementPath, ref int tagValue)
		{
			const bool OK = true;

			bool	bRet;
			string	wkText;

			wkText		= null;
			bRet		= false;

			try {
				wkText = string.Empty;
				if (OK == GetText(strElementPath, ref wkText)) {
					// If GetText fell back to outer XML, the text is not numeric and Convert
					// throws. The exception is logged, false is returned and tagValue keeps its
					// old value.
					tagValue = Convert.ToInt32(wkText, null);
					bRet = true;
				}
			} catch (Exception ex) {
				if(null != SharedInstance.AppLog)
					SharedInstance.AppLog.Write(ex.ToString());
			}

			return bRet;
		}

		/// <summary>
		/// 指定要素の値を操作する。
		/// </summary>
		/// <param name="strElementPath">データの設定先要素へのパス</param>
		/// <param name="newValue">設定するデータ</param>
		/// <returns></returns>
        public bool SetValue(string strElementPath, int newValue)
		{
			const bool OK = true;
			bool	bRet;
			bRet = false;

			try {
				// The number is converted with the current culture, and the result is true only if
				// SetText's save succeeds.
				if (OK == SetText(strElementPath, newValue.ToString())) {
					bRet = true;
				}
			} catch (Exception e) {
				if(null != SharedInstance.AppLog)
					SharedInstance.AppLog.Write(e.ToString());
			}

			return bRet;
		}

		/// <summary>
		/// キーワード文字列検索処理。
		/// </summary>
		/// <param name="strKeyword">検索するキーワード文字列</param>
		/// <param name="strWholeText">全体文字列</param>
		/// <returns>キーワード文字列　NG時String.Empty</returns>
		public string GetKeywordString(string strKeyword, string strWholeText)
		{
			const bool OK = true;

			string	resultTxt;
			string	wkTxt;
			int		iTxtpos;
			int		iLineEnd;

			// Searches first for "keyword=" and then for the bare keyword. Both searches ignore
			// case and take the first occurrence anywhere, including inside a longer word. The
			// value runs to the end of that line.
			if (OK == String.IsNullOrEmpty(strWholeText)) {
				return String.Empty;
			}

			// 語尾を[=]にしたキーワード
			wkTxt = String.Format(null, "{0:s}=", strKeyword);

			// 大文字小文字を無視してキーワードの位置を検索
			iTxtpos = strWholeText.IndexOf(wkTxt, StringComparison.CurrentCultureIgnoreCase);
			if (0 > iTxtpos) {
				// [=]なしのキーワードで再検索
				iTxtpos = strWholeText.IndexOf(strKeyword, StringComparison.CurrentCultureIgnoreCase);
				if (0 > iTxtpos) {
					return string.Empty;
				}
			}

			// 改行位置を取得
			iLineEnd = strWholeText.IndexOf("\n", iTxtpos);
			if (0 > iLineEnd) {
				iLineEnd = strWholeText.Length;
			}

			// 値の開始位置(キーワードが行末にある時は行末)
			iTxtpos = Math.Min(wkTxt.Length + iTxtpos, iLineEnd);
			resultTxt = strWholeText.Substring(iTxtpos, iLineEnd - iTxtpos);

			// 不要な文字除外処理
			resultTxt = resultTxt.Trim();
			resultTxt = resultTxt.Replace("\"", "");
			resultTxt = resultTxt.Replace("\r", "");
			resultTxt = resultTxt.Replace("\n", "");
			resultTxt = resultTxt.Replace(";", "");
			// A leading '=' that remains after trimming is removed once, as when a bare match
			// leaves the value starting at the equals sign.
			if (0 < resultTxt.Length) {
				if ('=' == resultTxt[0]) {
					resultTxt = resultTxt.Substring(1);
				}
			}

			return resultTxt;
		}

		/// <summary>
		/// キーワード数値検索処理。
		/// </summary>
		/// <param name="strKeyword">検索するキーワード文字列</param>
		/// <param name="strWholeText">全体文字列</param>
		/// <returns>キーワードの値　NG時 -1</returns>
		public int GetKeywordValue(string strKeyword, string strWholeText)
		{
			string	sRetTxt;
			int		iRetVal;

			// キーワードに値を取得
			sRetTxt = GetKeywordString(strKeyword, strWholeText);
			// -1 is returned both when the keyword is missing, giving empty text, and when the
			// value is not an integer. The conversion accepts leading and trailing spaces.
			iRetVal = -1;

			try {
				iRetVal = Convert.ToInt32(sRetTxt, null);
			} catch (Exception) {
				iRetVal = -1;
			}

			return iRetVal;
		}
	}
}
