using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace RalneVo.GalraLor
{
	internal sealed partial class IUpdLvlNotifySink_EventProvider
	{
	    // Event: IUpdLvlNotifySink_Event.SendPassword
	    event IUpdLvlNotifySink_SendPasswordEventHandler IUpdLvlNotifySink_Event.SendPassword
	    {
		add { add_SendPassword(value); }
		remove { remove_SendPassword(value); }
	    }

	    // Unadvises every sink helper still held and releases the connection point, as before
	    // the first subscription
	    private void Finalize()
	    {
		Monitor.Enter(this);
		try
		{
		    if (m_ConnectionPoint != null)
		    {
			foreach (IUpdLvlNotifySink_SinkHelper eventSinkHelper in m_aEventSinkHelpers)
			{
			    m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
			}
			Marshal.ReleaseComObject(m_ConnectionPoint);
			m_ConnectionPoint = null;
			m_aEventSinkHelpers = null;
		    }
		}
		finally
		{
		    // Exit critical section
		    Monitor.Exit(this);
		}
	    }
	}
}
