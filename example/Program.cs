// The start: loads MainMenu, then reads one command a line from standard input into the Host.
using System;

Host host = new Host();
Console.Write(host.Run("load MainMenu"));
for (string line; (line = Console.ReadLine()) != null;) {
	Console.Write(host.Run(line));
}
