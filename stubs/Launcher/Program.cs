/*
 * Drives the app by console: tap N, back.
 */
using System;
using Launcher;

var host = new Host();
host.Start();
Console.Write(host.Screen());
Console.WriteLine("(tap N, back)");
for (var line = Console.ReadLine(); line != null && !host.Closed; line = Console.ReadLine())
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 2 && words[0] == "tap" && int.TryParse(words[1], out var number))
        host.Tap(number);
    else if (line.Trim() == "back")
        host.Back();
    else
        continue;
    Console.Write(host.Closed ? "(app closed)\n" : host.Screen());
}
