// Stand-in for the Unity engine's ad service: no ad is shown; the call is logged.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show(string placementId) { Engine.Log.Add("ad " + placementId); }
    }
}
