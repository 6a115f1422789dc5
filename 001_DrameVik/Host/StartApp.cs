// The app as the Android head's activity creates it (LoadApplication(new App())), with no platform modules.
using System;
using Xamarin.Forms;

namespace DrameVik.Host
{
    public static partial class Start
    {
        static partial void MakeApp(ref Func<Application> make)
        {
            make = () => new DrameVik.App();
        }
    }
}
