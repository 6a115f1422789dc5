// Stand-in for Ninject: StandardKernel, IKernel, NinjectModule and the Bind forms the app's modules use
// (ToSelf, To, ToMethod, ToConstant, InSingletonScope), resolving by constructor injection.
using System;
using System.Collections.Generic;
using System.Linq;
using Ninject.Activation;
using Ninject.Modules;
using Ninject.Syntax;

namespace Ninject
{
    public interface IKernel
    {
        void Load(IEnumerable<INinjectModule> modules);
        T Get<T>();
    }

    public class StandardKernel : IKernel
    {
        private readonly Dictionary<Type, Func<object>> bindings = new Dictionary<Type, Func<object>>();

        public StandardKernel(params INinjectModule[] modules)
        {
            Load(modules);
        }

        public void Load(IEnumerable<INinjectModule> modules)
        {
            // Loading a module that is already loaded is not checked in this stub, unlike Ninject,
            // which throws NotSupportedException for a second module with the same name.
            foreach (var module in modules)
            {
                module.OnLoad(this);
            }
        }

        public T Get<T>()
        {
            return (T)Get(typeof(T));
        }

        internal void SetBinding(Type service, Func<object> factory)
        {
            lock (bindings)
            {
                // A later binding for the same type replaces the earlier one in this stub, while
                // Ninject keeps both and Get throws when more than one matches.
                bindings[service] = factory;
            }
        }

        private object Get(Type service)
        {
            Func<object> factory;
            lock (bindings)
            {
                bindings.TryGetValue(service, out factory);
            }
            if (factory != null)
            {
                return factory();
            }
            if (!CanSelfBind(service))
            {
                // Ninject throws ActivationException here, not InvalidOperationException.
                throw new InvalidOperationException("No hay enlace para " + service.FullName);
            }
            return Create(service);
        }

        // A concrete class without a binding is bound to itself, as Ninject does.
        private static bool CanSelfBind(Type type)
        {
            return type.IsClass && !type.IsAbstract && type != typeof(string);
        }

        // Builds the type with its longest constructor whose parameters can all be resolved.
        internal object Create(Type type)
        {
            var constructor = type.GetConstructors()
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => c.GetParameters().All(p => IsBound(p.ParameterType) || CanSelfBind(p.ParameterType)));
            if (constructor == null)
            {
                throw new InvalidOperationException("No se puede construir " + type.FullName);
            }
            return constructor.Invoke(constructor.GetParameters().Select(p => Get(p.ParameterType)).ToArray());
        }

        private bool IsBound(Type type)
        {
            lock (bindings)
            {
                return bindings.ContainsKey(type);
            }
        }
    }
}

namespace Ninject.Activation
{
    public interface IContext
    {
        IKernel Kernel { get; }
    }
}

namespace Ninject.Modules
{
    public interface INinjectModule
    {
        void OnLoad(IKernel kernel);
    }

    public abstract class NinjectModule : INinjectModule
    {
        public IKernel Kernel { get; private set; }

        public abstract void Load();

        public void OnLoad(IKernel kernel)
        {
            Kernel = kernel;
            Load();
        }

        public BindingBuilder<T> Bind<T>()
        {
            return new BindingBuilder<T>((StandardKernel)Kernel);
        }
    }
}

namespace Ninject.Parameters
{
    // Stand-in: App.RemindersAndLinks.xaml.cs imports this namespace and uses nothing from it.
    public interface IParameter
    {
    }
}

namespace Ninject.Syntax
{
    // One binding of T: the To* forms set how it is made, InSingletonScope keeps the first one made.
    public sealed class BindingBuilder<T> : IContext
    {
        private readonly StandardKernel kernel;
        private Func<object> factory;

        internal BindingBuilder(StandardKernel kernel)
        {
            this.kernel = kernel;
        }

        public IKernel Kernel => kernel;

        public BindingBuilder<T> ToSelf()
        {
            return To<T>();
        }

        public BindingBuilder<T> To<TImplementation>() where TImplementation : T
        {
            return Use(() => kernel.Create(typeof(TImplementation)));
        }

        public BindingBuilder<T> ToMethod(Func<IContext, T> method)
        {
            return Use(() => method(this));
        }

        public BindingBuilder<T> ToConstant(T value)
        {
            return Use(() => value);
        }

        public void InSingletonScope()
        {
            var single = new Lazy<object>(factory);
            Use(() => single.Value);
        }

        private BindingBuilder<T> Use(Func<object> make)
        {
            factory = make;
            kernel.SetBinding(typeof(T), make);
            return this;
        }
    }
}
