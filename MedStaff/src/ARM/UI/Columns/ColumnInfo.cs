/*
 * Holds the display settings of one table column (category, code, header, fixed and visible flags,
 * order and width) and tells bound listeners when any of them changes. Each setter compares the
 * new value with the stored one. Only when they differ does it store the value and call
 * OnPropertyChanged with the property name, so assigning the same value raises nothing. Clone
 * builds a separate copy, and the ICloneable implementation forwards to it.
 */
using System;
using System.ComponentModel;

namespace MedStaff.ARM.UI.Columns
{
    /// <summary>
    /// Описывает колонку таблицы.
    /// </summary>
    public class ColumnInfo : INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Backing fields are assigned only inside the property setters, so every change passes
        /// through the difference check and the notification.
        /// </summary>
        private CategoryInfo p_Category;
        private string p_Code;
        private string p_Header;
        private bool p_IsFixed;
        private bool p_IsVisible;
        private int p_Order;
        /// <summary>
        /// Width is kept as text and is not parsed or checked here, so any string, including null,
        /// is accepted.
        /// </summary>
        private string p_Width;

        /// <summary>
        /// Категория колонки.
        /// </summary>
        public CategoryInfo Category
        {
            get { return p_Category; }
            set
            {
                if (p_Category != value)
                {
                    p_Category = value;
                    this.OnPropertyChanged("Category");
                }
            }
        }

        /// <summary>
        /// Код.
        /// </summary>
        public string Code
        {
            get { return p_Code; }
            set
            {
                // For strings the != operator compares contents, so assigning an equal string that
                // is a different instance raises no notification.
                if (p_Code != value)
                {
                    p_Code = value;
                    this.OnPropertyChanged("Code");
                }
            }
        }

        /// <summary>
        /// Заголовок.
        /// </summary>
        public string Header
        {
            get { return p_Header; }
            set
            {
                if (p_Header != value)
                {
                    p_Header = value;
                    this.OnPropertyChanged("Header");
                }
            }
        }

        /// <summary>
        /// Колонка зафиксирована.
        /// </summary>
        public bool IsFixed
        {
            get { return p_IsFixed; }
            set
            {
                if (p_IsFixed != value)
                {
                    p_IsFixed = value;
                    this.OnPropertyChanged("IsFixed");
                }
            }
        }

        /// <summary>
        /// Колонка видна.
        /// </summary>
        public bool IsVisible
        {
            get { return p_IsVisible; }
            set
            {
                if (p_IsVisible != value)
                {
                    p_IsVisible = value;
                    this.OnPropertyChanged("IsVisible");
                }
            }
        }

        /// <summary>
        /// Порядковый номер.
        /// </summary>
        public int Order
        {
            get { return p_Order; }
            set
            {
                // Example: with Order at 3, setting 3 again changes nothing and raises nothing,
                // while setting 4 stores 4 and raises PropertyChanged with "Order".
                if (p_Order != value)
                {
                    p_Order = value;
                    this.OnPropertyChanged("Order");
                }
            }
        }

        /// <summary>
        /// Ширина колонки.
        /// </summary>
        public string Width
        {
            get { return p_Width; }
            set
            {
                if (p_Width != value)
                {
                    p_Width = value;
                    this.OnPropertyChanged("Width");
                }
            }
        }

        /// <summary>
        /// PropertyChanged Event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Создает строковый экземпляр класса.
        /// </summary>
        /// <returns>Строковый экземпляр класса.</returns>
        public override string ToString()
        {
            // A null Code or Header is formatted as empty text between the quotes, for example
            // Code = '', Header = 'Name'.
            return string.Format("Code = '{0}', Header = '{1}'", this.Code, this.Header);
        }

        /// <summary>
        /// Handle property change.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        public void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, so this check avoids a null-reference call
            // and the notification is simply dropped.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The copy starts with no PropertyChanged subscribers, so handlers on the source are not
        /// carried over and the setters used to fill it notify nobody. A null Category stays null;
        /// otherwise the copy gets the result of Category.Clone rather than the source's reference.
        /// </summary>
        public ColumnInfo Clone()
        {
            var c = new ColumnInfo();
            if (this.Category != null)
                c.Category = this.Category.Clone();
            c.Code = this.Code;
            c.Header = this.Header;
            c.IsFixed = this.IsFixed;
            c.IsVisible = this.IsVisible;
            c.Order = this.Order;
            c.Width = this.Width;
            return c;
        }

        /// <summary>
        /// The explicit ICloneable implementation returns the same copy as the public Clone, typed
        /// as object for callers that hold the interface.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.Clone();
        }

    }
}
