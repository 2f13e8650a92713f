using System;
using System.Runtime.InteropServices;
using RalneVo.GalraLor;

/// <summary>
/// Does the library's four jobs on the stand-in server (stubs/ole32.c).
/// </summary>
static class Program
{
    /// <summary>
    /// The stand-in's own call for the server's change of the user's access level.
    /// </summary>
    [DllImport("ole32.dll")]
    static extern void SetCurrentLevel(short level);

    static void Main()
    {
        CLoggedUserServer server = new CLoggedUserServer();
        string ticket = server.GetCurrentUserTicket();
        Console.WriteLine("ticket: " + ticket);
        Console.WriteLine("verify ticket: " + server.VerifyTicketForCurrentUser(ticket));
        Console.WriteLine("verify forged: " + server.VerifyTicketForCurrentUser(ticket + "0"));
        Console.WriteLine("verify empty: " + server.VerifyTicketForCurrentUser(""));

        // Mono leaves this step to the caller: create the provider that the attribute names.
        var attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(IUpdLvlNotifySink_Event), typeof(ComEventInterfaceAttribute));
        var events = (IUpdLvlNotifySink_Event)Activator.CreateInstance(attribute.EventProvider, server);
        IUpdLvlNotifySink_SendPasswordEventHandler first = level => Console.WriteLine("  first got level " + level);
        IUpdLvlNotifySink_SendPasswordEventHandler second = level => Console.WriteLine("  second got level " + level);
        events.SendPassword += first;
        events.SendPassword += second;
        Change(1, "both handlers subscribed");
        events.SendPassword -= first;
        Change(2, "first removed");
        events.SendPassword -= second;
        Change(3, "last removed, nobody is told");
        events.SendPassword += first;
        Change(4, "first subscribed again");
        ((IDisposable)events).Dispose();
        Change(5, "provider disposed, nobody is told");
    }

    static void Change(short level, string state)
    {
        Console.WriteLine("level " + level + " (" + state + "):");
        SetCurrentLevel(level);
    }
}
