/*
 * Provides Write(string), whose empty body ignores its argument.
 */
using Xamarin.Forms;

namespace DrameVik.Services
{
    public class BaseService
    {
        public void Write(string s)
        {
        }
    }
}
