using System;
using SJ_FreeSoft_Main;


/* 構造体 - 保存 */
public class STRUCT_SAVE
{
    public const int GUID_NO    = 4;        /* GUID数 */
    public const int RDC        = 3;        /* (総合) 繰り返し数 */
    public const int RMRC       = 2;        /* (抜き取り) 繰り返し数 */
    public const int RMR        = 12;       /* 寸法値 繰り返し数 */
    public const int HTP        = 3;        /* ヘッダフッダ 繰り返し数*/
    public const int TP         = 2;        /* (装着量) 繰り返し数*/
    public const int CUT_ALL    = 12;       /* 抜き取り 繰り返し数*/
    public const int CUT_NUM    = 5;        /* 抜き取り 厚み数*/
    
    /* 構造体 - 共通 */
    public struct BASE_TOTAL
    {
        public Int32 unit;      /* 単位 */
        public Int32 lang;      /* 言語 */
        public Int32 dot;       /* 小数点 */
    }

    /* 構造体 - 総合データ */
    public struct DATA_VALUE
    {
        /// <summary>
        /// Arrays are references: copying DATA_VALUE shares the same float data rather than
        /// duplicating it.
        /// </summary>
        public float[] eva;         /* 総合データ */
        public float[] adc;         /* A/Dデータ */
        public float[] bac;         /* バックライトデータ */
    }

    /* 構造体 - GUID */
    public unsafe struct GUID
    {
        /// <summary>
        /// Four 32-bit values make 128 bits. The count matches GUID_NO.
        /// </summary>
        public fixed uint code[4];  /* GUID */
    }

    /* 構造体 - 主要値 */
    public struct MAJOR_VALUE
    {
        public Int32 eva_no;        /* 計価No */
        public Int32 meas_no;       /* 測定管No */
        public float pitch;         /* 接続パイプ 回転ピッチ */
        public String ver;          /* バージョン */
    }

    /* 構造体 - 計測データ */
    public unsafe struct MEAS_TOTAL
    {
        /// <summary>
        /// The members' own layouts decide this struct's size and field offsets.
        /// </summary>
        public BASE_TOTAL          basee;       /* 共通データ*/
        public StructDll.MEAS_DATE  date;      /* 日付データ */
        public StructDll.MEAS_COND_G_A cond;    /* 条件データ */
        public StructDll.MEAS_EVA_G_A  eva;     /* 計価データ */
        public StructDll.MEAS_PARA_G_A para;    /* パラメータデータ赤 */
        public StructDll.MEAS_TRAVERSE tra;     /* ヘッダフッダデータ */

        /// <summary>
        /// Fixed buffers are stored inline and can only be indexed in unsafe code. Their lengths
        /// 58, 9 and 2 are part of the layout.
        /// </summary>
        public fixed byte info[(int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL];             /* 管No  */

        public fixed Int32 mask_e[(int)ENUM_SJ.EVALUATION_MASK_NO.TOTAL];           /* 計価 マスク */

        public fixed Int32 mask_m[(int)ENUM_SJ.MEASURE_MASK_NO.TOTAL];           /* 計測 マスク */

        /// <summary>
        /// Pipe mask whose low three bits show the three judge-rule buttons.
        /// </summary>
        public Int32 mask_r;        /* パイプ マスク */
        public Int32 sw;            /* スイッチ */
        /// <summary>
        /// long is always 64 bits in C#.
        /// </summary>
        public long ser_code;       /* シリアル */
    }

    /* 構造体 - その他 */
    public struct OTHER_VALUE
    {
        public Boolean open;        /* オープン確認 */
        public Boolean update;      /* 上書き確認 */
        public Boolean busy;        /* ビジー確認 */
        public Boolean after;       /* 計測後確認 */
        public Boolean fin;         /* 計測終了確認 */
        public Int32 step;          /* 工程 */
        public long ser_code;       /* シリアル */
    }

    /* 構造体 - 結果 */
    public unsafe struct PARAM_RESULT
    {
        public String[] main_s;     /* 総合 - 計測結果 */
        public String[][] cut_s;    /* 抜き取り - 計測結果 */

        /* ※配列[データ数][表示インデックス数]になってます。 */
        public fixed Int32 main_j[(int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL];  /* 総合 - 判定結果 */
        public Int32[][] cut_j;     /* 抜き取り - 判定結果 */
    }

    /* 構造体 - 人気メモ */
    public unsafe struct POPULAR_VALUE
    {
        /// <summary>
        /// Same 58-entry length as info and main_j.
        /// </summary>
        public fixed byte sel[(int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL];  /* 先頭選択記憶 */

        public fixed byte cut[(int)ENUM_SJ.PARAMETER_NAME_NO.TOTAL];  /* 末尾選択記憶 */
    }

    /* 進捗状態 */
    public struct PROGRESS_VALUE
    {
        public Int32 size_w;            /* 書き込み先 確保数 */
        public Int32 size_r;            /* 読込先数 確保数 */
        public Int32 offset;    /* 設定位置 計測No */
    }
    
    /* 構造体 - 特記事項 */
    public struct SPOT_VALUE
    {
        public Boolean enable;      /* 特記事項 有効 */
        public String result;       /* 特記事項 記憶 */
    }

    /* 構造体 - 更新値 */
    public struct UPDATE_VALUE
    {
        public Int32 change;            /* 後更新の値 */
        public Int32 index_m;           /* 管No. */
        public Int32 index_s;           /* 検査No. */
        public Int32 index_c;           /* 測定No. */
    }
}
