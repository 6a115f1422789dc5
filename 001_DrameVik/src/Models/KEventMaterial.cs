using System;
using Realms;

/// <summary>
/// This class maps the KEventMaterial table.  It represent a sample that was not engaged 
/// 
/// </summary>
namespace DrameVik.Models
{
    public class KEventMaterial : RealmObject
    {
        /// <summary>
        /// Realm keeps one object per key. Adding a duplicate throws unless update mode is used.
        /// </summary>
        [PrimaryKey]
        public string EventMaterialId { get; set; }

        public string EventId { get; set; }

        public int ProductId { get; set; }
        /// <summary>
        /// Unlike the sample quantity, this one is nullable, so null stays distinct from zero.
        /// </summary>
        public int? RealQuantity { get; set; }

        public string Comments { get; set; }

        // If specific info about a record needs to be updated on the server even though
        // the client has the data cached set the field to true in this field to cause it
        // to be included in the sync record set.
        public bool ShouldSync { get; set; }

        // data about when the record was last updated
        public DateTimeOffset? LastUpdated { get; set; }

        public DateTimeOffset? ClientLastUpdated { get; set; }

        public DateTimeOffset? Deleted { get; set; }

        public string RowChanges { get; set; }

        public bool? Uploaded { get; set; }

    }
}
