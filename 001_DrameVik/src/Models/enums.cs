using System;

namespace DrameVik.Models
{
    /// <summary>
    /// None is 0, so an unassigned field means no sort. The same holds for every sort enum below.
    /// </summary>
    public enum ValidationSortEnum
    {
        None = 0,
        Name = 1,
        Date1 = 2,
        Date2 = 3,
    }

    /// <summary>
    /// New is 0, so an unassigned permission defaults to New.
    /// </summary>
    public enum SurveyPermission
    {
        New =0,
        Read=1,
        ExistingEdit=2
    }

    /// <summary>
    /// Enumerado para saber la fuente de las llamadas
    /// </summary>
    public enum EventRegisterType
    {
        /// <summary>
        /// Numbering starts at 1. A default-initialised value is 0 and matches no member.
        /// </summary>
        Planned = 1,
        VAP = 2,
        Express = 3,
    }  
    
    /// <summary>
    /// Also starts at 1, so 0 matches no status.
    /// </summary>
    public enum EventSearchStatus
    {
        All = 1,
        Pend = 2,
        Done = 3,
        Progress = 4,
        VAPInit = 5
    }      
    
    /// <summary>
    /// Enumerado para saber el por cual opción se esta consultado eventos
    /// </summary>
    public enum EventSearchType
    {
        /// <summary>
        /// Also starts at 1, so 0 matches no search type.
        /// </summary>
        Today = 1,
        Week = 2,
        Cycle = 3,
        DateRange = 4
    }
    
    /// <summary>
    /// Enumerado para las posibles ordenaciones por columna de los eventos
    /// </summary>
    public enum EventSearchSortEnum
    {
        None =0,
        Name = 1,
        PlanDate = 2,
        Category = 3,
        RegisterDate = 4,
        CallGoal = 5
    }

    /// <summary>
    /// Enumerado para las posibles ordenaciones por columna de los clientes
    /// </summary>
    public enum CustomerSearchSortEnum
    {
        None = 0,
        Name = 1,
        Category = 2,
        Frec = 3,
        Aud = 4
    }

    /// <summary>
    /// Enumerado para las posibles ordenaciones por columna de los ToDo
    /// </summary>
    public enum ToDoSortEnum
    {
        None = 0,
        CustomerName = 1,
        StartDate = 2,
        Type = 3,
        Task = 4,
    }

    /// <summary>
    /// Enumerado para las posibles ordenaciones por columna de los mensajes
    /// </summary>
    public enum MessageSortEnum
    {
        None = 0,
        Title = 1,
        Send = 2,
        Read = 3,
    }

    /// <summary>
    /// Enumerado para las posibles ordenaciones por columna de los ExtraActivity
    /// </summary>
    public enum ExtraActivitySortEnum
    {
        None = 0,
        Name = 1,
        StartDate = 2,
        Type = 3
    }
}
