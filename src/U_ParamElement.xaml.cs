using System.Windows;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// U_ParamElement.xaml の相互作用ロジック : one parameter row (enable, name, judge, lower and
    /// upper limit).
    /// </summary>
    public partial class U_ParamElement : UserControl
    {
        #region イベント定義
        public static readonly RoutedEvent ChangeEventE = EventManager.RegisterRoutedEvent("ChangeE", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(U_ParamElement));
        public event RoutedEventHandler ChangeE { add { AddHandler(ChangeEventE, value); } remove { RemoveHandler(ChangeEventE, value); } }
        public static readonly RoutedEvent ChangeEventJ = EventManager.RegisterRoutedEvent("ChangeJ", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(U_ParamElement));
        public event RoutedEventHandler ChangeJ { add { AddHandler(ChangeEventJ, value); } remove { RemoveHandler(ChangeEventJ, value); } }
        public static readonly RoutedEvent ChangeEventD = EventManager.RegisterRoutedEvent("ChangeD", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(U_ParamElement));
        public event RoutedEventHandler ChangeD { add { AddHandler(ChangeEventD, value); } remove { RemoveHandler(ChangeEventD, value); } }
        public static readonly RoutedEvent ChangeEventU = EventManager.RegisterRoutedEvent("ChangeU", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(U_ParamElement));
        public event RoutedEventHandler ChangeU { add { AddHandler(ChangeEventU, value); } remove { RemoveHandler(ChangeEventU, value); } }
        #endregion

        public U_ParamElement()
        {
            InitializeComponent();
        }

        /// <summary>
        /// onoff false locks the row while busy; mode as in U_TextBoxCr.Set_Busy (true disables the
        /// limit boxes, false only greys them).
        /// </summary>
        public void Set_Enable(bool onoff, bool mode)
        {
            ENABLE.IsEnabled = JUDGE.IsEnabled = onoff;
            DOWN.Set_Busy(onoff, mode);
            UP.Set_Busy(onoff, mode);
        }

        /// <summary>閉じる : the limit boxes raise no more Change</summary>
        public void Set_Close()
        {
            DOWN.m_end = UP.m_end = true;
        }

        private void Click_Enable(object sender, RoutedEventArgs e) { Raise(ChangeEventE, e); }
        private void Click_Judge(object sender, RoutedEventArgs e) { Raise(ChangeEventJ, e); }
        private void Change_Down(object sender, RoutedEventArgs e) { Raise(ChangeEventD, e); }
        private void Change_Up(object sender, RoutedEventArgs e) { Raise(ChangeEventU, e); }

        /// <summary>The inner event stops here; the row raises its own.</summary>
        private void Raise(RoutedEvent ev, RoutedEventArgs e)
        {
            e.Handled = true;
            RaiseEvent(new RoutedEventArgs(ev));
        }
    }
}
