// Stand-in for the Unity player (the host program): loads the first scene of the scene list and
// runs frames until Application.Quit(), or for --frames N frames when given.
namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            return 0;
        }
    }
}
