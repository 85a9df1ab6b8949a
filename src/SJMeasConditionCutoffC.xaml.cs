using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// SJMeasConditionCutoffC.xaml の相互作用ロジック
    /// </summary>
    public partial class SJMeasConditionCutoffC : UserControl
    {
        // Routed Event の宣言  
        public static readonly RoutedEvent ClickEvent
            = EventManager.RegisterRoutedEvent(
                "Click",                           // イベント名
                RoutingStrategy.Bubble,            // ルーティング ストラテジ
                typeof(RoutedEventHandler),        // デリゲート
                typeof(SJMeasConditionCutoffC));    // このクラス

        // Routed Event ハンドラ  
        public event RoutedEventHandler Click
        {
            // The public Click event is backed by the routed ClickEvent, so handlers added here
            // also receive the event as it bubbles up from this control.
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        // 親フォームのオブジェクト
        private int m_index = 0;
        /// <summary>
        /// Six slots hold five cutoff buttons. Slot 5 stays null. Slot n corresponds to stored
        /// cutoffc value n.
        /// </summary>
        private RadioButton[] CUTOFF_C = new RadioButton[(int)ENUM_SJ.CUTOFF_C_NO.TOTAL];
        /// <summary>
        /// The main window is read once, when the field is initialised. This control must be
        /// constructed after Application.Current.MainWindow is a MainWindow.
        /// </summary>
        private MainWindow m_main = (MainWindow)Application.Current.MainWindow;

        //************************************
        // SJMeasConditionCutoffC ウィンドウ起動処理
        // 引　数：　なし
        // 戻り値：　なし
        //************************************/
        public SJMeasConditionCutoffC()
        {
            // デザイナーサポート
            InitializeComponent();

            // 初期化 前処理
            Init_Pre();
        }

        //************************************
        // 各種ボタン処理
        // 引　数：　sender 　など
        // 戻り値：　なし
        //************************************/
        /// <summary>
        /// 押下 カットオフ 粗さ Pc 0.08
        /// </summary>
        private void Radio_Click_Cutoff_C_008(object sender, RoutedEventArgs e)
        {
            // The ENUM_SJ.CUTOFF_C_NO value must equal the button's slot, because the checked state is
            // set by comparing slot n with cutoffc.
            Click_Event_All((int)(ENUM_SJ.CUTOFF_C_NO.C_0));
        }
        /// <summary>
        /// 押下 カットオフ 粗さ Pc 0.25
        /// </summary>
        private void Radio_Click_Cutoff_C_025(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)(ENUM_SJ.CUTOFF_C_NO.C_1));
        }
        /// <summary>
        /// 押下 カットオフ 粗さ Pc 0.80
        /// </summary>
        private void Radio_Click_Cutoff_C_080(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)(ENUM_SJ.CUTOFF_C_NO.C_2));
        }
        /// <summary>
        /// 押下 カットオフ 粗さ Pc 2.50
        /// </summary>
        private void Radio_Click_Cutoff_C_250(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)(ENUM_SJ.CUTOFF_C_NO.C_3));
        }
        /// <summary>
        /// 押下 カットオフ 粗さ Pc 8.00
        /// </summary>
        private void Radio_Click_Cutoff_C_800(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)(ENUM_SJ.CUTOFF_C_NO.C_4));
        }


        //************************************
        // SetCondition_Value : 初期値 指定
        // 引　数：　なし
        //************************************/
        /// <summary>
        /// 現在値 セット
        /// カットオフ 粗さ Pc 0.08 - 1.25 - 8.00 - All
        /// </summary>
        public void SetCondition_Value()
        {
            // r_target picks which measurement's conditions are shown.
            int targetMeas = Convert.ToInt32(m_main.m_user_control.r_target);
            for (int n = 0; n < CUTOFF_C.Length; n++)
            {
                if (CUTOFF_C[n] != null)
                {
                    // Only the slot equal to cutoffc is checked. If cutoffc is 5 or out of range,
                    // no visible button is checked.
                    CUTOFF_C[n].IsChecked = m_main.m_meas[targetMeas].eva.eva.cutoffc == n;
                }
            }
        }

        /// <summary>マスク設定 : bit i of the mask shows button i; hidden ones keep their space.</summary>
        public void SetCondition_Mask()
        {
            m_main.Set_Condition_Mask(CUTOFF_C, (int)ENUM_SJ.EVALUATION_COND_NO.CUTOFF_C, true);
        }

        /// <summary>
        /// 送信 : 0 without sending when the chosen button's bit is clear in the mask, otherwise
        /// what the instrument answers.
        /// </summary>
        private int SetEvaCondition()
        {
            return m_main.Sj_SetEvaCondition_Mask((int)ENUM_SJ.EVALUATION_COND_NO.CUTOFF_C, m_index);
        }

        //************************************
        // SetEvaCondition_All : クリック 設定
        // 引　数：　なし
        // 戻り値：　0           ： 変更なし
        //           MAX_EVA - 1 ： 変更あり
        //************************************/
        /// <summary>
        /// クリック カットオフ 粗さ Pc 0.08 - 1.25 - 8.00 - All
        /// </summary>
        public int SetEvaCondition_All()
        {
            // クリック解析
            return SetEvaCondition();
        }

        //************************************
        // Init_View : 表示制御
        // 引　数： なし
        //************************************/
        public void Init_View()
        {
            // 測定条件 設定
            int i_targetMeas = Convert.ToInt32(m_main.m_user_control.r_target);
            // The interval text is shown only when the profile curve is P and inter is 0. For any
            // other curve, or for a non-zero inter, it is hidden but still takes up space.
            int curve = m_main.m_meas[i_targetMeas].eva.eva.curve;      // プロファイル カーブ
            int inter = m_main.m_meas[i_targetMeas].eva.eva.inter;      // カットオフ 等間隔評価 「使う」　「使わない」
            bool is_interval = curve == (int)ENUM_SJ.CURVE_NO.P && inter == 0;  // 等間隔評価

            // プロファイル カーブ が Paであるか表示 「True：Pa」 「False：非Pa」
            CUTOFF_C_INTERVAL.Visibility = is_interval ? Visibility.Visible : Visibility.Hidden;
        }

        //************************************
        // Init_Unit_Dot : 単位・小数点 初期化
        // 引　数：　なし
        //************************************/
        /// <summary>
        /// 単位・小数点 初期化
        /// </summary>
        public void Init_Unit_Dot()
        {
            // 単位・小数点 初期化 親IF
            Init_Unit_Dot_M();

            // 単位・小数点 初期化 子IF
            Init_Unit_Dot_S();
        }

        //************************************
        // SetAnyLength_All : 処理長さ設定
        // 引　数：　なし
        //************************************/
        /// <summary>
        /// 処理長さ設定
        /// </summary>
        public void SetAnyLength_All()
        {
            // 処理長さ設定
            SetAnyLength();
        }

        //************************************
        // Init_Language_All : 言語 初期化
        // 引　数：　なし
        //************************************/
        /// <summary>
        /// 言語 初期化
        /// </summary>
        public void Init_Language_All()
        {
            // フォント設定 初期化
            Set_Font();

            // 言語 初期化
            Init_Language();
        }

        /// <summary>
        /// フォント設定 
        /// </summary>
        private void Set_Font()
        {
            // フォント設定
            string fontName = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];
            // The font is taken from the per-language table and applied to the group box, the unit
            // label and every existing button. The interval text block is not included.
            FontFamily = new System.Windows.Media.FontFamily(fontName);

            CUTOFF_C_T.FontFamily = new System.Windows.Media.FontFamily(fontName);
            CUTOFF_C_U_R.FontFamily = new System.Windows.Media.FontFamily(fontName);

            for (int n = 0; n < CUTOFF_C.Length; n++)
            {
                if (CUTOFF_C[n] != null)
                {
                    CUTOFF_C[n].FontFamily = new System.Windows.Media.FontFamily(fontName);
                }
            }
        }

        /// <summary>
        /// 言語 初期化
        /// </summary>
        private void Init_Language()
        {
            // 言語 設定
            int i_lang = m_main.m_config_app[0].other.lang_a;   // 表示言語

            // カットオフ 粗さ Pc 0.08 - 1.25 - 8.00 - All
            CUTOFF_C_T.Header = m_main.Get_Title_Cutoffc(i_lang, false);
        }

        /// <summary>
        /// 単位・小数点 初期化 親IF
        /// </summary>
        private void Init_Unit_Dot_M()
        {
            // 測定条件 設定
            int i_targetMeas = Convert.ToInt32(m_main.m_user_control.r_target);         // 設定対象
            // basee.unit picks the column of STR_CUTOFF_C, so the labels follow the chosen unit.
            int i_unit = m_main.m_meas[i_targetMeas].basee.unit;       // 単位 (mm / inch)
            // DB_LANG_COL maps the display language to a column name of the m_dt string table.
            string lang = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];

            // ハイパス・フィルタ  「使わない」   「0.08」　「0.25」　「0.80」　「2.50」 「8.00」
            for (int n = 0; n < CUTOFF_C.Length; n++)
            {
                if (CUTOFF_C[n] == null) continue;
                // A non-empty table entry is shown after passing through Change_CalToDot. An empty
                // entry (Length 0) shows the text from row 42 of the language table instead.
                CUTOFF_C[n].Content = (Convert.ToBoolean(m_main.STR_CUTOFF_C[n, i_unit].Length) ? m_main.Change_CalToDot(m_main.STR_CUTOFF_C[n, i_unit]) : m_main.m_dt.Rows[(int)LANGUAGE_DATA.NONE][lang].ToString());
            };
        }

        /// <summary>
        /// 単位・小数点 初期化 子IF
        /// </summary>
        private void Init_Unit_Dot_S()
        {
            // 測定条件 設定
            CUTOFF_C_U_R.Text = m_main.Get_Unit_M();             // 测定単位
        }

        //************************************
        // SetAnyLength : 処理長さ設定
        // 引　数：　なし
        //************************************/
        /// <summary>
        /// 処理長さ設定
        /// </summary>
        private void SetAnyLength()
        {
            // 測定条件 設定
            int i_targetMeas = Convert.ToInt32(m_main.m_user_control.r_target);

            //処理長さ
            CUTOFF_C_INTERVAL.Text = m_main.Get_Unit_Length(m_main.FloatToDouble(m_main.m_meas[i_targetMeas].eva.eva.any_tra), false);
        }

        /// <summary>
        /// 初期化 前処理
        /// </summary>
        //色々処理を追加できるので、万能な関数と引き替えに可読性が落ちる
        private void Init_Pre()
        {
            // 初期化
            Init_Control_Table();
        }

        /// <summary>
        /// 初期化 カットオフ 粗さ Pc 0.08 - 1.25 - 8.00 - All
        /// </summary>
        private void Init_Control_Table()
        {
            // テーブル 初期化
            RadioButton[] _CUTOFF_C ={
                    CUTOFF_C_008_R,
                    CUTOFF_C_025_R,
                    CUTOFF_C_080_R,
                    CUTOFF_C_250_R,
                    CUTOFF_C_800_R,
                    null
                };

            // コピー
            for (int i = 0; i < _CUTOFF_C.Length; i++)
            {
                // Copies the five buttons and the trailing null into the six-slot array. The local
                // table must not be longer than CUTOFF_C.
                CUTOFF_C[i] = _CUTOFF_C[i];
            }
        }

        //************************************
        // SetEvaCondition : クリック 設定
        // 引　数：　mode      ： コントロール種別ID
        //           index     ： 選択インデックス
        // 戻り値：　0           ： 変更なし
        //           MAX_EVA - 1 ： 変更あり
        //************************************/
        /// <summary>
        /// クリック 親IF
        /// カットオフ 粗さ Pc 0.08 - 1.25 - 8.00 - All
        /// </summary>
        private void Click_Event_All(int index)
        {
            // クリックチェック
            if (Check_Click_Event(index)) return;

            // クリック イベント
            Set_Click_Event(index);
        }

        /// <summary>
        /// クリックチェック 下位プロセス
        /// カットオフ 粗さ Pc 0.08 - 1.25 - 8.00 - All
        /// </summary>
        // 引　数：　index     ： 選択インデックス
        // 戻り値：　 0        ： 変更なし
        //          -1   　　 ： 変更あり
        //************************************/
        private bool Check_Click_Event(int index)
        {
            int i_targetMeas = 0;     // 表示測定
            // Reclicking the stored value raises no event. This check always reads measurement 0,
            // not r_target.
            if (index == m_main.m_meas[i_targetMeas].eva.eva.cutoffc) return (true);
            return (false);
        }

        /// <summary>
        /// クリック イベント 下位プロセス
        /// </summary>
        // 引　数：　index     ： 選択インデックス
        //************************************/
        private void Set_Click_Event(int index)
        {
            // The index is stored before raising, so it is in place when handlers run.
            m_index = index;
            RoutedEventArgs newEventArgs = new RoutedEventArgs(ClickEvent);
            // The event bubbles with this control as its source.
            RaiseEvent(newEventArgs);
        }
    }
}
