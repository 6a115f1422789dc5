/*
 * Realm rows of a Label and a Link per SalesForceId, with no primary key.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KLinksApps : RealmObject
    {
        public int SalesForceId { get; set; }
        public string Label { get; set; }
        public string Link { get; set; }
    }
}
