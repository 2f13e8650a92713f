using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Collections;

namespace RalneVo.GalraLor
{
	internal sealed partial class IUpdLvlNotifySink_EventProvider : IUpdLvlNotifySink_Event, IDisposable
	{
	    #region Private data members

	    // Connection point container object that is used to manage event subscriptions
	    private IConnectionPointContainer m_ConnectionPointContainer;

	    // Event sink helper objects (one object per event subscription)
	    private ArrayList m_aEventSinkHelpers;

	    // Connection point for the sink interface
	    private IConnectionPoint m_ConnectionPoint;

	    // A one time initialization that is called by add_XXX before the first event subscription is made
	    private void Init()
	    {
		// This is the interface ID of the sink whose connection point is wanted.
		Guid refiid = new Guid(new byte[] { 0x60, 0x97, 0x48, 0x6f, 0x94, 0xd8, 220, 0x11, 0x95, 0xff, 8, 0, 0x20, 12, 0x9a, 0x66 });
		m_ConnectionPointContainer.FindConnectionPoint(ref refiid, out m_ConnectionPoint);
		m_aEventSinkHelpers = new ArrayList();
	    }
	    #endregion

	    #region Constructor

	    // Constructor that takes a reference to the event provider ("the coclass")
	    public IUpdLvlNotifySink_EventProvider(Object objectwithevents)
	    {
		// The cast throws if the object has no connection point container.
		m_ConnectionPointContainer = (IConnectionPointContainer) objectwithevents; 
	    }
	    #endregion
	    #region Implementation of IUpdLvlNotifySink_Event

	    // Delegate addition for event: IUpdLvlNotifySink_Event.SendPassword
	    public void add_SendPassword(IUpdLvlNotifySink_SendPasswordEventHandler newDelegate)
	    {
		// Monitor the section of code that manipulates m_ConnectionPoint 
		// and m_aEventSinkHelpers
		Monitor.Enter(this);
		try
		{
		    // Initialize if this is the first event subscription
		    if (m_ConnectionPoint == null)
		    {
			Init();
		    }

		    // Add new delegate to new sink helper object
		    IUpdLvlNotifySink_SinkHelper eventSinkHelper = new IUpdLvlNotifySink_SinkHelper();
		    // Advise returns the cookie that Unadvise needs later.
		    m_ConnectionPoint.Advise(eventSinkHelper, out eventSinkHelper.m_dwCookie);
		    eventSinkHelper.m_SendPasswordDelegate = newDelegate;
		    m_aEventSinkHelpers.Add(eventSinkHelper);
		}
		finally
		{
		    // Exit critical section
		    Monitor.Exit(this);
		}
	    }

	    public void Dispose()
	    {
		Finalize();
		// This keeps the finalizer from running the cleanup a second time.
		GC.SuppressFinalize(this);
	    }

	    // Delegate removal for event: IUpdLvlNotifySink_Event.SendPassword
	    public void remove_SendPassword(IUpdLvlNotifySink_SendPasswordEventHandler eventDelegate)
	    {
		// Monitor the section of code that manipulates m_ConnectionPoint 
		// and m_aEventSinkHelpers
		Monitor.Enter(this);
		try
		{
		    // This is null before the first subscription and after the last removal.
		    if (m_aEventSinkHelpers != null)
		    {
			int count = m_aEventSinkHelpers.Count;
			int index = 0;
			if (0 < count)
			{
			    while (true)
			    {
				IUpdLvlNotifySink_SinkHelper eventSinkHelper = (IUpdLvlNotifySink_SinkHelper)m_aEventSinkHelpers[index];
				// Only the first matching helper is removed. A delegate added twice needs two
				// removals, and an unknown delegate changes nothing.
				if ((eventSinkHelper.m_SendPasswordDelegate != null) && eventSinkHelper.m_SendPasswordDelegate.Equals(eventDelegate))
				{
				    m_aEventSinkHelpers.RemoveAt(index);
				    m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
				    // Other helpers are still advised, so the connection stays open.
				    if (count > 1)
				    {
					break;
				    }
				    // The last handler has just been removed, so the connection point is released.
				    // Nulling it makes the next add_SendPassword run Init again.
				    Marshal.ReleaseComObject(m_ConnectionPoint);
				    m_ConnectionPoint = null;
				    m_aEventSinkHelpers = null;
				    break;
				}
				index++;
				if (index >= count)
				{
				    break;
				}
			    }
			}
		    }
		}
		finally
		{
		    // Exit critical section
		    Monitor.Exit(this);
		}
	    }
	    #endregion
	}
}
