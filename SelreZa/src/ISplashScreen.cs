namespace SelreZa
{
    /// <summary>
    /// The splash screen shown while the program starts. It lives on a thread of its own, so both
    /// members may be called from the application's thread.
    /// </summary>
    public interface ISplashScreen
    {
        void AddMessage(string message);

        /// <summary>
        /// Ends the splash screen: its thread's dispatcher shuts down and the window goes with it.
        /// </summary>
        void LoadComplete();
    }
}
