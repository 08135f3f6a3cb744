/*
 * Shows the progress of a running operation: callers append task rows through AddTask and drive
 * progress and messages through dependency properties. The _isFinished flag decides what closing
 * means. Until StateFinish is called, closing by the button or by the window frame raises
 * Cancelled; after it, the same button simply closes. The window closes in both cases, and
 * Cancelled only tells the caller to stop its work.
 */
using System.Windows;

namespace MedStaff.ARM.UI
{
    /// <summary>
    /// Окно хода выполнения задач: список задач, прогресс и итоговые сообщения
    /// </summary>
    public partial class TaskWindow : Window
    {
        /// <summary>
        /// Set once by StateFinish and never reset; Window_Closing reads it to decide whether a
        /// close counts as a cancellation.
        /// </summary>
        private bool _isFinished;

        public TaskWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Пользователь отменил выполнение
        /// </summary>
        public event RoutedEventHandler Cancelled;

        #region Dependency properties

        /// <summary>
        /// Each public property below wraps a registered dependency property, so bindings and
        /// styles see every change; like any DependencyObject member, it must be set on the
        /// window's UI thread.
        /// </summary>
        public bool ProgressIsIndeterminate
        {
            get { return (bool)GetValue(ProgressIsIndeterminateProperty); }
            set { SetValue(ProgressIsIndeterminateProperty, value); }
        }

        public static readonly DependencyProperty ProgressIsIndeterminateProperty = DependencyProperty.Register("ProgressIsIndeterminate", typeof(bool), typeof(TaskWindow), new UIPropertyMetadata(false));

        public double ProgressValue
        {
            get { return (double)GetValue(ProgressValueProperty); }
            set { SetValue(ProgressValueProperty, value); }
        }

        public static readonly DependencyProperty ProgressValueProperty = DependencyProperty.Register("ProgressValue", typeof(double), typeof(TaskWindow), new UIPropertyMetadata(0.0));

        public double ProgressMaximum
        {
            get { return (double)GetValue(ProgressMaximumProperty); }
            set { SetValue(ProgressMaximumProperty, value); }
        }

        public static readonly DependencyProperty ProgressMaximumProperty = DependencyProperty.Register("ProgressMaximum", typeof(double), typeof(TaskWindow), new UIPropertyMetadata(100.0));

        public Visibility ProgressVisibility
        {
            get { return (Visibility)GetValue(ProgressVisibilityProperty); }
            set { SetValue(ProgressVisibilityProperty, value); }
        }

        public static readonly DependencyProperty ProgressVisibilityProperty = DependencyProperty.Register("ProgressVisibility", typeof(Visibility), typeof(TaskWindow), new UIPropertyMetadata(Visibility.Collapsed));

        public string ProgressText
        {
            get { return (string)GetValue(ProgressTextProperty); }
            set { SetValue(ProgressTextProperty, value); }
        }

        public static readonly DependencyProperty ProgressTextProperty = DependencyProperty.Register("ProgressText", typeof(string), typeof(TaskWindow), new UIPropertyMetadata(null));

        public TaskMessageMode MessageMode
        {
            get { return (TaskMessageMode)GetValue(MessageModeProperty); }
            set { SetValue(MessageModeProperty, value); }
        }

        public static readonly DependencyProperty MessageModeProperty = DependencyProperty.Register("MessageMode", typeof(TaskMessageMode), typeof(TaskWindow), new UIPropertyMetadata(TaskMessageMode.None));

        public string MessageText
        {
            get { return (string)GetValue(MessageTextProperty); }
            set { SetValue(MessageTextProperty, value); }
        }

        public static readonly DependencyProperty MessageTextProperty = DependencyProperty.Register("MessageText", typeof(string), typeof(TaskWindow), new UIPropertyMetadata(null));

        public string MessageErrorText
        {
            get { return (string)GetValue(MessageErrorTextProperty); }
            set { SetValue(MessageErrorTextProperty, value); }
        }

        public static readonly DependencyProperty MessageErrorTextProperty = DependencyProperty.Register("MessageErrorText", typeof(string), typeof(TaskWindow), new UIPropertyMetadata(null));

        #endregion

        /// <summary>
        /// Добавляет задачу в список
        /// </summary>
        public TaskItemControl AddTask(string caption, TaskStates state)
        {
            // The control is returned so the caller can later change its State or Message as the
            // task advances; rows appear in the order they are added.
            TaskItemControl task = new TaskItemControl { Message = caption, State = state };
            panelTasks.Children.Add(task);
            return task;
        }

        /// <summary>
        /// Выполнение завершено: кнопка отмены становится кнопкой закрытия
        /// </summary>
        public void StateFinish()
        {
            // Must be set before any later close so that Window_Closing treats that close as
            // ordinary and not as a cancellation.
            _isFinished = true;
            btnClose.Content = "Закрыть";
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Before StateFinish this button acts as cancel and after it as close; both paths go
            // through Window_Closing.
            Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Закрытие до завершения означает отмену
            if (!_isFinished && Cancelled != null)
            {
                // The null check lets the window close without error when nobody has subscribed;
                // e.Cancel is never set, so the window closes whatever the handler does.
                Cancelled(this, new RoutedEventArgs());
            }
        }
    }
}
