using System;

// The start: loads the scene, runs its first frame, then one typed line of input after another.
var scene = Scene.Build();
Console.WriteLine(scene.Run(""));
string line;
while ((line = Console.ReadLine()) != null)
    Console.WriteLine(scene.Run(line));
