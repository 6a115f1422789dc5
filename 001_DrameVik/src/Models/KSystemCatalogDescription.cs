/*
 * Stores a description string with a language code and catalog id as an object persisted by Realm.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KSystemCatalogDescription : RealmObject
    {
        /// <summary>
        /// Realm requires this value to be unique among stored objects of this class.
        /// </summary>
        [PrimaryKey]
        public int SystemCatalogDescriptionId { get; set; }
        public int SystemCatalogId { get; set; }
        public string Description { get; set; }
        public string LanguageCode { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
    }
}
