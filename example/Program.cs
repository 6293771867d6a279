// The start: plays the game from typed commands on standard input, one a line.
using System;

Game.Start();
Console.WriteLine(Game.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
	Console.WriteLine("> " + line);
	Console.WriteLine(Game.Command(line));
}
