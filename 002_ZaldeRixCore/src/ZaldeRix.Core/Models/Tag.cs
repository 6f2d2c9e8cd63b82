/*
 * A named tag identified by a Guid.
 */
using System;

namespace ZaldeRix.Core.Models
{
    public class Tag
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
