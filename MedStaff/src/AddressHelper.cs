/*
 * Provides stateless WinForms helpers for edit forms. Modal pick dialogs over a generic list or
 * tree return the chosen item and set a cancel flag. Reflection copies an object's Name into a
 * text box and keeps the object in Tag. Other helpers add or remove BindingSource records, filter
 * KeyPress input down to numeric keys, and push control values back to their data source through
 * bindings. The class holds no fields, so its methods can be called in any order.
 */
using System;
using System.Windows.Forms;
using KladrSupport;
using System.Drawing.Printing;
using MedStaff.Domain;
using System.Collections.Generic;

namespace MedStaff
{
    public class AddressHelper
    {
        /// <summary>
        /// Показывает список значений, выбранный из списка начальных значений
        /// </summary>
        public object ShowModalList<T> (string name, List<T> MyList, ref bool cancel)
        {
            // A null list returns null without opening a dialog, and cancel keeps whatever value
            // the caller passed in.
            if (MyList == null)
            {
                return null;
            }
            Form_List<T> form = new Form_List<T>(name, MyList);
            object obj = null;
            // OK returns the form's SelectedItem with cancel false. Any other dialog result
            // returns null with cancel true. The form is disposed once the result has been read.
            if (DialogResult.OK == form.ShowDialog())
            {
                cancel = false;
                obj = form.SelectedItem;
            }
            else
                cancel = true;
            form.Dispose();
            return obj;
        }

        /// <summary>
        /// Показывает список кладра с учетом предусловий, выбранный из списка начальных значений
        /// </summary>
        public object ShowModalTree<T>(string name, List<T> MyList, bool collapseAllNodes, ref bool cancel)
        {
            // As in ShowModalList, a null list returns null and leaves cancel at the caller's
            // value.
            if (MyList == null)
            {
                return null;
            }
            Form_Tree<T> form = new Form_Tree<T>(name, MyList, collapseAllNodes);
            object obj = null;
            if (DialogResult.OK == form.ShowDialog())
            {
                cancel = false;

                KladrSupport.Kladr kl = null;
                obj = form.SelectedItem;
                // A selected Kladr whose ID is negative is turned into null while cancel stays
                // false, so the caller gets null without a cancellation. Items of any other type
                // pass through unchanged.
                if( obj is KladrSupport.Kladr )
                {
                    kl = obj as KladrSupport.Kladr;
                    if (kl.ID < 0)
                        obj = null;
                }
            }
            else
                cancel = true;
            return obj;
        }

        /// <summary>
        /// Установка значений в текстовое поле
        /// </summary>
        public void TextControlSetValue(TextBox ctrl, object value)
        {
            // A null value leaves the text box untouched. Otherwise Tag keeps the object and Text
            // shows its public Name property, read by reflection. If the type has no such
            // property, GetProperty returns null and the call throws.
            if (value != null)
            {
                ctrl.Tag = value;
                ctrl.Text = value.GetType().GetProperty("Name").GetValue(value, null).ToString();
            }
        }

        #region Общие функции
        public void AddNewRecordToBind<T>(BindingSource bind)
        {
            // T needs a public parameterless constructor. ResetBindings(false) refreshes the bound
            // controls, and MoveLast makes the new item current.
            object obj = Activator.CreateInstance(typeof(T));
            bind.Add(obj);
            bind.ResetBindings(false);
            bind.MoveLast();
        }

        public void AddNewRecordToBind<T>(BindingSource bind, Type type)
        {
            // The instance is built from type, which must be T or derive from it; otherwise the
            // cast throws InvalidCastException after construction.
            object obj = Activator.CreateInstance(type);
            bind.Add((T)obj);
            bind.ResetBindings(false);
            bind.MoveLast();
        }

        /// <summary>
        /// Удаление выбранной записи
        /// </summary>
        public void DeletSelectedRecordFromBind(BindingSource bind)
        {
            // Without a current item nothing is removed, so calling this on an empty source does
            // nothing.
            if (bind.Current != null)
            {
                bind.RemoveCurrent();
            }
        }

        /// <summary>
        /// Включение активности компонентов
        /// </summary>
        /// <param name="panel"></param>
        public void ResumeControls(Panel panel)
        {
            // Enabled is set to true through reflection on each direct child of the panel.
            foreach (object ctrl in panel.Controls)
            {
                ctrl.GetType().GetProperty("Enabled").SetValue(ctrl, true, null);
            }
        }

        /// <summary>
        /// Блокировка ввода
        /// </summary>
        public void BlockExceptFloatValues(object sender, KeyPressEventArgs e)
        {
            // Allowed keys are the digits, the comma, the apostrophe and backspace (\x8). Any
            // other key is marked Handled so the text box drops it; for example, '.' or a letter
            // is ignored.
            string keys = "0123456789,'\x8'";
            if (keys.IndexOf(e.KeyChar) == -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Блокировка ввода
        /// </summary>
        public void BlockExceptIntegerValues(object sender, KeyPressEventArgs e)
        {
            // Same filter as above without the comma, so only digits, the apostrophe and backspace
            // get through.
            string keys = "0123456789'\x8'";
            if (keys.IndexOf(e.KeyChar) == -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Проверяет строку на целое или вещественное значение
        /// </summary>
        public void CheckIntegerOrDouble(object sender, EventArgs e)
        {
            if (sender is TextBox)
            {
                int number = 0;
                double fnumber = 0;
                TextBox txt = (TextBox)sender;
                string str = txt.Text;

                // Both parses use the current culture. "12" passes both, "1,5" passes only the
                // double parse where the comma is the decimal separator, and "abc" fails both and
                // is cleared.
                bool isInteger = Int32.TryParse(str, out number);
                bool isDouble = Double.TryParse(str, out fnumber);
                // Clears text that parses as neither an integer nor a double.
                if (!isInteger && !isDouble)
                {
                    txt.Text = string.Empty;
                    // The emptied text is written through the binding named "Text" so the data
                    // source also becomes empty; the indexer expects such a binding to exist.
                    if (txt.DataBindings != null)
                        txt.DataBindings["Text"].WriteValue();
                }
            }
        }

        /// <summary>
        /// Обновляет привязку данных для поля
        /// </summary>
        public void UpdateTagBindingOfTextField(TextBox txt)
        {
            // Writes only when a Tag binding exists, pushing the object held in Tag to the bound
            // source.
            if (txt.DataBindings["Tag"] != null)
                txt.DataBindings["Tag"].WriteValue();
        }

        /// <summary>
        /// Обновляет привязку данных для поля
        /// </summary>
        public void UpdateBindingOfControl(TextBox txt, string field)
        {
            // Unbound properties are skipped; otherwise the control's current value for field is
            // written to the source.
            if (txt.DataBindings[field] != null)
                txt.DataBindings[field].WriteValue();
        }

        /// <summary>
        /// Обновляет привязку данных для поля
        /// </summary>
        public void UpdateBindingOfControl(MaskedTextBox txt, string field)
        {
            // Same as the TextBox overload, for a MaskedTextBox.
            if (txt.DataBindings[field] != null)
                txt.DataBindings[field].WriteValue();
        }

        /// <summary>
        /// Очищает поля иерархического элемента
        /// </summary>
        public void ClearFieldsInIererhy(TextBox textbox)
        {
            // Tag and Text are cleared first, then only the Tag binding is written back. A control
            // without bindings throws after it has already been cleared.
            textbox.Tag = null;
            textbox.Text = "";
            if (textbox.DataBindings == null)
            {
                throw new Exception("No Bindings associated with controls");
            }
            textbox.DataBindings["Tag"].WriteValue();
        }
        #endregion
    }
}
