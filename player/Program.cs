using System;

namespace Player
{
	/// <summary>
	/// dotnet run --project player -- [--screen 640x960] [--prefs FILE] [--seed N]: loads level 0, then
	/// reads one command a line from standard input and prints the screen after each.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			int width = 640, height = 960, seed = Environment.TickCount;
			string prefs = "player.prefs";
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--screen":
						var size = args[i + 1].Split('x');
						width = int.Parse(size[0]);
						height = int.Parse(size[1]);
						break;
					case "--prefs": prefs = args[i + 1]; break;
					case "--seed": seed = int.Parse(args[i + 1]); break;
					default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
				}
			}
			var host = new Host(width, height, prefs, seed);
			Console.WriteLine(host.Screen());
			string line;
			while (!host.Quit && (line = Console.ReadLine()) != null)
			{
				if (line.Trim() == "quit") break;
				Console.WriteLine(host.Run(line));
			}
			return 0;
		}
	}
}
