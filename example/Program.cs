using System;
using UnityEngine;

// Starts the game at LandingScene and plays it from standard input, one command a line.
Host.Start ();
Console.Write (Host.Screen ());
string line;
while (!Application.hasQuit && (line = Console.ReadLine ()) != null) {
    if (line.Trim () == string.Empty) {
        continue;
    }
    Console.WriteLine ("> " + line.Trim ());
    string said = Host.Run (line);
    Console.Write (said == string.Empty ? Host.Screen () : said + "\n");
}
if (Application.hasQuit) {
    Console.WriteLine ("The game has quit.");
}
