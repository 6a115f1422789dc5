/*
 * Three-way overlap choice for events (None, Confirm or Deny), implicitly numbered 0, 1 and 2.
 * Because None is 0, it is the default value of an uninitialised field of this type.
 */
using Xamarin.Forms;
using Syncfusion.SfSchedule.XForms;
using Syncfusion.SfListView.XForms;
using Syncfusion.SfPicker.XForms;
using Syncfusion.SfDataGrid.XForms;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Plugin.Media;
using Xamarin.Essentials;
using Acr.UserDialogs;

using DrameVik.Repositories;
using DrameVik.Models;
using DrameVik.Services;
using DrameVik.Controls;
using DrameVik.Services.Enum;
using Xamarin.Forms.Xaml;

namespace DrameVik.ViewModels
{
    public enum EventOverlapMode
    {
        None,
        Confirm,
        Deny
    }
}
