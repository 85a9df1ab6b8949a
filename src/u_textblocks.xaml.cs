/*
 * Loads this control's XAML layout in its constructor and adds no behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SJ_FreeSoft_Main {
    public partial class U_TextBlockS : UserControl {

        public U_TextBlockS() {
            //レイアウト
            InitializeComponent();
        }
    }
}
