using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace DrameVik.Tests.VisitaVirtual
{
    // Starts the functions server stand-in on a free loopback port and points RESTClient at it.
    // RESTClient is a process-wide singleton that reads its base address once, so one server serves the whole
    // run: every test that reaches RESTClient (the app's virtual calls too) makes this fixture first, in any order.
    public class FunctionsServerFixture
    {
        static readonly Lazy<WebApplication> Shared = new Lazy<WebApplication>(() =>
        {
            var app = FunctionsServer.Server.Start("http://127.0.0.1:0");
            Environment.SetEnvironmentVariable("VISITAVIRTUAL_BASE_URL", app.Urls.First());
            return app;
        });

        public FunctionsServerFixture()
        {
            App = Shared.Value;
        }

        public WebApplication App { get; }
    }

    [CollectionDefinition("VisitaVirtual")]
    public class VisitaVirtualCollection : ICollectionFixture<FunctionsServerFixture>
    {
    }
}
