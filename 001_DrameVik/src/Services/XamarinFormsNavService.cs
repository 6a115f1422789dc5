/*
 * Navigation over a Xamarin.Forms INavigation, which must be assigned to XamarinFormsNav before
 * any call. Pages are found through the view-model-to-page map filled by RegisterViewMapping. Show
 * resolves the view model from the app kernel, builds and binds the page and pushes it. Only then
 * does the caller run Init, so the page is already on screen while Init loads its data.
 * CanGoBackChanged fires after each push made here and after GoBack pops a page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using DrameVik.ViewModels;
using Ninject;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace DrameVik.Services
{
    /// <summary>
    /// INavService over Xamarin.Forms navigation: a view model is resolved from the app's kernel,
    /// its registered page is built with it as BindingContext and pushed (popup pages go to the
    /// popup stack), then the view model's Init runs with the parameters.
    /// </summary>
    public class XamarinFormsNavService : INavService
    {
        /// <summary>
        /// The map holds one page type per view model type; registering a view model again replaces
        /// its earlier page.
        /// </summary>
        readonly IDictionary<Type, Type> _map = new Dictionary<Type, Type>();

        public INavigation XamarinFormsNav { get; set; }

        public event PropertyChangedEventHandler CanGoBackChanged;

        /// <summary>
        /// The root page counts too: a stack holding only the root page reports true.
        /// </summary>
        public bool CanGoBack => XamarinFormsNav.NavigationStack != null && XamarinFormsNav.NavigationStack.Count > 0;

        public void RegisterViewMapping(Type viewModel, Type view)
        {
            _map[viewModel] = view;
        }

        public async Task GoBack()
        {
            if (CanGoBack)
            {
                await XamarinFormsNav.PopAsync(true);
                OnCanGoBackChanged();
            }
        }

        public async Task NavigateTo<TVM>() where TVM : BaseViewModel
        {
            var vm = await Show<TVM>(false);
            await vm.Init();
        }

        public async Task NavigateTo<TVM, TParameter>(TParameter parameter) where TVM : BaseViewModel
        {
            var vm = await Show<TVM>(false);
            await InitWith(vm, parameter);
        }

        public async Task NavigateTo<TVM, TParameter, Parameter>(TParameter parameter, Parameter data) where TVM : BaseViewModel
        {
            var vm = await Show<TVM>(false);
            await InitWith(vm, parameter, data);
        }

        /// <summary>
        /// The popup variants use the popup stack only when the mapped page is a PopupPage; any
        /// other page is pushed on the normal stack.
        /// </summary>
        public async Task NavigatePopup<TVM>() where TVM : BaseViewModel
        {
            var vm = await Show<TVM>(true);
            await vm.Init();
        }

        public async Task NavigatePopup<TVM, TParameter>(TParameter parameter) where TVM : BaseViewModel
        {
            var vm = await Show<TVM>(true);
            await InitWith(vm, parameter);
        }

        public async Task NavigatePopup<TVM, TParameter, Parameter>(TParameter parameter, Parameter data) where TVM : BaseViewModel
        {
            var vm = await Show<TVM>(true);
            await InitWith(vm, parameter, data);
        }

        /// <summary>
        /// Removes the page just under the top one: the stack [A, B, C] becomes [A, C]. With a
        /// single page it does nothing. It raises no CanGoBackChanged event.
        /// </summary>
        public Task RemoveLastView()
        {
            var stack = XamarinFormsNav.NavigationStack;
            if (stack.Count > 1)
                XamarinFormsNav.RemovePage(stack[stack.Count - 2]);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Keeps the root (first) and top (last) pages and removes the pages between them: [A, B,
        /// C, D] becomes [A, D]. With one or two pages nothing is removed. ToList copies the pages
        /// first, so removing them does not disturb the enumeration.
        /// </summary>
        public Task ClearBackStack()
        {
            var stack = XamarinFormsNav.NavigationStack;
            foreach (var page in stack.Take(stack.Count - 1).Skip(1).ToList())
                XamarinFormsNav.RemovePage(page);
            return Task.CompletedTask;
        }

        public Task NavigateToUri(Uri uri)
        {
            // A null URI throws ArgumentException and never reaches Device.OpenUri.
            if (uri == null)
                throw new ArgumentException("Invalid URI");
            Device.OpenUri(uri);
            return Task.CompletedTask;
        }

        public async Task NavigateToView(Page v)
        {
            await XamarinFormsNav.PushAsync(v, true);
            OnCanGoBackChanged();
        }

        /// <summary>
        /// The view model of the page below the top one: the screen the current page returns to
        /// (its callers refresh or notify it before or after going back to it).
        /// </summary>
        public object GetLastViewModel()
        {
            // Pages pushed through PopupNavigation are not part of NavigationStack, so they never
            // count here; with fewer than two pages the result is null.
            var stack = XamarinFormsNav.NavigationStack;
            return stack.Count > 1 ? stack[stack.Count - 2].BindingContext : null;
        }

        async Task<TVM> Show<TVM>(bool popup) where TVM : BaseViewModel
        {
            Type viewType;
            // An unregistered view model throws before anything is resolved or pushed.
            if (!_map.TryGetValue(typeof(TVM), out viewType))
                throw new ArgumentException("No view found in view mapping for " + typeof(TVM).FullName + ".");

            // The view model comes from the app's Ninject kernel, so its constructor dependencies
            // are injected. The page is created through Activator, so it needs a public
            // parameterless constructor.
            var vm = ((App)Application.Current).Kernel.Get<TVM>();
            var view = (Page)Activator.CreateInstance(viewType);
            view.BindingContext = vm;

            if (popup && view is PopupPage popupPage)
                await PopupNavigation.Instance.PushAsync(popupPage, true);
            else
                await XamarinFormsNav.PushAsync(view, true);
            OnCanGoBackChanged();
            return vm;
        }

        /// <summary>
        /// If the view model does not derive from BaseViewModel&lt;TParameter&gt; for the exact
        /// parameter type inferred at the call site, the parameter is dropped and the parameterless
        /// Init runs instead.
        /// </summary>
        static Task InitWith<TParameter>(BaseViewModel vm, TParameter parameter)
        {
            var typed = vm as BaseViewModel<TParameter>;
            return typed != null ? typed.Init(parameter) : vm.Init();
        }

        static Task InitWith<TParameter, Parameter>(BaseViewModel vm, TParameter parameter, Parameter data)
        {
            var typed = vm as BaseViewModel<TParameter, Parameter>;
            return typed != null ? typed.Init(parameter, data) : vm.Init();
        }

        void OnCanGoBackChanged()
        {
            CanGoBackChanged?.Invoke(this, new PropertyChangedEventArgs("CanGoBack"));
        }
    }
}
