// the start: the game runs as a unity build would, from its first scene
using System;
using UnityEngine;

bool quit = false;
Application.quitting += () => quit = true;
Scenes.Register();
Engine.Load("MainMenu");

string shown = "";
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    // Taken before the frame, so a frame that loads another scene prints nothing for the scene it
    // left.
    string scene = Engine.scene;
    string screen = Scenes.Frame(line);
    // a scene that just loaded shows after its first frame
    if (screen != shown && Engine.scene == scene)
    {
        Console.WriteLine(screen);
        shown = screen;
    }
}
