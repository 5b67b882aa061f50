// Part of the instrument stand-in's start (start.sh): remembers the simulated instrument's port in the program's
// root state, RootWorkItem.State["PortNames"], the way the program keeps the ports it has found.
// Usage: mono seedport.exe <state folder> <port number>
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;

class SeedPort
{
    static void Main(string[] args)
    {
        var service = new FileStatePersistenceService(args[0]);
        int port = int.Parse(args[1]);
        State state = service.Contains("RootWorkItem") ? service.Load("RootWorkItem") : new State("RootWorkItem");
        var ports = state["PortNames"] as Dictionary<int, string> ?? new Dictionary<int, string>();
        ports[port] = "COM" + port;
        state["PortNames"] = ports;
        service.Save(state);
    }
}
