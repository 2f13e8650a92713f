/*
 * Managed delegate matching IUpdLvlNotifySink.SendPassword, kept hidden from COM.
 */
using System.Runtime.InteropServices;

namespace RalneVo.GalraLor
{
    [ComVisible(false)]
    public delegate void IUpdLvlNotifySink_SendPasswordEventHandler(short CurrentLevel);
}
