/*
 * Declares an empty SplashScreen class with only a parameterless constructor.
 */
namespace IXRANEX.GUI
{
    public class SplashScreen
    {
        public SplashScreen()
        {
        }
    }
}
