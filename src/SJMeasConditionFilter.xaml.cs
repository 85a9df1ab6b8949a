using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;


namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// SJMeasConditionFilter.xaml の相互作用ロジック
    /// </summary>
    public partial class SJMeasConditionFilter : UserControl
    {
        // Routed Event の宣言  
        public static readonly RoutedEvent ClickEvent
             = EventManager.RegisterRoutedEvent(
                 "Click",                           // イベント名
                 RoutingStrategy.Bubble,            // ルーティング ストラテジ
                 typeof(RoutedEventHandler),        // デリゲート
                 typeof(SJMeasConditionFilter));     // このクラス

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
        /// Exactly four slots, all filled, so the loops over FILTER need no null check. Slot n
        /// corresponds to stored filter value n.
        /// </summary>
        private RadioButton[] FILTER = new RadioButton[(int)ENUM_SJ.FILTER_NO.TOTAL];
        /// <summary>
        /// Read once, when the field is initialised. The main window must already exist when this
        /// control is created.
        /// </summary>
        private MainWindow m_main = (MainWindow)Application.Current.MainWindow;

        //************************************
        // SJMeasConditionFilter ウィンドウ起動処理
        // 引　数：　なし
        // 戻り値：　なし
        //************************************/
        public SJMeasConditionFilter()
        {
            // デザイナーサポート
            this.InitializeComponent();

            // 初期化 前処理
            Init_Pre();
        }

        //************************************
        // 各種ボタン処理
        // 引　数：　sender 　など
        // 戻り値：　なし
        //************************************/
        /// <summary>
        /// 押下 フィルタ 2CR75%
        /// </summary>
        private void Radio_Click_Fil_2CR75(object sender, RoutedEventArgs e)
        {
            // The ENUM_SJ.FILTER_NO value must equal the button's slot in FILTER for the checked state
            // to line up.
            Click_Event_All((int)(ENUM_SJ.FILTER_NO.CR75));
        }
        /// <summary>
        /// 押下 フィルタ 2PC75%
        /// </summary>
        private void Radio_Click_Fil_2PC75(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)(ENUM_SJ.FILTER_NO.PC75));
        }
        /// <summary>
        /// 押下 フィルタ ガウシアン
        /// </summary>
        private void Radio_Click_Fil_GAUSS(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)(ENUM_SJ.FILTER_NO.GAUSS));
        }
        /// <summary>
        /// 押下 フィルタ 使わない
        /// </summary>
        private void Radio_Click_Fil_NON(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)(ENUM_SJ.FILTER_NO.NON));
        }

        //************************************
        // SetCondition_Value : 初期値 指定
        // 引　数：　なし
        //************************************/
        /// <summary>
        /// 現在値 セット
        /// フィルタ 2CR75% - 2PC75% - ガウシアン - 使わない
        /// </summary>
        public void SetCondition_Value()
        {
            // r_target picks which measurement's conditions are shown.
            int targetMeas = Convert.ToInt32(m_main.m_user_control.r_target);
            for (int n = 0; n < FILTER.Length; n++)
            {
                if (FILTER[n] != null)
                {
                    // Only the slot equal to filter is checked. An out-of-range value leaves all
                    // four buttons unchecked.
                    FILTER[n].IsChecked = m_main.m_meas[targetMeas].eva.eva.filter == n;
                }
            }
        }

        /// <summary>マスク設定 : bit i of the mask shows button i; hidden ones keep their space.</summary>
        public void SetCondition_Mask()
        {
            m_main.Set_Condition_Mask(FILTER, (int)ENUM_SJ.EVALUATION_COND_NO.FILTER, true);
        }

        /// <summary>
        /// 送信 : 0 without sending when the chosen button's bit is clear in the mask, otherwise
        /// what the instrument answers.
        /// </summary>
        private int SetEvaCondition()
        {
            return m_main.Sj_SetEvaCondition_Mask((int)ENUM_SJ.EVALUATION_COND_NO.FILTER, m_index);
        }

        //************************************
        // SetEvaCondition_All : クリック 設定
        // 引　数：　なし
        // 戻り値：　0           ： 変更なし
        //           MAX_EVA - 1 ： 変更あり
        //************************************/
        /// <summary>
        /// クリック フィルタ 2CR75% - 2PC75% - ガウシアン - 使わない
        /// </summary>
        public int SetEvaCondition_All()
        {
            // クリック解析
            return SetEvaCondition();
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
            FontFamily = new System.Windows.Media.FontFamily(fontName);

            FILTER_T.FontFamily = new System.Windows.Media.FontFamily(fontName);
            // FIL_NONE_R is also slot 3 of FILTER, so the loop below sets its font a second time.
            FIL_NONE_R.FontFamily = new System.Windows.Media.FontFamily(fontName);
            // Every slot is dereferenced, which relies on Init_Control_Table having filled all
            // four.
            for (int n = 0; n < FILTER.Length; n++) FILTER[n].FontFamily = new System.Windows.Media.FontFamily(fontName);
        }

        /// <summary>
        /// 言語 初期化 親IF
        /// </summary>
        private void Init_Language_M()
        {
            // 言語 設定
            int i_lang = m_main.m_config_app[0].other.lang_a;   // 表示言語

            // フィルタ
            FILTER_T.Header = m_main.Get_Title_Filter(i_lang);
        }

        /// <summary>
        /// 言語 初期化 子IF
        /// </summary>
        private void Init_Language_S()
        {
            // ハイパス・フィルタ  「使わない」   「0.08」　「0.25」　「0.80」　「2.50」 「8.00」
            string lang = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];

            // フィルタ 2CR75% - 2PC75% - ガウシアン - 使わない
            for (int n = 0; n < FILTER.Length; n++)
            {
                // The STR_FILTER entry is used as is, with no Change_CalToDot step. An empty entry
                // falls back to the text from row 42 of the language table.
                FILTER[n].Content = (Convert.ToBoolean(m_main.STR_FILTER[n].Length) ? m_main.STR_FILTER[n] : m_main.m_dt.Rows[(int)LANGUAGE_DATA.NONE][lang].ToString());
            };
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
        /// 初期化 フィルタ 2CR75% - 2PC75% - ガウシアン - 使わない
        /// </summary>
        private void Init_Control_Table()
        {
            // テーブル 初期化
            RadioButton[] _FILTER ={
                    FIL_2CR75_R,
                    FIL_2PC75_R,
                    FIL_GAUSS_R,
                    FIL_NONE_R
                };

            // コピー
            for (int i = 0; i < _FILTER.Length; i++)
            {
                // The local table has the same length, four, as FILTER, so every slot is filled.
                FILTER[i] = _FILTER[i];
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
        /// フィルタ 2CR75% - 2PC75% - ガウシアン - 使わない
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
        /// フィルタ 2CR75% - 2PC75% - ガウシアン - 使わない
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
            if (index == m_main.m_meas[i_targetMeas].eva.eva.filter) return (true);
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
