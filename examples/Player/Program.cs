using System;

namespace Player {
    /// <summary>
    /// Starts the game as the engine would and reads host events from standard input, one a line;
    /// after each it prints the game state and the dialog shown.
    /// </summary>
    public static class Program {
        public static void Main() {
            Host host = Host.Start();
            Console.WriteLine(host.Status());
            string line;
            while ((line = Console.ReadLine()) != null) {
                if (line.Trim().Length == 0) {
                    continue;
                }
                try {
                    Console.WriteLine(host.Handle(line));
                } catch (Exception e) {
                    Console.WriteLine("error: " + e.Message);
                }
            }
        }
    }
}
