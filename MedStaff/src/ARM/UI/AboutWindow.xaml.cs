using System.Windows;
using System.Windows.Media.Animation;

namespace MedStaff.ARM.UI
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            // Builds the layout declared in AboutWindow.xaml. Without this call the window shows
            // nothing.
            this.InitializeComponent();
        }
    }
}
