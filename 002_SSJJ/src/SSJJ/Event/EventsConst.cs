/*
 * Holds the string names of events as compile-time constants, in nested static classes grouped by
 * area.
 */
namespace SSJJ.Event
{
    /// <summary>
    /// Event names shared by the dispatcher's senders and listeners, grouped by area.
    /// </summary>
    public static class EventsConst
    {
        public static class AREvent
        {
            /// <summary>
            /// Each value is its group's class name, an underscore and the field's name, so groups
            /// can share a field name without their events clashing.
            /// </summary>
            public const string CanNotUseMobileCamera = "AREvent_CanNotUseMobileCamera";
            public const string ChangeDragRotate = "AREvent_ChangeDragRotate";
            public const string ChangeDragMove = "AREvent_ChangeDragMove";
            public const string CharVisiable = "AREvent_CharVisiable";
            public const string CharSize = "AREvent_CharSize";
            public const string CharPosition = "AREvent_CharPosition";
        }

        public static class RoomEvent
        {
            public const string RoomStateChange = "RoomEvent_RoomStateChange";
        }
    }
}
