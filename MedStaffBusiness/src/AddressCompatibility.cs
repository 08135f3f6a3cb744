/*
 * Builds the chain of KLADR address elements from a given element up through its ancestors and
 * collects them in AddressKladrChain. Compute checks the input, seeds the chain and resets the
 * iteration counter. ComputeChain then climbs recursively, asking the context for each territory
 * list and the next upper-level code, until that code is 0. The chain list is kept between calls,
 * so later calls append to it.
 */
using System;
using System.Collections.Generic;
using KladrSupport;

namespace MedStaffBusiness
{
    public class AddressCompatibility
    {
        private readonly IKladrContext _kladrData;
        private Kladr CheckElement;
        private List<Kladr> tempList;
        public List<Kladr> AddressKladrChain;

        private long? elementId;
        private int iteration;

        public AddressCompatibility(IKladrContext kladrData)
        {
            _kladrData = kladrData;
            tempList = new List<Kladr>();
            AddressKladrChain = new List<Kladr>();
        }


        public void Compute(Kladr element)
        {
            if (element == null)
            {
                throw new ArgumentException("Отсутствует аргумент");
            }
            // Only an empty chain receives the starting element, so on a repeated call the new
            // element is not added and its ancestors follow the earlier entries.
            if (AddressKladrChain.Count == 0)
            {
                AddressKladrChain.Add(element);
            }
            iteration = 1;
            if(element.Parent == null)
            {
             return;
            }
            elementId = element.Parent;
            // This check runs only for elements that have a parent: a level above 4 is rejected,
            // while a null level passes.
            if (element.KladrLevel > 4 && element.KladrLevel != null)
            {
                throw new ApplicationException("Уровень в иерархии КЛАДР больше 4");
            }
            ComputeChain(ref AddressKladrChain, (long)elementId);
        }

        private void ComputeChain(ref List<Kladr> chain, long elementId)
        {
            if (elementId == 0)
            {
                return;
            }

            List<Kladr> list = _kladrData.GetTerritory(elementId);
            var item = GetElement(elementId, list);


            // The upper-level code depends on the iteration counter, which grows by one per step,
            // so the first lookup uses 1 and the next uses 2.
            elementId = _kladrData.GetUpperLevelCode(elementId, iteration);
            iteration++;
            // An item is left out when the next code equals its own ID, and the recursion ends
            // once the code reaches 0.
            if (item != null && elementId != item.ID)
            {
                chain.Add(item);
            }

            ComputeChain(ref chain, elementId);
        }

        private Kladr GetElement(long? elemetId, List<Kladr> list)
        {
            if (list == null)
            {
                return null;
            }
            return list.Find(kldr => kldr.ID == elemetId && elemetId != null);
        }

        private void PrepareTempChain(ref List<Kladr> temp, long? ParentId, List<Kladr> list)
        {
            Kladr el = null;
            if (list == null)
            {
                return;
            }
            el = list.Find(kldr => kldr.ID == ParentId && ParentId != null);
            if (el != null)
            {
                temp.Add(el);
            }
            if (el != null)
            {
                if (el.Parent != null)
                {
                    PrepareTempChain(ref temp, el.Parent, list);
                }
            }
        }
    }
}
