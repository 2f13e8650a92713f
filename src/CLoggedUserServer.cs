using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security.Permissions;

namespace RalneVo.GalraLor
{
    /// <summary>
    /// Coclass interface: <c>new CLoggedUserServer()</c> creates the server through CLoggedUserServerClass.
    /// </summary>
    [ComImport, Guid("8ACFE3D6-4EE0-4DEC-8065-35E11B483038"), CoClass(typeof(CLoggedUserServerClass))]
    public interface CLoggedUserServer : ILoggedUser, IUpdLvlNotifySink_Event
    {
    }
}
