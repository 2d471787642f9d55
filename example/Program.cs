// Sets up the Main scene, then plays the game from standard input, a command a line,
// until the input ends or the game asks to quit.
using System;
using UnityEngine;

Host.Register();
Player.Load("Main");
Console.WriteLine(Host.Loaded());
Console.WriteLine(Host.State());
string line;
while(!Application.quitAsked && (line = Console.ReadLine()) != null){
	string scene = Player.sceneName;
	Host.Do(line);
	if(Player.sceneName != scene){
		Console.WriteLine(Host.Loaded());
	}
	Console.WriteLine(Host.State());
}
