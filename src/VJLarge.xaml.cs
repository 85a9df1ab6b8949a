/*
 * Code-behind that only loads the control's markup layout, with no events or state.
 */
using System.Windows;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main
{
    public partial class VJLarge : UserControl
    {
        public VJLarge()
        {
            InitializeComponent();
        }
    }
}
