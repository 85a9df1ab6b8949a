namespace SJ_FreeSoft_Main
{
	/// <summary>
	/// 定数 : メモリーカード (MainWindowMemory)
	/// </summary>
	class CDefine
	{
		/// <summary>ファイル先頭4文字の位置</summary>
		public enum ETC { DATA_HEAD_1 = 0, DATA_HEAD_2, DATA_HEAD_3, DATA_HEAD_4 }

		/// <summary>MKM / MM の単位で書かれた結果の言語 (GOST, Locale.Get_Gost)</summary>
		public enum LANGUAGE { RUS = ENUM_APP.LANGUAGE.RUS }

		/// <summary>言語テキストの行番号 : メモリー欄</summary>
		public enum MAIN_WINDOW_DATABASE
		{
			MEMORY_STATUS = LANGUAGE_DATA.MEMORY,
			MEMORY_INSTRUMENT_RADIO = LANGUAGE_DATA.CONTROLER,
			MEMORY_COMPUTER_RADIO = LANGUAGE_DATA.MEMORY_PC,
			MEAS_FILE_BUTTON = LANGUAGE_DATA.FILE_DATA,
			TRANS_FILE_BUTTON = LANGUAGE_DATA.TRANS_FILE,
		}

		/// <summary>言語テキストの行番号 : 結果ファイルの確認</summary>
		public enum MAKE_FILE_DATABASE
		{
			ERROR_HEAD = LANGUAGE_DATA.MESS_ERROR_MESSAGE,
			ERROR_TEXT_TOP = LANGUAGE_DATA.MESS_TEXT_TOP,
			ERROR_TEXT_UNIT = LANGUAGE_DATA.MESS_TEXT_UNIT,
			ERROR_TEXT_DATA = LANGUAGE_DATA.MESS_TEXT_DATA,
		}

		/// <summary>UNIT_STR_UM / UNIT_STR_MM の列 : USA 通常, META インチ</summary>
		public enum META_CONV { USA = 0, META = 1 }

		/// <summary>UNIT_STR_UM / UNIT_STR_MM の行、及び basee.unit : UM 0, MM 1</summary>
		public enum RESULT_UNIT { UM = 0, MM = 1 }

		/// <summary>抜き取りの数 (m_cut_count)</summary>
		public enum PARAMETER_CUT { COL = STRUCT_SAVE.CUT_NUM }

		/// <summary>メモリーカードのファイルの部分 (GetMemCardData_No / _Data)</summary>
		public enum SA_FILE_NO
		{
			RES = StructDll.C_7007_MODE_R,
			COND = StructDll.C_7007_MODE_C,
			ORG = StructDll.C_7007_MODE_D,
		}
	}
}
