/*
 * A user control that shows one task as a message plus a state. Each change of the State property
 * replaces StateItem with the object that TaskStatesItem.Get returns for the new state, so
 * bindings can use StateItem's data instead of the raw enum. Message defaults to "-".
 */
using System.Windows;
using System.Windows.Controls;

namespace MedStaff.ARM.UI
{
    public partial class TaskItemControl : UserControl
    {
        #region Dependency properties

        public object Message
        {
            get { return (object)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(object), typeof(TaskItemControl), new UIPropertyMetadata((object)"-"));

        #region State dependency property

        public TaskStates State
        {
            get { return (TaskStates)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        /// <summary>
        /// Only this property has a change callback. StateItem is meant to follow it and is not set
        /// on its own by this control.
        /// </summary>
        public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(TaskStates), typeof(TaskItemControl), new UIPropertyMetadata(TaskStates.None, State_Changed));

        private static void State_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TaskItemControl).ChangeState((TaskStates)e.NewValue);
        }

        #endregion

        #region StateItem dependency property

        public TaskStatesItem StateItem
        {
            get { return (TaskStatesItem)GetValue(StateItemProperty); }
            set { SetValue(StateItemProperty, value); }
        }

        public static readonly DependencyProperty StateItemProperty = DependencyProperty.Register("StateItem", typeof(TaskStatesItem), typeof(TaskItemControl), new UIPropertyMetadata(null));

        #endregion

        #endregion

        public TaskItemControl()
        {
            InitializeComponent();
            // A dependency property callback does not run for its default value. The call here
            // fills StateItem for the initial None state, which State_Changed would otherwise
            // never set.
            ChangeState(TaskStates.None);
        }

        private void ChangeState(TaskStates state)
        {
            StateItem = TaskStatesItem.Get(state);
        }
    }
}
