using System;
using System.IO;
using StandIn;

namespace Example
{
	/// <summary>
	/// Starts the game at its title and plays the commands of a file (the first argument) or of
	/// standard input, one a line.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			Scenes.Register();
			Engine.Load("ModeSelect");
			Host host = new Host(Console.Out);
			using (TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In)
			{
				string line;
				while ((line = input.ReadLine()) != null)
				{
					if (args.Length > 0 && line.Trim().Length > 0 && !line.TrimStart().StartsWith("#")) Console.WriteLine("> " + line.Trim());
					if (!host.Run(line)) break;
				}
			}
			return 0;
		}
	}
}
