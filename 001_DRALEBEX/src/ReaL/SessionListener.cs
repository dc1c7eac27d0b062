/*
 * Callback contract told when a Session closes or hands over received bytes.
 */
using System.Net.Sockets;

namespace ReaL
{
    public interface SessionListener
    {
        void OnClosed(Session session);
        void OnRecevied(Session session, byte[] buffer, int size);
    }
}
