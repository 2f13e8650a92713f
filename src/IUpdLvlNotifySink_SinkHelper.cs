/*
 * Implements IUpdLvlNotifySink and forwards each SendPassword callback to a stored delegate. The
 * type is hidden in the type library.
 */
using System.Runtime.InteropServices;

namespace RalneVo.GalraLor
{
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    public sealed class IUpdLvlNotifySink_SinkHelper : IUpdLvlNotifySink
    {
        public int m_dwCookie;

        public IUpdLvlNotifySink_SendPasswordEventHandler m_SendPasswordDelegate;

        internal IUpdLvlNotifySink_SinkHelper()
        {
            m_dwCookie = 0;
            m_SendPasswordDelegate = null;
        }

        public void SendPassword(short CurrentLevel)
        {
            IUpdLvlNotifySink_SendPasswordEventHandler l_SendPasswordDelegate;
            // Reading the field into a local once means the delegate that is checked is the one
            // invoked. When no delegate is set, the callback is ignored.
            l_SendPasswordDelegate = this.m_SendPasswordDelegate;

            if (l_SendPasswordDelegate != null)
            {
                l_SendPasswordDelegate(CurrentLevel);
            }
        }
    }
}
