// Stand-in for the Microsoft.AppCenter.Analytics SDK, which no registry here serves: an analytics
// service is not rebuilt, so an event is only written to the debug output.
using System.Collections.Generic;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            System.Diagnostics.Debug.WriteLine(name);
        }
    }
}
