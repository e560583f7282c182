// Stand-in for UnityEngine.Social and ILocalUser (Unity is not here): the local user is the
// Google Play Games stand-in's player once PlayGamesPlatform.Activate has made it the active platform.
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }
        string userName { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static GooglePlayGames.PlayGamesPlatform Active { get; set; }

        public static SocialPlatforms.ILocalUser localUser
        {
            get { return (Active ?? GooglePlayGames.PlayGamesPlatform.Instance).localUser; }
        }
    }
}
