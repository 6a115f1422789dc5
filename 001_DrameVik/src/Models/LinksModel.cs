/*
 * Plain class, not stored by Realm, pairing display text with a URL.
 */
using System;

namespace DrameVik.Models
{
    public class LinksModel
    {
        public string Text { get; set; }
        public string Url { get; set; }
    }
}
