// The host's start: builds the game scene (or, with "flurry", the Flurry test screen) and runs the
// commands read on standard input until input ends or the game quits.
using System;
using System.Linq;

var host = args.FirstOrDefault() == "flurry" ? Host.Flurry() : Host.Game();
string line;
while (!host.Quit && (line = Console.ReadLine()) != null)
	Console.Write(host.Run(line));
