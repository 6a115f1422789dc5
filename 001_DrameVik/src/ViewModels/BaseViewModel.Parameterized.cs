/*
 * Adds typed initialization on top of BaseViewModel. Subclasses implement an Init that takes one
 * or two arguments. The parameterless Init override forwards to that overload with default values,
 * so a caller that only invokes plain Init still reaches the typed overload, with null or zero
 * arguments.
 */
using System;
using System.Threading.Tasks;
using DrameVik.Services;

namespace DrameVik.ViewModels
{
    public abstract class BaseViewModel<TParameter> : BaseViewModel
    {
        public abstract Task Init(TParameter parameter);
        protected BaseViewModel(INavService navService,IAnalyticsService analyticsService) : base(navService,analyticsService)
        {
        }
        protected BaseViewModel(INavService navService) : base(navService)
        {
        }

        public override async Task Init()
        {
            await Init(default(TParameter));
        }
    }

    public abstract class BaseViewModel<TParameter,Parameter> : BaseViewModel
    {
        public abstract Task Init(TParameter parameter, Parameter data);
        protected BaseViewModel(INavService navService,IAnalyticsService analyticsService) : base(navService,analyticsService)
        {
        }
        protected BaseViewModel(INavService navService) : base(navService)
        {
        }

        public override async Task Init()
        {
            // Both arguments arrive as their type defaults, for example null for reference types
            // and 0 for numbers.
            await Init(default(TParameter),default(Parameter));
        }
    }

}
