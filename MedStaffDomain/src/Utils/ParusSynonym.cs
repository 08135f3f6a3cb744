/*
 * Attribute carrying a Name and a LinkList string, set either through its constructors or through
 * the matching properties. Because the class is internal, it is not visible to other assemblies by
 * default.
 */
namespace MedStaff.Domain.Utils
{
    using System;

    internal class ParusSynonym : Attribute
    {
        protected string iName;

        protected string iLinkList;

        /// <summary>
        /// Leaves both values null until the properties are set.
        /// </summary>
        public ParusSynonym()
        {
        }

        public ParusSynonym(string t)
        {
            this.iName = t;
        }

        public ParusSynonym(string t, string l)
        {
            this.iName = t;
            this.iLinkList = l;
        }

        public string Name
        {
            get
            {
                return this.iName;
            }

            set
            {
                this.iName = value;    
            }
        }

        public string LinkList
        {
            get
            {
                return this.iLinkList;
            }

            set
            {
                this.iLinkList = value;
            }
        }
    }
}
