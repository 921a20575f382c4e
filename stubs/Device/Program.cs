// Stand-in for the phone: `dotnet run --project stubs/Device` starts the app and reads input lines (type, tap, pick, date, back, photo, screen, quit).
using System;
using StandIn;

var device = new DeviceDriver();
Console.Write(device.Screen);
string line;
while (!device.Quit && (line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected)
    {
        Console.WriteLine("> " + line);
    }
    var screen = device.Send(line);
    if (!device.Quit)
    {
        Console.Write(screen);
    }
}
