// The start: `dotnet run --project player [--frames N]`, then one typed command a line on standard input.
using System;
using System.Threading;

public static class Program
{
    public static void Main(string[] args)
    {
        // Gives -1 when the flag is absent, and then the interactive loop runs instead.
        var frames = Array.IndexOf(args, "--frames");
        Game.Boot();
        if (frames >= 0)
        {
            // With --frames N, the program runs N frames after the boot frame and exits without
            // reading input.
            Game.Frames(int.Parse(args[frames + 1]));
            return;
        }
        var commands = new System.Collections.Concurrent.BlockingCollection<string>();
        // Console.ReadLine blocks, so a background thread feeds lines into the queue while the
        // main loop keeps stepping frames; end of input queues quit.
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) commands.Add(line);
            commands.Add("quit");
        }) { IsBackground = true }.Start();
        while (true)
        {
            // TryTake does not wait, so the loop handles at most one command per pass and frames
            // keep running when no command is queued.
            if (commands.TryTake(out var command) && !Game.Command(command))
            {
                return;
            }
            Game.Frames(1);
            Thread.Sleep(10);
        }
    }
}
