/*
 * Turns an inner change notification into this control's own bubbling Update routed event, so
 * containers can react to edits without touching its child elements.
 */
using System.Windows;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// U_TextBlockTextBox.xaml の相互作用ロジック
    /// </summary>
    public partial class U_TextBlockTextBox : UserControl
    {
        #region イベント定義：共通（テンプレートはtextboxから借用）
        public static readonly RoutedEvent UpdateEvent =
            EventManager.RegisterRoutedEvent("Update", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(U_TextBlockTextBox));
        /// <summary>
        /// Wrapper that stores handlers in the routed-event table, so += and -= subscribe to the
        /// bubbling Update.
        /// </summary>
        public event RoutedEventHandler Update
        {
            add { this.AddHandler(UpdateEvent, value); }
            remove { this.RemoveHandler(UpdateEvent, value); }
        }
        #endregion

        /// <summary>
        /// コンストラクター
        /// </summary>
        public U_TextBlockTextBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The incoming sender and args are ignored, and a fresh Update is raised with no data and
        /// this control as Source.
        /// </summary>
        private void Text_Update(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs eventArgs = new RoutedEventArgs(U_TextBlockTextBox.UpdateEvent);
            this.RaiseEvent(eventArgs);
        }
    }
}
