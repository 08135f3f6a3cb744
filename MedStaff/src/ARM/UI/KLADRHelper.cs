/*
 * Builds the tree data behind the Kladr dictionary selector. Init reads every Kladr entry sorted
 * by name and places a synthetic grouping node between each child and its parent, one node per
 * parent and type name. It renames top-level entries so their names include the type. It then
 * stores the resulting flat list, together with a selection rule, in DictionaryStore. Instance
 * creates the single object on first access.
 */
using System.Collections.Generic;
using System.Linq;
using ARMCore.UI.Controls;
using MedStaff.ARM.Domain;
using ServiceCore;

namespace MedStaff.ARM.UI
{
    public sealed class KLADRHelper
    {
        private static KLADRHelper _instance;

        private KLADRHelper()
        {
        }

        public static KLADRHelper Instance
        {
            get { return _instance ?? (_instance = new KLADRHelper()); }
        }

        public void Init()
        {
            var list = new List<Kladr>();
            var childs = new SmartHashtable<long, List<Kladr>>();
            var lastID = -1L;

            // Because the entries are sorted by Name, items within each group come out in
            // alphabetical order, and groups are created in the order their first child appears.
            foreach (var kladr in Core.Instance.DictionaryManager.GetDictionary<Kladr>().OrderBy(e => e.Name))
            {
                if (kladr.Parent != null)
                {
                    var parentID = kladr.Parent.Value;
                    var typeName = kladr.FullType;
                    // Groups are keyed by the original parent ID. A null result means no group
                    // exists yet under that parent.
                    var parentList = childs[parentID];
                    if (parentList == null)
                    {
                        childs[parentID] = parentList = new List<Kladr>();
                    }

                    var parentItem = parentList.Where(e => e.Name == typeName).FirstOrDefault();
                    if (parentItem == null)
                    {
                        // Synthetic IDs count down from -1, so each group gets a distinct negative
                        // ID. For example, two children of parent 10 with FullType "T" share group
                        // -1, and the next new group becomes -2.
                        parentItem = new Kladr { ID = lastID--, Parent = parentID, Name = typeName, Level = -1 };
                        parentList.Add(parentItem);
                        list.Add(parentItem);
                    }

                    // The child now points at the group node, so the tree reads parent, then type
                    // group, then item.
                    kladr.Parent = parentItem.ID;
                }
                else if (string.Equals(kladr.ShortType, "г", System.StringComparison.InvariantCulture))
                {
                    kladr.Name = string.Format("{1}. {0}", kladr.Name, kladr.ShortType);
                }
                else
                {
                    kladr.Name = string.Format("{0} {1}", kladr.Name, kladr.FullType);
                }

                list.Add(kladr);
            }

            var dictInfo = DictionaryStore.Instance[typeof(Kladr).Name];
            // Whether a node can be selected is decided by the node's own CanBeSelected value.
            dictInfo.NodeCanBeSelected = e => (e as Kladr).CanBeSelected;
            dictInfo.Data = list;
        }
    }
}
