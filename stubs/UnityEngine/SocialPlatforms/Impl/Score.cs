// Stand-in for UnityEngine.SocialPlatforms.Impl.Score; the scripts only name its namespace.
namespace UnityEngine.SocialPlatforms.Impl
{
    public class Score
    {
    }
}
