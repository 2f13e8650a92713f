/*
 * Describes the server's dispatch-only COM interface. Calls are late-bound through IDispatch by
 * DispId, so the IDs here must match the ones on CLoggedUserServerClass.
 */
using System;
using System.Runtime.InteropServices;    
using System.Runtime.CompilerServices;
using System.Security.Permissions;    

namespace RalneVo.GalraLor
{
    [ComImport, Guid("8ACFE3D6-4EE0-4DEC-8065-35E11B483038"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface ILoggedUser
    {
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentUserTicket();
        /// <summary>
        /// Passes the argument to the server as a BSTR and returns the server's answer as a bool.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        bool VerifyTicketForCurrentUser([MarshalAs(UnmanagedType.BStr)] string Ticket);
    }
}
