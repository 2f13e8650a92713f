using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security.Permissions;

namespace RalneVo.GalraLor
{
    /// <summary>
    /// Managed events of IUpdLvlNotifySink; the attribute names the provider that serves them.
    /// </summary>
    [ComEventInterface(typeof(IUpdLvlNotifySink), typeof(IUpdLvlNotifySink_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface IUpdLvlNotifySink_Event
    {
        /// <summary>
        /// Raised with the user's new access level.
        /// </summary>
        event IUpdLvlNotifySink_SendPasswordEventHandler SendPassword;
    }
}
