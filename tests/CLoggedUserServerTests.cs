/*
 * Checks ticket issue and verification, and delivery of level changes to managed event handlers.
 * The constructor builds the event provider named by the ComEventInterfaceAttribute around the
 * server, and each test subscribes handlers through it. SetCurrentLevel makes the server announce
 * a new level, and each handler records its name joined to that level in received, so the expected
 * list shows who was told and in what order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using RalneVo.GalraLor;
using Xunit;

/// <summary>
/// The four jobs, each through a new CLoggedUserServer on the stand-in server (stubs/ole32.c).
/// </summary>
public class CLoggedUserServerTests
{
    [DllImport("ole32.dll")]
    static extern void SetCurrentLevel(short level);

    /// <summary>
    /// xUnit builds a new instance for each fact, so every test gets its own server, list and
    /// provider.
    /// </summary>
    readonly CLoggedUserServer server = new CLoggedUserServer();
    readonly List<string> received = new List<string>();
    readonly IUpdLvlNotifySink_Event events;

    public CLoggedUserServerTests()
    {
        var attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(IUpdLvlNotifySink_Event), typeof(ComEventInterfaceAttribute));
        // The provider's constructor takes the server it subscribes to.
        events = (IUpdLvlNotifySink_Event)Activator.CreateInstance(attribute.EventProvider, server);
    }

    IUpdLvlNotifySink_SendPasswordEventHandler Handler(string name)
    {
        // Each call returns a new delegate, so removing a second Handler("never added") matches no
        // subscription.
        return level => received.Add(name + level);
    }

    [Fact]
    public void TicketFromTheServerVerifiesForTheCurrentUser()
    {
        string ticket = server.GetCurrentUserTicket();
        Assert.False(string.IsNullOrEmpty(ticket));
        Assert.True(server.VerifyTicketForCurrentUser(ticket));
    }

    [Fact]
    public void VerificationRefusesATicketNeverGivenAndAnEmptyOne()
    {
        Assert.False(server.VerifyTicketForCurrentUser(server.GetCurrentUserTicket() + "0"));
        Assert.False(server.VerifyTicketForCurrentUser(""));
    }

    [Fact]
    public void LevelChangeReachesEverySubscribedHandler()
    {
        events.SendPassword += Handler("a");
        events.SendPassword += Handler("b");
        SetCurrentLevel(7);
        Assert.Equal(new[] { "a7", "b7" }, received);
        ((IDisposable)events).Dispose();
    }

    [Fact]
    public void UnsubscribingStopsOnlyThatHandlerAndTheLastReleasesTheConnection()
    {
        IUpdLvlNotifySink_SendPasswordEventHandler a = Handler("a"), b = Handler("b");
        events.SendPassword += a;
        events.SendPassword += b;
        events.SendPassword -= Handler("never added");
        events.SendPassword -= a;
        SetCurrentLevel(1);
        events.SendPassword -= b;
        SetCurrentLevel(2);
        events.SendPassword += a;
        SetCurrentLevel(3);
        // After a is removed, level 1 reaches only b, giving "b1". Level 2 reaches nobody once b
        // is gone, and "a3" comes from a subscribed again.
        Assert.Equal(new[] { "b1", "a3" }, received);
        ((IDisposable)events).Dispose();
    }

    [Fact]
    public void DisposeEndsEverySubscription()
    {
        events.SendPassword += Handler("a");
        events.SendPassword += Handler("b");
        ((IDisposable)events).Dispose();
        SetCurrentLevel(4);
        // Dispose has already ended both subscriptions, so level 4 is recorded by neither handler.
        Assert.Empty(received);
    }
}
