using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;


namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// SJMeasConditionCutoffS.xaml の相互作用ロジック
    /// </summary>
    public partial class SJMeasConditionCutoffS : UserControl
    {
        // Routed Event の宣言  
        public static readonly RoutedEvent ClickEvent
            = EventManager.RegisterRoutedEvent(
                "Click",                           // イベント名
                RoutingStrategy.Bubble,            // ルーティング ストラテジ
                typeof(RoutedEventHandler),        // デリゲート
                typeof(SJMeasConditionCutoffS));    // このクラス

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
        /// Five slots hold four buttons, with slot 4 left null. Slot n corresponds to stored
        /// cutoffs value n, and the last real slot (3) is the "not used" choice.
        /// </summary>
        private RadioButton[] CUTOFF_S = new RadioButton[(int)ENUM_SJ.CUTOFF_S_NO.TOTAL];
        /// <summary>
        /// Read once, when the field is initialised. The main window must already exist when this
        /// control is created.
        /// </summary>
        private MainWindow m_main = (MainWindow)Application.Current.MainWindow;

        //************************************
        // SJMeasConditionCutoffS ウィンドウ起動処理
        // 引　数：　なし
        // 戻り値：　なし
        //************************************/
        public SJMeasConditionCutoffS()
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
        /// 押下 カットオフ 波長 λs 0.25
        /// </summary>
        private void Radio_Click_Cutoff_S_025(object sender, RoutedEventArgs e)
        {
            // The ENUM_SJ.CUTOFF_S_NO value must equal the button's slot in CUTOFF_S for the checked
            // state to line up.
            Click_Event_All((int)(ENUM_SJ.CUTOFF_S_NO.S_0));
        }
        /// <summary>
        /// 押下 カットオフ 波長 λs 0.80
        /// </summary>
        private void Radio_Click_Cutoff_S_080(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)(ENUM_SJ.CUTOFF_S_NO.S_1));
        }
        /// <summary>
        /// 押下 カットオフ 波長 λs 2.5
        /// </summary>
        private void Radio_Click_Cutoff_S_250(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)(ENUM_SJ.CUTOFF_S_NO.S_2));
        }
        /// <summary>
        /// 押下 カットオフ 波長 λs 使わない
        /// </summary>
        private void Radio_Click_Cutoff_S_NON(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)(ENUM_SJ.CUTOFF_S_NO.S_3));
        }

        //************************************
        // SetCondition_Value : 初期値 指定
        // 引　数：　なし
        //************************************/
        /// <summary>
        /// 現在値 セット
        /// カットオフ 波長 λs 0.25 - 0.80 - 2.50 - All - Off
        /// </summary>
        public void SetCondition_Value()
        {
            // r_target picks which measurement's conditions are shown.
            int targetMeas = Convert.ToInt32(m_main.m_user_control.r_target);
            for (int n = 0; n < CUTOFF_S.Length; n++)
            {
                if (CUTOFF_S[n] != null)
                {
                    // Only the slot equal to cutoffs is checked. An out-of-range value leaves all
                    // buttons unchecked.
                    CUTOFF_S[n].IsChecked = m_main.m_meas[targetMeas].eva.eva.cutoffs == n;
                }
            }
        }

        /// <summary>マスク設定 : bit i of the mask shows button i; hidden ones keep their space.</summary>
        public void SetCondition_Mask()
        {
            m_main.Set_Condition_Mask(CUTOFF_S, (int)ENUM_SJ.EVALUATION_COND_NO.CUTOFF_S, true);
        }

        /// <summary>
        /// 送信 : 0 without sending when the chosen button's bit is clear in the mask, otherwise
        /// what the instrument answers.
        /// </summary>
        private int SetEvaCondition()
        {
            return m_main.Sj_SetEvaCondition_Mask((int)ENUM_SJ.EVALUATION_COND_NO.CUTOFF_S, m_index);
        }

        //************************************
        // SetEvaCondition_All : クリック 設定
        // 引　数：　なし
        // 戻り値：　0           ： 変更なし
        //           MAX_EVA - 1 ： 変更あり
        //************************************/
        /// <summary>
        /// カットオフ 波長 λs 0.25 - 0.80 - 2.50 - All - Off
        /// </summary>
        public int SetEvaCondition_All()
        {
            // クリック解析
            return SetEvaCondition();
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

            // 言語 初期化 親IF
            Init_Language_M();

            // 言語 初期化 子IF
            Init_Language_S();
        }

        /// <summary>
        /// フォント設定 
        /// </summary>
        private void Set_Font()
        {
            // フォント設定
            string fontName = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];
            // The group box here is named CUTOFF_C_T, even in this λs panel. The font is applied
            // to it, to the unit label and to every existing button.
            FontFamily = new System.Windows.Media.FontFamily(fontName);

            // Sets the font on the group box itself.
            CUTOFF_C_T.FontFamily = new System.Windows.Media.FontFamily(fontName);
            CUTOFF_S_U_R.FontFamily = new System.Windows.Media.FontFamily(fontName);

            for (int n = 0; n < CUTOFF_S.Length; n++)
            {
                if (CUTOFF_S[n] != null)
                {
                    CUTOFF_S[n].FontFamily = new System.Windows.Media.FontFamily(fontName);
                }
            }
        }

        /// <summary>
        /// 言語 初期化 親IF
        /// </summary>
        private void Init_Language_M()
        {
            // 言語 設定
            int i_lang = m_main.m_config_app[0].other.lang_a;   // 表示言語

            // カットオフ 波長 λs 0.25 - 0.80 - 2.50 - All - Off
            CUTOFF_C_T.Header = m_main.Get_Title_Cutoffs(i_lang);
        }

        /// <summary>
        /// 言語 初期化 子IF
        /// </summary>
        private void Init_Language_S()
        {
            // ハイパス・フィルタ  「使わない」   「0.08」　「0.25」　「0.80」　「2.50」 「8.00」
            string lang = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];
            // The "not used" button gets the text from row 42 of the language table.
            // Init_Unit_Dot_M may overwrite this label if STR_CUTOFF_S has a non-empty entry for
            // slot 3, so the result depends on which of the two runs last.
            CUTOFF_S_NON_R.Content = m_main.m_dt.Rows[(int)LANGUAGE_DATA.NONE][lang].ToString();
        }

        /// <summary>
        /// 単位・小数点 初期化 親IF
        /// </summary>
        private void Init_Unit_Dot_M()
        {
            // 測定条件 設定
            int i_targetMeas = Convert.ToInt32(m_main.m_user_control.r_target); // 設定対象
            // basee.unit picks the column of STR_CUTOFF_S, so the labels follow the chosen unit.
            int i_unit = m_main.m_meas[i_targetMeas].basee.unit;      // 単位 (mm / inch)
            string lang = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];

            // ハイパス・フィルタ  「使わない」   「0.08」　「0.25」　「0.80」　「2.50」 「8.00」
            for (int n = 0; n < CUTOFF_S.Length; n++)
            {
                if (CUTOFF_S[n] == null) continue;
                // A non-empty table entry is shown after passing through Change_CalToDot. An empty
                // entry shows the text from row 42 of the language table.
                CUTOFF_S[n].Content = (Convert.ToBoolean(m_main.STR_CUTOFF_S[n, i_unit].Length) ? m_main.Change_CalToDot(m_main.STR_CUTOFF_S[n, i_unit]) : m_main.m_dt.Rows[(int)LANGUAGE_DATA.NONE][lang].ToString());
            };
        }

        /// <summary>
        /// 単位・小数点 初期化 子IF
        /// </summary>
        private void Init_Unit_Dot_S()
        {
            // 測定条件 設定
            CUTOFF_S_U_R.Text = m_main.Get_Unit_U();             // 波长单位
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
        /// 初期化 カットオフ 波長 λs 0.25 - 0.80 - 2.50 - All - Off
        /// </summary>
        private void Init_Control_Table()
        {
            // テーブル 初期化
            RadioButton[] _CUTOFF_S ={
                    CUTOFF_S_025_R,
                    CUTOFF_S_080_R,
                    CUTOFF_S_250_R,
                    CUTOFF_S_NON_R,
                    null
                };

            // コピー
            for (int i = 0; i < _CUTOFF_S.Length; i++)
            {
                // Copies the four buttons and the trailing null into the five-slot array. The
                // local table must not be longer than CUTOFF_S.
                CUTOFF_S[i] = _CUTOFF_S[i];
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
        /// カットオフ 波长 λs 0.25 - 0.80 - 2.50 - All - Off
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
        /// カットオフ 波长 λs 0.25 - 0.80 - 2.50 - All - Off
        /// </summary>
        // 引　数：　index     ： 選択インデックス
        // 戻り値：　 0        ： 変更なし
        //          -1   　　 ： 変更あり
        //************************************/
        private bool Check_Click_Event(int index)
        {
            int i_targetMeas = 0;     // 表示測定
            // Reclicking the stored value raises no event. The comparison always uses measurement
            // 0.
            if (index == m_main.m_meas[i_targetMeas].eva.eva.cutoffs) return (true);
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
