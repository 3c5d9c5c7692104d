// Stand-in for the Xamarin.Android runtime's Android.Runtime.ResourceIdManager (Mono.Android), which
// no registry here serves: only UpdateIdValues, which the generated Resource class calls. It does
// nothing here, as there are no Android resource ids to refresh.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}
