/*
 * Shows a message modally and reports which button was pressed; Show opens it over an owner and
 * returns the chosen YesNoAllCancel, or the caller's default when the window closes without a
 * button.
 */
using System.Windows;
using System.Windows.Media.Animation;
using MedStaff.ARM.Import;

namespace MedStaff.ARM.UI
{
	/// <summary>
	/// Interaction logic for YesNoDialogWindow.xaml
	/// </summary>
	public partial class YesNoDialogWindow : Window
	{
		public YesNoAllCancel Result { get; set; }

		/// <summary>
		/// Gets or sets the message.
		/// </summary>
		/// <value>
		/// The message.
		/// </value>
		public object Message
		{
			get { return (object)GetValue(YesNoDialogWindow.MessageProperty); }
			set { SetValue(YesNoDialogWindow.MessageProperty, value); }
		}

		public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(object), typeof(YesNoDialogWindow), new UIPropertyMetadata(null));

		public YesNoDialogWindow()
		{
			this.InitializeComponent();
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			// Each button's Tag must hold a YesNoAllCancel, or this cast throws; setting
			// DialogResult then closes the dialog.
			Result = (YesNoAllCancel)(sender as FrameworkElement).Tag;
			DialogResult = true;
		}

		public static YesNoAllCancel Show(object message, Window owner, YesNoAllCancel @default = YesNoAllCancel.Cancel)
		{
			var dialog = new YesNoDialogWindow { Message = message, Owner = owner };
			bool? result = dialog.ShowDialog();
			// Closing the window another way leaves DialogResult unset, so the default is
			// returned.
			if (result == true && result.HasValue)
				return dialog.Result;
			return @default;
		}
	}
}
