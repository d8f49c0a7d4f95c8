// Stand-in for BugsnagUnity (crash reporting): no report is sent; the user set is only kept.
namespace BugsnagUnity
{
    public static class Bugsnag
    {
        internal static string UserId, UserEmail, UserName;

        /// <summary>Sets the user that reports would carry (no report is ever sent here).</summary>
        public static void SetUser(string id, string email, string name) { UserId = id; UserEmail = email; UserName = name; }
    }
}
