/*
 * Small WinForms binding utilities: append a record to a BindingSource and make it current, remove
 * the current record, and push a text box's bound value to its source right away.
 */
using System;
using MedStaff.Domain;
using System.Windows.Forms;

namespace MedStaff
{
    public static class Helper
    {
       public static void  AddNewRecordToBind<T>(BindingSource bind,StaffEntry entry)
       {
           StaffEntry record = entry;
           bind.Add(record);
           // Passing false keeps the list's schema, so only values are re-read; MoveLast then
           // makes the added record Current.
           bind.ResetBindings(false);
           bind.MoveLast();   

       }
       public static void AddNewRecordToBind<T>(BindingSource bind) 
        {
            

          // T needs a public parameterless constructor.
          object   record = Activator.CreateInstance(typeof(T));
            bind.Add(record);
            bind.ResetBindings(false);
            bind.MoveLast();   

        }
       public static void AddNewRecordToBind<T>(BindingSource bind, Type type)
       {

           object record = Activator.CreateInstance(type);
           // Throws InvalidCastException unless the created object is a T.
           bind.Add((T)record);
           bind.ResetBindings(false);
           bind.MoveLast();

       }

        public static void  DeletSelectedRecordFromBind (BindingSource bind)
        {
            if (bind.Current !=null)
            {
                bind.RemoveCurrent();
            }
        }
       /// <summary>
       /// Обновить ресурсы (источники данных для привязки) тэга
       /// </summary>
       public  static void UpdateTagBindingOfTextField(TextBox txt)
       {
           // WriteValue copies the control's value into the data source now rather than waiting
           // for validation.
           txt.DataBindings["Tag"].WriteValue();
       }

       public static void UpdateBindingOfControl(TextBox txt, string field)
       {
           txt.DataBindings[field].WriteValue();
       }
       public static void UpdateBindingOfControl(MaskedTextBox txt, string field)
       {
           txt.DataBindings[field].WriteValue();
       }
    }
}
