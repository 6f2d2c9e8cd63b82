/*
 * Plain data record for a group identified by a Guid, with an optional parent link.
 */
using System;

namespace ZaldeRix.Core.Models
{
    public class Group
    {
        public Guid Id
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Null means the group has no parent.
        /// </summary>
        public Guid? ParentGroupId
        {
            get;
            set;
        }
    }
}
