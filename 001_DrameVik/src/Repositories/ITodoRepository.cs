/*
 * Declares to-do access: a list query that needs a filter and a sort, with onlyInForce false by
 * default, an answer save, and a catalog.
 */
using System.Collections.Generic;
using DrameVik.Models;

namespace DrameVik.Repositories
{
    public interface ITodoRepository
    {

        List<ToDoModel> GetToDoList( ToDoModel filter, ToDoSortEnum sort , bool onlyInForce = false);
        bool SaveToDoAnswer(ToDoModel activity);
        List<UserCatalogInfo> GetCompleteActivityCatalog();
    }
}
