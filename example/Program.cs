// The start: does Unity's part for the in-level HUD. Sets the chosen level and truck, builds the
// level's objects, then reads one command a line from standard input (see Level.Do) and prints what
// the HUD shows after each. Usage: dotnet run --project example -- LEVEL TRUCK < moves.txt
using System;
using UnityEngine;

Level level = new Level(int.Parse(args[0]), int.Parse(args[1]));
string command;
while ((command = Console.ReadLine()) != null) {
	level.Do(command);
	Console.WriteLine(level.Status());
	if (Application.loadedLevelName != level.levelName) {
		Console.WriteLine("GameOver " + PlayerPrefs.GetString("GameOver") + ", Earning " + PlayerPrefs.GetInt("Earning") + ", Time " + PlayerPrefs.GetInt("Time"));
		return;
	}
}
FrameLoop.Quit();
