/*
 * Builds a reduced copy of a registered dictionary that holds only the entries used in the staff
 * schedule and, for hierarchical dictionaries, every ancestor of those entries, then registers it
 * in DictionaryStore under a second key. Entries keep the order and element type of the full
 * dictionary, and the new registration copies the display settings of the source when there is
 * one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ARMCore.UI.Controls;
using MedStaff.ARM.Domain;

namespace MedStaff.ARM
{
    public partial class StaffData
    {
        /// <summary>
        /// Регистрирует справочник <paramref name="staffKey"/>: записи справочника <paramref name="dictionaryKey"/>,
        /// которые есть в штатном расписании (для иерархических - вместе с их родителями).
        /// </summary>
        /// <param name="dictionaryKey">Ключ полного справочника в <see cref="DictionaryStore"/>.</param>
        /// <param name="staffKey">Ключ справочника штатного расписания.</param>
        /// <param name="selector">Запись справочника в записи штатного расписания.</param>
        private void UpdateStaffDictionary(string dictionaryKey, string staffKey, Func<StaffEntry, ARMCore.IDictionary> selector)
        {
            DictionaryStore store = DictionaryStore.Instance;
            DictionaryInfo source = store[dictionaryKey];

            // A null staff list counts as empty, and records whose selector returns null are
            // dropped.
            List<ARMCore.IDictionary> used = (core.Staff ?? new List<StaffEntry>())
                .Select(selector)
                .Where(e => e != null)
                .ToList();
            // Without a registered source that has data, the used entries stand in for the full
            // dictionary, so parents can only be found among them.
            IEnumerable<ARMCore.IDictionary> all = source != null && source.Data != null
                ? source.Data.Cast<ARMCore.IDictionary>()
                : used;
            Dictionary<long, ARMCore.IDictionary> byID = new Dictionary<long, ARMCore.IDictionary>();
            foreach (ARMCore.IDictionary item in all)
            {
                // Indexer assignment means a duplicate ItemID keeps the later entry instead of
                // throwing.
                byID[item.ItemID] = item;
            }

            // Записи штатного расписания и их родители, каждая один раз, в порядке полного справочника
            HashSet<long> ids = new HashSet<long>();
            foreach (ARMCore.IDictionary item in used)
            {
                ARMCore.IDictionary current = item;
                // Add returns false for an ID already collected, which stops the climb at the
                // first known ancestor and also ends any cycle of parent links; e.g. entry 7 with
                // parent 3 whose parent is 1 adds 7, 3, 1.
                while (current != null && ids.Add(current.ItemID))
                {
                    ARMCore.IHierarchicalDictionary node = current as ARMCore.IHierarchicalDictionary;
                    ARMCore.IDictionary parent;
                    // The climb also stops at a root, at a non-hierarchical entry, or at a parent
                    // ID missing from byID.
                    current = node != null && node.ParentID != null && byID.TryGetValue(node.ParentID.Value, out parent) ? parent : null;
                }
            }

            // The element type is the source's declared type, else the runtime type of the first
            // used entry, else the interface itself.
            Type type = source != null && source.Type != null ? source.Type : (used.Count > 0 ? used[0].GetType() : typeof(ARMCore.IDictionary));
            // The list is made by reflection as List<T> of that type, so the store receives a
            // typed list rather than a list of the interface.
            IList data = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
            // Walking the full dictionary keeps its order; grouping by ID keeps only the first
            // entry when the source repeats an ID.
            foreach (ARMCore.IDictionary item in all.Where(e => ids.Contains(e.ItemID)).GroupBy(e => e.ItemID).Select(g => g.First()))
            {
                data.Add(item);
            }

            // With no source, the registration has no header, no sorting, no value converter and
            // Management mode.
            store.Register(new DictionaryInfo
            {
                Key = staffKey,
                Data = data,
                Header = source != null ? source.Header : null,
                Sort = source != null && source.Sort,
                Type = type,
                DictionaryMode = source != null ? source.DictionaryMode : DictionaryModeTypes.Management,
                NodeCanBeSelected = source != null ? source.NodeCanBeSelected : null,
                ValueTextConverter = source != null ? source.ValueTextConverter : null
            });
        }
    }
}
