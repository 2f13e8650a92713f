/*
 * Wraps a COM class. Its extern members are implemented by the runtime, which forwards each call
 * to the COM object through the interfaces listed. ComSourceInterfaces names IUpdLvlNotifySink as
 * the outgoing interface, so its SendPassword callback appears to .NET code as the SendPassword
 * event.
 */
using System;
using System.Runtime.InteropServices;    
using System.Runtime.CompilerServices;
using System.Security.Permissions;    

namespace RalneVo.GalraLor
{
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ComSourceInterfaces("RalneVo.GalraLor.IUpdLvlNotifySink\0\0"), Guid("AE58FBA4-56F8-407E-9376-D052ACB2815A"), ClassInterface(ClassInterfaceType.None)]
    public class CLoggedUserServerClass : ILoggedUser, CLoggedUserServer, IUpdLvlNotifySink_Event
    {
        /// <summary>
        /// DispId 2 matches ILoggedUser.GetCurrentUserTicket, and the returned BSTR is marshaled to
        /// a managed string.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCurrentUserTicket();
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern bool VerifyTicketForCurrentUser([MarshalAs(UnmanagedType.BStr)] string Ticket);
        /// <summary>
        /// Raised through the server's IUpdLvlNotifySink connection point.
        /// </summary>
        public virtual extern event IUpdLvlNotifySink_SendPasswordEventHandler SendPassword;
    }
}
