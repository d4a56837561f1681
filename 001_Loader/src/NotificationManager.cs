/*
 * Local notification calls with empty bodies: adding returns null rather than an id, and
 * cancelling or clearing has no effect.
 */
using System;

namespace Loader
{
    public class NotificationManager
    {
        public static string AddLocalNotification(string title, string content, string ticker, DateTime time)
        {
            return null;
        }

        public static void CancelLocalNotification(string id)
        {

        }

        public static void ClearLocalNotification()
        {

        }
    }
}
