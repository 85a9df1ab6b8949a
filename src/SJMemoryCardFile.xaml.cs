/*
 * Lists the files of one memory card folder in FILE_R, taken either from a directory on disk or
 * from the connected device, and raises a bubbling Click when an entry is double-clicked. m_mode
 * picks the source: true reads the USER subfolder under the configured card path, and false asks
 * the device through MainWindow calls. Get_File_All returns 0 on success and nonzero on failure.
 * Both paths clear the list first, so a failure can leave it empty or partly filled.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main {
    public partial class SJMemoryCardFile : UserControl {

        /// <summary>
        /// Chooses the listing source for Get_File_All: true for disk, false for device.
        /// </summary>
        public bool m_mode = false;
        MainWindow m_main = ((MainWindow)System.Windows.Application.Current.MainWindow);
        public event RoutedEventHandler Click {
            add { base.AddHandler(ClickEvent, value); }
            remove { base.RemoveHandler(ClickEvent, value); }
        }

        //オーバーロード
        public static readonly RoutedEvent ClickEvent =
            EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SJMemoryCardFile));


        public SJMemoryCardFile() {

            //レイアウト
            InitializeComponent();
        }


        //リスト(ダブルクリック)
        private void DoubleClick_File(object sender, RoutedEventArgs e) {

            //クリック
            RoutedEventArgs eex = new RoutedEventArgs(ClickEvent);
            this.RaiseEvent(eex);
        }

        //メモリーカード 決定
        public int Get_File_All(int index, string folder) {
            int tmp_ret;

            //実行
            tmp_ret = m_mode ? Hd_Folder(folder) : Sj_Folder(index);

            //return
            return tmp_ret;
        }


        //言語設定
        public void Init_Language_All() {

            //文字変更
            Set_Font();

            //各言語の文字列
            Init_Language();
        }

        //フォント変更
        private void Set_Font() {
            string tmp_font = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];

            //文字選択
            this.FontFamily = new System.Windows.Media.FontFamily(tmp_font);

            //メモリーカード
            FILE_T.FontFamily = new System.Windows.Media.FontFamily(tmp_font);
            FILE_R.FontFamily = new System.Windows.Media.FontFamily(tmp_font);
        }

        //言語設定
        private void Init_Language() {
            string tmp_lang = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];

            //メモリーカード
            FILE_T.Header = m_main.m_dt.Rows[(int)LANGUAGE_DATA.FILE][tmp_lang].ToString();
        }


        //メモリーカード (ファイル リスト)
        private int Hd_Folder(string folder) {
            int tmp_ret = 0;

            //一旦全部クリア
            FILE_R.Items.Clear();

            // Any exception, such as one for a missing folder, becomes return value 1; when
            // GetFiles fails, the list stays empty because nothing has been added yet.
            try {
                //情報
                String[] tmp_info = Directory.GetFiles(m_main.m_config_app[0].file.card + "\\USER\\" + folder);

                foreach (string info in tmp_info)
                    FILE_R.Items.Add(System.IO.Path.GetFileName(info));

            } catch {
                tmp_ret = Convert.ToInt32(true);
            }

            return tmp_ret;
        }

        //メモリーカード (ファイル リスト)
        private unsafe int Sj_Folder(int index) {

            int tmp_ret, i;
            int int_max = 0;
            CSTRING tmp_name = new CSTRING();
            // tmp_p[0] carries the file number and tmp_p[1] the folder number for
            // Sj_GetMemCardList_File.
            Int32[] tmp_p = new Int32[2];

            //フォルダNo
            tmp_p[1] = index;

            //一旦全部クリア
            FILE_R.Items.Clear();

            //情報
            if (Convert.ToBoolean(tmp_ret = m_main.Sj_GetMemCardList_No(1, index, &int_max))) return tmp_ret;

            // int_max comes from Sj_GetMemCardList_No. For 3 files the loop asks for files 0, 1
            // and 2 of the given folder; for 0 files it returns the count call's result and leaves
            // the list empty.
            for (i = 0; i < int_max; i++) {

                //ファイルNo
                tmp_p[0] = i;

                //情報
                fixed (int* pTmpP = tmp_p) {
                    // fixed pins tmp_p only for this call, and tmp_name is reused, so its text is
                    // read right after each call.
                    if (Convert.ToBoolean(tmp_ret = m_main.Sj_GetMemCardList_File(pTmpP, tmp_name))) return tmp_ret;
                }
                FILE_R.Items.Add(tmp_name.str);
            }

            return tmp_ret;
        }
    }
}
