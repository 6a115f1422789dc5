/*
 * A Realm-persisted type that declares no properties of its own.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class Company : RealmObject
    {
    }
}
