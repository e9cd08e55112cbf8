// Stand-in for the Editor's licence check (Register.CheckAuthorization), whose licence service
// isn't here. It always refuses, so the Editor shuts down as its constructor says, and a refused
// licence has no uses left. No key, setting or date passes it.
namespace Register
{
    public class CheckAuthorization
    {
        public bool StartCheckAuthorization()
        {
            return false;
        }

        public static string showAvailableTimes()
        {
            return "0";
        }

        public static string showAvailableTimes2()
        {
            return "0";
        }
    }
}
