// The host's part: `dotnet run --project example` starts the game and reads one command a line
// from standard input; the screen is printed after each.
using System;

public static class Program
{
	public static void Main()
	{
		GameHost game = new GameHost("playerprefs.txt");
		Console.Write(game.Screen());
		string line;
		while (!game.Quit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit")
				break;
			try
			{
				Console.Write(game.Run(line));
			}
			catch (FormatException)
			{
				Console.WriteLine("numbers are written like 400 or 12.5");
			}
		}
	}
}
