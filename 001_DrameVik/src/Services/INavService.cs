/*
 * Declares navigation addressed by view-model type, constrained to BaseViewModel. NavigateTo and
 * NavigatePopup each come in three forms: no argument, one parameter, or a parameter plus extra
 * data. Back-stack operations, URI and direct Page navigation, and a CanGoBack flag with a
 * PropertyChangedEventHandler change event are also declared. GetLastViewModel returns object, so
 * callers must cast it.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using DrameVik.ViewModels;

namespace DrameVik.Services
{
    public interface INavService
    {
        event PropertyChangedEventHandler CanGoBackChanged;
        bool CanGoBack { get; }
        Task GoBack();
        Task NavigateTo<TVM>() where TVM : BaseViewModel;
        Task NavigateTo<TVM, TParameter>(TParameter parameter) where TVM : BaseViewModel;
        Task NavigateTo<TVM, TParameter, Parameter>(TParameter parameter, Parameter data) where TVM : BaseViewModel;
        Task RemoveLastView();
        Task ClearBackStack();
        Task NavigateToUri(Uri uri);
        Task NavigateToView(Page v);
        Task NavigatePopup<TVM, TParameter>(TParameter parameter) where TVM : BaseViewModel;
        Task NavigatePopup<TVM, TParameter, Parameter>(TParameter parameter, Parameter data) where TVM : BaseViewModel;
        Task NavigatePopup<TVM>() where TVM : BaseViewModel;
        object GetLastViewModel();
    }
}
