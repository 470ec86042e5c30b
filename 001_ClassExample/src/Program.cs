namespace ClassExample
{
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // using disposes the game and its resources once Run returns.
            using (ClassExample game = new ClassExample())
                game.Run();
        }
    }
}
