/*
 * Defines the outgoing dispatch interface that the server calls back on. SendPassword is invoked
 * by DispId 1 and takes a 16-bit level.
 */
using System;
using System.Runtime.InteropServices;    
using System.Runtime.CompilerServices;
using System.Security.Permissions;    

namespace RalneVo.GalraLor
{
    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("6F489760-D894-11DC-95FF-0800200C9A66"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IUpdLvlNotifySink
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void SendPassword(short CurrentLevel);
    }
}
