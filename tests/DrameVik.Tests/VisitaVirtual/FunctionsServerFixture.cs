using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace DrameVik.Tests.VisitaVirtual
{
    // Starts the functions server stand-in on a free loopback port and points RESTClient at it.
    // RESTClient is a process-wide singleton that reads its base address once, so this runs before any
    // VisitAdapter is made.
    public class FunctionsServerFixture : IDisposable
    {
        public FunctionsServerFixture()
        {
            App = FunctionsServer.Server.Start("http://127.0.0.1:0");
            Environment.SetEnvironmentVariable("VISITAVIRTUAL_BASE_URL", App.Urls.First());
        }

        public WebApplication App { get; }

        public void Dispose()
        {
            App.StopAsync().GetAwaiter().GetResult();
        }
    }

    [CollectionDefinition("VisitaVirtual")]
    public class VisitaVirtualCollection : ICollectionFixture<FunctionsServerFixture>
    {
    }
}
