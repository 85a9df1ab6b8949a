/*
 * Code-behind for a WPF user control whose layout comes from XAML.
 */
namespace SJ_FreeSoft_Main {
    using System.Windows.Controls;

    /// <summary>
    /// MainWindowHead
    /// </summary>
    public partial class MainWindowHead : UserControl {
        public MainWindowHead() {
            // Creates the child elements declared in the XAML markup.
            InitializeComponent();
        }
    }
}
