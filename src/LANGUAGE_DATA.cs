namespace SJ_FreeSoft_Main
{
    // 言語テキストの行番号
    public enum LANGUAGE_DATA
	{
		/// <summary>
		/// Each value's position must match the row of the same text in the language table, so new
		/// entries go only before TOTAL, and inserting one in the middle moves every later row. For
		/// example, DATA_VIEW is row 0 and MEMORY is row 4, the same row the memory-card dialog
		/// reads for its title.
		/// </summary>
		DATA_VIEW = 0,				// データを見る
		EVALUATION_CONDITION,		// 評価条件設定
		PARAM_RESULT,				// パラメータ演算
		CONTROLER,					// コントローラ
		MEMORY,						// メモリーカード
		REPORT,						// レポート作成
		PRINT_SET,					// 印刷設定
		GRAPH,						// 波形のみ印刷
		PAPER_SIZE,					// 用紙サイズ
		MEMORY_PC,					// メモリーカード→PC
		AUTO_PRINT,					// 自動印刷
		MANUAL_PRINT,				// 手動印刷
		BAC_ADC,					// バックアップAD値
		LARGE,						// ラージ
		A4,							// A4
		LETTER,						// レター
		EVALUATION_STANDARD,		// 評価規格値
		EVALUATION_CURVE,			// 評価曲線
		EVALUATION_FILTER,			// 評価フィルタ
		EVALUATION_INTERVAL,		// 評価間隔
		MEAS_LENGTH,				// 測定距離
		MEAS_CONDITION,				// 計測条件
		MEAS_PARAMETER,				// 通信設定
		MEAS_DATA,					// 測定データ
		MEAS_RECALC,                // ローカルデータの再演算
        FILE_DATA,                  // ファイルデータ
		TRANS_FILE,					// データを見る画面からメモリーカード・ファイルへ伝送する
		MEAS_START,					// 測定開始・終了
		MEAS_ABORT,					// 測定中止
		PRINT_PRINT,				// 印刷
		PRINT_PREVIEW,				// プレビュー
		EXPORT,						// エクスポート
		LANGUAGE,					// 言語設定
		COMMENT,					// 自由コメント
		OTHER,						// その他の設定
		FINISH,						// 終了
		CLOSE,						// 閉じる
		MEAS_SETTING,				// 測定スピード
		PARAM_CUSTMIZE,				// パラメータカスタマイズ
		ON,							// ON
		OFF,						// OFF
		AUTO,						// 自動　ファイル一覧など
		NONE,						// なし
		FREE,						// フリーコメントの枠
		MEAS_SPEED,					// 測定スピード
		PRE_AFTER,					// 評価距離
		EVA_LENGTH,                 // 演算に評価長設定
        RANGE,                      // 気圧補正
		INTER_ANY,					// 任意
		RULE,						// 評価規格値
		JUDGE,						// 評価合否
		DOWN,						// ダウン
		UP,							// アップ
		ALL_SET,					// 全設定
		ALL_CLEAR,					// 全クリア
		RULE_MAX,					// 最大値
		RULE_16,					// 16RMS
		RULE_AVE,					// 平均値
		CALL,						// 呼出
		FOLDER,						// フォルダー
		FILE,						// ファイル
		ACTUALSIZE,					// 原寸
		PAGEWIDTH,					// 幅に合わせる
		WHOLEPAGE,					// 全体
        HEAD_IMAGE,                 // 見出し用画像
        LOGO,						// ロゴ画像
		USER_IMAGE,							// ユーザー画像
		FOOT,								// フット
		FILE_ALL,
        FILE_IMAGE,
        FILE_LOAD,
		FILE_SAVE,
		LAMUDA,						// 入力波長
		BLUETOOTH,					// Bluetooth
		L_JAPANESE,					// 日本語
        L_ENGLISH,					// 英語
        L_GERMAN,					// ドイツ語
        L_FRANCAIS,                 // フランス語
        L_ITALIAN,                  // イタリア語
		L_SPANISH,					// スペイン語
		L_PORTUGUESE,				// ポルトガル語
		L_KOREAN,					// 韓国語
		L_TAIWANESE,				// 台湾語
		L_CHINEASE,					// 中国語
		L_CZECH,					// チェコ語
		L_POLAND,					// ポーランド語
		L_HUNGARIAN,				// ハンガリー語
		L_TURKISH,					// トルコ語
		L_SWEDISH,					// スウェーデン
		L_DUTCH,					// オランダ語
		L_RUSSIAN,					// ロシア語
		L_SLOVENE,					// スロベニア語
		L_ROMANIAN,					// ルーマニア語
		L_BULGARIAN,				// ブルガリア語
		L_FINISH,					// フィンランド語
		L_THAI,						// タイ語
		L_MARAIS,					// マレー語
		L_INDONESIAN,				// インドネシア語
		L_VIETNAMESE,				// ベトナム語
		R_EVALUATION_PROFILE,		// 断面曲線
		COMMENT_0,					// 自由コメント
		COMMENT_1,					// 自由コメント
		COMMENT_2,					// 自由コメント
		COMMENT_3,					// 自由コメント　終わり
		MESS_ERROR_MESSAGE,			// エラーメッセージ
		MESS_MEAS_CONDITION,		// 測定条件
		MESS_NOTHING_DATA,			// 表示するデータがありません
		MESS_NOTHING_MEAS_DATA,		// 内部測定データがありません
		MESS_NOTHING_CALC_DATA,		// 内部演算データがありません
		MESS_BUSY_FOR_CONTROLLER,	// コントローラからのデータ転送中です
		MESS_CONNECT_ERR,			// 通信エラー
		MESS_NOT_FOUND_FILE,		// メモリーカードへのアクセスが出来ません
		MESS_NOT_SELECT_FILE,		// ファイルを選択してください
		MESS_NOT_MEAS_START,		// 測定開始前は印刷できません
		MESS_FILE_OPERATION,		// ファイル操作エラー
		MOTIF_BOUNDARY,				// モチーフ境界
		WINDOW_UM,					// μm
		REPORT_TITLE,				// 表面粗さ測定レポート
		MESS_TEXT_TOP,				// 結果ファイルがALLモードではありません
		MESS_TEXT_UNIT,				// 結果ファイルにピッチがありません
		MESS_TEXT_DATA,				// 結果ファイルに測定データがありません
		/// <summary>
		/// TOTAL is not a text row; it equals the number of entries above it.
		/// </summary>
		TOTAL

	}

	// 言語テキストの行番号 : レポート画面
	public enum DB_ENUM
	{
		INF_REPORT = LANGUAGE_DATA.REPORT,
		INF_EVA = LANGUAGE_DATA.R_EVALUATION_PROFILE,
		INF_EVA_AB = LANGUAGE_DATA.R_EVALUATION_PROFILE,
		INF_WINDOW_UM = LANGUAGE_DATA.WINDOW_UM,
		INF_PRINT = LANGUAGE_DATA.PRINT_PRINT,
		INF_EXPORT_PDF = LANGUAGE_DATA.EXPORT,
		INF_LANGUAGE = LANGUAGE_DATA.LANGUAGE,
		INF_COMMENT = LANGUAGE_DATA.COMMENT,
		INF_SETTING = LANGUAGE_DATA.OTHER,
		INF_EXIT = LANGUAGE_DATA.CLOSE,
		INF_REPORT_TITLE = LANGUAGE_DATA.REPORT_TITLE,
	}

	// 言語テキストの行番号 : 条件画面
	public enum DB_INDEX
	{
		DB_INDEX_RANGE_AUTO = LANGUAGE_DATA.AUTO,
		DB_INDEX_FFT_MARU_FAC = LANGUAGE_DATA.NONE,
	}
}
