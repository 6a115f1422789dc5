/*
 * Rows of one Description per UserCatalogId and LanguageCode; with no primary key, nothing
 * prevents duplicates.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KUserCatalogDescription : RealmObject
    {
        public int UserCatalogId { get; set; }
        public string Description { get; set; }
        public string LanguageCode { get; set; }
    }
}
