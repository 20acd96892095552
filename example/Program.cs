// The start: reads the host's commands, one a line, until the input ends.
using System;

Host.Boot();
for (string line; (line = Console.ReadLine()) != null;) Host.Run(line);
