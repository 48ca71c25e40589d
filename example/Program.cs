// The start: does the host's part for the game's scripts. It loads level 1, then turns each line
// of standard input into a touch or a button click and prints what the screen shows.
using System;

Level.Begin();
string line;
while ((line = Console.ReadLine()) != null) Console.WriteLine(Level.Do(line));
