/*
 * Non-payment reason entry pairing an ID with a Name used as display text.
 */
using System;

namespace MedStaff.Dictionaries
{
    /// <summary>
    /// Причина невыплаты
    /// </summary>
    [Serializable]
    public class SkipPaymentReason
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
