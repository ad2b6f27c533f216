/*
 * Unique event carrying the name of the notification that resumed the app.
 */
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Code.Features
{
    [GameEvents]
    [Unique]
    public class ResumeFromLocalNotificationEvent : IComponent
    {
        public string NotificationName;
    }
}
