/*
 * Code-behind for a WPF user control whose constructor only builds the layout declared in its XAML
 * markup.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main
{
    public partial class U_Progress : UserControl
    {
        public U_Progress()
        {
            InitializeComponent();
        }
    }
}
